/*
 * Sends one-line text commands to a game server and hands the replies to callbacks on the Unity
 * main thread; each attempt uses its own TCP connection. A request method builds the command text
 * and can first remove older requests that have the same tag. It then adds a dtcntpdkay entry to
 * the static list dtcnteqzer and starts a thread running dtcnt_zehyivon.dtcntnuhxi. That thread
 * retries sendCommand and writes the state and reply onto the entry with the matching tag. The
 * cicle coroutine polls the list and runs the callback of each finished entry, which then removes
 * itself. Constructing a dataSender sets the host, port and attempt limit, so it must come before
 * any request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace dataCenter
{
    /// <summary>
    /// Static state shared by every request thread: the server set by Init, the attempt limit, and
    /// the session id appended to each command.
    /// </summary>
    class dtcnt_zehyivon
    {
        /// <summary>
        /// Replaced by Init. With 0 or less, the loop in dtcntnuhxi never runs, "NA" is returned
        /// and the entry stays pending.
        /// </summary>
        static int maxCommandAttempts = 3;
        public static string dtcnt_cukvgwtz = "";
        public static int dtcnt_jpnztjbt = 0;
        /// <summary>
        /// Session id sent with each command. It starts as "0", login sets it back to "0", and a
        /// successful login reply replaces it with the reply's first field.
        /// </summary>
        public static string dtcnt_sgvtvzgw = "0";

        /// <summary>
        /// These fields are static, so the last dataSender constructed decides the host, port and
        /// attempt limit for all requests.
        /// </summary>
        public static void Init(string host, int port, int maxAttempts)
        {
            maxCommandAttempts = maxAttempts;
            dtcnt_cukvgwtz = host;
            dtcnt_jpnztjbt = port;
        }

        /// <summary>
        /// Writes the command, '|', the session id and Environment.NewLine, reads one reply line,
        /// then answers with a "+" line. Command "X|5" with session "0" goes out as "X|5|0". Any
        /// exception, a 15 s timeout included, yields "$5$", which dtcntnuhxi counts as a failed
        /// attempt. The using declaration disposes the client on that path too.
        /// </summary>
        static string sendCommand(string command, string host, int port, string sessionId)
        {
            String temp = "";

            try
            {
                using TcpClient tcpClient = new TcpClient(host, port);
                // Each write and read is limited to 15 s. A slower server counts as a failed
                // attempt, and the next attempt opens a new connection.
                tcpClient.SendTimeout = 15000;
                tcpClient.ReceiveTimeout = 15000;
                NetworkStream networkStream = tcpClient.GetStream();

                Byte[] sendBytes = Encoding.UTF8.GetBytes(command + "|" + sessionId + Environment.NewLine);
                networkStream.Write(sendBytes, 0, sendBytes.Length);
                networkStream.Flush();

                // Only the first reply line is read; anything after it is ignored.
                StreamReader sr = new StreamReader(networkStream, Encoding.UTF8);
                // A connection closed without a reply line is a failure too.
                temp = sr.ReadLine() ?? "$5$";
                // An error while sending the "+" line also turns the result into "$5$". This
                // discards a reply that was already read, so the command is tried again.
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
        /// the outcome on the entry whose dtcntywcrm equals commTag.
        /// </summary>
        public static string dtcntnuhxi(string command, int commTag, bool isLogin)
        {

            // Only a starting value; sendCommand never returns "NA".
            string serverResponse = "NA";
            
            // If every attempt yields "$5$", the entry keeps its pending state. Neither callback
            // runs, and the entry stays in dtcnteqzer.
            for (int i = 0; i < maxCommandAttempts; i++)
            {
                try
                {
                    serverResponse = sendCommand(command, dtcnt_cukvgwtz, dtcnt_jpnztjbt, dtcnt_sgvtvzgw);

                    // Any other reply ends the retries, error replies included. The lookup takes
                    // the first entry with this tag, so when two requests of one kind are live,
                    // both threads write to the older entry.
                    if (serverResponse != "NA" && serverResponse != "$5$")
                    {
                        // ElementAt(0) throws when no entry matches commTag; the catch then treats
                        // the attempt as failed and retries.
                        dataSender.dtcntpdkay request = dataSender.dtcnteqzer.Where(x => x.dtcntywcrm == commTag).ElementAt(0);
                        // Replies starting with "$3$" or "$0$", and empty replies, set the error
                        // state, so onError runs later. Any other reply sets the success state and
                        // onSuccess runs.
                        if (serverResponse.StartsWith("$3$") || serverResponse.StartsWith("$0$") || serverResponse == "")
                        {
                            request.dtcntfonlw = (int)dataSender.dtcntjjnnt.dtcntvqwmrv;
                        }
                        else
                        {
                            request.dtcntfonlw = (int)dataSender.dtcntjjnnt.dtcntpmlpku;
                            if (isLogin)
                            {
                                // For login replies the first ';' field becomes the session id
                                // sent with later commands, and the fourth field and one ';' are
                                // cut from the stored reply. A reply with fewer than four fields
                                // throws and is retried.
                                List<string> fields = serverResponse.Split(';').ToList();
                                // For example, the reply "S1;a;b;c;d" makes the session id "S1"
                                // and the stored reply "S1;a;b;d".
                                dtcnt_sgvtvzgw = fields[0];
                                fields.RemoveAt(3);
                                serverResponse = string.Join(";", fields);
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
            // The request threads discard this value. Callers get the reply only through the entry
            // and its callbacks.
            return serverResponse;
        }
    }
    /// <summary>
    /// String constants. chatClient.sendTextToClan builds its line with the same text as
    /// clanMessage.
    /// </summary>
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
    public class dataSender
    {
        /// <summary>
        /// States are stored as ints in dtcntpdkay.dtcntfonlw. dtcntyufzko (0) marks a pending
        /// entry that cicle skips, dtcntpmlpku (1) selects the onSuccess wrapper, and dtcntvqwmrv
        /// (-1) selects the onError wrapper.
        /// </summary>
        public enum dtcntjjnnt
        {
            dtcntyufzko,
            dtcntpmlpku,
            dtcntvqwmrv = -1,
        }
        /// <summary>
        /// The values serve as the tags in dtcntywcrm, which dtcntnuhxi and overwriteCommand match
        /// on. Counting up from command1 = 1 makes login 2 and admGetRegId 56, so the explicit 57
        /// on getFollowers equals the value it would get anyway. Inserting a member before it
        /// shifts every later tag.
        /// </summary>
        private enum commands
        {
            command1 = 1,
            login,
            command3,
            command4,
            getUserData,
            setUserData,
            uploadPic,
            getPicsCount,
            getPic,
            likePic,
            changeInfo,
            deletePic,
            publicatePic,
            depublicatePic,
            getGalleryPic,
            command16,
            command17,
            checkIfClanExists,
            createClan,
            joinClan,
            quitClan,
            getUserIdByName,
            command23,
            command24,
            command25,
            command26,
            command27,
            command28,
            forceQuitClan,
            friendRequest,
            deleteFriend,
            command32,
            command33,
            getFriends,
            getClanCreator,
            checkIfFriend,
            friendRequestAccept,
            getClanRating,
            getClanPlayers,
            getTopClans,
            userAddLike,
            admDeletePic,
            admBanUser,
            getBlackList,
            addToBlackList,
            removeFromBlackList,
            getTopPlayers,
            changeLogin,
            admSetUserData,//admin change user data
            admSetPicData,//set gallery pic data
            admRecalcGalleryPics,//adm recalculate
            admRecalcUserLikes,
            win,//win likes
            changeStyle,
            admSetRegId,
            admGetRegId,
            getFollowers = 57,
            getFollowing,
            follow,
            noFollow,
            acceptFollower,
            deletefriendNew,
            getplayerFFcounts,
            banFollower,
            unbanFollower,
            getBannedFollowers,
            getOnline,
            getItems,
            setItems,
        }

        /// <summary>
        /// changeInfo sends the integer, so displayName goes out as "3".
        /// </summary>
        public enum paramsFlags
        {
            login = 1,
            password,
            displayName,
            userInfo,
        }

        /// <summary>
        /// The constructor starts this on parentScript, so it runs on the Unity main thread and so
        /// does every callback. Each pass iterates a ToList copy, because the callbacks remove
        /// entries from dtcnteqzer while it loops.
        /// </summary>
        private IEnumerator cicle()
        {
                while (true)
                {
                    if (dtcnteqzer.Count > 0)
                    {
                            dtcnteqzer.ToList().ForEach((x) =>
                        {
                            if (x.dtcntfonlw != (int)dtcntjjnnt.dtcntyufzko)
                            {
                            // Picks the callback whose key equals the entry's state and passes it
                            // the stored reply. For example, state -1 selects the onError wrapper.
                            x.dtcntydyrm.Where((xx) => xx.Key == x.dtcntfonlw).ElementAt(0).Value(x.dtcntdvcsv);
                            }
                        });
                    }

                // About 20 passes a second, so a finished reply waits up to 0.05 s for its
                // callback.
                yield return new WaitForSeconds(0.05f);
                }//infinite while end
        }

        /// <summary>
        /// One request in flight: its tag, state, reply text and worker thread, plus two callbacks
        /// keyed by the state that fires them.
        /// </summary>
        public class dtcntpdkay
        {
            dataSender ownerSender;
            public int dtcntfonlw, dtcntywcrm;//state, commTag

            private Thread runningThread;
            /// <summary>
            /// Aborts the worker thread; any exception from Abort is swallowed.
            /// </summary>
            public void Close()
            {
                try
                {
                    runningThread.Abort();
                }
                catch { }
            }

            /// <summary>
            /// Both callback wrappers call this after the user callback, so a delivered entry
            /// leaves the list and is not polled again.
            /// </summary>
            void removeSelf()
            {
                    dataSender.dtcnteqzer.Remove(this);
            }

            /// <summary>
            /// The constructor adds two pairs, keyed 1 and -1. cicle runs the first pair whose key
            /// equals dtcntfonlw.
            /// </summary>
            public HashSet<KeyValuePair<int, Action<string>>> dtcntydyrm = new HashSet<KeyValuePair<int, Action<string>>>();
            /// <summary>
            /// Reply stored by dtcntnuhxi and passed to the callback; empty until then.
            /// </summary>
            public string dtcntdvcsv = "";


            /// <summary>
            /// onSuccess or onError may be null; the wrapper then only removes the entry.
            /// </summary>
            public dtcntpdkay(dataSender owner, int commTag, int state, Action<string> onSuccess, Action<string> onError, Thread inRunningthread)
            {
                ownerSender = owner;
                dtcntywcrm = commTag;
                dtcntfonlw = state;
                runningThread = inRunningthread;

                dtcntydyrm.Add(new KeyValuePair<int, Action<string>>((int)dtcntjjnnt.dtcntpmlpku, (resultStr) => { if (onSuccess != null) onSuccess(resultStr); removeSelf();  }));
                dtcntydyrm.Add(new KeyValuePair<int, Action<string>>((int)dtcntjjnnt.dtcntvqwmrv, (resultStr) => { if (onError != null) onError(resultStr); removeSelf(); }));
            }
        }

        /// <summary>
        /// Shared by all dataSender instances. Request methods add an entry before starting its
        /// thread, so the thread can find the entry by tag.
        /// </summary>
        public static List<dtcntpdkay> dtcnteqzer = new List<dtcntpdkay>();


        /// <summary>
        /// Separator and token pairs, applied in list order by coding and by encoding.
        /// </summary>
        List<KeyValuePair<string, string>> pars = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Each instance starts its own polling coroutine. parentScript must stay active for
        /// callbacks to run, since Unity stops coroutines whose object is deactivated or destroyed.
        /// </summary>
        public dataSender(string IPRaw, int portRaw, MonoBehaviour parentScript, int maxAttempts)
        {
            dtcnt_zehyivon.Init(IPRaw, portRaw, maxAttempts);

            #region Параметры
            pars.Add(new KeyValuePair<string, string>("|", "$(1)"));
            pars.Add(new KeyValuePair<string, string>(",", "$(2)"));
            pars.Add(new KeyValuePair<string, string>(";", "$(3)"));
            pars.Add(new KeyValuePair<string, string>(":", "$(4)"));
            pars.Add(new KeyValuePair<string, string>("^", "$(5)"));
            pars.Add(new KeyValuePair<string, string>(".", "$(6)"));
            #endregion

            parentScript.StartCoroutine(cicle());
        }

        /// <summary>
        /// Replaces each separator with its token: "a;b.c" becomes "a$(3)b$(6)c".
        /// </summary>
        public string coding(string text)
        {
            string resultStr = text;
            foreach (var el in pars)
            {
                resultStr = resultStr.Replace(el.Key, el.Value);
            }

            return resultStr;
        }

        /// <summary>
        /// Maps tokens back to separators: "a$(3)b$(6)c" becomes "a;b.c".
        /// </summary>
        public string encoding(string text)
        {
            string resultStr = text;
            foreach (var el in pars)
            {
                resultStr = resultStr.Replace(el.Value, el.Key);
            }

            return resultStr;
        }

        /// <summary>
        /// Sends six ';'-joined fields with isLogin true, so a successful reply also sets the
        /// session id for later commands and trims the stored reply.
        /// </summary>
        public void login(string ID, string username, string password, string version, string googleID, string prefferedName, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            // Reset before the thread starts, so the login command itself carries session "0".
            dtcnt_zehyivon.dtcnt_sgvtvzgw = "0";

            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("eb1y0|" + ID + ";" + username + ";" + password + ";" + version + ";" + googleID + ";" + prefferedName, (int)commands.login, true));

            if (overwriteCommand)
            {
                // Iterates a copy so entries can be removed inside the loop. Each matching entry's
                // thread is aborted before removal, leaving only the new request's callbacks for
                // this tag.
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.login)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            // Added before trx.Start so that the lookup in dtcntnuhxi finds it. A missing entry
            // would count as a failed attempt.
            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.login, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }
        /// <summary>
        /// Tag 5; the command body is the user id alone.
        /// </summary>
        public void getUserData(string userID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("8xl4i|" + userID +"", (int)commands.getUserData, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getUserData)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getUserData, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// The deltas go out as decimal text, so -10 and 3 give "-10;3". Tag 6.
        /// </summary>
        public void setUserData(int diamondsDelta, int likesDelta, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("788sw|" + diamondsDelta.ToString() + ";" + likesDelta.ToString() + "", (int)commands.setUserData, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.setUserData)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.setUserData, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Fields go out as theme, data, date, likes and then the converted bytes, which is not the
        /// parameter order. Tag 7.
        /// </summary>
        public void uploadPic(string convertedBytes, string PicTheme, string picData, string picDate, string picLikes, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("c059o|" + PicTheme + ";" + picData + ";" + picDate + ";" + picLikes + ";" + convertedBytes, (int)commands.uploadPic, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.uploadPic)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.uploadPic, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 8; the body is the user id.
        /// </summary>
        public void getPicsCount(string userID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("05c9o|" + userID + "", (int)commands.getPicsCount, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getPicsCount)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getPicsCount, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }
        /// <summary>
        /// The body is user id, numDelta, picID and bytesOnly as "1" or "0": ("u", 2, "p", true)
        /// gives "u;2;p;1". Tag 9.
        /// </summary>
        public void getPic(string userID, int numDelta, string picID, bool bytesOnly, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("99x4y|" + userID + ";" + numDelta.ToString() + ";" + picID + ";" + (bytesOnly ? "1" : "0"), (int)commands.getPic, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getPic)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getPic, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Owner id, then picture id; tag 10.
        /// </summary>
        public void likePic(string ownerID, string picID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("x99ym|" + ownerID + ";" + picID + "", (int)commands.likePic, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.likePic)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.likePic, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// paramFlag is sent as its number, so password with value "x" gives "2;x". Tag 11.
        /// </summary>
        public void changeInfo(paramsFlags paramFlag, string paramValue, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("x12yg|" + ((int)paramFlag).ToString() + ";" + paramValue + "", (int)commands.changeInfo, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.changeInfo)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.changeInfo, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 12; the body is the picture id.
        /// </summary>
        public void deletePic(string picID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("g19ag|" + picID + "", (int)commands.deletePic, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.deletePic)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.deletePic, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 13; the body is the picture id.
        /// </summary>
        public void publicatePic(string picID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("n39ga|" + picID + "", (int)commands.publicatePic, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.publicatePic)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.publicatePic, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 14; the body is the picture id.
        /// </summary>
        public void depublicatePic(string picID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("l2uyt|" + picID + "", (int)commands.depublicatePic, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.depublicatePic)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.depublicatePic, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// delta, sortBy and the bytesOnly flag: (20, "likes", false) gives "20;likes;0". Tag 15.
        /// </summary>
        public void getGalleryPic(int delta, string sortBy, bool bytesOnly, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("iuq14|" + delta.ToString() + ";" + sortBy + ";" + (bytesOnly ? "1" : "0"), (int)commands.getGalleryPic, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getGalleryPic)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getGalleryPic, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 18; the body is the clan name.
        /// </summary>
        public void checkIfClanExists(string clanName, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("ygq12|" + clanName + "", (int)commands.checkIfClanExists, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.checkIfClanExists)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.checkIfClanExists, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Clan name and secret key joined by ';'; tag 19.
        /// </summary>
        public void createClan(string clanName, string clanSecretKey, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("ywe22|" + clanName + ";" + clanSecretKey + "", (int)commands.createClan, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.createClan)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.createClan, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Same body layout as createClan but under tag 20, so overwriting a join never cancels a
        /// create.
        /// </summary>
        public void joinClan(string clanName, string clanSecretKey, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("vve28|" + clanName + ";" + clanSecretKey + "", (int)commands.joinClan, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.joinClan)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.joinClan, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 21; the body is the clan name.
        /// </summary>
        public void quitClan(string clanName, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("pow94|" + clanName + "", (int)commands.quitClan, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.quitClan)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.quitClan, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 22; the body is the display name as given.
        /// </summary>
        public void getUserIdByName(string userDisplayName, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("jjaw2|" + userDisplayName + "", (int)commands.getUserIdByName, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getUserIdByName)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getUserIdByName, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// User id first, then clan name; tag 29.
        /// </summary>
        public void forceQuitClan(string userId, string clanName, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("iipot|" + userId + ";" + clanName + "", (int)commands.forceQuitClan, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.forceQuitClan)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.forceQuitClan, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 30; the body is the other user's id.
        /// </summary>
        public void friendRequest(string friendUserId, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("cxcqm|" + friendUserId + "", (int)commands.friendRequest, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.friendRequest)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.friendRequest, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 31, which is separate from deleteFriend2's tag 62, so overwriteCommand on one leaves
        /// the other alone.
        /// </summary>
        public void deleteFriend(string friendUserId, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("tttrz|" + friendUserId + "", (int)commands.deleteFriend, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.deleteFriend)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.deleteFriend, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 34; the body is the user id.
        /// </summary>
        public void getFriends(string userId, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("hhgap|" + userId + "", (int)commands.getFriends, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getFriends)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getFriends, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 35; the body is the clan name.
        /// </summary>
        public void getClanCreator(string clanName, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("bbnre|" + clanName + "", (int)commands.getClanCreator, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getClanCreator)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getClanCreator, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// userIdToCheck, then userIdWhereCheck; tag 36.
        /// </summary>
        public void checkIfFriend(string userIdToCheck, string userIdWhereCheck, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("jjhqr|" + userIdToCheck + ";" + userIdWhereCheck + "", (int)commands.checkIfFriend, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.checkIfFriend)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.checkIfFriend, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 37; the body is userIdWhoCall.
        /// </summary>
        public void friendRequestAccept(string userIdWhoCall, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("vbbew|" + userIdWhoCall + "", (int)commands.friendRequestAccept, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.friendRequestAccept)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.friendRequestAccept, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 38; the body is the clan name.
        /// </summary>
        public void getClanRating(string clanName, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("jjhgq|" + clanName + "", (int)commands.getClanRating, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getClanRating)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getClanRating, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// getPlayersNames goes out as the words "true" or "false", unlike the "1"/"0" flags of
        /// getPic. Tag 39.
        /// </summary>
        public void getClanPlayers(string clanName, bool getPlayersNames, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("ghfdp|" + clanName + ";" + (getPlayersNames ? "true" : "false") + "", (int)commands.getClanPlayers, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getClanPlayers)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getClanPlayers, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// maxResults is sent as decimal text; tag 40.
        /// </summary>
        public void getTopClans(int maxResults, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("gggdd|" + maxResults.ToString() + "", (int)commands.getTopClans, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getTopClans)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getTopClans, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// true sends "+1" and false sends "-1", so a like for "u" gives "u;+1". Tag 41.
        /// </summary>
        public void userAddLike(string userId, bool LikeOrDislike, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("ghtaa|" + userId + ";" + (LikeOrDislike ? "+1" : "-1") + "", (int)commands.userAddLike, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.userAddLike)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.userAddLike, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 43; banLevel is passed on as given after the user id.
        /// </summary>
        public void admBanUser(string userId, string banLevel, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("jjkre|" + userId + ";" + banLevel + "", (int)commands.admBanUser, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.admBanUser)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.admBanUser, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Owner id, then picture id; tag 42.
        /// </summary>
        public void admDeletePic(string userIdPicOwner, string picId, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("bbgtq|" + userIdPicOwner + ";" + picId + "", (int)commands.admDeletePic, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.admDeletePic)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.admDeletePic, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Does the steps that the earlier request methods each spell out, with the tag text and
        /// commTag passed in. Those steps are: build the command, cancel same-tag entries if asked,
        /// add the entry, then start the thread.
        /// </summary>
        private void act(string Tag, string values, Action<string> onSuccess, Action<string> onError, bool overwriteCommand, int commTag)
        {
            // With Tag "T", values "u;0;20" and session "0", the line sent is "T|u;0;20|0".
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi(Tag + "|" + values + "", commTag, false));
            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == commTag)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }
            dtcnteqzer.Add(new dtcntpdkay(this, commTag, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// The indexes are appended as decimal text: ("u", 0, 20) gives "u;0;20". Tag 57.
        /// </summary>
        public void getFollowers(string userID, int startIndex, int endIndex, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("nnbgt", userID + ";" + startIndex + ";" + endIndex, onSuccess, onError, overwriteCommand, (int)commands.getFollowers);
        }

        /// <summary>
        /// Same layout as getFollowers; tag 58.
        /// </summary>
        public void getFollowing(string userID, int startIndex, int EndIndex, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("nnbpl", userID + ";" + startIndex + ";" + EndIndex, onSuccess, onError, overwriteCommand, (int)commands.getFollowing);
        }

        /// <summary>
        /// Tag 59; the body is the user id.
        /// </summary>
        public void follow(string userID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("nnbda", userID + "", onSuccess, onError, overwriteCommand, (int)commands.follow);
        }

        /// <summary>
        /// Uses commands.noFollow, tag 60.
        /// </summary>
        public void dontFollow(string userID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("nnbzq", userID + "", onSuccess, onError, overwriteCommand, (int)commands.noFollow);
        }

        /// <summary>
        /// Tag 61; the body is the user id.
        /// </summary>
        public void acceptFollower(string userID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("hytrw", userID + "", onSuccess, onError, overwriteCommand, (int)commands.acceptFollower);
        }

        /// <summary>
        /// Tag 62, distinct from deleteFriend's 31.
        /// </summary>
        public void deleteFriend2(string userID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("hytrr", userID + "", onSuccess, onError, overwriteCommand, (int)commands.deletefriendNew);
        }

        /// <summary>
        /// Tag 63; the body is the user id.
        /// </summary>
        public void getPlayerFollowersFollowingCounts(string userID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("dsweq", userID + "", onSuccess, onError, overwriteCommand, (int)commands.getplayerFFcounts);
        }

        /// <summary>
        /// Tag 64; the body is the user id.
        /// </summary>
        public void banFollower(string userID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("bbvfr", userID + "", onSuccess, onError, overwriteCommand, (int)commands.banFollower);
        }

        /// <summary>
        /// Tag 65; the body is the user id.
        /// </summary>
        public void unbanFollower(string userID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("ooile", userID + "", onSuccess, onError, overwriteCommand, (int)commands.unbanFollower);
        }

        /// <summary>
        /// Index layout as in getFollowers; tag 66.
        /// </summary>
        public void getBannedFollowers(string userID, int startIndex, int endIndex, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("ytrcx", userID + ";" + startIndex + ";" + endIndex, onSuccess, onError, overwriteCommand, (int)commands.getBannedFollowers);
        }

        /// <summary>
        /// Sends the fixed body "0;"; tag 67.
        /// </summary>
        public void getOnlinePlayersCount(Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("gtonl", "0;", onSuccess, onError, overwriteCommand, (int)commands.getOnline);
        }

        /// <summary>
        /// Tag 68; the body is the user id.
        /// </summary>
        public void getPlayerItems(string userID, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("xcvsa", userID + "", onSuccess, onError, overwriteCommand, (int)commands.getItems);
        }

        /// <summary>
        /// User id, then itemsLine as given; tag 69.
        /// </summary>
        public void setPlayerItems(string userID, string itemsLine, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            act("xcvss", userID + ";" + itemsLine + "", onSuccess, onError, overwriteCommand, (int)commands.setItems);
        }

        /// <summary>
        /// Empty body: the command is the tag and '|' alone, so with session "0" the line reads the
        /// tag, then "||", then "0". Tag 44.
        /// </summary>
        public void getBlackList(Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("ffrew|" + "" + "", (int)commands.getBlackList, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getBlackList)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getBlackList, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 45; the body is the id to add.
        /// </summary>
        public void addToBlackList(string userIdToAdd, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("fvdqw|" + userIdToAdd + "", (int)commands.addToBlackList, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.addToBlackList)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.addToBlackList, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 46; the body is the id to remove.
        /// </summary>
        public void removeFromBlackList(string userIdToRemove, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("hhtec|" + userIdToRemove + "", (int)commands.removeFromBlackList, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.removeFromBlackList)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.removeFromBlackList, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// showLimit is sent as decimal text; tag 47.
        /// </summary>
        public void getTopPlayers(int showLimit, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("57n1t|" + showLimit + "", (int)commands.getTopPlayers, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.getTopPlayers)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.getTopPlayers, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// login, password and secretWord in that order; tag 48.
        /// </summary>
        public void changeLogin(string login, string password, string secretWord, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("fgret|" + login + ";" + password + ";" + secretWord + "", (int)commands.changeLogin, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.changeLogin)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.changeLogin, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Sent as diamonds, likes, userId, which is the reverse of the parameter order. Tag 49.
        /// </summary>
        public void admSetUserData(string userId, string likes, string diamonds, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("hhgzq|" + diamonds + ";" + likes + ";" + userId + "", (int)commands.admSetUserData, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.admSetUserData)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.admSetUserData, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Empty body, as in getBlackList; tag 51.
        /// </summary>
        public void admRecalcGalleryPics(Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("popte|" + "" + "", (int)commands.admRecalcGalleryPics, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.admRecalcGalleryPics)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.admRecalcGalleryPics, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Owner id, then picture id; tag 50.
        /// </summary>
        public void admSetPicData(string userIdOwner, string picId, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("jjjhq|" + userIdOwner + ";" + picId + "", (int)commands.admSetPicData, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.admSetPicData)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.admSetPicData, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 52; the body is the user id.
        /// </summary>
        public void admRecalcUserLikes(string userId, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("lacos|" + userId + "", (int)commands.admRecalcUserLikes, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.admRecalcUserLikes)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.admRecalcUserLikes, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// winLikes, then diamonds, as decimal text; tag 53.
        /// </summary>
        public void win(int winLikes, int diamonds, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("imwin|" + winLikes + ";" + diamonds + "", (int)commands.win, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.win)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.win, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Uses commands.changeStyle, tag 54; the body is the style as given.
        /// </summary>
        public void admChangeGameStyle(string style, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("eechs|" + style + "", (int)commands.changeStyle, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.changeStyle)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.changeStyle, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// User id, then regId; tag 55.
        /// </summary>
        public void admSetRegId(string userId, string regId, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("ddewq|" + userId + ";" + regId + "", (int)commands.admSetRegId, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.admSetRegId)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.admSetRegId, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }

        /// <summary>
        /// Tag 56; the body is the user id.
        /// </summary>
        public void admGetRegId(string userId, Action<string> onSuccess, Action<string> onError, bool overwriteCommand)
        {
            Thread trx = new Thread(() => dtcnt_zehyivon.dtcntnuhxi("ddeww|" + userId + "", (int)commands.admGetRegId, false));

            if (overwriteCommand)
            {
                dtcnteqzer.ToList().ForEach((x) =>
                {
                    if (x.dtcntywcrm == (int)commands.admGetRegId)
                    {
                        x.Close();
                        dtcnteqzer.Remove(x);
                    }
                });
            }

            dtcnteqzer.Add(new dtcntpdkay(this, (int)commands.admGetRegId, (int)dtcntjjnnt.dtcntyufzko, onSuccess, onError, trx));
            trx.Start();
        }
    }
}
