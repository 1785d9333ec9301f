/*
 * Binds a MimicConfiguration object to a set of settings pages and keeps the two in step in both
 * directions. Assigning Configuration pushes every stored value into the controls through
 * UpdateView, with the _updating flag raised so that the change events this causes do not write
 * back. Later user edits reach UpdateConfiguration, which copies the control values into the same
 * object. The label slots are handled apart, by UpdateMimiclabel. Address and coefficient handlers
 * keep the general settings panel and the EnIP descriptions panel consistent with each other and
 * with the configuration. Assigning IndicatorVersion adds or removes the diagram, table and label
 * pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElleTra.Properties;
using IED;
using IED.MimicDiagram;

namespace ElleTra
{
    /// <summary>
    ///     Панель настроек мнемосхемы.
    /// </summary>
    public partial class MimicConfigurationPanel : UserControl
    {
        /// <summary>
        ///     Идет ли обновление представления по конфигурации.
        /// </summary>
        private bool _updating;

        /// <summary>
        ///     Конфигурация УСПД.
        /// </summary>
        private MimicConfiguration _cfg;

        /// <summary>
        ///     Версия индикатора.
        /// </summary>
        private IndicatorVersion _version;


        /// <summary>
        ///     Возвращает или задает конфигурацию УСПД.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MimicConfiguration Configuration
        {
            get { return _cfg; }
            set
            {
                // The reference is kept even when null, but the view is only refreshed for a
                // non-null value, so the controls go on showing the previous configuration.
                _cfg = value;
                if (_cfg != null)
                    UpdateView();
            }
        }

        /// <summary>
        ///     Gets or sets IndicatorVersion value
        /// </summary>
        public IndicatorVersion IndicatorVersion
        {
            get { return _version; }
            set
            {
                // The setter always reshapes the page list, even when the same version is assigned
                // again.
                _version = value;
                OnIndicatorVersionChanged();
            }
        }


        /// <summary>
        ///     Initializes a new instance of the MimicConfigurationPanel class
        /// </summary>
        public MimicConfigurationPanel()
        {
            // The controls must exist before the combo is filled and the handlers are attached.
            InitializeComponent();

            // The display mode combo is filled only once, here. UpdateView and UpdateConfiguration
            // use plain indexes into this list, so its order defines DisplayModeIndex.
            foreach (IndicatorDisplayMode item in IndicatorDisplayMode.MimicModes)
                cmbDisplayMode.Items.Add(item);

            // Handlers are attached last, so filling the combo above raises no configuration
            // writes. Configuration must be assigned before the user edits anything, since the
            // handlers write straight into _cfg.
            AssignEventHandlers();
        }

        /// <summary>
        ///     Resets view.
        /// </summary>
        public void ResetView()
        {
            listPageControl.SelectedIndex = 0;
        }

        /// <summary>
        ///     Assigns event handlers to controls.
        /// </summary>
        private void AssignEventHandlers()
        {
            pGeneralSettings.ValuesChanged += UpdateConfiguration;
            pGeneralSettings.AddressChanged += pGeneralSettings_AddressChanged;
            pGeneralSettings.CurrentCoefficientChanged += pGeneralSettings_CoefficientChanged;
            pGeneralSettings.VoltageCoefficientChanged += pGeneralSettings_CoefficientChanged;
            nudRequestInterval.ValueChanged += UpdateConfiguration;
            cmbDisplayMode.SelectedIndexChanged += UpdateConfiguration;
            trbBrightness.ValueChanged += UpdateConfiguration;
            chbPowerSaving.CheckedChanged += UpdateConfiguration;
            chbInvertDisplay.CheckedChanged += UpdateConfiguration;
            chbRevertToPresetMode.CheckedChanged += UpdateConfiguration;
            chbReverseActivePowerDirection.CheckedChanged += UpdateConfiguration;
            chbReverseReactivePowerDirection.CheckedChanged += UpdateConfiguration;
            chbAutoMaximums.CheckedChanged += UpdateConfiguration;
            nudMaximumVoltage.ValueChanged += UpdateConfiguration;
            nudMaximumLineVoltage.ValueChanged += UpdateConfiguration;
            nudMaximumCurrent.ValueChanged += UpdateConfiguration;
            // The power boxes re-place their minimum labels before the _updating check in
            // UpdateConfiguration. The labels therefore also follow values that UpdateView loads.
            nudMaximumActivePower.ValueChanged +=
                (sender, e) => { UpdateLabelMinimum((ushort) nudMaximumActivePower.Value, lMinimum4, lMinimumActivePower); UpdateConfiguration(sender, e); };
            nudMaximumReactivePower.ValueChanged +=
                (sender, e) => { UpdateLabelMinimum((ushort) nudMaximumReactivePower.Value, lMinimum5, lMinimumReactivePower); UpdateConfiguration(sender, e); };
            nudMaximumApparentPower.ValueChanged +=
                (sender, e) => { UpdateLabelMinimum((ushort) nudMaximumApparentPower.Value, lMinimum6, lMinimumApparentPower); UpdateConfiguration(sender, e); };
            lEditDisplayMode.LinkClicked += lEditDisplayMode_LinkClicked;
            pEnipDescriptions.AddressChanged += pEnipDescriptions_AddressChanged;
            pEnipDescriptions.AddressesModified += pEnipDescriptions_AddressesModified;
            pEnipDescriptions.CoefficientsChanged += pEnipDescriptions_CoefficientsChanged;
            MimicComboboxlabel_1.SelectedIndexChanged += MimicLabelComboboxSelectedIndexChanged;
            MimicComboboxlabel_2.SelectedIndexChanged += MimicLabelComboboxSelectedIndexChanged;
            MimicComboboxlabel_3.SelectedIndexChanged += MimicLabelComboboxSelectedIndexChanged;
            MimicComboboxlabel_4.SelectedIndexChanged += MimicLabelComboboxSelectedIndexChanged;
            MimicComboboxlabel_5.SelectedIndexChanged += MimicLabelComboboxSelectedIndexChanged;
            LabelEnabled_1.CheckedChanged += LabelEnabled_CheckedChanged;
            LabelEnabled_2.CheckedChanged += LabelEnabled_CheckedChanged;
            LabelEnabled_3.CheckedChanged += LabelEnabled_CheckedChanged;
            LabelEnabled_4.CheckedChanged += LabelEnabled_CheckedChanged;
            LabelEnabled_5.CheckedChanged += LabelEnabled_CheckedChanged;

            // This second handler on the checkbox runs after UpdateConfiguration. It is skipped
            // while _updating, which is why UpdateView sets pMaximumValues.Enabled itself.
            chbAutoMaximums.CheckedChanged += (sender, e) =>
                                              {
                                                  if (_updating)
                                                      return;

                                                  pMaximumValues.Enabled = !chbAutoMaximums.Checked;
                                              };

            // layout dependency
            cmbDisplayMode.SelectedIndexChanged += (sender, e) =>
                                                   {
                                                       if (_updating)
                                                           return;

                                                       // The edit link shows only when the last mode in the
                                                       // combo is selected. For example, with 6 items it
                                                       // shows at index 5. UpdateView repeats this test
                                                       // because this handler is muted during loading.
                                                       lEditDisplayMode.Visible = cmbDisplayMode.SelectedIndex ==
                                                                                  cmbDisplayMode.Items.Count - 1;
                                                   };
        }

        /// <summary>
        ///     Updates the view.
        /// </summary>
        private void UpdateView()
        {
            // Every handler that checks _updating ignores the control changes made below. The flag
            // is reset only at the end, so an exception in between leaves the handlers muted.
            _updating = true;

            // General
            pGeneralSettings.BeginUpdate();
            // Protocol, baud rate, address and coefficients are all set between BeginUpdate and
            // EndUpdate. The address combo is refilled from the descriptions before Address is
            // assigned.
            pGeneralSettings.ProtocolType = _cfg.ProtocolType;
            pGeneralSettings.BaudRate = _cfg.BaudRate;
            pGeneralSettings.UpdateAddressCombo(_cfg.EnipDescriptions);
            pGeneralSettings.Address = _cfg.Address;
            pGeneralSettings.EnipTypeIndex = _cfg.EnipTypeIndex;
            pGeneralSettings.CurrentCoefficient = _cfg.CurrentCoefficient;
            pGeneralSettings.VoltageCoefficient = _cfg.VoltageCoefficient;
            pGeneralSettings.EndUpdate();

            // The descriptions panel gets the configuration's own list, so edits made in either
            // panel act on the same description objects.
            pEnipDescriptions.Descriptions = _cfg.EnipDescriptions;
            pEnipDescriptions.Address = _cfg.Address;

            // Display
            ControlManager.SetValue(nudRequestInterval, _cfg.RequestInterval);
            ControlManager.SetSelectedIndex(cmbDisplayMode, _cfg.DisplayModeIndex);
            // This mirrors the link-visibility handler, which is skipped while _updating.
            lEditDisplayMode.Visible = cmbDisplayMode.SelectedIndex == cmbDisplayMode.Items.Count - 1;
            chbRevertToPresetMode.Checked = _cfg.RevertToPresetMode;
            ControlManager.SetValue(trbBrightness, _cfg.Brightness, trbBrightness.Maximum);
            chbPowerSaving.Checked = _cfg.PowerSaving;
            chbInvertDisplay.Checked = _cfg.InvertDisplay;
            chbReverseActivePowerDirection.Checked = _cfg.ReverseActivePowerDirection;
            chbReverseReactivePowerDirection.Checked = _cfg.ReverseReactivePowerDirection;

            // Scale, Decimals
            pScaleAndDecimals.Configuration = _cfg;

            // Scale, Maximums
            chbAutoMaximums.Checked = _cfg.AutoMaximums;
            // This is set directly because the checkbox handler that toggles the panel is muted
            // during loading.
            pMaximumValues.Enabled = !_cfg.AutoMaximums;

            // With automatic maximums on, the numeric boxes keep whatever they showed before. Any
            // later call to UpdateConfiguration still copies those values into the Maximum
            // properties.
            if (!_cfg.AutoMaximums)
            {
                ControlManager.SetValue(nudMaximumVoltage, _cfg.MaximumVoltage);
                ControlManager.SetValue(nudMaximumLineVoltage, _cfg.MaximumLineVoltage);
                ControlManager.SetValue(nudMaximumCurrent, _cfg.MaximumCurrent);
                ControlManager.SetValue(nudMaximumActivePower, _cfg.MaximumActivePower);
                ControlManager.SetValue(nudMaximumReactivePower, _cfg.MaximumReactivePower);
                ControlManager.SetValue(nudMaximumApparentPower, _cfg.MaximumApparentPower);
            }

            // mimic diagram label
            MimicComboboxlabel_1.Items.Clear();
            MimicComboboxlabel_2.Items.Clear();
            MimicComboboxlabel_3.Items.Clear();
            MimicComboboxlabel_4.Items.Clear();
            MimicComboboxlabel_5.Items.Clear();
            // Each combo gets the first 29 values of the enum, in the order Enum.GetValues returns
            // them, which is by underlying value. As a result, a combo index equals the stored
            // MeasID.
            for (int i = 0; i < 29; i++)
            {
                MimicComboboxlabel_1.Items.Add((MeasurementsLabelOnMimicDisplayItems) Enum.GetValues(typeof (MeasurementsLabelOnMimicDisplayItems)).GetValue(i));
                MimicComboboxlabel_2.Items.Add((MeasurementsLabelOnMimicDisplayItems) Enum.GetValues(typeof (MeasurementsLabelOnMimicDisplayItems)).GetValue(i));
                MimicComboboxlabel_3.Items.Add((MeasurementsLabelOnMimicDisplayItems) Enum.GetValues(typeof (MeasurementsLabelOnMimicDisplayItems)).GetValue(i));
                MimicComboboxlabel_4.Items.Add((MeasurementsLabelOnMimicDisplayItems) Enum.GetValues(typeof (MeasurementsLabelOnMimicDisplayItems)).GetValue(i));
                MimicComboboxlabel_5.Items.Add((MeasurementsLabelOnMimicDisplayItems) Enum.GetValues(typeof (MeasurementsLabelOnMimicDisplayItems)).GetValue(i));
            }

            // An empty slot gets a fixed default index, and an occupied slot selects its MeasID
            // directly. The five combos map to slots 0, 1, 2, 3 and 5; slot 4 is not touched.
            MimicComboboxlabel_1.SelectedIndex = _cfg.LabelOnMimicDisplays[0].IsEmpty ? 0x07 : _cfg.LabelOnMimicDisplays[0].MeasID;
            MimicComboboxlabel_2.SelectedIndex = _cfg.LabelOnMimicDisplays[1].IsEmpty ? 0x0B : _cfg.LabelOnMimicDisplays[1].MeasID;
            MimicComboboxlabel_3.SelectedIndex = _cfg.LabelOnMimicDisplays[2].IsEmpty ? 5 : _cfg.LabelOnMimicDisplays[2].MeasID;
            MimicComboboxlabel_4.SelectedIndex = _cfg.LabelOnMimicDisplays[3].IsEmpty ? 0 : _cfg.LabelOnMimicDisplays[3].MeasID;
            MimicComboboxlabel_5.SelectedIndex = _cfg.LabelOnMimicDisplays[5].IsEmpty ? 0 : _cfg.LabelOnMimicDisplays[5].MeasID;
            // The checkboxes are set under _updating, so their handler stays silent.
            // MimicComboBoxIsEnabled therefore applies the enabled states itself.
            MimicComboBoxIsEnabled();
            _updating = false;
        }

        /// <summary>
        ///     Если представление не обновляется, обновляет конфигурацию.
        /// </summary>
        private void UpdateConfiguration(object sender, EventArgs e)
        {
            // This guard is what stops UpdateView from writing half-loaded control values back
            // into _cfg.
            if (_updating)
                return;

            UpdateConfiguration();
        }

        /// <summary>
        ///     Обновляет конфигурацию.
        /// </summary>
        private void UpdateConfiguration()
        {
            // Every shown field is rewritten on each change, whichever control fired. Label slots,
            // display items and scale settings are not written here.
            _cfg.ProtocolType = pGeneralSettings.ProtocolType;
            _cfg.BaudRate = pGeneralSettings.BaudRate;
            _cfg.Address = pGeneralSettings.Address;
            _cfg.EnipTypeIndex = pGeneralSettings.EnipTypeIndex;
            _cfg.CurrentCoefficient = pGeneralSettings.CurrentCoefficient;
            _cfg.VoltageCoefficient = pGeneralSettings.VoltageCoefficient;
            // The casts cannot lose data. The designer limits the request interval to 500–65535
            // and each maximum to 1–999, and all of these fit in a ushort.
            _cfg.RequestInterval = (ushort) nudRequestInterval.Value;
            _cfg.DisplayModeIndex = cmbDisplayMode.SelectedIndex;
            _cfg.RevertToPresetMode = chbRevertToPresetMode.Checked;
            // The scaled track bar value is stored, not the raw Value.
            _cfg.Brightness = (ushort) trbBrightness.ScaledValue;
            _cfg.PowerSaving = chbPowerSaving.Checked;
            _cfg.InvertDisplay = chbInvertDisplay.Checked;
            _cfg.ReverseActivePowerDirection = chbReverseActivePowerDirection.Checked;
            _cfg.ReverseReactivePowerDirection = chbReverseReactivePowerDirection.Checked;
            _cfg.AutoMaximums = chbAutoMaximums.Checked;
            _cfg.MaximumVoltage = (ushort) nudMaximumVoltage.Value;
            _cfg.MaximumLineVoltage = (ushort) nudMaximumLineVoltage.Value;
            _cfg.MaximumCurrent = (ushort) nudMaximumCurrent.Value;
            _cfg.MaximumActivePower = (ushort) nudMaximumActivePower.Value;
            _cfg.MaximumReactivePower = (ushort) nudMaximumReactivePower.Value;
            _cfg.MaximumApparentPower = (ushort) nudMaximumApparentPower.Value;
        }

        /// <summary>
        ///     Performs actions after value of IndicatorVersion property has been changed.
        /// </summary>
        private void OnIndicatorVersionChanged()
        {
            // A null version leaves the page list as it was.
            if (IndicatorVersion == null)
                return;

            SuspendLayout();

            // Pages are inserted at fixed positions. The table page and the label page both target
            // index 5, so the one inserted later takes that slot.
            if (IndicatorVersion.SupportsMimicDiagram(_version.Model, _version.Number))
                listPageControl.Pages.Insert(4, pgMimicDiagram);
            else
                listPageControl.Pages.Remove(pgMimicDiagram);
            
            if (IndicatorVersion.SupportsMimicTable(_version.Model, _version.Number))
                listPageControl.Pages.Insert(5, pgMimicTable);
            else
                listPageControl.Pages.Remove(pgMimicTable);
            if (!IndicatorVersion.SupportMimicLabelCustom)
                listPageControl.Pages.Remove(pgMimicDispLabel);
            else
                listPageControl.Pages.Insert(5, pgMimicDispLabel);
            // Layout was suspended so the page list changes cause a single relayout.
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        ///     Handles <see cref="pGeneralSettings.AddressChanged" /> event.
        /// </summary>
        private void pGeneralSettings_AddressChanged(object sender, EventArgs e)
        {
            // This reads _cfg.Address rather than the panel, so it relies on the configuration
            // already holding the newly chosen address.
            if (_updating)
                return;

            pEnipDescriptions.Address = _cfg.Address;

            // get coefficients by address
            IndicatorEnipDescription enipDescription = null;

            // This is a linear search, and the first description with a matching address wins.
            foreach (IndicatorEnipDescription description in _cfg.EnipDescriptions)
            {
                if (description.EnipAddress == _cfg.Address)
                {
                    enipDescription = description;
                    break;
                }
            }

            // With no matching description, the coefficients shown in the general panel are left
            // as they are.
            if (enipDescription == null)
                return;

            // update coefficients
            pGeneralSettings.BeginUpdate();
            pGeneralSettings.CurrentCoefficient = enipDescription.CurrentCoefficient;
            pGeneralSettings.VoltageCoefficient = enipDescription.VoltageCoefficient;
            pGeneralSettings.EndUpdate();
        }

        /// <summary>
        ///     Handles <see cref="pGeneralSettings.CurrentCoefficientChanged" /> and
        ///     <see cref="pGeneralSettings.VoltageCoefficientChanged" /> events.
        /// </summary>
        private void pGeneralSettings_CoefficientChanged(object sender, EventArgs e)
        {
            // This reverses pGeneralSettings_AddressChanged: coefficients typed in the general
            // panel are pushed into the EnIP description for the current address.
            if (_updating)
                return;

            // get description of EnIP device by address
            IndicatorEnipDescription enipDescription = null;
            // The -1 start value is overwritten by the loop. The index is used only after a match
            // has set enipDescription.
            int index = -1;

            for (index = 0; index < _cfg.EnipDescriptions.Count; index++)
            {
                IndicatorEnipDescription item = _cfg.EnipDescriptions[index];

                if (item.EnipAddress == _cfg.Address)
                {
                    enipDescription = item;
                    break;
                }
            }

            if (enipDescription == null)
                return;

            // update coefficients of description of EnIP device
            enipDescription.CurrentCoefficient = pGeneralSettings.CurrentCoefficient;
            enipDescription.VoltageCoefficient = pGeneralSettings.VoltageCoefficient;

            pEnipDescriptions.UpdateCoefficients(index);
        }

        /// <summary>
        ///     Handles <see cref="EnipDescriptionsPanel.AddressChanged" /> event.
        /// </summary>
        private void pEnipDescriptions_AddressChanged(object sender, ByteEventArgs e)
        {
            // No _updating check here. The event comes from the descriptions panel, so it is
            // handled even during loading.
            pGeneralSettings.BeginUpdate();
            pGeneralSettings.UpdateAddressCombo(_cfg.EnipDescriptions);
            pGeneralSettings.Address = e.Value;
            pGeneralSettings.EndUpdate();
            // The address is read back from the panel rather than taken from e.Value. This way the
            // configuration stores whatever the refilled combo actually accepted.
            _cfg.Address = pGeneralSettings.Address;
        }

        /// <summary>
        ///     Handles <see cref="EnipDescriptionsPanel.AddressesModified" /> event.
        /// </summary>
        private void pEnipDescriptions_AddressesModified(object sender, EventArgs e)
        {
            // Only the address list is refreshed. The selected address and _cfg are left as they
            // are.
            pGeneralSettings.BeginUpdate();
            pGeneralSettings.UpdateAddressCombo(_cfg.EnipDescriptions);
            pGeneralSettings.EndUpdate();
        }

        /// <summary>
        ///     Handles <see cref="EnipDescriptionsPanel.CoefficientsChanged" /> event.
        /// </summary>
        private void pEnipDescriptions_CoefficientsChanged(object sender, EnipDescriptionEventArgs e)
        {
            pGeneralSettings.BeginUpdate();
            pGeneralSettings.CurrentCoefficient = e.Value.CurrentCoefficient;
            pGeneralSettings.VoltageCoefficient = e.Value.VoltageCoefficient;
            pGeneralSettings.EndUpdate();
            // The coefficients are copied from the panel, mirroring
            // pEnipDescriptions_AddressChanged.
            _cfg.CurrentCoefficient = pGeneralSettings.CurrentCoefficient;
            _cfg.VoltageCoefficient = pGeneralSettings.VoltageCoefficient;
        }

        /// <summary>
        ///     Handles <see cref="lEditDisplayMode.LinkClicked" /> event.
        /// </summary>
        private void lEditDisplayMode_LinkClicked(object sender, EventArgs e)
        {
            // The dialog works on the current display items. The list is changed only if the
            // dialog is confirmed.
            using (DisplayModeEditorDialog dialog = new DisplayModeEditorDialog(_cfg.DisplayItems))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The list is refilled in place, so code holding the same collection sees the
                    // new items. Cancelling leaves it untouched.
                    _cfg.DisplayItems.Clear();

                    foreach (IndicatorDisplayItem item in dialog.DisplayItems)
                        _cfg.DisplayItems.Add(item);
                }
            }
        }

        /// <summary>
        ///     Updates minimum label value along with value and location.
        /// </summary>
        /// <param name="value">
        ///     Current maximum value.
        /// </param>
        /// <param name="minimumLabel">
        ///     Label whose value and location should be updated.
        /// </param>
        /// <param name="minimumValue">
        ///     See also <paramref name="minimumLabel" /> parameter.
        /// </param>
        private void UpdateLabelMinimum(ushort value, Label minimumLabel, Label minimumValue)
        {
            // The width is taken before the text changes. The shift of both labels is old width
            // minus new width, which keeps the right edges fixed if the label resizes with its
            // text. For example, going from "-1" (width 20, X 100) to "-999" (width 32) moves it
            // to X 88.
            Size oldSize = minimumValue.Size;
            minimumValue.Text = (-1 * value).ToString();
            minimumValue.Location = new Point(minimumValue.Location.X + oldSize.Width - minimumValue.Size.Width,
                                              minimumValue.Location.Y);
            minimumLabel.Location = new Point(minimumLabel.Location.X + oldSize.Width - minimumValue.Size.Width,
                                              minimumLabel.Location.Y);
        }

        /// <summary>
        ///     Returns mimic diagram elements.
        /// </summary>
        /// <returns>
        ///     Array of <see cref="MimicElement" />s.
        /// </returns>
        public MimicElement[] GetMimicElements()
        {
            return pMimicEditor.GetMimicElements();
        }

        /// <summary>
        /// Gets mimic table.
        /// </summary>
        /// <returns>
        /// An instance of the <see cref="IED.MimicDiagram.Table"/>
        /// class that represents mimic table (if mimic table is not empty).
        /// </returns>
        public IED.MimicDiagram.Table GetMimicTable()
        {
            // This returns the editor's current model as is, whether or not the user edited it.
            return mimicTableEditor.ViewModel.Model;
        }

        /// <summary>
        /// Sets mimic diagram elements and mimic table.
        /// </summary>
        /// <param name="elements">
        ///     Mimic diagram elements.
        /// </param>
        /// <param name="table">
        ///     An instance of the <see cref="IED.MimicDiagram.Table"/>
        ///     class that represents mimic table.
        /// </param>
        public void SetMimicDiagram(IList<MimicElement> elements, IED.MimicDiagram.Table table)
        {
            pMimicEditor.SetMimicElements(elements);
            // A null table keeps the editor's existing view model, so only the elements are
            // replaced.
            if (table != null)
                mimicTableEditor.ViewModel = new TableViewModel(table);
        }

        /// <summary>
        /// Check availability using ComboBox on "MimiLabel"
        /// </summary>
        private void LabelEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Any checkbox recomputes all five combos. Slot values are then rewritten from the
            // current selections.
            if (!_updating)
            {
                MimicComboboxlabel_1.Enabled = LabelEnabled_1.Checked;
                MimicComboboxlabel_2.Enabled = LabelEnabled_2.Checked;
                MimicComboboxlabel_3.Enabled = LabelEnabled_3.Checked;
                MimicComboboxlabel_4.Enabled = LabelEnabled_4.Checked;
                MimicComboboxlabel_5.Enabled = LabelEnabled_5.Checked;
                UpdateMimiclabel();
            }
        }

        /// <summary>
        /// Is Enabled State ComboBox
        /// </summary>
        private void MimicComboBoxIsEnabled()
        {
            // Each slot counts as enabled when it is not empty. The fifth checkbox reads slot 5,
            // matching UpdateView and UpdateMimiclabel.
            LabelEnabled_1.Checked = !_cfg.LabelOnMimicDisplays[0].IsEmpty;
            LabelEnabled_2.Checked = !_cfg.LabelOnMimicDisplays[1].IsEmpty;
            LabelEnabled_3.Checked = !_cfg.LabelOnMimicDisplays[2].IsEmpty;
            LabelEnabled_4.Checked = !_cfg.LabelOnMimicDisplays[3].IsEmpty;
            LabelEnabled_5.Checked = !_cfg.LabelOnMimicDisplays[5].IsEmpty;

            MimicComboboxlabel_1.Enabled = LabelEnabled_1.Checked;
            MimicComboboxlabel_2.Enabled = LabelEnabled_2.Checked;
            MimicComboboxlabel_3.Enabled = LabelEnabled_3.Checked;
            MimicComboboxlabel_4.Enabled = LabelEnabled_4.Checked;
            MimicComboboxlabel_5.Enabled = LabelEnabled_5.Checked;
        }

        /// <summary>
        /// Update measurement parameters
        /// </summary>
        private void UpdateMimiclabel()
        {
            // An unchecked slot stores the Empty enum value as a byte, and a checked slot stores
            // its combo index. A combo with no selection has index -1, which becomes 255 after the
            // cast.
            _cfg.LabelOnMimicDisplays[0].MeasID = LabelEnabled_1.Checked?(byte)MimicComboboxlabel_1.SelectedIndex:(byte)MeasurementsLabelOnMimicDisplayItems.Empty;
            _cfg.LabelOnMimicDisplays[1].MeasID = LabelEnabled_2.Checked ? (byte)MimicComboboxlabel_2.SelectedIndex : (byte)MeasurementsLabelOnMimicDisplayItems.Empty;
            _cfg.LabelOnMimicDisplays[2].MeasID = LabelEnabled_3.Checked ? (byte)MimicComboboxlabel_3.SelectedIndex : (byte)MeasurementsLabelOnMimicDisplayItems.Empty;
            _cfg.LabelOnMimicDisplays[3].MeasID = LabelEnabled_4.Checked ? (byte)MimicComboboxlabel_4.SelectedIndex : (byte)MeasurementsLabelOnMimicDisplayItems.Empty;
            _cfg.LabelOnMimicDisplays[5].MeasID = LabelEnabled_5.Checked ? (byte)MimicComboboxlabel_5.SelectedIndex : (byte)MeasurementsLabelOnMimicDisplayItems.Empty;
        }

        /// <summary>
        /// changed value
        /// </summary>
        private void MimicLabelComboboxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Gated so that the selections made in UpdateView do not rewrite the slots while they
            // are loaded.
            if (!_updating)
                UpdateMimiclabel();
        }
    }
}
