// Stand-in for the game's ranking server (ranking.cgi): keeps the posted scores while it runs and
// answers every form POST with the ranking as the XML that the game's Ranking client reads.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Numerics;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace RankingServer
{
    internal static class Program
    {
        private const int DefaultPort = 5180;

        private static readonly List<XElement> Entries = new List<XElement>();

        /// <summary>Options: --port N, the port it listens on at 127.0.0.1.</summary>
        private static void Main(string[] args)
        {
            int at = Array.IndexOf(args, "--port");
            int port = at >= 0 && at + 1 < args.Length ? int.Parse(args[at + 1]) : DefaultPort;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("ranking server listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath.EndsWith("ranking.cgi", StringComparison.Ordinal))
                {
                    Answer(context);
                }
                else
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                }
            }
        }

        /// <summary>mode=regist keeps a non-empty name with a score of digits; every answer carries the result and, with OK, the ranking.</summary>
        private static void Answer(HttpListenerContext context)
        {
            NameValueCollection form;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                form = HttpUtility.ParseQueryString(reader.ReadToEnd());
            }
            string result = "OK";
            if (form["mode"] == "regist")
            {
                string name = form["name"];
                string score = form["score"];
                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(score) || !score.All(char.IsAsciiDigit))
                {
                    result = "ERROR";
                }
                else
                {
                    Entries.Add(new XElement("ranking",
                        new XAttribute("date", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")),
                        new XAttribute("name", name),
                        new XAttribute("score", score),
                        new XAttribute("host", context.Request.RemoteEndPoint.Address.ToString())));
                }
            }
            var answer = new XElement("rankings", new XElement("result", result));
            if (result == "OK")
            {
                answer.Add(Entries.OrderByDescending(e => BigInteger.Parse((string)e.Attribute("score"))));
            }
            byte[] body = Encoding.UTF8.GetBytes(answer.ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
