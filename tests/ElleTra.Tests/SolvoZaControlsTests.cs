/*
 * Tests shared editing controls: the ENIP description list, PageControl, the scale and decimals
 * panel, and Parser for grid cells. Controls are bound to configurations from GetConfiguration and
 * edited through Ui.Type or their combo boxes. When an edit is refused, the control shows a
 * localized message, caught in Ui.Message, and the tests check that the stored value hasn't
 * changed.
 */
using System.Linq;
using System.Windows.Forms;
using ElleTra;
using IED;
using SolvoZa;
using Xunit;

namespace ElleTra.Tests
{
    public class SolvoZaControlsTests
    {
        [Fact]
        public void EnipDescriptionListAddsEditsRemovesAndRefusesDuplicates()
        {
            var configuration = IndicatorConfiguration.GetConfiguration(IndicatorModel.Mimic);
            var panel = new EnipDescriptionsPanel { IndicatorModel = IndicatorModel.Mimic };
            using (var ui = new Ui(panel))
            {
                panel.Descriptions = configuration.EnipDescriptions;
                var grid = Ui.Field<DataGridView>(panel, "dgvDescriptions");
                // The model's existing entries come first, so each added entry sits at index count
                // and beyond.
                int count = configuration.EnipDescriptions.Count;

                Assert.True(panel.AddDescription());
                // For the mimic model, column 1 is the ENIP address and column 4 is the text.
                Ui.Type(grid, 1, count, "5");
                Ui.Type(grid, 4, count, "Feeder 5");
                Assert.Equal(5, configuration.EnipDescriptions[count].EnipAddress);
                Assert.Equal("Feeder 5", ((MimicEnipDecription)configuration.EnipDescriptions[count]).Text);

                Assert.True(panel.AddDescription());
                // A second entry with address 5 is refused as a duplicate: its address stays 0 and
                // the duplicates message is shown.
                Ui.Type(grid, 1, count + 1, "5");
                Assert.Equal(0, configuration.EnipDescriptions[count + 1].EnipAddress);
                Assert.Equal(ElleTra.Properties.Localization.MessageDuplicates, ui.Message);

                // Removing the entry at row count (address 5) shifts the second added entry down
                // into that index, which still has address 0.
                grid.ClearSelection();
                grid.Rows[count].Selected = true;
                panel.RemoveSelectedDescriptions();
                Assert.Equal(count + 1, configuration.EnipDescriptions.Count);
                Assert.Equal(0, configuration.EnipDescriptions[count].EnipAddress);
            }
        }

        [Fact]
        public void EnipDescriptionListFollowsVersionChanges()
        {
            var configuration = IndicatorConfiguration.GetConfiguration(IndicatorModel.Full2);
            var panel = new EnipDescriptionsPanel();
            var mimicPanel = new EnipDescriptionsPanel();
            using (new Ui(panel))
            {
                panel.Descriptions = configuration.EnipDescriptions;
                panel.IndicatorVersionNumber = 1;
                Assert.Equal(configuration.EnipDescriptions.Count, Ui.Field<DataGridView>(panel, "dgvDescriptions").RowCount);
                mimicPanel.SetVersion(IndicatorVersion.GetLatestVersion(IndicatorModel.Mimic));
                // With the latest mimic version, the text column takes at most 19 characters.
                Assert.Equal(19, ((DataGridViewTextBoxColumn)Ui.Field<DataGridView>(mimicPanel, "dgvDescriptions").Columns[4]).MaxInputLength);
            }
        }

        [Fact]
        public void PagesClearedOrReplacedLeaveThePageControl()
        {
            var control = new PageControl();
            Page first = new Page(), second = new Page(), third = new Page();
            control.Pages.Add(first);
            control.Pages.Add(second);
            // Replacing Pages[0] removes first from Controls and appends third after second. The
            // selection moves to second, and Clear then leaves no controls and no selected page.
            control.Pages[0] = third;
            Assert.Equal(new Control[] { second, third }, control.Controls.Cast<Control>());
            Assert.Same(second, control.SelectedPage);
            control.Pages.Clear();
            Assert.Empty(control.Controls);
            Assert.Null(control.SelectedPage);
        }

        [Fact]
        public void TouchCoefficientsOf1000ForceKiloAndMegaUnits()
        {
            var configuration = IndicatorConfiguration.GetConfiguration(IndicatorModel.Touch);
            var description = configuration.EnipDescriptions[0];
            description.CurrentCoefficient = 1000;
            description.VoltageCoefficient = 1000;
            // The configuration's address points at the entry with coefficients of 1000, so the
            // panel applies that entry's coefficients.
            configuration.Address = description.EnipAddress;
            var panel = new ScaleAndDecimalsPanel { IndicatorModel = IndicatorModel.Touch, IndicatorVersionNumber = 3 };
            using (var ui = new Ui(panel))
            {
                panel.Configuration = configuration;
                // Changing the voltage decimals makes the panel force kilo units for voltage and
                // current and mega units for power, and report the coefficient conflict.
                Ui.Field<ComboBox>(panel, "cmbVoltageDecimals").SelectedIndex = 1;

                Assert.Equal(IndicatorScale.Kilo, configuration.VoltageScale);
                Assert.Equal(IndicatorScale.Kilo, configuration.CurrentScale);
                Assert.Equal(IndicatorScale.Mega, configuration.PowerScale);
                Assert.Equal(ElleTra.Properties.Localization.MessageUnitCoefficientConflict, ui.Message);
            }
        }

        [Fact]
        public void OtherModelsLimitDecimals()
        {
            var configuration = IndicatorConfiguration.GetConfiguration(IndicatorModel.Full3);
            var panel = new ScaleAndDecimalsPanel { IndicatorModel = IndicatorModel.Full3, IndicatorVersionNumber = 3 };
            using (var ui = new Ui(panel))
            {
                panel.Configuration = configuration;
                Ui.Field<ComboBox>(panel, "cmbVoltageScale").SelectedIndex = (int)IndicatorScale.NotScaled;
                // With unscaled voltage, three decimals is capped at two and the limit message is
                // shown.
                Ui.Field<ComboBox>(panel, "cmbVoltageDecimals").SelectedIndex = (int)IndicatorDecimals.Three;
                Assert.Equal(IndicatorDecimals.Two, configuration.VoltageDecimals);
                Assert.Equal(ElleTra.Properties.Localization.MessageDecimalPlacesLimit, ui.Message);

                // Once current scale is Auto, any explicit decimals choice is stored as Auto.
                Ui.Field<ComboBox>(panel, "cmbCurrentScale").SelectedIndex = (int)IndicatorScale.Auto;
                Ui.Field<ComboBox>(panel, "cmbCurrentDecimals").SelectedIndex = (int)IndicatorDecimals.One;
                Assert.Equal(IndicatorDecimals.Auto, configuration.CurrentDecimals);
            }
        }

        [Fact]
        public void ParserTakesAGoodValueAndRefusesABadOne()
        {
            var grid = new DataGridView();
            grid.Columns.Add("value", "value");
            grid.Rows.Add(7f);
            using (var ui = new Ui(grid))
            {
                // A comma is accepted as the decimal separator, so "12,5" parses to 12.5.
                var good = new DataGridViewCellParsingEventArgs(0, 0, "12,5", typeof(float), grid.DefaultCellStyle);
                Parser.Parse(grid, good);
                Assert.Equal(12.5f, good.Value);
                Assert.True(good.ParsingApplied);

                // Bad text leaves the cell's existing value of 7 and shows the invalid-value
                // message.
                var bad = new DataGridViewCellParsingEventArgs(0, 0, "12a", typeof(float), grid.DefaultCellStyle);
                Parser.Parse(grid, bad);
                Assert.Equal(7f, bad.Value);
                Assert.Equal(ElleTra.Properties.Localization.TextParserInvalidValue, ui.Message);
            }
        }
    }
}
