using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace YukkuriAttack02.Tests
{
    /// <summary>
    /// Runs the game under the plug-in stand-in as a user does, with its own home folder so that
    /// its isolated storage starts empty.
    /// </summary>
    internal sealed class GameHost
    {
        public string Home { get; } = Directory.CreateTempSubdirectory("yukkuri").FullName;

        public string Source { get; set; }

        /// <summary>The folder the game runs from: the tests' own, or a copy with other stage data.</summary>
        private string package = AppContext.BaseDirectory;

        public string Out { get; private set; }

        public string Error { get; private set; }

        /// <summary>Feeds the commands, one a line, and waits for the host to stop.</summary>
        public GameHost Run(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.ArgumentList.Add(Path.Combine(package, "SilverlightHost.dll"));
            if (Source != null)
            {
                start.ArgumentList.Add("--source");
                start.ArgumentList.Add(Source);
            }
            start.Environment["HOME"] = Home;
            start.Environment.Remove("XDG_DATA_HOME");
            using (Process host = Process.Start(start))
            {
                var output = host.StandardOutput.ReadToEndAsync();
                var error = host.StandardError.ReadToEndAsync();
                foreach (string command in commands) host.StandardInput.WriteLine(command);
                host.StandardInput.Close();
                Assert.True(host.WaitForExit(120000), "the host did not stop");
                Out = output.Result;
                Error = error.Result;
                Assert.True(host.ExitCode == 0, "the host failed: " + Error);
            }
            return this;
        }

        /// <summary>Runs the game from a copy of its package that holds these stages instead.</summary>
        public GameHost WithStageData(string xml)
        {
            package = Directory.CreateTempSubdirectory("yukkuri-package").FullName;
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory))
            {
                File.Copy(file, Path.Combine(package, Path.GetFileName(file)));
            }
            Directory.CreateDirectory(Path.Combine(package, "Def"));
            File.WriteAllText(Path.Combine(package, "Def", "StageData.xml"), xml);
            return this;
        }

        /// <summary>Stores a best score in the game's isolated storage, which a first run creates.</summary>
        public GameHost WithBestScore(string score)
        {
            Run();
            string store = Directory.GetDirectories(Home, "AppFiles", SearchOption.AllDirectories)[0];
            File.WriteAllText(Path.Combine(store, "yukkuri02_highscore.txt"), score + "\n");
            return this;
        }

        /// <summary>The last page that show printed.</summary>
        public string LastPage
        {
            get
            {
                string[] pages = Out.Split("\n\n", StringSplitOptions.RemoveEmptyEntries);
                return pages[pages.Length - 1];
            }
        }
    }
}
