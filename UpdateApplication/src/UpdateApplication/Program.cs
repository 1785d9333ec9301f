/*
 * Runs an update routine from a library in its own folder, passing along the first argument, then
 * deletes that folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UpdateApplication
{
    class Program
    {
        static void Main(string[] args)
        {
            // With no argument it returns before the try, so the folder is kept.
            if (args == null || args.Length < 1) { return; }

            try
            {
                InvokeUpdate(args[0]);
            }
            finally
            {
                // Runs even if the update throws, so the folder is still removed.
                SelfAnnihilate();
            }
        }

        static void InvokeUpdate(string detailsPath)
        {
            Assembly
                .LoadFile(Path.Combine(Location, "EsApplication.dll"))
                .GetType("SolvoZa.Update.Updater")
                .GetMethod("Update")
                .Invoke(null, new string[] { detailsPath });
        }

        static void SelfAnnihilate()
        {
            // The ten-second timeout lets this process exit first, so rd can delete the folder
            // holding its own executable.
            Process.Start(new ProcessStartInfo
            {
                FileName = "cmd",
                Arguments = @"/c timeout 10 & rd /s /q """ + Location + @"""",
                WindowStyle = ProcessWindowStyle.Hidden
            });
        }

        static string Location => AppDomain.CurrentDomain.BaseDirectory;
    }
}
