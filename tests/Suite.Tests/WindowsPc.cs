using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.CSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Suite.Tests
{
    /// <summary>
    /// What the tests share: the suite's builds, and the Windows PC of stubs/windows-pc.sh, whose
    /// C:\ is "/" of a throwaway overlay.
    /// </summary>
    static class WindowsPc
    {
        static readonly string Root = FindRoot();

        static string FindRoot()
        {
            if (Environment.GetEnvironmentVariable("WINPC_WEB") == null)
                throw new InvalidOperationException("Run the tests inside stubs/windows-pc.sh (see README.md).");
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Suite.slnx")))
                dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>The folder of a part's build, such as 004_CloseUp.</summary>
        public static string Build(string part)
        {
            string configuration = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name;
            return Path.Combine(Root, part, "src", "bin", configuration, "net48");
        }

        /// <summary>A fresh folder of the Windows PC, such as "/EvveliaRepuestos".</summary>
        public static string Folder(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            return Directory.CreateDirectory(path).FullName;
        }

        /// <summary>
        /// Places a program with that file version that prints "name version started" and adds the
        /// line to /tmp/started.log.
        /// </summary>
        public static void PlaceProgram(string path, string version = "1.0.0.0")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string line = Path.GetFileNameWithoutExtension(path) + " " + version + " started";
            string source = "[assembly: System.Reflection.AssemblyFileVersion(\"" + version + "\")]\n" +
                "class Program { static void Main() { System.Console.WriteLine(\"" + line + "\"); " +
                "System.IO.File.AppendAllText(\"/tmp/started.log\", \"" + line + "\\n\"); } }";
            var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = path };
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
            Assert.False(result.Errors.HasErrors);
            File.Delete("/tmp/started.log");
        }

        public static string Started()
        {
            return File.Exists("/tmp/started.log") ? File.ReadAllText("/tmp/started.log") : "";
        }

        /// <summary>
        /// A running native process of that name (a copy of sleep, in /tmp or at the path given), as
        /// Windows shows a program. Like a running program on Windows, its file can't be overwritten.
        /// </summary>
        public static Process StartNamed(string name, string path = null)
        {
            string copy = path ?? Path.Combine("/tmp", name);
            File.Copy("/bin/sleep", copy, true);
            Process.Start("chmod", "+x \"" + copy + "\"").WaitForExit();
            var process = Process.Start(new ProcessStartInfo(copy, "120") { UseShellExecute = false });
            WaitFor(() => Process.GetProcessesByName(name).Any(), 5000);
            return process;
        }

        /// <summary>Without a connection to the host, until disposed: it leaves the stand-in's hosts file.</summary>
        public static IDisposable Offline(string host = "www.google.com")
        {
            string hosts = File.ReadAllText("/etc/hosts");
            File.WriteAllText("/etc/hosts", hosts.Replace(" " + host, ""));
            // Each start of a program looks the name up anew; the test process would reuse its answer.
            System.Net.ServicePointManager.DnsRefreshTimeout = 0;
            return new Restore(() => File.WriteAllText("/etc/hosts", hosts));
        }

        class Restore : IDisposable
        {
            readonly Action action;
            public Restore(Action action) { this.action = action; }
            public void Dispose() { action(); }
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                System.Threading.Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>Runs a program with mono from the working folder "/", as its start command does.</summary>
        public static Process Start(string exe, string arguments = "", bool input = false)
        {
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = "/",
                RedirectStandardOutput = true,
                RedirectStandardInput = input,
            };
            return Process.Start(info);
        }

        /// <summary>Runs a program to its end and returns what it printed.</summary>
        public static string Run(string exe, string arguments = "")
        {
            using (var process = Start(exe, arguments))
            {
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), exe + " did not end");
                return output;
            }
        }
    }
}
