using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolvoZa
{
    /// <summary>
    /// Запуск программы: заставка, главное окно, окно "О программе", проверка обновлений
    /// </summary>
    public static class EsApplication
    {
        /// <summary>
        /// Показывает заставку, пока создаётся главное окно, затем запускает его
        /// </summary>
        public static void RunWithSplash<TForm>() where TForm : Form, new()
        {
            // These settings must be applied before any form is created, the splash included.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            TForm form;
            // The splash is disposed as soon as the main form's constructor returns, so it stays
            // on screen only while TForm is being built. Application.Run then receives the
            // finished form.
            using (Form splash = CreateBox(FormBorderStyle.None))
            {
                splash.StartPosition = FormStartPosition.CenterScreen;
                splash.Show();
                Application.DoEvents(); // Mono paints a shown form only when messages are processed
                form = new TForm();
            }
            Application.Run(form);
        }

        /// <summary>
        /// Окно "О программе": название, версия и дата сборки
        /// </summary>
        public static void ShowAboutBox()
        {
            using (Form about = CreateBox(FormBorderStyle.FixedDialog))
            {
                about.Text = AssemblyInfo.Product;
                about.StartPosition = FormStartPosition.CenterParent;
                about.MaximizeBox = about.MinimizeBox = false;
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                about.Controls.Add(ok);
                // Both Enter and Esc close the dialog through OK.
                about.AcceptButton = about.CancelButton = ok;
                about.ShowDialog();
            }
        }

        static Form CreateBox(FormBorderStyle border)
        {
            // Only the borderless splash is kept out of the taskbar; the about box appears there.
            var box = new Form { FormBorderStyle = border, ShowInTaskbar = border != FormBorderStyle.None, ClientSize = new Size(320, 140) };
            box.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(SystemFonts.DefaultFont.FontFamily, 11f),
                Text = string.Format("{0}\n{1}\n{2:dd.MM.yyyy}", AssemblyInfo.Product, AssemblyInfo.Version, AssemblyInfo.DateTime)
            });
            return box;
        }

        /// <summary>
        /// Проверяет обновления программы у службы, адрес которой задан в файле настроек программы
        /// (appSettings "UpdateServiceAddress"; нет адреса - нет проверки). Если обновление
        /// загружено и запущено, программа завершается.
        /// </summary>
        public static void UseUpdateService(string applicationName, string parameters)
        {
            string address = System.Configuration.ConfigurationManager.AppSettings["UpdateServiceAddress"];
            if (string.IsNullOrEmpty(address))
                return;
            try
            {
                // Start returns true only after the updater process has been launched. That
                // process waits for this one to end before it replaces the files, so the program
                // has to exit here.
                if (Update.Updater.Start(address, applicationName, AssemblyInfo.Version))
                    Environment.Exit(0);
            }
            catch (Exception)
            {
                // the update service cannot be reached or its update is refused: go on with the installed version
            }
        }
    }
}
