/*
 * A WinForms user control that edits an IED.MimicConfiguration object in place. Assigning
 * Configuration loads the object's values into the child controls through UpdateView, with
 * _updating raised so the change handlers do not copy a half-loaded view back. After that, each
 * control's change event runs UpdateConfiguration, which writes every control value back into the
 * same object. The general settings panel and the ENIP descriptions panel are kept in step: an
 * address or coefficient edit on one side is mirrored to the other and to the matching entry in
 * the configuration's EnipDescriptions list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ElleTra
{
	public class SevenMimicConfigurationPanel : UserControl
	{
		IContainer components;

		/// <summary>
		/// True only while UpdateView fills the controls; the handlers that write into _cfg check
		/// it and return, so the object is not overwritten from controls that are still partly
		/// loaded.
		/// </summary>
		bool _updating;
		/// <summary>
		/// The edited object itself; every write-back goes straight into it, with no separate copy
		/// to commit or discard.
		/// </summary>
		IED.MimicConfiguration _cfg;

		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IED.MimicConfiguration Configuration {
			get { return _cfg; }
			// A null value is stored, but the controls keep showing whatever they held before.
			set {
				_cfg = value;
				if(_cfg != null) UpdateView();
			}
		}

		public SevenMimicConfigurationPanel()
		{
			InitializeComponent();

			// Item order must match the configuration's DisplayModeIndex, and the last item is the
			// one that reveals the edit link.
			foreach(var item in IED.IndicatorDisplayMode.SevenModes)
				cmbDisplayMode.Items.Add(item);

			// These pages drop out of the list, but their controls are still created, wired and
			// filled, so their values keep flowing into the configuration.
			listPageControl.Pages.Remove(pgEnipDescriptions);
			listPageControl.Pages.Remove(pgDisplay);
			listPageControl.Pages.Remove(pgDiagrams);

			AssignEventHandlers();
		}

		/// <summary>
		/// Index 0 is the general page, since it is the first page still in the list.
		/// </summary>
		public void ResetView() { listPageControl.SelectedIndex = 0; }

		#region Private Members

		void AssignEventHandlers()
		{
			pGeneralSettings.ValuesChanged += UpdateConfiguration;
			pGeneralSettings.AddressChanged += pGeneralSettings_AddressChanged;
			// Both coefficient events share one handler, which copies both coefficients together.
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
			// The minimum label is refreshed before the unguarded-by-_updating check, so the label
			// also follows values loaded by UpdateView.
			nudMaximumActivePower.ValueChanged += (sender, e) => {
				UpdateLabelMinimum((ushort)nudMaximumActivePower.Value, lMinimum4, lMinimumActivePower);
				UpdateConfiguration(sender, e);
			}; 
			nudMaximumReactivePower.ValueChanged += (sender, e) => {
				UpdateLabelMinimum((ushort)nudMaximumReactivePower.Value, lMinimum5, lMinimumReactivePower);
				UpdateConfiguration(sender, e);
			}; 
			nudMaximumApparentPower.ValueChanged += (sender, e) => {
				UpdateLabelMinimum((ushort)nudMaximumApparentPower.Value, lMinimum6, lMinimumApparentPower);
				UpdateConfiguration(sender, e);
			}; 

			lEditDisplayMode.LinkClicked += lEditDisplayMode_LinkClicked;

			pEnipDescriptions.AddressChanged += pEnipDescriptions_AddressChanged;
			pEnipDescriptions.AddressesModified += pEnipDescriptions_AddressesModified;
			pEnipDescriptions.CoefficientsChanged += pEnipDescriptions_CoefficientsChanged;

			// These handlers are added after UpdateConfiguration, so they run after it; during
			// UpdateView they are skipped, and UpdateView sets Enabled and Visible itself.
			chbAutoMaximums.CheckedChanged += (s, ea) => { if(!_updating) pMaximumValues.Enabled = !chbAutoMaximums.Checked; };
			cmbDisplayMode.SelectedIndexChanged += (s, ea) => { if(!_updating) lEditDisplayMode.Visible = cmbDisplayMode.SelectedIndex == cmbDisplayMode.Items.Count - 1; };
		}

		void UpdateView()
		{
			_updating = true;

			pGeneralSettings.BeginUpdate();
			pGeneralSettings.ProtocolType = _cfg.ProtocolType;
			pGeneralSettings.BaudRate = _cfg.BaudRate;
			// The address combo is refilled from the descriptions before Address is assigned.
			pGeneralSettings.UpdateAddressCombo(_cfg.EnipDescriptions);
			pGeneralSettings.Address = _cfg.Address;
			pGeneralSettings.EnipTypeIndex = _cfg.EnipTypeIndex;
			pGeneralSettings.CurrentCoefficient = _cfg.CurrentCoefficient;
			pGeneralSettings.VoltageCoefficient = _cfg.VoltageCoefficient;
			pGeneralSettings.EndUpdate();

			pEnipDescriptions.Descriptions = _cfg.EnipDescriptions;
			pEnipDescriptions.Address = _cfg.Address;
			ControlManager.SetValue(nudRequestInterval, (decimal)_cfg.RequestInterval);
			ControlManager.SetSelectedIndex(cmbDisplayMode, _cfg.DisplayModeIndex);
			lEditDisplayMode.Visible = cmbDisplayMode.SelectedIndex == cmbDisplayMode.Items.Count - 1;
			chbRevertToPresetMode.Checked = _cfg.RevertToPresetMode;
			// The write-back reads ScaledValue, not Value; the track bar has Maximum 20 and
			// Multiplier 5.
			ControlManager.SetValue(trbBrightness, (int)_cfg.Brightness, trbBrightness.Maximum);
			chbPowerSaving.Checked = _cfg.PowerSaving;
			chbInvertDisplay.Checked = _cfg.InvertDisplay;
			chbReverseActivePowerDirection.Checked = _cfg.ReverseActivePowerDirection;
			chbReverseReactivePowerDirection.Checked = _cfg.ReverseReactivePowerDirection;
			pScaleAndDecimals.Configuration = _cfg;
			chbAutoMaximums.Checked = _cfg.AutoMaximums;
			pMaximumValues.Enabled = !_cfg.AutoMaximums;
			// With automatic maximums on, the six boxes keep their previous contents, and the next
			// UpdateConfiguration writes those contents into the Maximum fields.
			if(!_cfg.AutoMaximums) {
				ControlManager.SetValue(nudMaximumVoltage, (decimal)_cfg.MaximumVoltage);
				ControlManager.SetValue(nudMaximumLineVoltage, (decimal)_cfg.MaximumLineVoltage);
				ControlManager.SetValue(nudMaximumCurrent, (decimal)_cfg.MaximumCurrent);
				ControlManager.SetValue(nudMaximumActivePower, (decimal)_cfg.MaximumActivePower);
				ControlManager.SetValue(nudMaximumReactivePower, (decimal)_cfg.MaximumReactivePower);
				ControlManager.SetValue(nudMaximumApparentPower, (decimal)_cfg.MaximumApparentPower);
			}

			_updating = false;
		}

		void UpdateConfiguration(object sender, EventArgs e)
		{
			if(_updating) return;
			UpdateConfiguration();
		}

		/// <summary>
		/// Copies every field on any single change, not only the one that changed. The ushort casts
		/// rely on the designer ranges: the request interval runs from 500 to 65535 and each
		/// maximum from 1 to 999.
		/// </summary>
		void UpdateConfiguration()
		{
			_cfg.ProtocolType = pGeneralSettings.ProtocolType;
			_cfg.BaudRate = pGeneralSettings.BaudRate;
			_cfg.Address = pGeneralSettings.Address;
			_cfg.EnipTypeIndex = pGeneralSettings.EnipTypeIndex;
			_cfg.CurrentCoefficient = pGeneralSettings.CurrentCoefficient;
			_cfg.VoltageCoefficient = pGeneralSettings.VoltageCoefficient;
			_cfg.RequestInterval = (ushort)nudRequestInterval.Value;
			_cfg.DisplayModeIndex = cmbDisplayMode.SelectedIndex;
			_cfg.RevertToPresetMode = chbRevertToPresetMode.Checked;
			_cfg.Brightness = (ushort)trbBrightness.ScaledValue;
			_cfg.PowerSaving = chbPowerSaving.Checked;
			_cfg.InvertDisplay = chbInvertDisplay.Checked;
			_cfg.ReverseActivePowerDirection = chbReverseActivePowerDirection.Checked;
			_cfg.ReverseReactivePowerDirection = chbReverseReactivePowerDirection.Checked;
			_cfg.AutoMaximums = chbAutoMaximums.Checked;
			_cfg.MaximumVoltage = (ushort)nudMaximumVoltage.Value;
			_cfg.MaximumLineVoltage = (ushort)nudMaximumLineVoltage.Value;
			_cfg.MaximumCurrent = (ushort)nudMaximumCurrent.Value;
			_cfg.MaximumActivePower = (ushort)nudMaximumActivePower.Value;
			_cfg.MaximumReactivePower = (ushort)nudMaximumReactivePower.Value;
			_cfg.MaximumApparentPower = (ushort)nudMaximumApparentPower.Value;
		}

		/// <summary>
		/// Uses the first description whose EnipAddress equals _cfg.Address; if none matches, the
		/// coefficients shown are left unchanged.
		/// </summary>
		void pGeneralSettings_AddressChanged(object sender, EventArgs e)
		{
			if(_updating) return;

			pEnipDescriptions.Address = _cfg.Address;

			IED.IndicatorEnipDescription desc = null;
			foreach(var item in _cfg.EnipDescriptions) {
				if(item.EnipAddress == _cfg.Address) {
					desc = item;
					break;
				}
			}
			if(desc == null) return;

			pGeneralSettings.BeginUpdate();
			pGeneralSettings.CurrentCoefficient = desc.CurrentCoefficient;
			pGeneralSettings.VoltageCoefficient = desc.VoltageCoefficient;
			pGeneralSettings.EndUpdate();
		}

		/// <summary>
		/// Finds the first matching description and its index. For example, with description
		/// addresses 3 and 5 and Address 5, index is 1, and that row is refreshed in the
		/// descriptions panel.
		/// </summary>
		void pGeneralSettings_CoefficientChanged(object sender, EventArgs e)
		{
			if(_updating) return;

			IED.IndicatorEnipDescription desc = null;
			int index = -1;
			for(index = 0; index < _cfg.EnipDescriptions.Count; index++) {
				var item = _cfg.EnipDescriptions[index];
				if(item.EnipAddress == _cfg.Address) {
					desc = item;
					break;
				}
			}
			if(desc == null) return;

			desc.CurrentCoefficient = pGeneralSettings.CurrentCoefficient;
			desc.VoltageCoefficient = pGeneralSettings.VoltageCoefficient;
			pEnipDescriptions.UpdateCoefficients(index);
		}

		/// <summary>
		/// The combo is rebuilt before the new address is set. _cfg.Address is then read back from
		/// the panel, so it stores the value the panel actually accepted.
		/// </summary>
		void pEnipDescriptions_AddressChanged(object sender, ByteEventArgs e)
		{
			pGeneralSettings.BeginUpdate();
			pGeneralSettings.UpdateAddressCombo(_cfg.EnipDescriptions);
			pGeneralSettings.Address = e.Value;
			pGeneralSettings.EndUpdate();
			_cfg.Address = pGeneralSettings.Address;
		}

		/// <summary>
		/// Only the address list changed, so just the combo is rebuilt and the stored address is
		/// left alone.
		/// </summary>
		void pEnipDescriptions_AddressesModified(object sender, EventArgs e)
		{
			pGeneralSettings.BeginUpdate();
			pGeneralSettings.UpdateAddressCombo(_cfg.EnipDescriptions);
			pGeneralSettings.EndUpdate();
		}

		/// <summary>
		/// Coefficients edited in the descriptions panel are shown in the general panel first. They
		/// are then stored from the general panel's values, so both sides agree.
		/// </summary>
		void pEnipDescriptions_CoefficientsChanged(object sender, EnipDescriptionEventArgs e)
		{
			pGeneralSettings.BeginUpdate();
			pGeneralSettings.CurrentCoefficient = e.Value.CurrentCoefficient;
			pGeneralSettings.VoltageCoefficient = e.Value.VoltageCoefficient;
			pGeneralSettings.EndUpdate();

			_cfg.CurrentCoefficient = pGeneralSettings.CurrentCoefficient;
			_cfg.VoltageCoefficient = pGeneralSettings.VoltageCoefficient;
		}

		void lEditDisplayMode_LinkClicked(object sender, EventArgs e)
		{
			// The dialog starts from the current list. On OK, the same collection is cleared and
			// refilled, so anyone holding a reference to it sees the new items; on Cancel, it is
			// untouched.
			using(var dialog = new DisplayModeEditorDialog(_cfg.DisplayItems)) {
				if(dialog.ShowDialog() == DialogResult.OK) {
					_cfg.DisplayItems.Clear();
					foreach(var item in dialog.DisplayItems)
						_cfg.DisplayItems.Add(item);
				}
			}
		}

		/// <summary>
		/// Shows the negated maximum and moves both labels left by however much the value label
		/// grew, keeping their right edges fixed. For example, 250 becomes "-250"; if the width
		/// goes from 20 to 28 pixels, both labels shift 8 pixels left.
		/// </summary>
		void UpdateLabelMinimum(ushort value, Label minimumLabel, Label minimumValue)
		{
			Size valueSize = minimumValue.Size;
			minimumValue.Text = (-1 * value).ToString();
			minimumValue.Location = new Point(minimumValue.Location.X + valueSize.Width - minimumValue.Size.Width, minimumValue.Location.Y);
			minimumLabel.Location = new Point(minimumLabel.Location.X + valueSize.Width - minimumValue.Size.Width, minimumLabel.Location.Y);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// components is disposed only when it was created and disposal is explicit, not during
			// finalization.
			if(disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout from resources. The Minimum and Maximum set here are the ranges that
		/// keep the later ushort casts in bounds.
		/// </summary>
		void InitializeComponent()
		{
			System.Windows.Forms.Label lBrightness;
			System.Windows.Forms.Label lDisplayMode;
			System.Windows.Forms.Label lRequestInterval;
			System.Windows.Forms.Label lMaximum4;
			System.Windows.Forms.Label lMaximum1;
			System.Windows.Forms.Label lMaximum5;
			System.Windows.Forms.Label lMaximum2;
			System.Windows.Forms.Label lMaximum6;
			System.Windows.Forms.Label lMaximum3;
			System.Windows.Forms.Label lMinimumCurrent;
			System.Windows.Forms.Label lMinimumLineVoltage;
			System.Windows.Forms.Label lMinimumVoltage;
			System.Windows.Forms.Label lMinimum1;
			System.Windows.Forms.Label lMinimum2;
			System.Windows.Forms.Label lMinimum3;
			System.Windows.Forms.Label lMaximumApparentPower;
			System.Windows.Forms.Label lMaximumReactivePower;
			System.Windows.Forms.Label lMaximumActivePower;
			System.Windows.Forms.Label lMaximumLineVoltage;
			System.Windows.Forms.Label lMaximumCurrent;
			System.Windows.Forms.Label lMaximumValues;
			System.Windows.Forms.Label lMaximumVoltage;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SevenMimicConfigurationPanel));
			this.listPageControl = new SolvoZa.ListPageControl();
			this.pgGeneral = new SolvoZa.Page();
			this.pGeneralSettings = new ElleTra.GeneralSettingsPanel();
			this.pgEnipDescriptions = new SolvoZa.Page();
			this.pEnipDescriptions = new ElleTra.EnipDescriptionsPanel();
			this.pgDisplay = new SolvoZa.Page();
			this.pDisplayAdditional = new System.Windows.Forms.Panel();
			this.chbPowerSaving = new System.Windows.Forms.CheckBox();
			this.chbReverseReactivePowerDirection = new System.Windows.Forms.CheckBox();
			this.chbReverseActivePowerDirection = new System.Windows.Forms.CheckBox();
			this.chbInvertDisplay = new System.Windows.Forms.CheckBox();
			this.pBrightness = new System.Windows.Forms.Panel();
			this.trbBrightness = new ElleTra.CustomTrackBar();
			this.pDisplayGeneral = new System.Windows.Forms.Panel();
			this.chbRevertToPresetMode = new System.Windows.Forms.CheckBox();
			this.lEditDisplayMode = new System.Windows.Forms.LinkLabel();
			this.cmbDisplayMode = new System.Windows.Forms.ComboBox();
			this.nudRequestInterval = new System.Windows.Forms.NumericUpDown();
			this.pgScalesAndDecimals = new SolvoZa.Page();
			this.pScaleAndDecimals = new ElleTra.ScaleAndDecimalsPanel();
			this.pgDiagrams = new SolvoZa.Page();
			this.pMaximumValues = new System.Windows.Forms.Panel();
			this.lMinimumApparentPower = new System.Windows.Forms.Label();
			this.lMinimumReactivePower = new System.Windows.Forms.Label();
			this.lMinimum6 = new System.Windows.Forms.Label();
			this.lMinimumActivePower = new System.Windows.Forms.Label();
			this.lMinimum5 = new System.Windows.Forms.Label();
			this.lMinimum4 = new System.Windows.Forms.Label();
			this.nudMaximumApparentPower = new System.Windows.Forms.NumericUpDown();
			this.nudMaximumReactivePower = new System.Windows.Forms.NumericUpDown();
			this.nudMaximumActivePower = new System.Windows.Forms.NumericUpDown();
			this.nudMaximumLineVoltage = new System.Windows.Forms.NumericUpDown();
			this.nudMaximumCurrent = new System.Windows.Forms.NumericUpDown();
			this.nudMaximumVoltage = new System.Windows.Forms.NumericUpDown();
			this.pAutoMaximums = new System.Windows.Forms.Panel();
			this.chbAutoMaximums = new System.Windows.Forms.CheckBox();
			lBrightness = new System.Windows.Forms.Label();
			lDisplayMode = new System.Windows.Forms.Label();
			lRequestInterval = new System.Windows.Forms.Label();
			lMaximum4 = new System.Windows.Forms.Label();
			lMaximum1 = new System.Windows.Forms.Label();
			lMaximum5 = new System.Windows.Forms.Label();
			lMaximum2 = new System.Windows.Forms.Label();
			lMaximum6 = new System.Windows.Forms.Label();
			lMaximum3 = new System.Windows.Forms.Label();
			lMinimumCurrent = new System.Windows.Forms.Label();
			lMinimumLineVoltage = new System.Windows.Forms.Label();
			lMinimumVoltage = new System.Windows.Forms.Label();
			lMinimum1 = new System.Windows.Forms.Label();
			lMinimum2 = new System.Windows.Forms.Label();
			lMinimum3 = new System.Windows.Forms.Label();
			lMaximumApparentPower = new System.Windows.Forms.Label();
			lMaximumReactivePower = new System.Windows.Forms.Label();
			lMaximumActivePower = new System.Windows.Forms.Label();
			lMaximumLineVoltage = new System.Windows.Forms.Label();
			lMaximumCurrent = new System.Windows.Forms.Label();
			lMaximumValues = new System.Windows.Forms.Label();
			lMaximumVoltage = new System.Windows.Forms.Label();
			this.listPageControl.SuspendLayout();
			this.pgGeneral.SuspendLayout();
			this.pgEnipDescriptions.SuspendLayout();
			this.pgDisplay.SuspendLayout();
			this.pDisplayAdditional.SuspendLayout();
			this.pBrightness.SuspendLayout();
			this.pDisplayGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRequestInterval)).BeginInit();
			this.pgScalesAndDecimals.SuspendLayout();
			this.pgDiagrams.SuspendLayout();
			this.pMaximumValues.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumApparentPower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumReactivePower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumActivePower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumLineVoltage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumCurrent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumVoltage)).BeginInit();
			this.pAutoMaximums.SuspendLayout();
			this.SuspendLayout();
			// 
			// lBrightness
			// 
			resources.ApplyResources(lBrightness, "lBrightness");
			lBrightness.Name = "lBrightness";
			// 
			// lDisplayMode
			// 
			resources.ApplyResources(lDisplayMode, "lDisplayMode");
			lDisplayMode.Name = "lDisplayMode";
			// 
			// lRequestInterval
			// 
			resources.ApplyResources(lRequestInterval, "lRequestInterval");
			lRequestInterval.Name = "lRequestInterval";
			// 
			// lMaximum4
			// 
			resources.ApplyResources(lMaximum4, "lMaximum4");
			lMaximum4.Name = "lMaximum4";
			// 
			// lMaximum1
			// 
			resources.ApplyResources(lMaximum1, "lMaximum1");
			lMaximum1.Name = "lMaximum1";
			// 
			// lMaximum5
			// 
			resources.ApplyResources(lMaximum5, "lMaximum5");
			lMaximum5.Name = "lMaximum5";
			// 
			// lMaximum2
			// 
			resources.ApplyResources(lMaximum2, "lMaximum2");
			lMaximum2.Name = "lMaximum2";
			// 
			// lMaximum6
			// 
			resources.ApplyResources(lMaximum6, "lMaximum6");
			lMaximum6.Name = "lMaximum6";
			// 
			// lMaximum3
			// 
			resources.ApplyResources(lMaximum3, "lMaximum3");
			lMaximum3.Name = "lMaximum3";
			// 
			// lMinimumCurrent
			// 
			resources.ApplyResources(lMinimumCurrent, "lMinimumCurrent");
			lMinimumCurrent.Name = "lMinimumCurrent";
			// 
			// lMinimumLineVoltage
			// 
			resources.ApplyResources(lMinimumLineVoltage, "lMinimumLineVoltage");
			lMinimumLineVoltage.Name = "lMinimumLineVoltage";
			// 
			// lMinimumVoltage
			// 
			resources.ApplyResources(lMinimumVoltage, "lMinimumVoltage");
			lMinimumVoltage.Name = "lMinimumVoltage";
			// 
			// lMinimum1
			// 
			resources.ApplyResources(lMinimum1, "lMinimum1");
			lMinimum1.Name = "lMinimum1";
			// 
			// lMinimum2
			// 
			resources.ApplyResources(lMinimum2, "lMinimum2");
			lMinimum2.Name = "lMinimum2";
			// 
			// lMinimum3
			// 
			resources.ApplyResources(lMinimum3, "lMinimum3");
			lMinimum3.Name = "lMinimum3";
			// 
			// lMaximumApparentPower
			// 
			resources.ApplyResources(lMaximumApparentPower, "lMaximumApparentPower");
			lMaximumApparentPower.Name = "lMaximumApparentPower";
			// 
			// lMaximumReactivePower
			// 
			resources.ApplyResources(lMaximumReactivePower, "lMaximumReactivePower");
			lMaximumReactivePower.Name = "lMaximumReactivePower";
			// 
			// lMaximumActivePower
			// 
			resources.ApplyResources(lMaximumActivePower, "lMaximumActivePower");
			lMaximumActivePower.Name = "lMaximumActivePower";
			// 
			// lMaximumLineVoltage
			// 
			resources.ApplyResources(lMaximumLineVoltage, "lMaximumLineVoltage");
			lMaximumLineVoltage.Name = "lMaximumLineVoltage";
			// 
			// lMaximumCurrent
			// 
			resources.ApplyResources(lMaximumCurrent, "lMaximumCurrent");
			lMaximumCurrent.Name = "lMaximumCurrent";
			// 
			// lMaximumValues
			// 
			resources.ApplyResources(lMaximumValues, "lMaximumValues");
			lMaximumValues.Name = "lMaximumValues";
			// 
			// lMaximumVoltage
			// 
			resources.ApplyResources(lMaximumVoltage, "lMaximumVoltage");
			lMaximumVoltage.Name = "lMaximumVoltage";
			// 
			// listPageControl
			// 
			this.listPageControl.BackColor = System.Drawing.Color.Transparent;
			this.listPageControl.Controls.Add(this.pgGeneral);
			this.listPageControl.Controls.Add(this.pgEnipDescriptions);
			this.listPageControl.Controls.Add(this.pgDisplay);
			this.listPageControl.Controls.Add(this.pgScalesAndDecimals);
			this.listPageControl.Controls.Add(this.pgDiagrams);
			resources.ApplyResources(this.listPageControl, "listPageControl");
			this.listPageControl.ListBoxItemHeight = 24;
			this.listPageControl.Name = "listPageControl";
			// 
			// pgGeneral
			// 
			this.pgGeneral.Controls.Add(this.pGeneralSettings);
			this.pgGeneral.Name = "pgGeneral";
			resources.ApplyResources(this.pgGeneral, "pgGeneral");
			// 
			// pGeneralSettings
			// 
			this.pGeneralSettings.IndicatorModel = IED.IndicatorModel.Seven;
			this.pGeneralSettings.IndicatorVersionNumber = 1;
			resources.ApplyResources(this.pGeneralSettings, "pGeneralSettings");
			this.pGeneralSettings.Name = "pGeneralSettings";
			// 
			// pgEnipDescriptions
			// 
			this.pgEnipDescriptions.Controls.Add(this.pEnipDescriptions);
			this.pgEnipDescriptions.Name = "pgEnipDescriptions";
			resources.ApplyResources(this.pgEnipDescriptions, "pgEnipDescriptions");
			// 
			// pEnipDescriptions
			// 
			this.pEnipDescriptions.IndicatorModel = IED.IndicatorModel.Seven;
			this.pEnipDescriptions.IndicatorVersionNumber = 0;
			resources.ApplyResources(this.pEnipDescriptions, "pEnipDescriptions");
			this.pEnipDescriptions.Name = "pEnipDescriptions";
			// 
			// pgDisplay
			// 
			this.pgDisplay.Controls.Add(this.pDisplayAdditional);
			this.pgDisplay.Controls.Add(this.pBrightness);
			this.pgDisplay.Controls.Add(this.pDisplayGeneral);
			this.pgDisplay.Name = "pgDisplay";
			resources.ApplyResources(this.pgDisplay, "pgDisplay");
			// 
			// pDisplayAdditional
			// 
			this.pDisplayAdditional.Controls.Add(this.chbPowerSaving);
			this.pDisplayAdditional.Controls.Add(this.chbReverseReactivePowerDirection);
			this.pDisplayAdditional.Controls.Add(this.chbReverseActivePowerDirection);
			this.pDisplayAdditional.Controls.Add(this.chbInvertDisplay);
			resources.ApplyResources(this.pDisplayAdditional, "pDisplayAdditional");
			this.pDisplayAdditional.Name = "pDisplayAdditional";
			// 
			// chbPowerSaving
			// 
			resources.ApplyResources(this.chbPowerSaving, "chbPowerSaving");
			this.chbPowerSaving.Name = "chbPowerSaving";
			this.chbPowerSaving.UseVisualStyleBackColor = true;
			// 
			// chbReverseReactivePowerDirection
			// 
			resources.ApplyResources(this.chbReverseReactivePowerDirection, "chbReverseReactivePowerDirection");
			this.chbReverseReactivePowerDirection.Name = "chbReverseReactivePowerDirection";
			this.chbReverseReactivePowerDirection.UseVisualStyleBackColor = true;
			// 
			// chbReverseActivePowerDirection
			// 
			resources.ApplyResources(this.chbReverseActivePowerDirection, "chbReverseActivePowerDirection");
			this.chbReverseActivePowerDirection.Name = "chbReverseActivePowerDirection";
			this.chbReverseActivePowerDirection.UseVisualStyleBackColor = true;
			// 
			// chbInvertDisplay
			// 
			resources.ApplyResources(this.chbInvertDisplay, "chbInvertDisplay");
			this.chbInvertDisplay.Name = "chbInvertDisplay";
			this.chbInvertDisplay.UseVisualStyleBackColor = true;
			// 
			// pBrightness
			// 
			this.pBrightness.Controls.Add(this.trbBrightness);
			this.pBrightness.Controls.Add(lBrightness);
			resources.ApplyResources(this.pBrightness, "pBrightness");
			this.pBrightness.Name = "pBrightness";
			// 
			// trbBrightness
			// 
			this.trbBrightness.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.trbBrightness, "trbBrightness");
			this.trbBrightness.Maximum = 20;
			this.trbBrightness.Multiplier = 5;
			this.trbBrightness.Name = "trbBrightness";
			this.trbBrightness.SmallChange = 5;
			this.trbBrightness.Value = 20;
			// 
			// pDisplayGeneral
			// 
			this.pDisplayGeneral.Controls.Add(this.chbRevertToPresetMode);
			this.pDisplayGeneral.Controls.Add(this.lEditDisplayMode);
			this.pDisplayGeneral.Controls.Add(this.cmbDisplayMode);
			this.pDisplayGeneral.Controls.Add(lDisplayMode);
			this.pDisplayGeneral.Controls.Add(this.nudRequestInterval);
			this.pDisplayGeneral.Controls.Add(lRequestInterval);
			resources.ApplyResources(this.pDisplayGeneral, "pDisplayGeneral");
			this.pDisplayGeneral.Name = "pDisplayGeneral";
			// 
			// chbRevertToPresetMode
			// 
			resources.ApplyResources(this.chbRevertToPresetMode, "chbRevertToPresetMode");
			this.chbRevertToPresetMode.Name = "chbRevertToPresetMode";
			this.chbRevertToPresetMode.UseVisualStyleBackColor = true;
			// 
			// lEditDisplayMode
			// 
			resources.ApplyResources(this.lEditDisplayMode, "lEditDisplayMode");
			this.lEditDisplayMode.Name = "lEditDisplayMode";
			this.lEditDisplayMode.TabStop = true;
			// 
			// cmbDisplayMode
			// 
			this.cmbDisplayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDisplayMode.FormattingEnabled = true;
			resources.ApplyResources(this.cmbDisplayMode, "cmbDisplayMode");
			this.cmbDisplayMode.Name = "cmbDisplayMode";
			// 
			// nudRequestInterval
			// 
			resources.ApplyResources(this.nudRequestInterval, "nudRequestInterval");
			this.nudRequestInterval.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.nudRequestInterval.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.nudRequestInterval.Name = "nudRequestInterval";
			this.nudRequestInterval.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
			// 
			// pgScalesAndDecimals
			// 
			this.pgScalesAndDecimals.Controls.Add(this.pScaleAndDecimals);
			this.pgScalesAndDecimals.Name = "pgScalesAndDecimals";
			resources.ApplyResources(this.pgScalesAndDecimals, "pgScalesAndDecimals");
			// 
			// pScaleAndDecimals
			// 
			this.pScaleAndDecimals.IndicatorModel = IED.IndicatorModel.Seven;
			this.pScaleAndDecimals.IndicatorVersionNumber = 0;
			resources.ApplyResources(this.pScaleAndDecimals, "pScaleAndDecimals");
			this.pScaleAndDecimals.Name = "pScaleAndDecimals";
			// 
			// pgDiagrams
			// 
			this.pgDiagrams.Controls.Add(this.pMaximumValues);
			this.pgDiagrams.Controls.Add(this.pAutoMaximums);
			this.pgDiagrams.Name = "pgDiagrams";
			resources.ApplyResources(this.pgDiagrams, "pgDiagrams");
			// 
			// pMaximumValues
			// 
			this.pMaximumValues.Controls.Add(lMaximum4);
			this.pMaximumValues.Controls.Add(lMaximum1);
			this.pMaximumValues.Controls.Add(lMaximum5);
			this.pMaximumValues.Controls.Add(lMaximum2);
			this.pMaximumValues.Controls.Add(lMaximum6);
			this.pMaximumValues.Controls.Add(lMaximum3);
			this.pMaximumValues.Controls.Add(lMinimumCurrent);
			this.pMaximumValues.Controls.Add(this.lMinimumApparentPower);
			this.pMaximumValues.Controls.Add(this.lMinimumReactivePower);
			this.pMaximumValues.Controls.Add(this.lMinimum6);
			this.pMaximumValues.Controls.Add(this.lMinimumActivePower);
			this.pMaximumValues.Controls.Add(this.lMinimum5);
			this.pMaximumValues.Controls.Add(lMinimumLineVoltage);
			this.pMaximumValues.Controls.Add(this.lMinimum4);
			this.pMaximumValues.Controls.Add(lMinimumVoltage);
			this.pMaximumValues.Controls.Add(lMinimum1);
			this.pMaximumValues.Controls.Add(lMinimum2);
			this.pMaximumValues.Controls.Add(lMinimum3);
			this.pMaximumValues.Controls.Add(this.nudMaximumApparentPower);
			this.pMaximumValues.Controls.Add(this.nudMaximumReactivePower);
			this.pMaximumValues.Controls.Add(this.nudMaximumActivePower);
			this.pMaximumValues.Controls.Add(lMaximumApparentPower);
			this.pMaximumValues.Controls.Add(this.nudMaximumLineVoltage);
			this.pMaximumValues.Controls.Add(lMaximumReactivePower);
			this.pMaximumValues.Controls.Add(this.nudMaximumCurrent);
			this.pMaximumValues.Controls.Add(lMaximumActivePower);
			this.pMaximumValues.Controls.Add(this.nudMaximumVoltage);
			this.pMaximumValues.Controls.Add(lMaximumLineVoltage);
			this.pMaximumValues.Controls.Add(lMaximumCurrent);
			this.pMaximumValues.Controls.Add(lMaximumValues);
			this.pMaximumValues.Controls.Add(lMaximumVoltage);
			resources.ApplyResources(this.pMaximumValues, "pMaximumValues");
			this.pMaximumValues.Name = "pMaximumValues";
			// 
			// lMinimumApparentPower
			// 
			resources.ApplyResources(this.lMinimumApparentPower, "lMinimumApparentPower");
			this.lMinimumApparentPower.Name = "lMinimumApparentPower";
			// 
			// lMinimumReactivePower
			// 
			resources.ApplyResources(this.lMinimumReactivePower, "lMinimumReactivePower");
			this.lMinimumReactivePower.Name = "lMinimumReactivePower";
			// 
			// lMinimum6
			// 
			resources.ApplyResources(this.lMinimum6, "lMinimum6");
			this.lMinimum6.Name = "lMinimum6";
			// 
			// lMinimumActivePower
			// 
			resources.ApplyResources(this.lMinimumActivePower, "lMinimumActivePower");
			this.lMinimumActivePower.Name = "lMinimumActivePower";
			// 
			// lMinimum5
			// 
			resources.ApplyResources(this.lMinimum5, "lMinimum5");
			this.lMinimum5.Name = "lMinimum5";
			// 
			// lMinimum4
			// 
			resources.ApplyResources(this.lMinimum4, "lMinimum4");
			this.lMinimum4.Name = "lMinimum4";
			// 
			// nudMaximumApparentPower
			// 
			resources.ApplyResources(this.nudMaximumApparentPower, "nudMaximumApparentPower");
			this.nudMaximumApparentPower.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.nudMaximumApparentPower.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudMaximumApparentPower.Name = "nudMaximumApparentPower";
			this.nudMaximumApparentPower.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// nudMaximumReactivePower
			// 
			resources.ApplyResources(this.nudMaximumReactivePower, "nudMaximumReactivePower");
			this.nudMaximumReactivePower.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.nudMaximumReactivePower.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudMaximumReactivePower.Name = "nudMaximumReactivePower";
			this.nudMaximumReactivePower.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// nudMaximumActivePower
			// 
			resources.ApplyResources(this.nudMaximumActivePower, "nudMaximumActivePower");
			this.nudMaximumActivePower.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.nudMaximumActivePower.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudMaximumActivePower.Name = "nudMaximumActivePower";
			this.nudMaximumActivePower.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// nudMaximumLineVoltage
			// 
			resources.ApplyResources(this.nudMaximumLineVoltage, "nudMaximumLineVoltage");
			this.nudMaximumLineVoltage.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.nudMaximumLineVoltage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudMaximumLineVoltage.Name = "nudMaximumLineVoltage";
			this.nudMaximumLineVoltage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// nudMaximumCurrent
			// 
			resources.ApplyResources(this.nudMaximumCurrent, "nudMaximumCurrent");
			this.nudMaximumCurrent.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.nudMaximumCurrent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudMaximumCurrent.Name = "nudMaximumCurrent";
			this.nudMaximumCurrent.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// nudMaximumVoltage
			// 
			resources.ApplyResources(this.nudMaximumVoltage, "nudMaximumVoltage");
			this.nudMaximumVoltage.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.nudMaximumVoltage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudMaximumVoltage.Name = "nudMaximumVoltage";
			this.nudMaximumVoltage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// pAutoMaximums
			// 
			this.pAutoMaximums.Controls.Add(this.chbAutoMaximums);
			resources.ApplyResources(this.pAutoMaximums, "pAutoMaximums");
			this.pAutoMaximums.Name = "pAutoMaximums";
			// 
			// chbAutoMaximums
			// 
			resources.ApplyResources(this.chbAutoMaximums, "chbAutoMaximums");
			this.chbAutoMaximums.Name = "chbAutoMaximums";
			this.chbAutoMaximums.UseVisualStyleBackColor = true;
			// 
			// SevenMimicConfigurationPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listPageControl);
			this.DoubleBuffered = true;
			this.Name = "SevenConfigurationPanel";
			this.listPageControl.ResumeLayout(false);
			this.pgGeneral.ResumeLayout(false);
			this.pgEnipDescriptions.ResumeLayout(false);
			this.pgDisplay.ResumeLayout(false);
			this.pDisplayAdditional.ResumeLayout(false);
			this.pDisplayAdditional.PerformLayout();
			this.pBrightness.ResumeLayout(false);
			this.pBrightness.PerformLayout();
			this.pDisplayGeneral.ResumeLayout(false);
			this.pDisplayGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRequestInterval)).EndInit();
			this.pgScalesAndDecimals.ResumeLayout(false);
			this.pgDiagrams.ResumeLayout(false);
			this.pMaximumValues.ResumeLayout(false);
			this.pMaximumValues.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumApparentPower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumReactivePower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumActivePower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumLineVoltage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumCurrent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaximumVoltage)).EndInit();
			this.pAutoMaximums.ResumeLayout(false);
			this.pAutoMaximums.PerformLayout();
			this.ResumeLayout(false);

		}

		SolvoZa.ListPageControl listPageControl;
		SolvoZa.Page pgGeneral;
		SolvoZa.Page pgEnipDescriptions;
		EnipDescriptionsPanel pEnipDescriptions;
		SolvoZa.Page pgDisplay;
		System.Windows.Forms.Panel pDisplayAdditional;
		System.Windows.Forms.CheckBox chbPowerSaving;
		System.Windows.Forms.CheckBox chbReverseReactivePowerDirection;
		System.Windows.Forms.CheckBox chbReverseActivePowerDirection;
		System.Windows.Forms.CheckBox chbInvertDisplay;
		System.Windows.Forms.Panel pBrightness;
		CustomTrackBar trbBrightness;
		System.Windows.Forms.Panel pDisplayGeneral;
		System.Windows.Forms.CheckBox chbRevertToPresetMode;
		System.Windows.Forms.LinkLabel lEditDisplayMode;
		System.Windows.Forms.ComboBox cmbDisplayMode;
		System.Windows.Forms.NumericUpDown nudRequestInterval;
		SolvoZa.Page pgScalesAndDecimals;
		ScaleAndDecimalsPanel pScaleAndDecimals;
		SolvoZa.Page pgDiagrams;
		System.Windows.Forms.NumericUpDown nudMaximumApparentPower;
		System.Windows.Forms.NumericUpDown nudMaximumReactivePower;
		System.Windows.Forms.NumericUpDown nudMaximumActivePower;
		System.Windows.Forms.NumericUpDown nudMaximumLineVoltage;
		System.Windows.Forms.NumericUpDown nudMaximumCurrent;
		System.Windows.Forms.NumericUpDown nudMaximumVoltage;
		GeneralSettingsPanel pGeneralSettings;
		System.Windows.Forms.Panel pAutoMaximums;
		System.Windows.Forms.CheckBox chbAutoMaximums;
		System.Windows.Forms.Panel pMaximumValues;
		System.Windows.Forms.Label lMinimumApparentPower;
		System.Windows.Forms.Label lMinimumReactivePower;
		System.Windows.Forms.Label lMinimum6;
		System.Windows.Forms.Label lMinimumActivePower;
		System.Windows.Forms.Label lMinimum5;
		System.Windows.Forms.Label lMinimum4;
	}
}
