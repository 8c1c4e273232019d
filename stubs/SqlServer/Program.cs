// Stands in for starting SQL Server: `mono SqlServer.exe <port> <database file>` serves the database on 127.0.0.1 until killed.
using System;
using System.Threading;

namespace SqlServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            var server = new TdsServer(args[1], int.Parse(args[0]));
            server.Start();
            Console.WriteLine("SqlServer listening on 127.0.0.1:" + server.Port + " for " + System.IO.Path.GetFullPath(args[1]));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
