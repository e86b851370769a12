// Stand-in for SQL Server: speaks TDS on 127.0.0.1 and runs the SQL on SQLite.
// This file: command line entry, `SqlServer.exe <db file> <port> [file.sql ...]`.
using System;
using System.Linq;
using System.Threading;

namespace SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port;
            if (args.Length < 2 || !int.TryParse(args[1], out port))
            {
                Console.Error.WriteLine("usage: SqlServer.exe <db file> <port> [file.sql ...]");
                return 2;
            }
            var server = Server.Start(args[0], port, args.Skip(2).ToArray());
            Console.WriteLine("listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
