/*
 * Tests the model configuration panels by setting their private controls through Ui and checking
 * what reaches the configuration's binary form. Read builds a second configuration of the same
 * model and version and loads it from GetBytes, so an assertion passes only if the value survives
 * encoding and decoding. Each panel is used inside a Ui scope, whose Message records the warnings
 * that some tests check.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ElleTra;
using IED;
using Xunit;

namespace ElleTra.Tests
{
    public class ModelPanelTests
    {
        /// <summary>
        /// The cast must match the subtype that GetConfiguration returns for the model. The version
        /// is set before FromBinaryData, the same order these tests use wherever they build a
        /// configuration.
        /// </summary>
        static T Read<T>(T configuration) where T : IndicatorConfiguration
        {
            var read = (T)IndicatorConfiguration.GetConfiguration(configuration.Version.Model, configuration.Version);
            read.SetVersion(configuration.Version);
            read.FromBinaryData(configuration.GetBytes());
            return read;
        }

        [Fact]
        public void LedDisplayAndAlarmEditsLandInTheBinaryData()
        {
            var version = IndicatorVersion.GetVersion(907481362u, 6);
            var configuration = (LedConfiguration)IndicatorConfiguration.GetConfiguration(version.Model, version);
            configuration.SetVersion(version);
            var panel = new LedConfigurationPanel();
            using (new Ui(panel))
            {
                // The panel gets its version before its configuration.
                panel.SetVersion(version);
                panel.Configuration = configuration;
                Ui.Field<NumericUpDown>(panel, "nudRequestInterval").Value = 1500;
                // Column 2 of row 0 in the settings grid maps to Settings[0].MaxValue.
                Ui.Type(Ui.Field<DataGridView>(panel, "dgvSettings"), 2, 0, "250");

                LedConfiguration read = Read(configuration);
                Assert.Equal(1500, read.RequestInterval);
                Assert.Equal(250f, read.Settings[0].MaxValue);

                // These control changes are made before switching to a new configuration. The new
                // one must not take them over: assigning it loads the controls from it rather than
                // pushing the old control values into it.
                Ui.Field<CheckBox>(panel, "chbUseSleepMode").Checked = true;
                Ui.Field<NumericUpDown>(panel, "nudSleepModeDelay").Value = 30;
                var other = (LedConfiguration)IndicatorConfiguration.GetConfiguration(version.Model, version);
                other.SetVersion(version);
                panel.Configuration = other;
                Assert.False(other.UseSleepMode);
                Assert.NotEqual(30, other.SleepModeDelay);
            }
        }

        [Fact]
        public void GeneralSettingsFollowTheEnipList()
        {
            var version = IndicatorVersion.GetVersion(907481362u, 6);
            var configuration = (LedConfiguration)IndicatorConfiguration.GetConfiguration(version.Model, version);
            configuration.SetVersion(version);
            // An ENIP entry with address 5 and current coefficient 40 gives the general settings
            // panel something to follow.
            configuration.EnipDescriptions.Add(new LedEnipDecription(5, 1) { CurrentCoefficient = 40, VoltageCoefficient = 100 });
            var panel = new LedConfigurationPanel();
            using (new Ui(panel))
            {
                panel.SetVersion(version);
                panel.Configuration = configuration;
                var general = Ui.Field<GeneralSettingsPanel>(panel, "pGeneralSettings");
                // The address combo is the third ComboBox in the first child control, so
                // reordering that panel's controls breaks this lookup.
                var address = (ComboBox)general.Controls[0].Controls.OfType<ComboBox>().ElementAt(2);

                // Choosing address 5 copies that entry's coefficient 40 into both the panel and
                // the configuration.
                address.SelectedItem = (byte)5;
                Assert.Equal(5, configuration.Address);
                Assert.Equal(40, general.CurrentCoefficient);
                Assert.Equal(40, configuration.CurrentCoefficient);

                // The coefficient box is the one whose maximum is ushort.MaxValue and whose value
                // is 40. Setting it to 80 must update the matching ENIP entry and the encoded
                // configuration.
                general.Controls[0].Controls.OfType<NumericUpDown>().Single(n => n.Maximum == ushort.MaxValue && n.Value == 40).Value = 80;
                Assert.Equal(80, configuration.EnipDescriptions.Single(d => d.EnipAddress == 5).CurrentCoefficient);
                Assert.Equal(80, Read(configuration).CurrentCoefficient);
            }
        }

        [Fact]
        public void TouchAnalogLimitsLandInTheBinaryData()
        {
            var configuration = (TouchConfiguration)IndicatorConfiguration.GetConfiguration(IndicatorModel.Touch);
            var panel = new TouchConfigurationPanel();
            using (new Ui(panel))
            {
                panel.Configuration = configuration;
                panel.IndicatorVersionNumber = configuration.Version.Number;
                Ui.Field<NumericUpDown>(panel, "nudAnalogVoltageMaximum").Value = 142;
                // 142 is entered but 140 is expected back, so the entry isn't stored exactly as
                // typed.
                Assert.Equal(140, Read(configuration).AnalogVoltageMaximum);
            }
        }

        [Fact]
        public void TouchAlarmGridStoresATickAndShowsWhatIsStored()
        {
            var configuration = (TouchConfiguration)IndicatorConfiguration.GetConfiguration(IndicatorModel.Touch);
            var panel = new TouchConfigurationPanel();
            using (var ui = new Ui(panel))
            {
                panel.Configuration = configuration;
                // Page 2 of the list control shows the alarm grid. Row 1 of that grid maps to
                // Settings[0][0], and clicking the content of column 0 sets its Enabled tick.
                Ui.Field<SolvoZa.ListPageControl>(panel, "listPageControl").SelectedIndex = 2;
                var grid = Ui.Field<DataGridView>(panel, "dgvSettings");
                grid.CurrentCell = grid[0, 1];
                Ui.Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(0, 1));
                Assert.True(configuration.Settings[0][0].Enabled);

                // An oversized entry is stored as some smaller maximum, and the cell then shows
                // the stored value rather than the typed one.
                Ui.Type(grid, 3, 1, "99999999");
                float maximum = configuration.Settings[0][0].Value;
                Assert.True(maximum < 99999999f);
                Assert.Equal(maximum, grid[3, 1].Value);

                // Invalid text sets the warning message and leaves both the stored value and the
                // cell unchanged.
                Ui.Type(grid, 3, 1, "x");
                Assert.Equal(ElleTra.Properties.Localization.TextParserInvalidValue, ui.Message);
                Assert.Equal(maximum, grid[3, 1].Value);
            }
        }

        [Fact]
        public void MimicMaximumsLandInTheBinaryData()
        {
            var configuration = (MimicConfiguration)IndicatorConfiguration.GetConfiguration(IndicatorModel.Mimic);
            var panel = new MimicConfigurationPanel();
            using (new Ui(panel))
            {
                panel.Configuration = configuration;
                panel.IndicatorVersion = configuration.Version;
                // Automatic maximums are switched off first; the test expects the typed maximums
                // to reach the encoded data only then.
                Ui.Field<CheckBox>(panel, "chbAutoMaximums").Checked = false;
                Ui.Field<NumericUpDown>(panel, "nudMaximumCurrent").Value = 7;
                Ui.Field<NumericUpDown>(panel, "nudMaximumActivePower").Value = 9;
                // The display list is filled directly, with Empty in the middle; the same order
                // must come back after decoding.
                configuration.DisplayItems.Clear();
                foreach (var item in new[] { IndicatorDisplayItem.PhaseCVoltage, IndicatorDisplayItem.Empty, IndicatorDisplayItem.PhaseAVoltage })
                    configuration.DisplayItems.Add(item);

                MimicConfiguration read = Read(configuration);
                Assert.Equal(7, read.MaximumCurrent);
                Assert.Equal(9, read.MaximumActivePower);
                Assert.Equal(configuration.DisplayItems.Select(i => i.Value), read.DisplayItems.Select(i => i.Value));
            }
        }

        [Fact]
        public void ScaledTrackBarFallsBackToItsMinimum()
        {
            // With a multiplier of 5 and a range of 1 to 20, setting 500 gives the minimum 1
            // rather than the maximum.
            var trackBar = new CustomTrackBar { Multiplier = 5, Minimum = 1, Maximum = 20 };
            Assert.Equal(1, trackBar.Minimum);
            ControlManager.SetValue(trackBar, 500);
            Assert.Equal(1, trackBar.Value);
        }

        [Fact]
        public void SevenWithoutEnmvDisplayEditsLandInTheBinaryData()
        {
            var version = IndicatorVersion.GetVersion(3796046103u, 256);
            // With this version the configuration is a MimicConfiguration, edited through the
            // Seven mimic panel.
            var configuration = (MimicConfiguration)IndicatorConfiguration.GetConfiguration(version.Model, version);
            configuration.SetVersion(version);
            var panel = new SevenMimicConfigurationPanel();
            using (new Ui(panel))
            {
                panel.Configuration = configuration;
                Ui.Field<CheckBox>(panel, "chbAutoMaximums").Checked = false;
                Ui.Field<NumericUpDown>(panel, "nudMaximumVoltage").Value = 120;
                Assert.Equal(120, Read(configuration).MaximumVoltage);
            }
        }

        [Fact]
        public void SevenOperationModeAndEnmvLandInTheBinaryData()
        {
            var version = IndicatorVersion.GetVersion(3796046103u, 66049);
            // The same identifier with this firmware yields a SevenConfiguration.
            var configuration = (SevenConfiguration)IndicatorConfiguration.GetConfiguration(version.Model, version);
            configuration.SetVersion(version);
            var panel = new SevenConfigurationPanel();
            using (new Ui(panel))
            {
                panel.Configuration = configuration;
                Ui.Field<ComboBox>(panel, "cmbOperationMode").SelectedIndex = 2;
                var enmv = Ui.Field<DataGridView>(panel, "dgvEnmv");
                enmv["colMaxLevel", 1].Value = (ushort)300;
                enmv["colUnitsType", 1].Value = ENMVUnitsType.I;

                SevenConfiguration read = Read(configuration);
                Assert.Equal(2, read.OperationMode);
                // 300 = 0x012C is stored low byte first: 0x2C = 44, then 1.
                Assert.Equal(new byte[] { 44, 1 }, read.Trans[1].MaxLevel);
                Assert.Equal((byte)ENMVUnitsType.I, read.UnitsEnmvAnalog[1].Type);

                // An emptied cell stores a zero level, encoded as two zero bytes.
                enmv["colAddLevel", 1].Value = DBNull.Value;
                Assert.Equal(new byte[] { 0, 0 }, Read(configuration).Trans[1].AddLevel);
            }
        }
    }
}
