using System;
using System.IO;
using System.Reflection;

namespace SolvoZa
{
    /// <summary>
    /// Версия и дата сборки запущенной программы
    /// </summary>
    public static class AssemblyInfo
    {
        static Assembly Program => Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();

        public static Version Version => Program.GetName().Version;

        public static DateTime DateTime => File.GetLastWriteTime(Program.Location);

        public static string Product =>
            Program.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? Program.GetName().Name;
    }
}
