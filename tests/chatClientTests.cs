using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using dataCenter;
using Xunit;

public class chatClientTests
{
    static List<string> nextMessages(chatClient client)
    {
        List<string> lines = new List<string>();
        SpinWait.SpinUntil(() => (lines = client.getMessages()).Count > 0, 10000);
        return lines;
    }

    [Fact]
    public void chatLinesReachTheOtherClientOnce()
    {
        chatClient watcher = new chatClient("127.0.0.1", host.gameServer.chatPort, "2", "clanB");
        Assert.Equal(new[] { "1§2§clanB" }, nextMessages(watcher));
        chatClient talker = new chatClient("127.0.0.1", host.gameServer.chatPort, "1", "clanA");
        Assert.Equal(new[] { "1§1§clanA" }, nextMessages(watcher));

        (Action send, string line)[] rows =
        {
            (() => talker.sendText("2", "hi"), "2§hi"),
            (() => talker.sendTextToClan("2", "clanA", "hey"), "2§^9^¬clanA¬hey"),
            (() => talker.sendServerText("2", serverMessages.friendRequest, "7"), "2§^1^¬7"),
            (() => talker.close(), "2§"),
        };
        // One line in flight at a time: each is sent once the one before has come back.
        foreach ((Action send, string line) in rows)
        {
            send();
            Assert.Equal(new[] { line }, nextMessages(watcher));
        }
        Assert.Empty(watcher.getMessages());
    }

    [Fact]
    public void aClientThatCannotConnectGetsAnErrorLine()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        Assert.StartsWith("$5$:", nextMessages(new chatClient("127.0.0.1", port, "1", "clan"))[0]);
    }
}
