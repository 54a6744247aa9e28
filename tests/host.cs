using System;
using System.Threading;
using System.Threading.Tasks;
using dataCenter;
using UnityEngine;
using Xunit;

// dataSender's queue and session id are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The stand-in game server on free loopback ports, and the one dataSender the tests share:
/// each dataSender starts a polling loop that never ends.
/// </summary>
static class host
{
    public static readonly GameServer.server gameServer = new GameServer.server(0, 0);
    public static readonly dataSender sender = new dataSender("127.0.0.1", gameServer.commandPort, new MonoBehaviour(), 3);

    /// <summary>
    /// Sends one request and waits for its callback: true and the text for onSuccess, false and
    /// the text for onError. Returns once the answered entry has left the queue, as it would
    /// before a game's next call on Unity's one main thread.
    /// </summary>
    public static (bool, string) call(Action<Action<string>, Action<string>> request)
    {
        TaskCompletionSource<(bool, string)> answer = new TaskCompletionSource<(bool, string)>();
        request((text) => answer.TrySetResult((true, text)), (text) => answer.TrySetResult((false, text)));
        Assert.True(answer.Task.Wait(10000), "no callback ran");
        Assert.True(SpinWait.SpinUntil(() => dataSender.dtcnteqzer.Count == 0, 1000));
        return answer.Task.Result;
    }

    /// <summary>Signs in and returns the new session id.</summary>
    public static string signIn()
    {
        (bool ok, string reply) = call((onSuccess, onError) => sender.login("7", "nick", "pw", "1.0", "g", "Nick", onSuccess, onError, true));
        Assert.True(ok, reply);
        return reply.Split(';')[0];
    }
}
