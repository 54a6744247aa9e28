/*
 * Keeps one TCP connection to a chat server on a background thread and exchanges
 * newline-terminated UTF-8 lines with it. Other threads only touch two string lists, each under
 * its own lock: the send methods append to the outgoing list and getMessages drains the incoming
 * one. The thread queues a line with the user id and clan, then repeats one pass: write and clear
 * every queued line, read whatever bytes are waiting, sleep 2 ms. close() queues a last line and
 * clears serverConnected, which ends the loop once that line is written; an exception ends it too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace dataCenter
{
    public class chatClient
    {
        TcpClient client;
        NetworkStream stream;
        /// <summary>
        /// Set by the thread once connected and cleared by close() or an error. While it is false
        /// the send methods drop their text, and that includes the time before the connection is
        /// up.
        /// </summary>
        Boolean serverConnected;
        Thread t;

        List<string> receivedMessages = new List<string>();
        List<string> outgoingMessages = new List<string>();
        /// <summary>
        /// Returns at once, because connecting runs on the new thread. A failure reaches the caller
        /// only as a "$5$:" line from getMessages.
        /// </summary>
        public chatClient(string ip, int port, string userID, string clan)
        {
            receivedMessages.Clear();
            outgoingMessages.Clear();

            try
            {
                t.Abort();
            }
            catch { }

            t = new Thread(() =>
            {
                try
                {
                    Security.PrefetchSocketPolicy(ip, port);
                    client = new System.Net.Sockets.TcpClient(ip, port);
                    // A write that stalls for 30 s throws into the catch below, which ends the
                    // connection.
                    client.SendTimeout = 30000;
                    client.ReceiveTimeout = 30000;

                    stream = client.GetStream();

                    serverConnected = true;
                    string receivedData;
                    // Bytes are kept until '\n' and decoded per whole line, so a UTF-8 character
                    // split between passes still decodes correctly.
                    List<byte> lineBytes = new List<byte>();

                    // The line is queued rather than written, so it goes out first on the first
                    // pass. User 42 in clan Red gives "1§42§Red".
                    lock (outgoingMessages) outgoingMessages.Add("1§" + userID + "§" + clan);

                    for (; ; )
                    {
                        // The lists are shared with the caller's thread, so each is used under its
                        // own lock.
                        lock (outgoingMessages)
                        {
                            if (outgoingMessages.Count != 0)
                            {
                                foreach (var item in outgoingMessages)
                                {
                                    byte[] sendBytes = Encoding.UTF8.GetBytes(item + Environment.NewLine);
                                    stream.Write(sendBytes, 0, sendBytes.Length);
                                    stream.Flush();
                                }
                                outgoingMessages.Clear();
                            }
                            // close() has queued the sign-off line, which has just been sent.
                            if (!serverConnected) break;
                        }
                        // Bytes are only read while they are waiting, so the loop keeps sending
                        // queued messages instead of blocking on a read. Every line that has come
                        // in is handed on; a line still arriving waits in lineBytes for its end.
                        while (client.Client.Available > 0)
                        {
                            int readByte = stream.ReadByte();
                            if (readByte != '\n') { lineBytes.Add((byte)readByte); continue; }
                            // TrimEnd drops the '\r' of a CRLF ending, so both line endings give
                            // the same text.
                            receivedData = Encoding.UTF8.GetString(lineBytes.ToArray()).TrimEnd('\r');
                            lineBytes.Clear();
                            // Blank lines and lines that are just "$" are not passed on.
                            if (receivedData.Length > 0 && receivedData != "$")
                            {
                                lock (receivedMessages) receivedMessages.Add(receivedData);
                            }
                        }
                        Thread.Sleep(2);
                    }
                }
                catch (Exception e)
                {
                    lock (receivedMessages) receivedMessages.Add("$5$:" + e.Message);
                    serverConnected = false;
                }
                // Reached after close() as well as after an error, so the socket is closed either
                // way.
                try
                {
                    stream.Close();
                    client.Close();
                }
                catch (Exception e)
                {
                    lock (receivedMessages) receivedMessages.Add("$5$:" + e.Message);
                    serverConnected = false;
                }
            });
            t.Start();
        }
        public void sendText(string userIds, string text)
        {
            try
            {
                if (serverConnected)
                {
                    // User ids "7" and text "hi" give the line "7§hi".
                    lock (outgoingMessages) outgoingMessages.Add(userIds + "§" + text);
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
                    // For ids "7", clan "Red" and text "hi" the line is "7§^9^¬Red¬hi". The ^9^
                    // text equals serverMessages.clanMessage.
                    lock (outgoingMessages) outgoingMessages.Add(userIds + "§" + "^9^¬" + clanName + "¬" + text);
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
                    lock (outgoingMessages) outgoingMessages.Add(userIds + "§" + flag + "¬" + flagValue);
                }
            }
            catch { }
        }
        /// <summary>
        /// Copies and empties the list under one lock, so each received line is returned once. With
        /// nothing waiting, the list is empty.
        /// </summary>
        public List<string> getMessages()
        {
            try
            {
                lock (receivedMessages)
                {
                    List<string> temp = new List<string>(receivedMessages);
                    receivedMessages.Clear();
                    return temp;
                }
            }
            catch { return new List<string>(); }
        }
        public void close()
        {
            try
            {
                if (serverConnected)
                {
                    // Queues the sign-off line; the thread sends it, then closes the socket and
                    // ends.
                    lock (outgoingMessages) { outgoingMessages.Add("2§"); serverConnected = false; }
                }
            }
            catch { }
        }
    }
}
