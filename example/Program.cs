// The host's part, as a game would do it: dotnet run --project example -- HOST COMMANDPORT CHATPORT
using System;
using System.Collections.Generic;
using System.Threading;
using dataCenter;
using UnityEngine;

class Program
{
    static void Main(string[] args)
    {
        string host = args[0];
        dataSender sender = new dataSender(host, int.Parse(args[1]), new MonoBehaviour(), 3);
        AutoResetEvent answered = new AutoResetEvent(false);
        Action<string> onSuccess = (text) => { Console.WriteLine("success: " + text); answered.Set(); };
        Action<string> onError = (text) => { Console.WriteLine("error: " + text); answered.Set(); };

        sender.login("1", "player", "secret", "1.0", "", "Player", onSuccess, onError, true);
        answered.WaitOne(15000);
        sender.getUserData("1", onSuccess, onError, true);
        answered.WaitOne(15000);

        chatClient chat = new chatClient(host, int.Parse(args[2]), "1", "clan");
        // sendText only queues once the client is connected, so the sign-in line is awaited first.
        printMessages(chat);
        chat.sendText("2", "hello");
        printMessages(chat);
        // The chat thread runs until close() is called; the example ends the process instead.
        Environment.Exit(0);
    }

    static void printMessages(chatClient chat)
    {
        for (int i = 0; i < 100; i++)
        {
            List<string> lines = chat.getMessages();
            if (lines.Count > 0)
            {
                lines.ForEach((line) => Console.WriteLine("chat: " + line));
                return;
            }
            Thread.Sleep(50);
        }
    }
}
