// Stand-in for Unity's WaitForSeconds: the pause a coroutine asks for before its next step.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
