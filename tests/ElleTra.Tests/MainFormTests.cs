/*
 * Drives MainForm in process. Start reruns the private culture setup, then shows the form and
 * pumps its messages. Call invokes private instance methods, and Ui.Field reads private fields.
 * xUnit builds and disposes the class for each test, so the autosave file is deleted before and
 * after every test and no state passes between tests. The tests cover defaults, saving and
 * opening, an invalid file, reset, the language choice, and connecting through the connection
 * panel to IndicatorStandIn.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IED;
using IED.MimicDiagram;
using SolvoZa;
using Xunit;
using Localization = ElleTra.Properties.Localization;

namespace ElleTra.Tests
{
    public class MainFormTests : IDisposable
    {
        public MainFormTests()
        {
            // File.Delete doesn't throw when the file is absent, so a clean start needs no check.
            File.Delete(Program.AutosavePath);
        }

        public void Dispose()
        {
            File.Delete(Program.AutosavePath);
        }

        static MainForm Start()
        {
            // InitializeCulture must run before the form is built so that its resources load in
            // the chosen culture; the language test relies on this order.
            typeof(Program).GetMethod("InitializeCulture", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            var form = new MainForm { ShowInTaskbar = false };
            form.Show();
            // Pumps the messages queued by Show so that load-time work has finished before the
            // test touches the form.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// The overload is chosen from the runtime types of the arguments, so they must be
        /// non-null: ("x", false) matches a (string, bool) method. The method's return value comes
        /// back boxed.
        /// </summary>
        static object Call(MainForm form, string method, params object[] arguments) =>
            typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null,
                arguments.Select(a => a.GetType()).ToArray(), null).Invoke(form, arguments);

        /// <summary>
        /// The array is indexed in IndicatorVersion.Models order, which Slot uses to find a model's
        /// entry.
        /// </summary>
        static IndicatorConfiguration[] Configurations(MainForm form) => Ui.Field<IndicatorConfiguration[]>(form, "configurations");

        static IndicatorConfiguration Slot(MainForm form, IndicatorModel model) => Configurations(form)[IndicatorVersion.Models.IndexOf(model)];

        [Fact]
        public void OpensWithDefaults()
        {
            using (MainForm form = Start())
            {
                Assert.True(Ui.Field<LedConfigurationPanel>(form, "pLed").Visible);
                Assert.Equal(IndicatorModel.Full2, Ui.Field<ViewPanel>(form, "pView").View);
                Assert.All(Configurations(form), c => Assert.NotNull(c));
                Assert.Contains(AssemblyInfo.Version.ToString(), form.Text);
            }
        }

        [Fact]
        public void SaveThenOpenRestoresConfigurationsAndDiagrams()
        {
            string file = Path.GetTempFileName();
            using (MainForm form = Start())
            {
                IndicatorConfiguration[] configurations = Configurations(form);
                // Intervals 1000, 1050, 1100 and so on differ per slot, so a slot restored into
                // the wrong position fails the check after reopening.
                for (int i = 0; i < configurations.Length; i++)
                    configurations[i].RequestInterval = (ushort)(1000 + i * 50);
                var element = MimicElement.Create(2, ElementSize.Large);
                element.X = 12;
                var table = Initializer.CreateTable();
                table.Rows.Add(Initializer.CreateRow("Line", "off", "on", 3));
                form.pMimic.SetMimicDiagram(new[] { element }, table);
                var touch = TouchElement.Create(49, ElementSize.All);
                touch.Labels[0] = "Q7";
                // Replacing Resolution with a clone of entry 3 is what later shows up as
                // EnipTypeIndex 3.
                form.pTouch.SetMimicDiagram((TouchConfiguration)configurations[IndicatorVersion.Models.IndexOf(IndicatorModel.Touch)], new[] { touch });
                ((TouchConfiguration)Slot(form, IndicatorModel.Touch)).Resolution = EnipResolution.Resolutions[3].Clone();
                // The test expects the reopened form to show the mimic panel, so the view is
                // switched before saving.
                form.ChangeView(IndicatorVersion.GetLatestVersion(IndicatorModel.Mimic));
                Call(form, "SaveFile", file);
                Assert.Equal(Localization.StatusSaveFileSuccess, form.lStatus.Text);
            }
            // A fresh form; only the saved file carries the data into it.
            using (MainForm form = Start())
            {
                Call(form, "OpenFile", file, false);
                Assert.Equal(Localization.StatusOpenFileSuccess, form.lStatus.Text);
                IndicatorConfiguration[] configurations = Configurations(form);
                for (int i = 0; i < configurations.Length; i++)
                    Assert.Equal(1000 + i * 50, configurations[i].RequestInterval);
                Assert.True(form.pMimic.Visible);
                // The mimic panel also holds a background element, so it is excluded by id before
                // Single.
                MimicElement read = form.pMimic.GetMimicElements().Single(e => e.Id != MimicElement.BackgroundId);
                Assert.Equal((2, ElementSize.Large, 12), (read.Id, read.Size, (int)read.X));
                Assert.Equal("Line", form.pMimic.GetMimicTable().Rows.Single().Cells[0].Text);
                Assert.Equal("Q7", form.pTouch.GetMimicElements().Single(e => e.Id == 49).Labels[0]);
                // The touch settings panel is checked only after switching to the touch view.
                form.ChangeView(IndicatorVersion.GetLatestVersion(IndicatorModel.Touch));
                Assert.Equal(3, Ui.Field<GeneralSettingsPanel>(form.pTouch, "pGeneralSettings").EnipTypeIndex);
                // After loading, the Seven slot must still hold a version that supports ENMV
                // devices.
                Assert.True(Slot(form, IndicatorModel.Seven).Version.SupportENMVDevices);
            }
            File.Delete(file);
        }

        [Fact]
        public void AFileThatIsNotAConfigurationGivesTheErrorStatus()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<html>not a configuration</html>");
            using (MainForm form = Start())
            {
                // An unreadable file makes OpenFile return false and set the error status; no
                // exception escapes.
                Assert.False((bool)Call(form, "OpenFile", file, false));
                Assert.Equal(Localization.StatusOpenFileError, form.lStatus.Text);
            }
            File.Delete(file);
        }

        [Fact]
        public void ResetRestoresTheDefaults()
        {
            using (MainForm form = Start())
            {
                Configurations(form)[0].RequestInterval = 4321;
                Call(form, "RestoreDefaults", false);
                // Only a change away from 4321 is checked, not a particular default value.
                Assert.NotEqual(4321, Configurations(form)[0].RequestInterval);
            }
        }

        [Fact]
        public void TheChosenLanguageIsAppliedAtTheNextStart()
        {
            using (MainForm form = Start())
            {
                // Searches every menu's drop-down items by name; Single throws unless exactly one
                // item matches.
                form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
                    .Single(m => m.Name == "miEnglishLanguage").PerformClick();
                form.Close();
            }
            // Russian is set before the restart, so "en" can only come from the choice saved by
            // the click that InitializeCulture then applies.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru");
            using (MainForm form = Start())
            {
                Assert.Equal("en", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("File", form.MainMenuStrip.Items[0].Text);
            }
        }

        [Fact]
        public void ConnectsReadsAndWritesThroughTheConnectionPanel()
        {
            using (var standIn = new IndicatorStandIn("--id 0xE2431114 --fw 131332"))
            using (MainForm form = Start())
            {
                var panel = Ui.Field<ConnectionPanel>(form, "pConnection");
                panel.PortName = standIn.Port;
                // Click returns only after the panel's background work has finished, so the next
                // assertions see its result.
                Click(panel, "btnConnect");
                Assert.True(form.pMimic.Visible);
                Assert.True(Ui.Field<EnipIndicator>(form, "indicator").IsConnected);

                Configurations(form)[IndicatorVersion.Models.IndexOf(IndicatorModel.Mimic)].RequestInterval = 2500;
                form.pMimic.SetMimicDiagram(new[] { MimicElement.Create(3, ElementSize.Small) }, Initializer.CreateTable());
                Click(panel, "btnWrite");
                // The expected status is read from the private _message field of the label's
                // notifier object and not from the label text.
                Assert.Equal(Localization.StatusWriteConfigurationAndMimicSuccess, Ui.Field<string>(Ui.Field<object>(form.lStatus, "notifier"), "_message"));

                // Clearing the diagram before reading means element 3 can only come back from the
                // device.
                form.pMimic.SetMimicDiagram(new MimicElement[0], Initializer.CreateTable());
                Click(panel, "btnRead");
                Assert.Equal(2500, Configurations(form)[IndicatorVersion.Models.IndexOf(IndicatorModel.Mimic)].RequestInterval);
                Assert.Contains(form.pMimic.GetMimicElements(), e => e.Id == 3);
                Click(panel, "btnDisconnect");
                Assert.False(Ui.Field<EnipIndicator>(form, "indicator").IsConnected);
            }
        }

        [Fact]
        public void ConnectingFillsTheDeviceSlotOnlyAndSavingKeepsItsVersion()
        {
            string file = Path.GetTempFileName();
            using (var standIn = new IndicatorStandIn("--id 0xE2431113 --fw 300"))
            using (MainForm form = Start())
            {
                // The Full3 view is chosen before connecting. Assert.Same then shows that
                // connecting fills the existing slot object and doesn't replace it, while the
                // Full2 slot keeps its own model.
                form.ChangeView(IndicatorVersion.GetLatestVersion(IndicatorModel.Full3));
                IndicatorConfiguration full3 = Slot(form, IndicatorModel.Full3);
                var panel = Ui.Field<ConnectionPanel>(form, "pConnection");
                panel.PortName = standIn.Port;
                Click(panel, "btnConnect");
                Assert.Same(full3, Slot(form, IndicatorModel.Full3));
                Assert.Equal(IndicatorModel.Full3, full3.Version.Model);
                Assert.Equal(IndicatorModel.Full2, Slot(form, IndicatorModel.Full2).Version.Model);

                Call(form, "SaveFile", file);
                // Saving must leave the Full2 slot's version, with its register count of 188,
                // untouched.
                Assert.Equal(188, Slot(form, IndicatorModel.Full2).Version.RegisterCount);
                Click(panel, "btnWrite");
                // This device gets the configuration-only success status, unlike the mimic device,
                // which also receives a diagram.
                Assert.Equal(Localization.StatusWriteConfigurationSuccess, Ui.Field<string>(Ui.Field<object>(form.lStatus, "notifier"), "_message"));
            }
            File.Delete(file);
        }

        /// <summary>
        /// Clicks the button, then pumps messages for at most 300 * 50 ms = 15 s while the worker
        /// is busy or the wait cursor is shown, so completion handlers run on this thread. On
        /// timeout it returns silently, and the next assertions fail.
        /// </summary>
        static void Click(ConnectionPanel panel, string button)
        {
            Ui.Field<Button>(panel, button).PerformClick();
            var worker = Ui.Field<System.ComponentModel.BackgroundWorker>(panel, "worker");
            for (int i = 0; i < 300 && (worker.IsBusy || panel.UseWaitCursor); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }
    }
}
