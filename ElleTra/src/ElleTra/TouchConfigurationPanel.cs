/*
 * Edits one TouchConfiguration object through pages in a ListPageControl: general and protocol
 * settings, ENIP descriptions, a grouped grid of threshold settings, display options, a mimic
 * diagram, colours, scales and decimals, analog ranges, and 64 alarm DIO checkboxes. Assigning
 * Configuration runs UpdateView, which copies the model into the controls while _updating is set.
 * Control events then flow back through UpdateConfiguration, which writes control values into that
 * same instance, so edits change the caller's object in place. Grid edits are applied one cell at
 * a time by the three-argument UpdateConfiguration overload. That overload finds the model item
 * from hidden index cells stored in each row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using SolvoZa;
using IED;
using ElleTra.Properties;

namespace ElleTra
{
    public class TouchConfigurationPanel : UserControl
    {
        /// <summary>
        /// Set only while UpdateView runs. Handlers that check it return early, so the change
        /// events raised by filling the controls are not written back into a half-refreshed model.
        /// </summary>
        private bool _updating;
        /// <summary>
        /// The model under edit, read and written directly rather than copied. Most handlers
        /// dereference it without a null test, so Configuration must be assigned before the user
        /// can edit anything.
        /// </summary>
        private TouchConfiguration _configuration;
        /// <summary>
        /// Decides whether the trigger and hysteresis columns are shown; see
        /// OnIndicatorVersionChanged.
        /// </summary>
        private Int32 _versionNumber;
        /// <summary>
        /// The 64 checkboxes built in the constructor; checkbox i is paired with AlarmDios[i] in
        /// both directions.
        /// </summary>
        private CheckBox[] _alarmCheckBoxes;

        private IContainer components = null;
        private ListPageControl listPageControl;
        private Page pgGeneral;
        private Page pgEnipDescriptions;
        private Page pgSettings;
        private Page pgDisplay;
        private Page pgScaleAndDecimals;
        private Page pgAnalog;
        private EnipDescriptionsPanel pEnipDescriptions;
        private GroupingDataGridView dgvSettings;
        private Panel pBrightness;
        private CustomTrackBar trbBrightness;
        private NumericUpDown nudSleepModeDelay;
        private Panel pDisplayGeneral;
        private NumericUpDown nudRequestInterval;
        private CustomTrackBar trbContrast;
        private Panel pDisplayedVoltage;
        private Panel pSleepMode;
        private Panel pAnalog;
        private NumericUpDown nudAnalogPowerMinimum;
        private NumericUpDown nudAnalogPowerMaximum;
        private NumericUpDown nudAnalogCurrentMinimum;
        private NumericUpDown nudAnalogCurrentMaximum;
        private NumericUpDown nudAnalogVoltageMinimum;
        private NumericUpDown nudAnalogVoltageMaximum;
        private ScaleAndDecimalsPanel pScaleAndDecimals;
        private GeneralSettingsPanel pGeneralSettings;
        private RadioButton rbDisplayedVoltageLine;
        private RadioButton rbDisplayedVoltagePhase;
        private CheckBox chbUseSleepMode;
        private Page pgColors;
        private GroupingDataGridView dgvColors;
        private Panel pDescriptionControls;
        private Button btnDefaultColors;
        private Panel pTouchSpecificSettings;
        private CheckBox chbAutoReadCoefficients;
        private Page pgAts;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lAlarm;
        private TableLayoutPanel tableLayoutPanel2;
        private LinkLabel llCheckAllAlarmDios;
        private LinkLabel llClearAlarmDios;
        private DataGridViewCheckBoxColumn colSettingEnabled;
        private DataGridViewTextBoxColumn colSettingName;
        private DataGridViewComboBoxColumn colSettingTrigger;
        private DataGridViewTextBoxColumn colSettingValue;
        private DataGridViewTextBoxColumn colSettingHysteresis;
        private DataGridViewCheckBoxColumn colSettingEmergency;
        private DataGridViewRgb565fColumn colSettingColor;
        private DataGridViewTextBoxColumn colSettingsIndex;
        private DataGridViewTextBoxColumn colSettingIndex;
        private DataGridViewTextBoxColumn colColorElement;
        private DataGridViewRgb565Column colColorValue;
        private DataGridViewTextBoxColumn colColorIndex;
        private Page pgMimicTouchDiagram;
        private MimicTouchEditorPanel pMimicTouchEditor;

        /// <summary>
        /// A non-null value refreshes the whole view through UpdateView. Null only clears the
        /// reference and leaves the controls showing the previous values. The attributes keep it
        /// out of the designer, so it is never serialized into designer code.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TouchConfiguration Configuration
        {
            get
            {
                return _configuration;
            }
            set
            {
                _configuration = value;

                if (_configuration != null)
                    UpdateView();
            }
        }

        /// <summary>
        /// The setter calls OnIndicatorVersionChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public Int32 IndicatorVersionNumber
        {
            get
            {
                return _versionNumber;
            }
            set
            {
                _versionNumber = value;
                OnIndicatorVersionChanged();
            }
        }

        public IED.MimicDiagram.TouchElement[] GetMimicElements()
        {
            return pMimicTouchEditor.GetMimicElements();
        }


        public TouchConfigurationPanel()
        {
            InitializeComponent();

            // The pgAts page is detached from the page list, so it is not shown. Its table, links
            // and checkboxes are still created and kept in sync with the model.
            listPageControl.Pages.Remove(pgAts);

            // Typed value columns make the grid hold Boolean, Single and Int32 values, which is
            // what the casts in the grid handlers below expect.
            colSettingEnabled.ValueType = typeof(Boolean);
            colSettingValue.ValueType = typeof(Single);
            colSettingHysteresis.ValueType = typeof(Single);
            colSettingEmergency.ValueType = typeof(Boolean);
            colSettingsIndex.ValueType = typeof(Int32);
            colSettingIndex.ValueType = typeof(Int32);
            colColorIndex.ValueType = typeof(Int32);


            // The checkboxes are labelled DIO1 to DIO64; the one-based label is i + 1.
            _alarmCheckBoxes = new CheckBox[64];
            for (int i = 0; i < _alarmCheckBoxes.Length; i++)
            {
                CheckBox chb = new CheckBox
                {
                    Anchor = AnchorStyles.Left,
                    AutoSize = true,
                    Text = String.Format("DIO{0}", i + 1)
                };
                chb.CheckedChanged += UpdateConfiguration;

                // The boxes are laid out in four columns of sixteen, starting at column 1 and row
                // 1, because row 0 holds lAlarm spanning five columns. For example, i = 17 lands
                // in column 1 + 17/16 = 2 and row 1 + 17%16 = 2.
                tableLayoutPanel1.Controls.Add(chb, 1 + i / 16, 1 + i % 16);

                _alarmCheckBoxes[i] = chb;
            }

            // Each link sets all 64 boxes, and each box that actually changes state raises
            // CheckedChanged and writes the model.
            llCheckAllAlarmDios.LinkClicked += (s, e) => SetAlarmCheckBoxesChecked(true);
            llClearAlarmDios.LinkClicked += (s, e) => SetAlarmCheckBoxesChecked(false);


            AssignEventHandlers();
        }


        /// <summary>
        /// Selects the first page; no model values are touched.
        /// </summary>
        public void ResetView()
        {
            listPageControl.SelectedIndex = 0;
        }


        /// <summary>
        /// Runs once from the constructor after InitializeComponent, so the designer's initial
        /// control values do not reach handlers that need a configuration.
        /// </summary>
        private void AssignEventHandlers()
        {
            pGeneralSettings.ValuesChanged += UpdateConfiguration;
            pGeneralSettings.AddressChanged += pGeneralSettings_AddressChanged;
            pEnipDescriptions.AddressChanged += pEnipDescriptions_AddressChanged;
            pEnipDescriptions.AddressesModified += pEnipDescriptions_AddressesModified;
            // The edited description goes to UpdateScales, which may raise the scale settings and
            // notify the user.
            pEnipDescriptions.CoefficientsChanged += (sender, e) => UpdateScales(e.Value);
            // Handling DataError with an empty body keeps the grid from showing its default error
            // dialog when a cell value cannot be converted.
            dgvSettings.DataError += (sender, e) => { return; };
            dgvSettings.CellParsing += dgvSettings_CellParsing;
            // Text cells reach the model here, after validation and after dgvSettings_CellParsing
            // has clamped them. Checkbox and colour cells are committed earlier by the dirty-state
            // handler.
            dgvSettings.CellValidated += (sender, e) => UpdateConfiguration(sender as DataGridView, e.ColumnIndex, e.RowIndex);
            dgvSettings.CurrentCellDirtyStateChanged += dataGridView_CurrentCellDirtyStateChanged;
            // When exactly one trigger cell becomes current, its editor opens at once, so choosing
            // '<' or '>' needs a single click.
            dgvSettings.CurrentCellChanged +=
                (sender, e) =>
                    {
                        if (dgvSettings.SelectedCells.Count == 1 &&
                            (object)dgvSettings.CurrentCell.OwningColumn == (object)colSettingTrigger)
                        {
                            dgvSettings.BeginEdit(false);
                        }
                    };
            nudRequestInterval.ValueChanged += UpdateConfiguration;
            // On leaving, the value is passed to ControlManager.RoundOffValue with step 50, the
            // same step as the control's Increment.
            nudRequestInterval.Leave += (sender, e) => ControlManager.RoundOffValue(sender as NumericUpDown, 50);

            trbBrightness.ValueChanged += UpdateConfiguration;
            trbContrast.ValueChanged += UpdateConfiguration;
            chbUseSleepMode.CheckedChanged += UpdateConfiguration;
            nudSleepModeDelay.ValueChanged += UpdateConfiguration;

            dgvColors.CurrentCellDirtyStateChanged += dataGridView_CurrentCellDirtyStateChanged;
            // Resets the colours in the model and then rebuilds the whole view, because the colour
            // grid is filled by hand rather than bound.
            btnDefaultColors.Click +=
                (sender, e) =>
                    {
                        _configuration.RestoreDefaultColors();
                        UpdateView();
                    };

            nudAnalogVoltageMinimum.ValueChanged += UpdateConfiguration;
            nudAnalogVoltageMaximum.ValueChanged += UpdateConfiguration;
            nudAnalogCurrentMinimum.ValueChanged += UpdateConfiguration;
            nudAnalogCurrentMaximum.ValueChanged += UpdateConfiguration;
            nudAnalogPowerMinimum.ValueChanged += UpdateConfiguration;
            nudAnalogPowerMaximum.ValueChanged += UpdateConfiguration;
            // The analog bounds use step 5, matching both their Increment and the EsMath.RoundOff
            // step that UpdateConfiguration applies before storing them.
            nudAnalogVoltageMinimum.Leave += (sender, e) => ControlManager.RoundOffValue(sender as NumericUpDown, 5);
            nudAnalogVoltageMaximum.Leave += (sender, e) => ControlManager.RoundOffValue(sender as NumericUpDown, 5);
            nudAnalogCurrentMinimum.Leave += (sender, e) => ControlManager.RoundOffValue(sender as NumericUpDown, 5);
            nudAnalogCurrentMaximum.Leave += (sender, e) => ControlManager.RoundOffValue(sender as NumericUpDown, 5);
            nudAnalogPowerMinimum.Leave += (sender, e) => ControlManager.RoundOffValue(sender as NumericUpDown, 5);
            nudAnalogPowerMaximum.Leave += (sender, e) => ControlManager.RoundOffValue(sender as NumericUpDown, 5);

            chbAutoReadCoefficients.CheckedChanged += UpdateConfiguration;


            // Keeps the delay panel's Enabled state in line with the checkbox. This is skipped
            // during UpdateView, which sets pSleepMode.Enabled itself.
            chbUseSleepMode.CheckedChanged += (sender, e) => { if (!_updating) pSleepMode.Enabled = chbUseSleepMode.Checked; };

            // Only the button that becomes checked acts, so switching between the pair writes the
            // model once rather than also for the button being cleared.
            rbDisplayedVoltagePhase.CheckedChanged +=
                (sender, e) =>
                    {
                        if (!_updating && rbDisplayedVoltagePhase.Checked)
                            UpdateConfiguration();
                    };
            rbDisplayedVoltageLine.CheckedChanged +=
                (sender, e) =>
                    {
                        if (!_updating && rbDisplayedVoltageLine.Checked)
                            UpdateConfiguration();
                    };

            for (int i = 0; i < _alarmCheckBoxes.Length; i++)
            {
                _alarmCheckBoxes[i].CheckedChanged += UpdateConfiguration;
            }
        }

        /// <summary>
        /// Rebuilds all page contents from _configuration. The flag is raised first so that events
        /// caused by these assignments are ignored, and it is cleared at the end.
        /// </summary>
        private void UpdateView()
        {
            _updating = true;

            pGeneralSettings.BeginUpdate();
            pGeneralSettings.ProtocolType = _configuration.ProtocolType;
            pGeneralSettings.BaudRate = _configuration.BaudRate;
            // The address list is refilled from the descriptions before Address is assigned, so
            // the assignment sees the current list.
            pGeneralSettings.UpdateAddressCombo(_configuration.EnipDescriptions);
            pGeneralSettings.Address = _configuration.Address;
            // The resolution is stored as its position in EnipResolution; UpdateConfiguration maps
            // the position back through EnipResolution.Resolutions.
            pGeneralSettings.EnipTypeIndex = (UInt16)EnipResolution.IndexOf(_configuration.Resolution);
            pGeneralSettings.EndUpdate();


            pEnipDescriptions.Descriptions = _configuration.EnipDescriptions;
            pEnipDescriptions.Address = _configuration.Address;

            dgvSettings.Rows.Clear();

            // i is the group index, and n is the position within the current group.
            Int32 n = 0, i;
            for (i = 0; i < _configuration.Settings.Length; i++)
            {
                TouchSettingCollection settingList = _configuration.Settings[i];

                DataGridViewGroupRow groupRow = new DataGridViewGroupRow(settingList.Name);
                // Each group after the first gets a header row 1.5 times taller as a visual gap; a
                // height of 22 would become 33.
                if (dgvSettings.RowCount > 0)
                    groupRow.Height = (Int32)(1.5 * groupRow.Height);
                dgvSettings.Rows.Add(groupRow);

                foreach (TouchSetting setting in settingList)
                {
                    Object[] values = new Object[dgvSettings.ColumnCount];

                    values[colSettingEnabled.Index] = setting.Enabled;
                    // The name is the group's ShortName plus a one-based position, so the third
                    // setting of a group with ShortName X shows as X3.
                    values[colSettingName.Index] = String.Format("{0}{1}", settingList.ShortName, 1 + n);
                    // The trigger enum is used directly as an index into the two items '<' and
                    // '>', so only the values 0 and 1 fit.
                    values[colSettingTrigger.Index] = colSettingTrigger.Items[(Int32)setting.Trigger];
                    values[colSettingValue.Index] = setting.Value;
                    values[colSettingHysteresis.Index] = setting.Hysteresis;
                    values[colSettingEmergency.Index] = setting.Emergency;
                    values[colSettingColor.Index] = setting.Color;
                    // The hidden index cells hold the group i and position n. Edit handlers use
                    // them to reach Settings[i][n] regardless of where group header rows shift the
                    // row numbers.
                    values[colSettingsIndex.Index] = i;
                    values[colSettingIndex.Index] = n++;
                    dgvSettings.Rows.Add(values);
                }
                n = 0;
            }

            ControlManager.SetValue(nudRequestInterval, _configuration.RequestInterval);

            // The third arguments equal the designer default values of the two track bars.
            ControlManager.SetValue(trbBrightness, _configuration.Brightness, 128);
            ControlManager.SetValue(trbContrast, _configuration.Contrast, 64);
            // A delay of 0 means sleep mode is off. In that case the delay control keeps its
            // previous value, and UpdateConfiguration stores 0 whenever the box is unchecked.
            if (_configuration.SleepModeDelay == 0)
            {
                chbUseSleepMode.Checked = false;
                pSleepMode.Enabled = false;
            }
            else
            {
                chbUseSleepMode.Checked = true;
                pSleepMode.Enabled = true;
                ControlManager.SetValue(nudSleepModeDelay, _configuration.SleepModeDelay);
            }

            // Each button is set from its own comparison. If DisplayedVoltage is neither value,
            // both stay unchecked, and a later UpdateConfiguration would store Line.
            rbDisplayedVoltagePhase.Checked = _configuration.DisplayedVoltage == TouchIndicatorVoltage.Phase;
            rbDisplayedVoltageLine.Checked = _configuration.DisplayedVoltage == TouchIndicatorVoltage.Line;

            dgvColors.Rows.Clear();

            // The keys are only the running position p, so enumeration follows the original order
            // of Colors. A header row is added whenever Group differs from the previous colour's,
            // so a group that appears in two separate runs gets two headers.
            SortedList<int, string> ordering = new SortedList<int, string>();
            int p = 0;
            foreach (TouchConfiguration.IndicatorColor color in _configuration.Colors)
                ordering.Add(p++, color.Group);
            string currGroup = null;
            foreach (int index in ordering.Keys)
            {
                TouchConfiguration.IndicatorColor color = _configuration.Colors[index];
                if (color.Group != currGroup)
                {
                    DataGridViewGroupRow groupRow = new DataGridViewGroupRow(color.Group);
                    if (currGroup != null)
                        groupRow.Height = (Int32)(1.5 * groupRow.Height);
                    dgvColors.Rows.Add(groupRow);
                    currGroup = color.Group;
                }
                // The row's cells are the name, the colour object itself for colColorValue, and
                // its index into Colors, which the colour handler reads back from column 2.
                dgvColors.Rows.Add(color.Name, color, index);
            }
            // The mimic background is taken from the cell in column 1 of grid row 25. The row
            // number counts group header rows, so it depends on the grouping built above.
            pMimicTouchEditor.SetBackgroundColor(((ColorRgb565)dgvColors[1, 25].Value).Color);
            pMimicTouchEditor.Configuration = _configuration;

            // The scale panel is given the same instance, not a copy.
            pScaleAndDecimals.Configuration = _configuration;

            ControlManager.SetValue(nudAnalogVoltageMinimum, _configuration.AnalogVoltageMinimum);
            ControlManager.SetValue(nudAnalogVoltageMaximum, _configuration.AnalogVoltageMaximum);
            ControlManager.SetValue(nudAnalogCurrentMinimum, _configuration.AnalogCurrentMinimum);
            ControlManager.SetValue(nudAnalogCurrentMaximum, _configuration.AnalogCurrentMaximum);
            ControlManager.SetValue(nudAnalogPowerMinimum, _configuration.AnalogPowerMinimum);
            ControlManager.SetValue(nudAnalogPowerMaximum, _configuration.AnalogPowerMaximum);


            chbAutoReadCoefficients.Checked = _configuration.AutoReadCoefficients;

            // AlarmDios is indexed for all 64 checkboxes, so it needs at least 64 entries.
            for (i = 0; i < _alarmCheckBoxes.Length; i++)
            {
                _alarmCheckBoxes[i].Checked = _configuration.AlarmDios[i];
            }

            _updating = false;
        }

        /// <summary>
        /// Event adapter that ignores changes raised while UpdateView is filling the controls.
        /// </summary>
        private void UpdateConfiguration(object sender, EventArgs e)
        {
            if (_updating) return;
            UpdateConfiguration();
        }

        /// <summary>
        /// Writes the non-grid controls back into the model; grid cells are written by the overload
        /// below. It does not test _updating, so callers that can run during UpdateView must test
        /// the flag first, as the radio handlers do.
        /// </summary>
        private void UpdateConfiguration()
        {
            _configuration.ProtocolType = pGeneralSettings.ProtocolType;
            _configuration.BaudRate = pGeneralSettings.BaudRate;
            _configuration.Address = pGeneralSettings.Address;
            _configuration.Resolution = EnipResolution.Resolutions[pGeneralSettings.EnipTypeIndex];

            _configuration.RequestInterval = (UInt16)nudRequestInterval.Value;

            _configuration.Brightness = (UInt16)trbBrightness.ScaledValue;
            _configuration.Contrast = (UInt16)trbContrast.ScaledValue;
            // An unchecked box stores 0, the value UpdateView reads as sleep mode off.
            _configuration.SleepModeDelay = chbUseSleepMode.Checked ? (UInt16)nudSleepModeDelay.Value : (UInt16)0;

            // Any state other than Phase checked is stored as Line.
            _configuration.DisplayedVoltage = rbDisplayedVoltagePhase.Checked ? TouchIndicatorVoltage.Phase : TouchIndicatorVoltage.Line;

            // Each bound is passed through EsMath.RoundOff with step 5 even if the control was
            // never left. Power is narrowed to Int16 because its controls allow negatives, down to
            // -32765; voltage and current fit UInt16, with maxima up to 65535.
            _configuration.AnalogVoltageMinimum = (UInt16)EsMath.RoundOff((Int32)nudAnalogVoltageMinimum.Value, 5);
            _configuration.AnalogVoltageMaximum = (UInt16)EsMath.RoundOff((Int32)nudAnalogVoltageMaximum.Value, 5);
            _configuration.AnalogCurrentMinimum = (UInt16)EsMath.RoundOff((Int32)nudAnalogCurrentMinimum.Value, 5);
            _configuration.AnalogCurrentMaximum = (UInt16)EsMath.RoundOff((Int32)nudAnalogCurrentMaximum.Value, 5);
            _configuration.AnalogPowerMinimum = (Int16)EsMath.RoundOff((Int32)nudAnalogPowerMinimum.Value, 5);
            _configuration.AnalogPowerMaximum = (Int16)EsMath.RoundOff((Int32)nudAnalogPowerMaximum.Value, 5);

            _configuration.AutoReadCoefficients = chbAutoReadCoefficients.Checked;

            // The loop length comes from AlarmDios but indexes the 64 checkboxes with the same i,
            // so the two sizes have to match.
            for (int i = 0; i < _configuration.AlarmDios.Length; i++)
            {
                _configuration.AlarmDios[i] = _alarmCheckBoxes[i].Checked;
            }
        }

        /// <summary>
        /// Every box whose state changes fires CheckedChanged, so one call can write the whole
        /// model up to 64 times.
        /// </summary>
        private void SetAlarmCheckBoxesChecked(bool value)
        {
            for (int i = 0; i < _alarmCheckBoxes.Length; i++)
            {
                _alarmCheckBoxes[i].Checked = value;
            }
        }

        /// <summary>
        /// The trigger and hysteresis columns are shown only for versions above 2: version 3 shows
        /// them and version 2 hides them. Layout is suspended during the change and then performed
        /// once.
        /// </summary>
        private void OnIndicatorVersionChanged()
        {
            SuspendLayout();
            colSettingTrigger.Visible = _versionNumber > 2;
            colSettingHysteresis.Visible = _versionNumber > 2;
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Shows the model's address in the descriptions panel. It then applies the scale rules
        /// from the first description whose EnipAddress matches; with no match, the scales are left
        /// unchanged.
        /// </summary>
        private void pGeneralSettings_AddressChanged(object sender, EventArgs e)
        {
            if (_updating) return;

            pEnipDescriptions.Address = _configuration.Address;

            foreach (IndicatorEnipDescription description in _configuration.EnipDescriptions)
            {
                if (description.EnipAddress == _configuration.Address)
                {
                    UpdateScales(description);
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the general panel's address list, selects e.Value, and stores the address the
        /// panel reports back, so the model gets the panel's resulting value rather than the raw
        /// event value.
        /// </summary>
        private void pEnipDescriptions_AddressChanged(object sender, ByteEventArgs e)
        {
            pGeneralSettings.BeginUpdate();
            pGeneralSettings.UpdateAddressCombo(_configuration.EnipDescriptions);
            pGeneralSettings.Address = e.Value;
            pGeneralSettings.EndUpdate();

            _configuration.Address = pGeneralSettings.Address;
        }

        /// <summary>
        /// Descriptions were added, removed or edited, so only the address list is refreshed; the
        /// selected address is not written here.
        /// </summary>
        private void pEnipDescriptions_AddressesModified(object sender, EventArgs e)
        {
            pGeneralSettings.BeginUpdate();
            pGeneralSettings.UpdateAddressCombo(_configuration.EnipDescriptions);
            pGeneralSettings.EndUpdate();
        }

        /// <summary>
        /// Only ever raises scales, relying on IndicatorScale comparing in magnitude order. A
        /// coefficient of at least 1000 lifts that quantity to Kilo, and power goes to Mega when
        /// both are at least 1000, otherwise to Kilo when either is. For example, voltage 10000 and
        /// current 500 give voltage Kilo and power Kilo, if lower. The user is notified and the
        /// scale panel reloaded only when something changed.
        /// </summary>
        private void UpdateScales(IndicatorEnipDescription description)
        {
            bool updated = false;

            bool hasKiloVoltCoefficient = description.VoltageCoefficient >= 1000;
            bool hasKiloAmpereCoefficient = description.CurrentCoefficient >= 1000;

            if (hasKiloAmpereCoefficient && _configuration.CurrentScale < IndicatorScale.Kilo)
            {
                updated = true;
                _configuration.CurrentScale = IndicatorScale.Kilo;
            }
            if (hasKiloVoltCoefficient && _configuration.VoltageScale < IndicatorScale.Kilo)
            {
                updated = true;
                _configuration.VoltageScale = IndicatorScale.Kilo;
            }

            if (hasKiloAmpereCoefficient && hasKiloVoltCoefficient && _configuration.PowerScale < IndicatorScale.Mega)
            {
                updated = true;
                _configuration.PowerScale = IndicatorScale.Mega;
            }
            else if ((hasKiloAmpereCoefficient || hasKiloVoltCoefficient) && _configuration.PowerScale < IndicatorScale.Kilo)
            {
                updated = true;
                _configuration.PowerScale = IndicatorScale.Kilo;
            }

            if (updated)
            {
                Notifier.Show(Localization.MessageUnitsUpdated);
                pScaleAndDecimals.Configuration = _configuration;
            }
        }

        /// <summary>
        /// Commits one edited cell. For dgvSettings, the hidden index cells locate the TouchSetting
        /// and the column selects the property; unlisted columns such as the read-only name are
        /// ignored. For dgvColors, only column 1 is handled.
        /// </summary>
        private void UpdateConfiguration(DataGridView sender, Int32 columnIndex, Int32 rowIndex)
        {
            if ((object)sender == (object)dgvSettings)
            {
                Object value = dgvSettings[columnIndex, rowIndex].Value;
                // The cells are looked up by column Name strings, which must match the names
                // assigned in InitializeComponent.
                Int32 i = (Int32)dgvSettings["colSettingsIndex", rowIndex].Value;
                Int32 j = (Int32)dgvSettings["colSettingIndex", rowIndex].Value;
                TouchSetting setting = _configuration.Settings[i][j];

                if (columnIndex == colSettingEnabled.Index)
                    setting.Enabled = (Boolean)value;
                else if (columnIndex == colSettingTrigger.Index)
                    setting.Trigger = colSettingTrigger.Items.IndexOf(value) == 0 ? TouchSettingTrigger.Lower : TouchSettingTrigger.Raise;
                else if (columnIndex == colSettingValue.Index)
                    setting.Value = (Single)value;
                else if (columnIndex == colSettingHysteresis.Index)
                    setting.Hysteresis = (Single)value;
                else if (columnIndex == colSettingEmergency.Index)
                    setting.Emergency = (Boolean)value;
                else if (columnIndex == colSettingColor.Index)
                    setting.Color = (ColorRgb565f)value;
            }
            else if ((object)sender == (object)dgvColors)
            {
                // Column 1 holds the colour, and column 2 holds its index into Colors.
                if (columnIndex == 1)
                {
                    Int32 i = (Int32)dgvColors[2, rowIndex].Value;
                    ColorRgb565 value = (ColorRgb565)dgvColors[1, rowIndex].Value;

                    _configuration.Colors[i].Value = value.Value;
                    // Colors entry 20 is also copied to TouchMnemoUnitColor. Grid row 25, which
                    // counts header rows, is the same cell UpdateView reads for the mimic
                    // background, so editing it repaints that background.
                    if (i == 20)
                        _configuration.TouchMnemoUnitColor = value.Color;
                    if (rowIndex == 25)
                        pMimicTouchEditor.SetBackgroundColor(value.Color);
                }
            }
        }

        /// <summary>
        /// Parser.Parse converts the text first, and the cast below expects it to leave a Single in
        /// e.Value. Value and hysteresis are then clamped to the group's AcceptableValuesRange:
        /// with a range of 0 to 100, an entry of 150 becomes 100.
        /// </summary>
        private void dgvSettings_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            Parser.Parse(sender as DataGridView, e);
            if (e.ColumnIndex == colSettingValue.Index || e.ColumnIndex == colSettingHysteresis.Index)
            {
                Int32 i = (Int32)dgvSettings["colSettingsIndex", e.RowIndex].Value;
                TouchSettingCollection collection = _configuration.Settings[i];

                Single value = (Single)e.Value;
                if (value < collection.AcceptableValuesRange.Minimum)
                    e.Value = (Single)collection.AcceptableValuesRange.Minimum;
                else if (value > collection.AcceptableValuesRange.Maximum)
                    e.Value = (Single)collection.AcceptableValuesRange.Maximum;
            }
        }

        /// <summary>
        /// Colour and checkbox cells are committed as soon as they turn dirty by copying
        /// EditedFormattedValue into Value and writing the model, so a click takes effect without
        /// leaving the cell. Other cell types go through the normal edit flow.
        /// </summary>
        private void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            DataGridViewCell cell = dataGridView.CurrentCell;
            Type type = cell.ValueType;
            if (type == typeof(ColorRgb565) || type == typeof(ColorRgb565f) || type == typeof(Boolean))
            {
                cell.Value = cell.EditedFormattedValue;
                UpdateConfiguration(dataGridView, cell.ColumnIndex, cell.RowIndex);
            }
        }

        /// <summary>
        /// The configuration and elements are passed straight to the mimic editor.
        /// </summary>
        public void SetMimicDiagram(TouchConfiguration cfg, IList<IED.MimicDiagram.TouchElement> elements)
        {
            pMimicTouchEditor.SetMimicElements(cfg, elements);
        }


        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the pages and controls. Texts, sizes and positions are applied from the resource
        /// file through ApplyResources, and layout is suspended until every child has been added.
        /// </summary>
        private void InitializeComponent()
        {
            Label lDisplayedVoltage, lContrast, lBrightness, lSleepModeDelay, lRequestInterval,
                lAnalog, lAnalogVoltage, lAnalogPower, lAnalogVoltageMaximum, lAnalogCurrentMaximum,
                lAnalogPowerMaximum, lAnalogCurrent, lAnalogVoltageMinimum, lAnalogCurrentMinimum, lAnalogPowerMinimum;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TouchConfigurationPanel));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            listPageControl = new ListPageControl();
            pgGeneral = new Page();
            pTouchSpecificSettings = new Panel();
            chbAutoReadCoefficients = new CheckBox();
            pGeneralSettings = new GeneralSettingsPanel();
            pgEnipDescriptions = new Page();
            pEnipDescriptions = new EnipDescriptionsPanel();
            pgSettings = new Page();
            dgvSettings = new GroupingDataGridView();
            colSettingEnabled = new DataGridViewCheckBoxColumn();
            colSettingName = new DataGridViewTextBoxColumn();
            colSettingTrigger = new DataGridViewComboBoxColumn();
            colSettingValue = new DataGridViewTextBoxColumn();
            colSettingHysteresis = new DataGridViewTextBoxColumn();
            colSettingEmergency = new DataGridViewCheckBoxColumn();
            colSettingColor = new DataGridViewRgb565fColumn();
            colSettingsIndex = new DataGridViewTextBoxColumn();
            colSettingIndex = new DataGridViewTextBoxColumn();
            pgDisplay = new Page();
            pDisplayedVoltage = new Panel();
            rbDisplayedVoltageLine = new RadioButton();
            rbDisplayedVoltagePhase = new RadioButton();
            lDisplayedVoltage = new Label();
            pBrightness = new Panel();
            chbUseSleepMode = new CheckBox();
            trbContrast = new CustomTrackBar();
            lContrast = new Label();
            trbBrightness = new CustomTrackBar();
            lBrightness = new Label();
            pSleepMode = new Panel();
            lSleepModeDelay = new Label();
            nudSleepModeDelay = new NumericUpDown();
            pDisplayGeneral = new Panel();
            nudRequestInterval = new NumericUpDown();
            lRequestInterval = new Label();
            pgMimicTouchDiagram = new Page();
            pMimicTouchEditor = new MimicTouchEditorPanel();
            pgColors = new Page();
            dgvColors = new GroupingDataGridView();
            colColorElement = new DataGridViewTextBoxColumn();
            colColorValue = new DataGridViewRgb565Column();
            colColorIndex = new DataGridViewTextBoxColumn();
            pDescriptionControls = new Panel();
            btnDefaultColors = new Button();
            pgScaleAndDecimals = new Page();
            pScaleAndDecimals = new ScaleAndDecimalsPanel();
            pgAnalog = new Page();
            pAnalog = new Panel();
            nudAnalogPowerMinimum = new NumericUpDown();
            lAnalog = new Label();
            nudAnalogPowerMaximum = new NumericUpDown();
            lAnalogVoltage = new Label();
            lAnalogPower = new Label();
            lAnalogVoltageMaximum = new Label();
            nudAnalogCurrentMinimum = new NumericUpDown();
            lAnalogCurrentMaximum = new Label();
            nudAnalogCurrentMaximum = new NumericUpDown();
            lAnalogPowerMaximum = new Label();
            lAnalogCurrent = new Label();
            lAnalogVoltageMinimum = new Label();
            nudAnalogVoltageMinimum = new NumericUpDown();
            lAnalogCurrentMinimum = new Label();
            nudAnalogVoltageMaximum = new NumericUpDown();
            lAnalogPowerMinimum = new Label();
            pgAts = new Page();
            tableLayoutPanel2 = new TableLayoutPanel();
            llCheckAllAlarmDios = new LinkLabel();
            llClearAlarmDios = new LinkLabel();
            tableLayoutPanel1 = new TableLayoutPanel();
            lAlarm = new Label();
            listPageControl.SuspendLayout();
            pgGeneral.SuspendLayout();
            pTouchSpecificSettings.SuspendLayout();
            pgEnipDescriptions.SuspendLayout();
            pgSettings.SuspendLayout();
            ((ISupportInitialize)dgvSettings).BeginInit();
            pgDisplay.SuspendLayout();
            pDisplayedVoltage.SuspendLayout();
            pBrightness.SuspendLayout();
            pSleepMode.SuspendLayout();
            ((ISupportInitialize)nudSleepModeDelay).BeginInit();
            pDisplayGeneral.SuspendLayout();
            ((ISupportInitialize)nudRequestInterval).BeginInit();
            pgMimicTouchDiagram.SuspendLayout();
            pgColors.SuspendLayout();
            ((ISupportInitialize)dgvColors).BeginInit();
            pDescriptionControls.SuspendLayout();
            pgScaleAndDecimals.SuspendLayout();
            pgAnalog.SuspendLayout();
            pAnalog.SuspendLayout();
            ((ISupportInitialize)nudAnalogPowerMinimum).BeginInit();
            ((ISupportInitialize)nudAnalogPowerMaximum).BeginInit();
            ((ISupportInitialize)nudAnalogCurrentMinimum).BeginInit();
            ((ISupportInitialize)nudAnalogCurrentMaximum).BeginInit();
            ((ISupportInitialize)nudAnalogVoltageMinimum).BeginInit();
            ((ISupportInitialize)nudAnalogVoltageMaximum).BeginInit();
            pgAts.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            //
            // listPageControl
            //
            resources.ApplyResources(listPageControl, "listPageControl");
            listPageControl.BackColor = Color.Transparent;
            listPageControl.Controls.Add(pgGeneral);
            listPageControl.Controls.Add(pgEnipDescriptions);
            listPageControl.Controls.Add(pgSettings);
            listPageControl.Controls.Add(pgDisplay);
            listPageControl.Controls.Add(pgMimicTouchDiagram);
            listPageControl.Controls.Add(pgColors);
            listPageControl.Controls.Add(pgScaleAndDecimals);
            listPageControl.Controls.Add(pgAnalog);
            listPageControl.Controls.Add(pgAts);
            listPageControl.ListBoxItemHeight = 24;
            listPageControl.Name = "listPageControl";
            //
            // pgGeneral
            //
            resources.ApplyResources(pgGeneral, "pgGeneral");
            pgGeneral.Controls.Add(pTouchSpecificSettings);
            pgGeneral.Controls.Add(pGeneralSettings);
            pgGeneral.Name = "pgGeneral";
            //
            // pTouchSpecificSettings
            //
            resources.ApplyResources(pTouchSpecificSettings, "pTouchSpecificSettings");
            pTouchSpecificSettings.Controls.Add(chbAutoReadCoefficients);
            pTouchSpecificSettings.Name = "pTouchSpecificSettings";
            //
            // chbAutoReadCoefficients
            //
            resources.ApplyResources(chbAutoReadCoefficients, "chbAutoReadCoefficients");
            chbAutoReadCoefficients.Name = "chbAutoReadCoefficients";
            chbAutoReadCoefficients.UseVisualStyleBackColor = true;
            //
            // pGeneralSettings
            //
            resources.ApplyResources(pGeneralSettings, "pGeneralSettings");
            pGeneralSettings.IndicatorModel = IndicatorModel.Touch;
            pGeneralSettings.IndicatorVersionNumber = 1;
            pGeneralSettings.Name = "pGeneralSettings";
            //
            // pgEnipDescriptions
            //
            resources.ApplyResources(pgEnipDescriptions, "pgEnipDescriptions");
            pgEnipDescriptions.Controls.Add(pEnipDescriptions);
            pgEnipDescriptions.Name = "pgEnipDescriptions";
            //
            // pEnipDescriptions
            //
            resources.ApplyResources(pEnipDescriptions, "pEnipDescriptions");
            pEnipDescriptions.IndicatorModel = IndicatorModel.Touch;
            pEnipDescriptions.IndicatorVersionNumber = 0;
            pEnipDescriptions.Name = "pEnipDescriptions";
            //
            // pgSettings
            //
            resources.ApplyResources(pgSettings, "pgSettings");
            pgSettings.Controls.Add(dgvSettings);
            pgSettings.Name = "pgSettings";
            //
            // dgvSettings
            //
            resources.ApplyResources(dgvSettings, "dgvSettings");
            dgvSettings.AllowUserToOrderColumns = false;
            dgvSettings.BackgroundColor = SystemColors.Window;
            dgvSettings.Columns.AddRange(new DataGridViewColumn[] { colSettingEnabled, colSettingName, colSettingTrigger, colSettingValue, colSettingHysteresis, colSettingEmergency, colSettingColor, colSettingsIndex, colSettingIndex });
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.NullValue = "—";
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            dgvSettings.DefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.BackColor = SystemColors.ControlLight;
            dataGridViewCellStyle2.NullValue = "—";
            dgvSettings.InactiveCellStyle = dataGridViewCellStyle2;
            dgvSettings.Name = "dgvSettings";
            //
            // colSettingEnabled
            //
            colSettingEnabled.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(colSettingEnabled, "colSettingEnabled");
            colSettingEnabled.Name = "colSettingEnabled";
            //
            // colSettingName
            //
            colSettingName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(colSettingName, "colSettingName");
            colSettingName.Name = "colSettingName";
            colSettingName.ReadOnly = true;
            colSettingName.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // colSettingTrigger
            //
            colSettingTrigger.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(colSettingTrigger, "colSettingTrigger");
            colSettingTrigger.Items.AddRange(new object[] { "<", ">" });
            colSettingTrigger.Name = "colSettingTrigger";
            //
            // colSettingValue
            //
            colSettingValue.FillWeight = 16.76233F;
            resources.ApplyResources(colSettingValue, "colSettingValue");
            colSettingValue.Name = "colSettingValue";
            colSettingValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // colSettingHysteresis
            //
            resources.ApplyResources(colSettingHysteresis, "colSettingHysteresis");
            colSettingHysteresis.Name = "colSettingHysteresis";
            colSettingHysteresis.Resizable = DataGridViewTriState.True;
            colSettingHysteresis.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // colSettingEmergency
            //
            colSettingEmergency.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            colSettingEmergency.FillWeight = 10.82364F;
            resources.ApplyResources(colSettingEmergency, "colSettingEmergency");
            colSettingEmergency.Name = "colSettingEmergency";
            //
            // colSettingColor
            //
            colSettingColor.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(colSettingColor, "colSettingColor");
            colSettingColor.Name = "colSettingColor";
            colSettingColor.Resizable = DataGridViewTriState.True;
            //
            // colSettingsIndex
            //
            resources.ApplyResources(colSettingsIndex, "colSettingsIndex");
            colSettingsIndex.Name = "colSettingsIndex";
            colSettingsIndex.ReadOnly = true;
            //
            // colSettingIndex
            //
            resources.ApplyResources(colSettingIndex, "colSettingIndex");
            colSettingIndex.Name = "colSettingIndex";
            colSettingIndex.ReadOnly = true;
            //
            // pgDisplay
            //
            resources.ApplyResources(pgDisplay, "pgDisplay");
            pgDisplay.Controls.Add(pDisplayedVoltage);
            pgDisplay.Controls.Add(pBrightness);
            pgDisplay.Controls.Add(pDisplayGeneral);
            pgDisplay.Name = "pgDisplay";
            //
            // pDisplayedVoltage
            //
            resources.ApplyResources(pDisplayedVoltage, "pDisplayedVoltage");
            pDisplayedVoltage.Controls.Add(rbDisplayedVoltageLine);
            pDisplayedVoltage.Controls.Add(rbDisplayedVoltagePhase);
            pDisplayedVoltage.Controls.Add(lDisplayedVoltage);
            pDisplayedVoltage.Name = "pDisplayedVoltage";
            //
            // rbDisplayedVoltageLine
            //
            resources.ApplyResources(rbDisplayedVoltageLine, "rbDisplayedVoltageLine");
            rbDisplayedVoltageLine.Name = "rbDisplayedVoltageLine";
            rbDisplayedVoltageLine.TabStop = true;
            rbDisplayedVoltageLine.UseVisualStyleBackColor = true;
            //
            // rbDisplayedVoltagePhase
            //
            resources.ApplyResources(rbDisplayedVoltagePhase, "rbDisplayedVoltagePhase");
            rbDisplayedVoltagePhase.Name = "rbDisplayedVoltagePhase";
            rbDisplayedVoltagePhase.TabStop = true;
            rbDisplayedVoltagePhase.UseVisualStyleBackColor = true;
            //
            // lDisplayedVoltage
            //
            resources.ApplyResources(lDisplayedVoltage, "lDisplayedVoltage");
            lDisplayedVoltage.Name = "lDisplayedVoltage";
            //
            // pBrightness
            //
            resources.ApplyResources(pBrightness, "pBrightness");
            pBrightness.Controls.Add(chbUseSleepMode);
            pBrightness.Controls.Add(trbContrast);
            pBrightness.Controls.Add(lContrast);
            pBrightness.Controls.Add(trbBrightness);
            pBrightness.Controls.Add(lBrightness);
            pBrightness.Controls.Add(pSleepMode);
            pBrightness.Name = "pBrightness";
            //
            // chbUseSleepMode
            //
            resources.ApplyResources(chbUseSleepMode, "chbUseSleepMode");
            chbUseSleepMode.Name = "chbUseSleepMode";
            chbUseSleepMode.UseVisualStyleBackColor = true;
            //
            // trbContrast
            //
            resources.ApplyResources(trbContrast, "trbContrast");
            trbContrast.BackColor = Color.Transparent;
            trbContrast.Maximum = 127;
            trbContrast.Name = "trbContrast";
            trbContrast.Value = 64;
            //
            // lContrast
            //
            resources.ApplyResources(lContrast, "lContrast");
            lContrast.Name = "lContrast";
            //
            // trbBrightness
            //
            resources.ApplyResources(trbBrightness, "trbBrightness");
            trbBrightness.BackColor = Color.Transparent;
            trbBrightness.Maximum = 255;
            trbBrightness.Name = "trbBrightness";
            trbBrightness.Value = 128;
            //
            // lBrightness
            //
            resources.ApplyResources(lBrightness, "lBrightness");
            lBrightness.Name = "lBrightness";
            //
            // pSleepMode
            //
            resources.ApplyResources(pSleepMode, "pSleepMode");
            pSleepMode.Controls.Add(lSleepModeDelay);
            pSleepMode.Controls.Add(nudSleepModeDelay);
            pSleepMode.Name = "pSleepMode";
            //
            // lSleepModeDelay
            //
            resources.ApplyResources(lSleepModeDelay, "lSleepModeDelay");
            lSleepModeDelay.Name = "lSleepModeDelay";
            //
            // nudSleepModeDelay
            //
            resources.ApplyResources(nudSleepModeDelay, "nudSleepModeDelay");
            nudSleepModeDelay.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            nudSleepModeDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudSleepModeDelay.Name = "nudSleepModeDelay";
            nudSleepModeDelay.Value = new decimal(new int[] { 5, 0, 0, 0 });
            //
            // pDisplayGeneral
            //
            resources.ApplyResources(pDisplayGeneral, "pDisplayGeneral");
            pDisplayGeneral.Controls.Add(nudRequestInterval);
            pDisplayGeneral.Controls.Add(lRequestInterval);
            pDisplayGeneral.Name = "pDisplayGeneral";
            //
            // nudRequestInterval
            //
            resources.ApplyResources(nudRequestInterval, "nudRequestInterval");
            nudRequestInterval.Increment = new decimal(new int[] { 50, 0, 0, 0 });
            nudRequestInterval.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            nudRequestInterval.Minimum = new decimal(new int[] { 250, 0, 0, 0 });
            nudRequestInterval.Name = "nudRequestInterval";
            nudRequestInterval.Value = new decimal(new int[] { 500, 0, 0, 0 });
            //
            // lRequestInterval
            //
            resources.ApplyResources(lRequestInterval, "lRequestInterval");
            lRequestInterval.Name = "lRequestInterval";
            //
            // pgMimicTouchDiagram
            //
            resources.ApplyResources(pgMimicTouchDiagram, "pgMimicTouchDiagram");
            pgMimicTouchDiagram.Controls.Add(pMimicTouchEditor);
            pgMimicTouchDiagram.Name = "pgMimicTouchDiagram";
            //
            // pMimicTouchEditor
            //
            resources.ApplyResources(pMimicTouchEditor, "pMimicTouchEditor");
            pMimicTouchEditor.AllowDrop = true;
            pMimicTouchEditor.Name = "pMimicTouchEditor";
            //
            // pgColors
            //
            resources.ApplyResources(pgColors, "pgColors");
            pgColors.Controls.Add(dgvColors);
            pgColors.Controls.Add(pDescriptionControls);
            pgColors.Name = "pgColors";
            //
            // dgvColors
            //
            resources.ApplyResources(dgvColors, "dgvColors");
            dgvColors.AllowUserToOrderColumns = false;
            dgvColors.BackgroundColor = SystemColors.Window;
            dgvColors.Columns.AddRange(new DataGridViewColumn[] { colColorElement, colColorValue, colColorIndex });
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.NullValue = "—";
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            dgvColors.DefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewCellStyle4.BackColor = SystemColors.ControlLight;
            dataGridViewCellStyle4.NullValue = "—";
            dgvColors.InactiveCellStyle = dataGridViewCellStyle4;
            dgvColors.Name = "dgvColors";
            //
            // colColorElement
            //
            colColorElement.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.Padding = new Padding(12, 0, 0, 0);
            colColorElement.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(colColorElement, "colColorElement");
            colColorElement.Name = "colColorElement";
            colColorElement.ReadOnly = true;
            colColorElement.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // colColorValue
            //
            colColorValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(colColorValue, "colColorValue");
            colColorValue.Name = "colColorValue";
            colColorValue.Resizable = DataGridViewTriState.True;
            //
            // colColorIndex
            //
            resources.ApplyResources(colColorIndex, "colColorIndex");
            colColorIndex.Name = "colColorIndex";
            colColorIndex.ReadOnly = true;
            //
            // pDescriptionControls
            //
            resources.ApplyResources(pDescriptionControls, "pDescriptionControls");
            pDescriptionControls.Controls.Add(btnDefaultColors);
            pDescriptionControls.Name = "pDescriptionControls";
            //
            // btnDefaultColors
            //
            resources.ApplyResources(btnDefaultColors, "btnDefaultColors");
            btnDefaultColors.Name = "btnDefaultColors";
            btnDefaultColors.UseVisualStyleBackColor = true;
            //
            // pgScaleAndDecimals
            //
            resources.ApplyResources(pgScaleAndDecimals, "pgScaleAndDecimals");
            pgScaleAndDecimals.Controls.Add(pScaleAndDecimals);
            pgScaleAndDecimals.Name = "pgScaleAndDecimals";
            //
            // pScaleAndDecimals
            //
            resources.ApplyResources(pScaleAndDecimals, "pScaleAndDecimals");
            pScaleAndDecimals.IndicatorModel = IndicatorModel.Touch;
            pScaleAndDecimals.IndicatorVersionNumber = 0;
            pScaleAndDecimals.Name = "pScaleAndDecimals";
            //
            // pgAnalog
            //
            resources.ApplyResources(pgAnalog, "pgAnalog");
            pgAnalog.Controls.Add(pAnalog);
            pgAnalog.Name = "pgAnalog";
            //
            // pAnalog
            //
            resources.ApplyResources(pAnalog, "pAnalog");
            pAnalog.Controls.Add(nudAnalogPowerMinimum);
            pAnalog.Controls.Add(lAnalog);
            pAnalog.Controls.Add(nudAnalogPowerMaximum);
            pAnalog.Controls.Add(lAnalogVoltage);
            pAnalog.Controls.Add(lAnalogPower);
            pAnalog.Controls.Add(lAnalogVoltageMaximum);
            pAnalog.Controls.Add(nudAnalogCurrentMinimum);
            pAnalog.Controls.Add(lAnalogCurrentMaximum);
            pAnalog.Controls.Add(nudAnalogCurrentMaximum);
            pAnalog.Controls.Add(lAnalogPowerMaximum);
            pAnalog.Controls.Add(lAnalogCurrent);
            pAnalog.Controls.Add(lAnalogVoltageMinimum);
            pAnalog.Controls.Add(nudAnalogVoltageMinimum);
            pAnalog.Controls.Add(lAnalogCurrentMinimum);
            pAnalog.Controls.Add(nudAnalogVoltageMaximum);
            pAnalog.Controls.Add(lAnalogPowerMinimum);
            pAnalog.Name = "pAnalog";
            //
            // nudAnalogPowerMinimum
            //
            resources.ApplyResources(nudAnalogPowerMinimum, "nudAnalogPowerMinimum");
            nudAnalogPowerMinimum.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            nudAnalogPowerMinimum.Maximum = new decimal(new int[] { 32760, 0, 0, 0 });
            nudAnalogPowerMinimum.Minimum = new decimal(new int[] { 32765, 0, 0, -2147483648 });
            nudAnalogPowerMinimum.Name = "nudAnalogPowerMinimum";
            //
            // lAnalog
            //
            resources.ApplyResources(lAnalog, "lAnalog");
            lAnalog.Name = "lAnalog";
            //
            // nudAnalogPowerMaximum
            //
            resources.ApplyResources(nudAnalogPowerMaximum, "nudAnalogPowerMaximum");
            nudAnalogPowerMaximum.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            nudAnalogPowerMaximum.Maximum = new decimal(new int[] { 32765, 0, 0, 0 });
            nudAnalogPowerMaximum.Minimum = new decimal(new int[] { 32760, 0, 0, -2147483648 });
            nudAnalogPowerMaximum.Name = "nudAnalogPowerMaximum";
            nudAnalogPowerMaximum.Value = new decimal(new int[] { 100, 0, 0, 0 });
            //
            // lAnalogVoltage
            //
            resources.ApplyResources(lAnalogVoltage, "lAnalogVoltage");
            lAnalogVoltage.Name = "lAnalogVoltage";
            //
            // lAnalogPower
            //
            resources.ApplyResources(lAnalogPower, "lAnalogPower");
            lAnalogPower.Name = "lAnalogPower";
            //
            // lAnalogVoltageMaximum
            //
            resources.ApplyResources(lAnalogVoltageMaximum, "lAnalogVoltageMaximum");
            lAnalogVoltageMaximum.Name = "lAnalogVoltageMaximum";
            //
            // nudAnalogCurrentMinimum
            //
            resources.ApplyResources(nudAnalogCurrentMinimum, "nudAnalogCurrentMinimum");
            nudAnalogCurrentMinimum.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            nudAnalogCurrentMinimum.Maximum = new decimal(new int[] { 65530, 0, 0, 0 });
            nudAnalogCurrentMinimum.Name = "nudAnalogCurrentMinimum";
            //
            // lAnalogCurrentMaximum
            //
            resources.ApplyResources(lAnalogCurrentMaximum, "lAnalogCurrentMaximum");
            lAnalogCurrentMaximum.Name = "lAnalogCurrentMaximum";
            //
            // nudAnalogCurrentMaximum
            //
            resources.ApplyResources(nudAnalogCurrentMaximum, "nudAnalogCurrentMaximum");
            nudAnalogCurrentMaximum.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            nudAnalogCurrentMaximum.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            nudAnalogCurrentMaximum.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            nudAnalogCurrentMaximum.Name = "nudAnalogCurrentMaximum";
            nudAnalogCurrentMaximum.Value = new decimal(new int[] { 100, 0, 0, 0 });
            //
            // lAnalogPowerMaximum
            //
            resources.ApplyResources(lAnalogPowerMaximum, "lAnalogPowerMaximum");
            lAnalogPowerMaximum.Name = "lAnalogPowerMaximum";
            //
            // lAnalogCurrent
            //
            resources.ApplyResources(lAnalogCurrent, "lAnalogCurrent");
            lAnalogCurrent.Name = "lAnalogCurrent";
            //
            // lAnalogVoltageMinimum
            //
            resources.ApplyResources(lAnalogVoltageMinimum, "lAnalogVoltageMinimum");
            lAnalogVoltageMinimum.Name = "lAnalogVoltageMinimum";
            //
            // nudAnalogVoltageMinimum
            //
            resources.ApplyResources(nudAnalogVoltageMinimum, "nudAnalogVoltageMinimum");
            nudAnalogVoltageMinimum.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            nudAnalogVoltageMinimum.Maximum = new decimal(new int[] { 65530, 0, 0, 0 });
            nudAnalogVoltageMinimum.Name = "nudAnalogVoltageMinimum";
            //
            // lAnalogCurrentMinimum
            //
            resources.ApplyResources(lAnalogCurrentMinimum, "lAnalogCurrentMinimum");
            lAnalogCurrentMinimum.Name = "lAnalogCurrentMinimum";
            //
            // nudAnalogVoltageMaximum
            //
            resources.ApplyResources(nudAnalogVoltageMaximum, "nudAnalogVoltageMaximum");
            nudAnalogVoltageMaximum.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            nudAnalogVoltageMaximum.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            nudAnalogVoltageMaximum.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudAnalogVoltageMaximum.Name = "nudAnalogVoltageMaximum";
            nudAnalogVoltageMaximum.Value = new decimal(new int[] { 100, 0, 0, 0 });
            //
            // lAnalogPowerMinimum
            //
            resources.ApplyResources(lAnalogPowerMinimum, "lAnalogPowerMinimum");
            lAnalogPowerMinimum.Name = "lAnalogPowerMinimum";
            //
            // pgAts
            //
            resources.ApplyResources(pgAts, "pgAts");
            pgAts.Controls.Add(tableLayoutPanel2);
            pgAts.Controls.Add(tableLayoutPanel1);
            pgAts.Name = "pgAts";
            //
            // tableLayoutPanel2
            //
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(llCheckAllAlarmDios, 1, 0);
            tableLayoutPanel2.Controls.Add(llClearAlarmDios, 2, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            //
            // llCheckAllAlarmDios
            //
            resources.ApplyResources(llCheckAllAlarmDios, "llCheckAllAlarmDios");
            llCheckAllAlarmDios.Name = "llCheckAllAlarmDios";
            llCheckAllAlarmDios.TabStop = true;
            //
            // llClearAlarmDios
            //
            resources.ApplyResources(llClearAlarmDios, "llClearAlarmDios");
            llClearAlarmDios.Name = "llClearAlarmDios";
            llClearAlarmDios.TabStop = true;
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(lAlarm, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // lAlarm
            //
            resources.ApplyResources(lAlarm, "lAlarm");
            tableLayoutPanel1.SetColumnSpan(lAlarm, 5);
            lAlarm.Name = "lAlarm";
            //
            // $this
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(listPageControl);
            DoubleBuffered = true;
            Name = "TouchConfigurationPanel";
            listPageControl.ResumeLayout(false);
            pgGeneral.ResumeLayout(false);
            pgGeneral.PerformLayout();
            pTouchSpecificSettings.ResumeLayout(false);
            pTouchSpecificSettings.PerformLayout();
            pgEnipDescriptions.ResumeLayout(false);
            pgSettings.ResumeLayout(false);
            ((ISupportInitialize)dgvSettings).EndInit();
            pgDisplay.ResumeLayout(false);
            pDisplayedVoltage.ResumeLayout(false);
            pDisplayedVoltage.PerformLayout();
            pBrightness.ResumeLayout(false);
            pBrightness.PerformLayout();
            pSleepMode.ResumeLayout(false);
            pSleepMode.PerformLayout();
            ((ISupportInitialize)nudSleepModeDelay).EndInit();
            pDisplayGeneral.ResumeLayout(false);
            pDisplayGeneral.PerformLayout();
            ((ISupportInitialize)nudRequestInterval).EndInit();
            pgMimicTouchDiagram.ResumeLayout(false);
            pgColors.ResumeLayout(false);
            ((ISupportInitialize)dgvColors).EndInit();
            pDescriptionControls.ResumeLayout(false);
            pgScaleAndDecimals.ResumeLayout(false);
            pgAnalog.ResumeLayout(false);
            pAnalog.ResumeLayout(false);
            pAnalog.PerformLayout();
            ((ISupportInitialize)nudAnalogPowerMinimum).EndInit();
            ((ISupportInitialize)nudAnalogPowerMaximum).EndInit();
            ((ISupportInitialize)nudAnalogCurrentMinimum).EndInit();
            ((ISupportInitialize)nudAnalogCurrentMaximum).EndInit();
            ((ISupportInitialize)nudAnalogVoltageMinimum).EndInit();
            ((ISupportInitialize)nudAnalogVoltageMaximum).EndInit();
            pgAts.ResumeLayout(false);
            pgAts.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
