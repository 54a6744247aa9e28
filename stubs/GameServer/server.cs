// Stand-in for the game's command and chat servers: it keeps no accounts or game data. The
// command port signs in, refuses what has no session and echoes everything else; the chat
// port hands every line to every open connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class server
    {
        readonly TcpListener commandListener, chatListener;
        readonly List<StreamWriter> chatWriters = new List<StreamWriter>();
        int lastSessionId;

        /// <summary>
        /// Port 0 lets the system pick a free port; commandPort and chatPort tell which.
        /// </summary>
        public server(int commandPort, int chatPort)
        {
            commandListener = new TcpListener(IPAddress.Loopback, commandPort);
            chatListener = new TcpListener(IPAddress.Loopback, chatPort);
            commandListener.Start();
            chatListener.Start();
            accept(commandListener, serveCommand);
            accept(chatListener, serveChat);
        }

        public int commandPort { get { return ((IPEndPoint)commandListener.LocalEndpoint).Port; } }
        public int chatPort { get { return ((IPEndPoint)chatListener.LocalEndpoint).Port; } }

        static void accept(TcpListener listener, Action<TcpClient> serve)
        {
            new Thread(() =>
            {
                for (; ; )
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() =>
                    {
                        try { serve(client); }
                        catch (Exception e) { Console.WriteLine("connection ended: " + e.Message); }
                        finally { client.Close(); }
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// One command a connection: read "tag|values|session", answer one line, read the
        /// client's "+".
        /// </summary>
        void serveCommand(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
            string line = reader.ReadLine();
            Console.WriteLine("command < " + line);
            string answer = answerTo(line);
            Console.WriteLine("command > " + answer);
            writer.WriteLine(answer);
            reader.ReadLine();
        }

        string answerTo(string line)
        {
            string[] parts = line.Split('|');
            string tag = parts[0];
            string values = string.Join("|", parts, 1, parts.Length - 2);
            string session = parts[parts.Length - 1];
            if (tag == "eb1y0")
            {
                // values: ID;username;password;version;googleID;prefferedName
                if (values.Split(';')[2] == "")
                {
                    return "$3$";
                }
                return Interlocked.Increment(ref lastSessionId) + ";" + values;
            }
            if (session == "0")
            {
                return "$3$";
            }
            return line;
        }

        void serveChat(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
            lock (chatWriters) chatWriters.Add(writer);
            try
            {
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Console.WriteLine("chat < " + line);
                    lock (chatWriters)
                    {
                        Console.WriteLine("chat > " + line + " (to " + chatWriters.Count + " connections)");
                        foreach (StreamWriter each in chatWriters)
                        {
                            try { each.WriteLine(line); }
                            catch (IOException) { }
                        }
                    }
                }
            }
            finally
            {
                lock (chatWriters) chatWriters.Remove(writer);
            }
        }
    }
}
