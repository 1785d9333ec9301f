using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SolvoZa.Update
{
    /// <summary>
    /// Применяет загруженное обновление (вызывается из UpdateApplication): ждёт завершения
    /// программы, заменяет её файлы новыми и запускает её снова.
    /// Файл сведений - строки "ключ=значение": Process, Source, Target, Program.
    /// </summary>
    public static class Updater
    {
        public static void Update(string detailsPath)
        {
            // Lines are split at the first '=', so values may contain '='. Lines without '=' are
            // skipped, and a repeated key makes ToDictionary throw.
            Dictionary<string, string> details = File.ReadAllLines(detailsPath)
                .Where(line => line.Contains("="))
                .ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));

            try
            {
                // Files can be replaced only after the program has exited. GetProcessById throws
                // ArgumentException when no process has that id.
                Process.GetProcessById(int.Parse(details["Process"])).WaitForExit();
            }
            catch (ArgumentException)
            {
                // the program has already exited
            }

            string source = details["Source"], target = details["Target"];
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Keeps each file's path relative to source, e.g. source\sub\a.dll becomes
                // target\sub\a.dll.
                string destination = Path.Combine(target, file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                File.Copy(file, destination, true);
            }

            Process.Start(new ProcessStartInfo(details["Program"]) { WorkingDirectory = target });
        }

        /// <summary>
        /// Проверяет, есть ли у службы обновлений версия программы новее текущей; если есть,
        /// загружает её во временную папку, готовит UpdateApplication и запускает его.
        /// Служба - адрес (http:// или file://), по которому лежат name/version.txt (версия),
        /// name/files.txt (список файлов) и сами файлы в name/files/.
        /// </summary>
        /// <returns>true, если обновление запущено и программе следует завершиться</returns>
        internal static bool Start(string address, string name, Version current)
        {
            var service = new Uri(new Uri(address.TrimEnd('/') + "/"), name + "/");
            using (var client = new System.Net.WebClient())
            {
                Version latest = Version.Parse(client.DownloadString(new Uri(service, "version.txt")).Trim());
                // An equal or older version means there is nothing to update.
                if (latest <= current)
                    return false;

                // The folder is named by version, so a repeated download of the same version
                // reuses it and overwrites its files.
                string folder = Path.Combine(Path.GetTempPath(), name + "-update-" + latest);
                string files = Path.Combine(folder, "files");
                Directory.CreateDirectory(files);
                foreach (string file in client.DownloadString(new Uri(service, "files.txt")).Split('\n').Select(f => f.Trim()).Where(f => f.Length > 0))
                {
                    string destination = Path.GetFullPath(Path.Combine(files, file));
                    // An entry that resolves outside the files folder, such as "..\x", stops the
                    // update by throwing. The caller's catch then keeps the installed version.
                    if (!destination.StartsWith(Path.GetFullPath(files) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                        throw new InvalidDataException("File outside the update: " + file);
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    client.DownloadFile(new Uri(service, "files/" + file), destination);
                }

                string entry = System.Reflection.Assembly.GetEntryAssembly().Location;
                string target = Path.GetDirectoryName(entry);
                // The updater and this library are copied and run from the temporary folder, so
                // the copies in the program folder can be overwritten.
                foreach (string file in new[] { "UpdateApplication.exe", "EsApplication.dll" })
                    File.Copy(Path.Combine(target, file), Path.Combine(folder, file), true);
                string details = Path.Combine(folder, "update.details");
                File.WriteAllLines(details, new[]
                {
                    "Process=" + Process.GetCurrentProcess().Id,
                    "Source=" + files,
                    "Target=" + target,
                    "Program=" + entry
                });
                // The path is quoted because the temporary folder may contain spaces.
                Process.Start(new ProcessStartInfo(Path.Combine(folder, "UpdateApplication.exe"), "\"" + details + "\"") { UseShellExecute = false });
                return true;
            }
        }
    }
}
