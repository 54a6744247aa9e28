using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace dataCenter
{
    /// <summary>
    /// Holds one chat connection on a background thread; callers only queue outgoing lines and
    /// drain incoming ones, the thread does all socket I/O.
    /// </summary>
    public class chatClient
    {
        TcpClient client;
        NetworkStream stream;
        Boolean serverConnected;
        Thread t;

        List<string> receivedMessages = new List<string>();
        List<string> outgoingMessages = new List<string>();
        public chatClient(string ip, int port, string userID, string clan)
        {
            receivedMessages.Clear();
            outgoingMessages.Clear();

            try
            {
                // t is always null here on a new instance, so this throws and the catch swallows
                // it.
                t.Abort();
            }
            catch { }

            t = new Thread(() =>
            {
                try
                {
                    // Unity requires the socket policy to be fetched before opening a TcpClient to
                    // this host and port.
                    Security.PrefetchSocketPolicy(ip, port);
                    client = new System.Net.Sockets.TcpClient(ip, port);
                    client.SendTimeout = 30000;
                    client.ReceiveTimeout = 30000;

                    stream = client.GetStream();

                    serverConnected = true;
                    string temp = "";

                    string receivedData;
                    StreamReader sr = new StreamReader(stream, Encoding.UTF8);

                    // The login line goes first in the queue, so it is sent before anything queued
                    // by the send methods.
                    outgoingMessages.Add("1§" + userID + "§" + clan);

                    for (; ; )
                    {
                        if (outgoingMessages.Count != 0)
                        {
                            // The lists are shared with the caller's thread without a lock; an Add
                            // during this loop can make foreach throw, which ends the connection
                            // through the catch below.
                            foreach (var item in outgoingMessages)
                            {
                                byte[] sendBytes = Encoding.UTF8.GetBytes(item + Environment.NewLine);
                                stream.Write(sendBytes, 0, sendBytes.Length);
                                stream.Flush();
                            }
                            outgoingMessages.Clear();
                        }
                        // ReadLine is only called when bytes are waiting, so the loop keeps
                        // sending queued messages instead of blocking on a read.
                        if (client.Client.Available > 0)
                        {
                            receivedData = sr.ReadLine();
                            // Empty lines and the single "$" line are dropped; any other line is
                            // handed to the game once.
                            if (receivedData != emptyLine() && receivedData.Length > 0 && receivedData != "$") { temp = receivedData; }
                            if (temp != "")
                            {
                                receivedMessages.Add(temp);
                                temp = "";
                            }
                        }
                        Thread.Sleep(2);
                    }
                }
                catch (Exception e)
                {
                    // Errors reach the game as an incoming line prefixed "$5$:", read through
                    // getMessages like normal chat.
                    receivedMessages.Add("$5$:" + e.Message);
                    serverConnected = false;
                }
                try
                {
                    stream.Close();
                    client.Close();
                }
                catch (Exception e)
                {
                    receivedMessages.Add("$5$:" + e.Message);
                    serverConnected = false;
                }
            });
            t.Start();
        }
        public void sendText(string userIds, string text)
        {
            try
            {
                // Messages are dropped without notice while disconnected or before the connection
                // thread has connected.
                if (serverConnected)
                {
                    outgoingMessages.Add(userIds + "§" + text);
                }
            }
            catch { }
        }
        public void sendTextToClan(string userIds, string clanName, string text)
        {
            try
            {
                if (serverConnected)
                {
                    outgoingMessages.Add(userIds + "§" + "^9^¬" + clanName + "¬" + text);
                }
            }
            catch { }
        }
        public void sendServerText(string userIds, string flag, string flagValue)
        {
            try
            {
                if (serverConnected)
                {
                    outgoingMessages.Add(userIds + "§" + flag + "¬" + flagValue);
                }
            }
            catch { }
        }
        public List<string> getMessages()
        {
            try
            {
                // Copies then clears, so each received line is returned by exactly one call.
                List<string> temp = new List<string>(receivedMessages);
                receivedMessages.Clear();
                return temp;
            }
            catch { return new List<string>(); }
        }
        public void close()
        {
            try
            {
                if (serverConnected)
                {
                    // Only queues the sign-off line; the socket stays open and the thread keeps
                    // looping.
                    outgoingMessages.Add("2§");
                }
            }
            catch { }
        }

        private string emptyLine() { return ""; }
    }
}
