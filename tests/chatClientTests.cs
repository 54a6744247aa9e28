using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using dataCenter;
using Xunit;

public class chatClientTests
{
    /// <summary>
    /// Polls until a call to getMessages returns something and gives that batch; after 10 seconds
    /// with nothing it gives the last, empty batch, so the caller's Assert fails instead of the
    /// test hanging.
    /// </summary>
    static List<string> nextMessages(chatClient client)
    {
        List<string> lines = new List<string>();
        SpinWait.SpinUntil(() => (lines = client.getMessages()).Count > 0, 10000);
        return lines;
    }

    [Fact]
    public void chatLinesReachTheOtherClientOnce()
    {
        // The watcher sees its own sign-in first, because the server relays each line back to its
        // sender as well.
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
        // nextMessages already took each expected line, so anything left here would be a duplicate
        // or an extra line.
        Assert.Empty(watcher.getMessages());
    }

    [Fact]
    public void everyLineArrivesOnceInOrderAndCloseEndsTheConnection()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        chatClient client = new chatClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "1", "clan");
        TcpClient server = listener.AcceptTcpClient();
        // A read that gets nothing within 5 seconds throws instead of blocking the test.
        server.ReceiveTimeout = 5000;
        StreamReader reader = new StreamReader(server.GetStream(), Encoding.UTF8);
        Assert.Equal("1§1§clan", reader.ReadLine());

        // Many lines in one packet, drained by the game while they are still being read.
        List<string> lines = Enumerable.Range(0, 20000).Select((i) => "2§" + i).ToList();
        server.GetStream().Write(Encoding.UTF8.GetBytes(string.Join("\n", lines) + "\n"));
        List<string> received = new List<string>();
        // getMessages is called in a tight loop until all 20000 lines have come or 5 seconds pass.
        for (DateTime until = DateTime.Now.AddSeconds(5); received.Count < lines.Count && DateTime.Now < until; )
        {
            received.AddRange(client.getMessages());
        }
        Assert.Equal(lines, received);

        // Lines queued one by one while the client's thread is sending the ones before.
        for (int i = 0; i < lines.Count; i++)
        {
            // sendText("2", i) gives "2§" + i, the same text as lines[i], so the reads below check
            // the order against the same list.
            client.sendText("2", i.ToString());
            Thread.SpinWait(10);
        }
        foreach (string line in lines)
        {
            Assert.Equal(line, reader.ReadLine());
        }

        client.close();
        // close sends "2§" and then ends the connection, so the read after it gives null.
        Assert.Equal("2§", reader.ReadLine());
        Assert.Null(reader.ReadLine());
        listener.Stop();
    }

    [Fact]
    public void aClientThatCannotConnectGetsAnErrorLine()
    {
        // Binding port 0 and stopping at once gives a loopback port with nothing listening, so the
        // client's connection is refused.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        // The failed connection comes back through getMessages as a line starting with "$5$:", not
        // as an exception reaching the test.
        Assert.StartsWith("$5$:", nextMessages(new chatClient("127.0.0.1", port, "1", "clan"))[0]);
    }
}
