/*
 * Picks the UI culture from a saved autosave XML file, then starts the main form with a splash
 * screen and an update service; the culture is set first so the form is built in the chosen
 * language.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using SolvoZa;

namespace ElleTra
{
    static class Program
    {
        /// <summary>
        /// The file sits beside the executable, so App.exe in its startup folder gives
        /// App.autosave.xml there.
        /// </summary>
        internal static readonly string AutosavePath = Path.Combine(
            Application.StartupPath,
            Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".autosave.xml");

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main() {

            //Установка культуры
            InitializeCulture();           

            EsApplication.UseUpdateService("elletra", "");
            EsApplication.RunWithSplash<MainForm>();     
        }

        private static void InitializeCulture()
        {
            CultureSettings settings = null;
            CultureInfo culture = null;

            if (File.Exists(AutosavePath))
            {
                settings = Serializer.Deserialize<CultureSettings>(AutosavePath);
            }

            try
            {
                // An unknown culture name throws here and is swallowed, which leaves culture null.
                if (!String.IsNullOrEmpty(settings?.Language))
                    culture = CultureInfo.GetCultureInfo(settings.Language);
            }
            catch { }

            if (culture != null)
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            else if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName != "ru")
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en");
            }
        }
    }
}
