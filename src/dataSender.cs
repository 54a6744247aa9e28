using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace dataCenter
{
    class dtcnt_zehyivon
    {
        static int maxCommandAttempts = 3;
        public static string dtcnt_cukvgwtz = "";
        public static int dtcnt_jpnztjbt = 0;
        public static string dtcnt_sgvtvzgw = "0";

        public static void Init(string host, int port, int maxAttempts)
        {
            maxCommandAttempts = maxAttempts;
            dtcnt_cukvgwtz = host;
            dtcnt_jpnztjbt = port;
        }

        /// <summary>
        /// Opens a new connection per command, appends "|" and the session id, reads one reply line
        /// and answers "+" before closing. Any failure returns "$5$".
        /// </summary>
        static string sendCommand(string command, string host, int port, string sessionId)
        {
            String t = command;
            t += "|" + sessionId;
            String temp = "";

            try
            {
                TcpClient tcpClient = new TcpClient(host, port);
                tcpClient.SendTimeout = 15000;
                tcpClient.ReceiveTimeout = 15000;
                NetworkStream networkStream = tcpClient.GetStream();

                Byte[] sendBytes = Encoding.UTF8.GetBytes(t + Environment.NewLine);
                networkStream.Write(sendBytes, 0, sendBytes.Length);
                networkStream.Flush();

                StreamReader sr = new StreamReader(networkStream, Encoding.UTF8);
                temp = sr.ReadLine();  
                sendBytes = Encoding.UTF8.GetBytes("+" + Environment.NewLine);
                networkStream.Write(sendBytes, 0, sendBytes.Length);
                networkStream.Flush();
                networkStream.Close();
                tcpClient.Close();
            }
            catch (Exception)
            {
                temp = "$5$";
            }

            return temp;
        }

        /// <summary>
        /// Tries up to maxCommandAttempts times, sleeping 200 ms after each failed try, and records
        /// the outcome on the entry whose dtcntywcrm equals flg.
        /// </summary>
        public static string dtcntnuhxi(string command, int flg, bool lg)
        {

            string serverResponse = "NA";
            
            for (int i = 0; i < maxCommandAttempts; i++)
            {
                try
                {
                    serverResponse = sendCommand(command, dtcnt_cukvgwtz, dtcnt_jpnztjbt, dtcnt_sgvtvzgw);

                    // "$5$" marks a connection failure, so only these replies stop the retries;
                    // "NA" stays if every attempt fails.
                    if (serverResponse != "NA" && serverResponse != "$5$")
                    {
                        // ElementAt(0) throws when no entry matches flg; the catch then treats the
                        // attempt as failed and retries.
                        dataSender.dtcntpdkay request = dataSender.dtcnteqzer.Where(x => x.dtcntywcrm == flg).ElementAt(0);
                        // Replies starting "$3$" or "$0$", or empty, are stored with outcome -1;
                        // everything else is 1.
                        if (serverResponse.StartsWith("$3$") || serverResponse.StartsWith("$0$") || serverResponse == "")
                        {
                            request.dtcntfonlw = -1;
                        }
                        else
                        {
                            request.dtcntfonlw = 1;
                            if (lg)
                            {
                                // For login replies the first ';' field becomes the session id
                                // sent with later commands, and the fourth field with its ';' is
                                // cut from the stored reply. A reply with fewer than four fields
                                // throws and is retried.
                                dtcnt_sgvtvzgw = serverResponse.Split(';')[0];
                                serverResponse = serverResponse.Replace(serverResponse.Split(';')[3] + ";", "");
                            }
                        }                        
                        request.dtcntdvcsv = serverResponse;

                        break;
                    }
                }
                catch
                {
                }
                Thread.Sleep(200);
            }
            return serverResponse;
        }
    }
    public struct serverMessages
    {
        public static string friendRequest = "^1^";
        public static string friendDeleteYou = "^2^";
        public static string clanForceExit = "^3^";
        public static string friendRequestAccept = "^4^";
        public static string inviteToClan = "^5^";
        public static string inviteToRoom = "^6^";
        public static string changeStatus = "^7^";
        public static string changeDisplayName = "^8^";
        public static string clanMessage = "^9^";
    }
}
