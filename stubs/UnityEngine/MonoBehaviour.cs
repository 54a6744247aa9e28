// Stand-in for Unity's MonoBehaviour: no engine runs here, so a coroutine is stepped on a
// background thread, waiting out each WaitForSeconds it yields. As in Unity, an exception
// stops only that coroutine and is logged.
using System;
using System.Collections;
using System.Threading;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            new Thread(() =>
            {
                try
                {
                    while (routine.MoveNext())
                    {
                        if (routine.Current is WaitForSeconds wait)
                        {
                            Thread.Sleep(TimeSpan.FromSeconds(wait.seconds));
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
            }) { IsBackground = true }.Start();
        }
    }
}
