using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;

namespace YukkuriAttack02.Tests
{
    /// <summary>The ranking server stand-in, started on a free port of its own.</summary>
    internal sealed class RankingServer : IDisposable
    {
        private readonly Process server;

        public RankingServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "RankingServer.dll"));
            start.ArgumentList.Add("--port");
            start.ArgumentList.Add(Port.ToString());
            server = Process.Start(start);
            // It prints one line once it listens.
            server.StandardOutput.ReadLine();
        }

        public int Port { get; }

        /// <summary>The page address that makes the game post to this server.</summary>
        public string Source => "http://127.0.0.1:" + Port + "/YukkuriAttack02.html";

        /// <summary>Posts a score as another player would.</summary>
        public void Post(string name, string score)
        {
            using (var client = new HttpClient())
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["name"] = name, ["score"] = score, ["mode"] = "regist" });
                client.PostAsync("http://127.0.0.1:" + Port + "/ranking.cgi", form).Result.EnsureSuccessStatusCode();
            }
        }

        public void Dispose()
        {
            server.Kill();
            server.Dispose();
        }
    }
}
