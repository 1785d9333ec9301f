/*
 * Starts the indicator script under bash with a per-instance port name and the caller's arguments.
 * It then waits for a file named after that port to appear in the working folder before returning.
 * Dispose kills the process if it is still running and waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace ElleTra.Tests
{
    /// <summary>Starts stubs/indicator/start.sh on a fresh COM link in the current folder.</summary>
    sealed class IndicatorStandIn : IDisposable
    {
        /// <summary>
        /// Shared by all instances; Interlocked keeps port names distinct when tests construct
        /// instances at the same time.
        /// </summary>
        static int _next;
        readonly Process _process;

        public string Port { get; }

        public IndicatorStandIn(string arguments)
        {
            // Example: process id 123456 gives 456 * 100 = 45600, and the first instance adds 1,
            // giving "COM45601".
            Port = "COM" + (Process.GetCurrentProcess().Id % 1000 * 100 + Interlocked.Increment(ref _next));
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output folder until the solution file is found. TrimEnd('/') makes
            // GetDirectoryName drop a real folder and not just a trailing slash.
            while (!File.Exists(Path.Combine(root, "ElleTra.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            _process = Process.Start(new ProcessStartInfo("bash",
                $"{Path.Combine(root, "stubs/indicator/start.sh")} {Port} {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Directory.GetCurrentDirectory()
            });
            // Polls for at most 100 * 50 ms = 5 s. If the file never appears, the constructor
            // still returns after the extra 200 ms wait, and the failure shows up later as a
            // connection error.
            for (int i = 0; i < 100 && !File.Exists(Port); i++)
                Thread.Sleep(50);
            Thread.Sleep(200);
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.WaitForExit();
        }
    }
}
