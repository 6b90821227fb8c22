// Stands in for the vision server (a VisionMaster program) that HikMV sends its commands to over TCP,
// listening on 127.0.0.1 at the port of the RT's setting <name>.Port. Each command line "T<n>" runs
// flow n, which finds its mark at x = 1.5 n, y = -0.5 n and answers "OK_<n>:<x>,<y>"; any other line
// is answered "NG". While Hung (a program that stopped) it reads commands without answering.
// Start: mono VisionServer.exe [port], 8780 by default (the setting Vision1.Port); Enter stops it
// (with no input, as in the background, it runs until killed).
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace VisionServer
{
    public class VisionServer
    {
        private readonly TcpListener _listener;

        public VisionServer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public bool Hung { get; set; }

        public void Start()
        {
            _listener.Start();
            new Thread(Accept) { Name = "Vision server", IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Answer(client)) { Name = "Vision client", IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // stopped
            }
        }

        private void Answer(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var reader = new StreamReader(client.GetStream());
                    var writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                    string command;
                    while ((command = reader.ReadLine()) != null)
                    {
                        if (!Hung)
                            writer.WriteLine(Run(command));
                    }
                }
                catch (IOException)
                {
                    // the RT closed the link
                }
            }
        }

        private static string Run(string command)
        {
            var flow = Regex.Match(command, @"^T(\d+)$");
            if (!flow.Success)
                return "NG";
            int n = int.Parse(flow.Groups[1].Value);
            return string.Format(CultureInfo.InvariantCulture, "OK_{0}:{1},{2}", n, 1.5 * n, -0.5 * n);
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8780;
            var server = new VisionServer(port);
            server.Start();
            Console.WriteLine($"Vision server on 127.0.0.1:{port}; Enter stops it");
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            server.Stop();
        }
    }
}
