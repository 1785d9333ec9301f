/*
 * Tests the updater in two parts: Updater.Start, which reads a service laid out as a local folder
 * reached through a file URI, and the separate UpdateApplication program, which runs under mono.
 * Each test builds its own folders under the temp path and deletes them at the end. The first two
 * tests check that no update starts for an equal version and that a bad file list throws. The last
 * test runs the update program from a details file and checks the copied files, the restart and
 * the removal of the updater's folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SolvoZa.Update;
using Xunit;

namespace ElleTra.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// Walks up one parent folder at a time from the test binaries until it reaches the folder
        /// holding ElleTra.sln, so the stub scripts are found from any output folder.
        /// </summary>
        static string Root()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "ElleTra.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            return root;
        }

        /// <summary>
        /// A GUID name gives each call its own empty folder, so tests and repeated runs do not
        /// share files.
        /// </summary>
        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void TheCheckWithNoNewerVersionStartsNothing()
        {
            string service = NewFolder();
            Directory.CreateDirectory(Path.Combine(service, "elletra"));
            File.WriteAllText(Path.Combine(service, "elletra", "version.txt"), "1.2.3.4");

            Assert.False(Updater.Start(new Uri(service).AbsoluteUri, "elletra", new Version(1, 2, 3, 4)));
            Assert.False(Directory.Exists(Path.Combine(Path.GetTempPath(), "elletra-update-1.2.3.4")));
            Directory.Delete(service, true);
        }

        [Fact]
        public void FilesNamedOutsideTheUpdateAreRefused()
        {
            string service = NewFolder();
            Directory.CreateDirectory(Path.Combine(service, "elletra", "files"));
            File.WriteAllText(Path.Combine(service, "elletra", "version.txt"), "99.0");
            // The list names one path that climbs out of the update folder and one file the
            // service lacks; either can make Start throw.
            File.WriteAllText(Path.Combine(service, "elletra", "files.txt"), "../outside.txt\nmissing.txt\n");
            File.WriteAllText(Path.Combine(service, "elletra", "outside.txt"), "x");
            // Removing a leftover folder first keeps an earlier run from failing the check on
            // outside.txt.
            string folder = Path.Combine(Path.GetTempPath(), "elletra-update-99.0");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);

            Assert.ThrowsAny<Exception>(() => Updater.Start(new Uri(service).AbsoluteUri, "elletra", new Version(1, 0)));
            Assert.False(File.Exists(Path.Combine(folder, "outside.txt")));
            Directory.Delete(folder, true);
            Directory.Delete(service, true);
        }

        [Fact]
        public void UpdateApplicationAppliesTheUpdateRestartsTheProgramAndRemovesItsFolder()
        {
            string target = NewFolder(), source = NewFolder(), updater = NewFolder();
            File.WriteAllText(Path.Combine(target, "ElleTra.exe.config"), "mine");
            File.WriteAllText(Path.Combine(target, "data.txt"), "old");
            Directory.CreateDirectory(Path.Combine(source, "en"));
            File.WriteAllText(Path.Combine(source, "data.txt"), "new");
            File.WriteAllText(Path.Combine(source, "en", "strings.txt"), "en");
            string program = Path.Combine(target, "program.sh");
            // When the script runs, it writes a file named restarted beside itself, which shows
            // that the program was started again.
            File.WriteAllText(program, "#!/bin/sh\necho started > \"$(dirname \"$0\")/restarted\"\n");
            Process.Start("chmod", "+x " + program).WaitForExit();
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in new[] { "UpdateApplication.exe", "EsApplication.dll" })
                File.Copy(Path.Combine(bin, file), Path.Combine(updater, file));
            string details = Path.Combine(updater, "update.details");
            File.WriteAllLines(details, new[] { "Process=999999", "Source=" + source, "Target=" + target, "Program=" + program });

            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(updater, "UpdateApplication.exe")}\" \"{details}\"") { UseShellExecute = false };
            // Putting the stubs/update folder first on PATH makes any command the updater runs by
            // name resolve to a stub.
            start.EnvironmentVariables["PATH"] = Path.Combine(Root(), "stubs", "update") + ":" + Environment.GetEnvironmentVariable("PATH");
            using (Process process = Process.Start(start))
                Assert.True(process.WaitForExit(30000));

            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "data.txt")));
            Assert.Equal("en", File.ReadAllText(Path.Combine(target, "en", "strings.txt")));
            // The source has no config file, so the target's own copy must survive the update.
            Assert.Equal("mine", File.ReadAllText(Path.Combine(target, "ElleTra.exe.config")));
            // The restart and the folder removal can finish after the process exits, so this polls
            // up to 150 times at 100 ms, about 15 seconds, for both.
            for (int i = 0; i < 150 && (Directory.Exists(updater) || !File.Exists(Path.Combine(target, "restarted"))); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(Path.Combine(target, "restarted")));
            Assert.False(Directory.Exists(updater));
            Directory.Delete(target, true);
            Directory.Delete(source, true);
        }
    }
}
