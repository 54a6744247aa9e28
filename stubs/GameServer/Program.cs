// Stand-in for the game's servers: dotnet run --project stubs/GameServer -- COMMANDPORT CHATPORT
using System;
using System.Threading;

namespace GameServer
{
    class Program
    {
        static void Main(string[] args)
        {
            server gameServer = new server(int.Parse(args[0]), int.Parse(args[1]));
            Console.WriteLine("listening on 127.0.0.1: commands " + gameServer.commandPort + ", chat " + gameServer.chatPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
