/*
 * Edits a LedConfiguration object, with each edit written straight into it. UpdateView copies the
 * configuration into the child panels and controls while the updating flag is set, and the change
 * handlers copy control values back through UpdateConfiguration only while that flag is clear. The
 * indicator model and version number decide which pages, display modes, brightness controls and
 * optional-mode table are shown; OnIndicatorVersionChanged re-applies them. The priority list
 * reorders settings through buttons or drag-and-drop and rewrites their Priority values. Address
 * and coefficient edits are mirrored between the general settings panel and the ENIP descriptions
 * panel.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IED;

namespace ElleTra
{
	public partial class LedConfigurationPanel : UserControl
	{
		/// <summary>
		/// True while the control fills its own controls, so change handlers neither copy those
		/// values into the configuration nor react to them. Helpers save and restore it, so nested
		/// calls leave the caller's state intact.
		/// </summary>
		bool updating;
		/// <summary>
		/// Together with versionNumber, selects the IndicatorVersion used for display modes,
		/// brightness range and page visibility.
		/// </summary>
		IndicatorModel model;
		int versionNumber;

		/// <summary>
		/// Object being edited; handlers write into it directly. It stays null until Configuration
		/// is set. Only UpdateConfiguration(object, EventArgs) checks for null, so the other
		/// handlers need it assigned first.
		/// </summary>
		LedConfiguration configuration;
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public LedConfiguration Configuration 
		{
			get { return configuration; }
			// Assigning null stores null but leaves the controls showing the previous values; a
			// non-null value refreshes every control through UpdateView.
			set
			{
				configuration = value;

				if (configuration != null)
					UpdateView();
			}
		}

		[DefaultValue(IndicatorModel.Full2)]
		public IndicatorModel IndicatorModel 
		{
			get { return model; } 
			// Each setter reruns OnIndicatorVersionChanged on its own; SetVersion sets model and
			// number together and runs it once.
			set
			{
				model = value;
				OnIndicatorVersionChanged();
			}
		}

		public int IndicatorVersionNumber
		{
			get { return versionNumber; } 
			set
			{
				versionNumber = value;
				OnIndicatorVersionChanged();
			}
		}

		#region Constructors

		public LedConfigurationPanel()
		{
			InitializeComponent();

			model = IndicatorModel.Full2;

			// Typed as float so parsed cells hold floats, which dgvSettings_CellValidated casts
			// with (float).
			MinSettingColumn.ValueType = typeof(float);
			MaxSettingColumn.ValueType = typeof(float);

			AssignEventHandlers();
		}

		#endregion

		#region Methods

		public void ResetView()
		{
			listPageControl.SelectedIndex = 0;
		}

		/// <summary>
		/// Passes the version to the three child panels before re-applying page and control
		/// visibility for the new model and number.
		/// </summary>
		public void SetVersion(IndicatorVersion version)
		{
			model = version.Model;
			versionNumber = version.Number;
			pGeneralSettings.SetVersion(version);
			pEnipDescriptions.SetVersion(version);
			pScaleAndDecimals.SetVersion(version);

			OnIndicatorVersionChanged();
		}
				
		void AssignEventHandlers()
		{
			pGeneralSettings.ValuesChanged += UpdateConfiguration;
			pGeneralSettings.AddressChanged += new EventHandler(pGeneralSettings_AddressChanged);
			pGeneralSettings.CurrentCoefficientChanged += pGeneralSettings_CoefficientChanged;
			pGeneralSettings.VoltageCoefficientChanged += pGeneralSettings_CoefficientChanged;

			nudRequestInterval.ValueChanged += UpdateConfiguration;
			// Subscribed before UpdateConfiguration on the same event, so it runs first. It
			// rebuilds the sub-mode list and resets AdditionalDisplayModeIndex to 0.
			// UpdateConfiguration then stores the combo's SelectedIndex, which is -1 when the new
			// mode has no sub-modes because the combo was cleared.
			cmbDisplayMode.SelectedIndexChanged += (sender, e) => 
			{ 
				if (!updating)
				{ 
					UpdateAdditionalDisplayModes();
					configuration.AdditionalDisplayModeIndex = 0; 
				}
			};
			cmbDisplayMode.SelectedIndexChanged += UpdateConfiguration;
			cmbAdditionalDisplayMode.SelectedIndexChanged += UpdateConfiguration;
			trbBrightness.ValueChanged += UpdateConfiguration;
			chbUseSleepMode.CheckedChanged += UpdateConfiguration;
			nudSleepModeDelay.ValueChanged += UpdateConfiguration;
			trbSleepModeBrightness.ValueChanged += UpdateConfiguration;
			chbUsePriority.CheckedChanged += UpdateConfiguration;
			chbUstavDisplayMode.CheckedChanged += UpdateConfiguration;

			pEnipDescriptions.AddressChanged += pEnipDescriptions_AddressChanged;
			pEnipDescriptions.AddressesModified += pEnipDescriptions_AddressesModified;
			pEnipDescriptions.CoefficientsChanged += pEnipDescriptions_CoefficientsChanged;

			// An empty DataError handler keeps DataGridView from showing its default error dialog
			// when a cell value is rejected.
			dgvSettings.DataError += (sender, e) => { };
			dgvSettings.CellParsing += (sender, e) => { SolvoZa.Parser.Parse(sender as DataGridView, e); };
			dgvSettings.CellValidated += dgvSettings_CellValidated;

			lvPriority.DragDrop += lvPriority_DragDrop;
			lvPriority.DragEnter += lvPriority_DragEnter;
			lvPriority.ItemDrag += lvPriority_ItemDrag;
			btnPriorityUp.Click += (sender, e) => { MoveSelectedItems(SolvoZa.ListViewItemMoveDirection.Up); };
			btnPriorityDown.Click += (sender, e) => { MoveSelectedItems(SolvoZa.ListViewItemMoveDirection.Down); };
			// Skipped while updating, because UpdateView sets the list's BackColor itself from
			// configuration.UsePriority.
			chbUsePriority.CheckedChanged += (sender, e) =>
			{
				if (!updating)
					lvPriority.BackColor = chbUsePriority.Checked ? SystemColors.Window : SystemColors.Control;
			};
			// Items carry their own BackColor, so each one is recoloured to match the list.
			lvPriority.BackColorChanged += (sender, e) =>
			{
				foreach(ListViewItem item in lvPriority.Items)
					item.BackColor = lvPriority.BackColor;
			};

			// Skipped while updating; UpdateView sets pSleepMode.Enabled directly.
			chbUseSleepMode.CheckedChanged += (sender, e) =>
			{
				if(!updating)
					pSleepMode.Enabled = chbUseSleepMode.Checked;
			};

			// A checkbox click only marks the cell dirty. CommitEdit pushes the value into the
			// bound view model at once, then the value is copied to every other selected checkbox
			// cell. Example: rows 1, 3 and 4 selected, ticking row 3 ticks rows 1 and 4 too.
			dgvOptionalDisplayModes.CurrentCellDirtyStateChanged += (s, e) =>
			{
				if (dgvOptionalDisplayModes.CurrentCell?.ColumnIndex == isEnabledColumn.Index)
				{
					dgvOptionalDisplayModes.CommitEdit(DataGridViewDataErrorContexts.Commit);

					foreach (var c in dgvOptionalDisplayModes.SelectedCells.OfType<DataGridViewCheckBoxCell>().Where(x => x != dgvOptionalDisplayModes.CurrentCell))
						c.Value = dgvOptionalDisplayModes.CurrentCell.Value;
				}
			};
		}

		/// <summary>
		/// The brightness maxima change inside updating = true, so any ValueChanged raised
		/// meanwhile is not copied into the configuration. The display mode combo is refilled and
		/// set to its first entry without writing that choice to the configuration.
		/// </summary>
		void OnIndicatorVersionChanged()
		{
			SuspendLayout();
			updating = true;

			trbBrightness.Maximum = IndicatorVersion.GetMaximumBrightness(model);
			trbSleepModeBrightness.Maximum = trbBrightness.Maximum;

			updating = false;

			// Brightness and sleep-mode controls are hidden for BaseU and BasePQI.
			pBrightness.Visible = model != IndicatorModel.BaseU && 
								  model != IndicatorModel.BasePQI;
            
			displayModesPanel.Visible = IndicatorVersion.SupportsOptionalDisplayModes(model, versionNumber);

			UpdateDisplayModes();

			for (int i = 0; i < dgvSettings.RowCount; i++)
				SetSettingsRowVisibility(i);

			// Only a default case exists, so the priority half of the split container is collapsed
			// for every model.
			switch (model)
			{
				default:
					scSettings.Panel2Collapsed = true;
					break;
			}

			// Pages are rebuilt around the general page. ENIP descriptions go at position 1,
			// settings right after ENIP when ENIP is at position 1 (otherwise at 1), and scales at
			// the end. Unsupported pages are removed.
			if (IndicatorVersion.SupportsEnipDescriptions(model))
				listPageControl.Pages.Insert(1, pgEnipDescriptions);
			else
				listPageControl.Pages.Remove(pgEnipDescriptions);

			if (IndicatorVersion.SupportsSettings(model, versionNumber))
				listPageControl.Pages.Insert(pgEnipDescriptions.Index == 1 ? 2 : 1, pgSettings);
			else
				listPageControl.Pages.Remove(pgSettings);

			if (IndicatorVersion.SupportsScales(model, versionNumber))
				listPageControl.Pages.Add(pgScalesAndDecimals);
			else
				listPageControl.Pages.Remove(pgScalesAndDecimals);

			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Runs entirely with updating set, so none of the assignments below write back into the
		/// configuration. The address combo is filled from the descriptions before Address is
		/// assigned, so the address is set against the current list.
		/// </summary>
		void UpdateView()
		{
			updating = true;

			pGeneralSettings.BeginUpdate();
			pGeneralSettings.ProtocolType = configuration.ProtocolType;
			pGeneralSettings.BaudRate = configuration.BaudRate;
			pGeneralSettings.UpdateAddressCombo(configuration.EnipDescriptions);
			pGeneralSettings.Address = configuration.Address;
			pGeneralSettings.EnipTypeIndex = configuration.EnipTypeIndex;
			pGeneralSettings.DiscreteInputsCount = configuration.DiscreteInputsCount;
			pGeneralSettings.CurrentCoefficient = configuration.CurrentCoefficient;
			pGeneralSettings.VoltageCoefficient = configuration.VoltageCoefficient;
			pGeneralSettings.EndUpdate();

			pEnipDescriptions.Descriptions = configuration.EnipDescriptions;
			pEnipDescriptions.Address = configuration.Address;

			// Grid row i is configuration.Settings[i], which dgvSettings_CellValidated relies on
			// when mapping edits back.
			dgvSettings.Rows.Clear();
			lvPriority.Items.Clear();

			// One row per version display mode with Index i + 1, then a fixed "Wh, varh, VAh" row
			// with Index 0 appended last. All rows share the configuration.DisplayModes array, so
			// ticking a box writes that array slot directly. Example: 3 modes give Index values 1,
			// 2, 3, 0.
			dgvOptionalDisplayModes.AutoGenerateColumns = true;
			dgvOptionalDisplayModes.DataSource = configuration.Version.DisplayModes
				.Select((mode, i) => new OptionalDisplayModeViewModel { Index = i + 1, Name = mode.Name, Model = configuration.DisplayModes })
				.Concat(new[] { new OptionalDisplayModeViewModel { Index = 0, Name = "Wh, varh, VAh", Model = configuration.DisplayModes } })
				.ToArray();
			
			// A sorted copy feeds the priority list, while the grid keeps the configuration's own
			// order.
			List<LedSetting> orderedByPrioritySettings = new List<LedSetting>(configuration.Settings);
			orderedByPrioritySettings.Sort();

			foreach(LedSetting setting in configuration.Settings)
				SetSettingsRowVisibility(dgvSettings.Rows.Add(setting.Name, setting.MinValue, setting.MaxValue));

			foreach(LedSetting setting in orderedByPrioritySettings)
				lvPriority.Items.Add(new ListViewItem(new string[] { setting.Priority.ToString(), setting.Name }));

			// Overwrites the priority column with positional numbers counting down from the item
			// count.
			UpdateListViewPriorities();

			ControlManager.SetValue(nudRequestInterval, configuration.RequestInterval);
			ControlManager.SetSelectedIndex(cmbDisplayMode, configuration.DisplayModeIndex);
			chbUsePriority.Checked = configuration.UsePriority;
			chbUstavDisplayMode.Checked = configuration.UstavDisplayMode;
			// Set directly because the UsePriority lambda ignores changes while updating.
			lvPriority.BackColor = configuration.UsePriority ? SystemColors.Window : SystemColors.Control;

			// Sub-modes of the display mode just selected are listed before the stored additional
			// index is selected.
			UpdateAdditionalDisplayModes();
			ControlManager.SetSelectedIndex(cmbAdditionalDisplayMode, configuration.AdditionalDisplayModeIndex);
			ControlManager.SetValue(trbBrightness, configuration.Brightness, trbBrightness.Maximum);			
			chbUseSleepMode.Checked = configuration.UseSleepMode;
			pSleepMode.Enabled = configuration.UseSleepMode;
			ControlManager.SetValue(nudSleepModeDelay, configuration.SleepModeDelay);
			ControlManager.SetValue(trbSleepModeBrightness, configuration.SleepModeBrightness);

			pScaleAndDecimals.Configuration = configuration;

			updating = false;
		}

		/// <summary>
		/// Leaves the display combo empty and skips the sub-mode refresh when the version is
		/// unknown or has no display modes.
		/// </summary>
		void UpdateDisplayModes()
		{
			bool wasUpdating = updating;
			updating = true;
			cmbDisplayMode.Items.Clear();

			IndicatorVersion version = IndicatorVersion.GetVersion(model, versionNumber);
			if (version != null && version.DisplayModes != null && version.DisplayModes.Count > 0)
			{
				foreach (IndicatorDisplayMode mode in version.DisplayModes)
					cmbDisplayMode.Items.Add(mode.Name);

				ControlManager.SetSelectedIndex(cmbDisplayMode, 0);
				UpdateAdditionalDisplayModes();
			}			

			updating = wasUpdating;
		}

		/// <summary>
		/// Sub-modes come from the display mode at the combo's SelectedIndex, which must fall
		/// inside DisplayModes. The panel shows only when at least one sub-mode exists.
		/// </summary>
		void UpdateAdditionalDisplayModes()
		{
			bool wasUpdating = updating;
			updating = true;
			cmbAdditionalDisplayMode.Items.Clear();

			IndicatorVersion version = IndicatorVersion.GetVersion(model, versionNumber);
			if (version != null && cmbDisplayMode.SelectedIndex >= 0 &&
                version.DisplayModes != null && version.DisplayModes.Count > cmbDisplayMode.SelectedIndex)
			{
				IEnumerable<IndicatorDisplayMode> subModes = version.DisplayModes[cmbDisplayMode.SelectedIndex].SubModes;

				if (subModes != null)
				{
					foreach (IndicatorDisplayMode mode in subModes)
						cmbAdditionalDisplayMode.Items.Add(mode.Name);

					ControlManager.SetSelectedIndex(cmbAdditionalDisplayMode, 0);
				}
			}
			
			pAdditionalDisplayMode.Visible = cmbAdditionalDisplayMode.Items.Count > 0;
			updating = wasUpdating;
		}
		
		/// <summary>
		/// The top item gets the item count and the bottom gets 1; with 4 items the texts read 4,
		/// 3, 2, 1. This matches MoveItem's priority = Settings.Count - index.
		/// </summary>
		void UpdateListViewPriorities()
		{
			int i = lvPriority.Items.Count;

			foreach(ListViewItem item in lvPriority.Items)
				item.Text = (i--).ToString();
		}

		/// <summary>
		/// Has only a default case, so every row is made visible for every model.
		/// </summary>
		void SetSettingsRowVisibility(int i)
		{
			switch (model)
			{
				default:
					dgvSettings.Rows[i].Visible = true;
					break;
			}
		}

		/// <summary>
		/// Event-handler entry point; ignores changes made while updating or before a configuration
		/// is assigned.
		/// </summary>
		void UpdateConfiguration(object sender, EventArgs e)
		{
			if (updating || configuration == null) return;

			UpdateConfiguration();
		}

		/// <summary>
		/// Copies every field at once, whichever control changed. The ushort casts fit the designer
		/// ranges of 500–65535 for the request interval and 1–65535 for the sleep delay.
		/// </summary>
		void UpdateConfiguration()
		{
			configuration.ProtocolType = pGeneralSettings.ProtocolType;
			configuration.BaudRate = pGeneralSettings.BaudRate;

			configuration.Address = pGeneralSettings.Address;
			configuration.EnipTypeIndex = pGeneralSettings.EnipTypeIndex;
			configuration.DiscreteInputsCount = pGeneralSettings.DiscreteInputsCount;
			configuration.CurrentCoefficient = pGeneralSettings.CurrentCoefficient;
			configuration.VoltageCoefficient = pGeneralSettings.VoltageCoefficient;

			configuration.RequestInterval = (ushort)nudRequestInterval.Value;
			configuration.DisplayModeIndex = cmbDisplayMode.SelectedIndex;
			configuration.AdditionalDisplayModeIndex = cmbAdditionalDisplayMode.SelectedIndex;
			configuration.Brightness = (ushort)trbBrightness.Value;
			configuration.UseSleepMode = chbUseSleepMode.Checked;
			configuration.SleepModeDelay = (ushort)nudSleepModeDelay.Value;
			configuration.SleepModeBrightness = (ushort)trbSleepModeBrightness.Value;
			configuration.UsePriority = chbUsePriority.Checked;
			configuration.UstavDisplayMode = chbUstavDisplayMode.Checked;
        }

        /// <summary>
        /// Looks up the first description whose EnipAddress equals configuration.Address and loads
        /// its coefficients into the general panel. If none matches, the coefficients stay as they
        /// are.
        /// </summary>
        void pGeneralSettings_AddressChanged(object sender, EventArgs e)
		{
			if (updating)
				return;

			pEnipDescriptions.Address = configuration.Address;

			IndicatorEnipDescription description = null;

			foreach(IndicatorEnipDescription candidate in configuration.EnipDescriptions)
			{
				if (candidate.EnipAddress == configuration.Address)
				{
					description = candidate;
					break;
				}
			}

			if (description == null)
				return;

			pGeneralSettings.BeginUpdate();
			pGeneralSettings.CurrentCoefficient = description.CurrentCoefficient;
			pGeneralSettings.VoltageCoefficient = description.VoltageCoefficient;
			pGeneralSettings.EndUpdate();
		}

		/// <summary>
		/// The reverse of the address handler: it copies the panel's coefficients into the matching
		/// description, then asks the descriptions panel to redraw entry i, the index where the
		/// loop stopped.
		/// </summary>
		void pGeneralSettings_CoefficientChanged(object sender, EventArgs e)
		{
			if (updating)
				return;

			IndicatorEnipDescription description = null;
			int i = -1;

			for (i = 0; i < configuration.EnipDescriptions.Count; i++)
			{
				IndicatorEnipDescription candidate = configuration.EnipDescriptions[i];

				if (candidate.EnipAddress == configuration.Address)
				{
					description = candidate;
					break;
				}
			}

			if (description == null)
				return;

			description.CurrentCoefficient = pGeneralSettings.CurrentCoefficient;
			description.VoltageCoefficient = pGeneralSettings.VoltageCoefficient;
			pEnipDescriptions.UpdateCoefficients(i);
		}

		/// <summary>
		/// Rebuilds the address list, selects e.Value, then stores whatever address the panel ends
		/// up holding rather than e.Value itself.
		/// </summary>
		void pEnipDescriptions_AddressChanged(object sender, ByteEventArgs e)
		{
			pGeneralSettings.BeginUpdate();
			pGeneralSettings.UpdateAddressCombo(configuration.EnipDescriptions);
			pGeneralSettings.Address = e.Value;
			pGeneralSettings.EndUpdate();
			configuration.Address = pGeneralSettings.Address;
		}

		void pEnipDescriptions_AddressesModified(object sender, EventArgs e)
		{
			pGeneralSettings.BeginUpdate();
			pGeneralSettings.UpdateAddressCombo(configuration.EnipDescriptions);
			pGeneralSettings.EndUpdate();
		}

		/// <summary>
		/// The description's coefficients are shown in the general panel and then stored in the
		/// configuration.
		/// </summary>
		void pEnipDescriptions_CoefficientsChanged(object sender, EnipDescriptionEventArgs e)
		{
			pGeneralSettings.BeginUpdate();
			pGeneralSettings.CurrentCoefficient = e.Value.CurrentCoefficient;
			pGeneralSettings.VoltageCoefficient = e.Value.VoltageCoefficient;
			pGeneralSettings.EndUpdate();

			configuration.CurrentCoefficient = pGeneralSettings.CurrentCoefficient;
			configuration.VoltageCoefficient = pGeneralSettings.VoltageCoefficient;
		}

		/// <summary>
		/// Priority is Settings.Count - index. Example: 5 settings, moving index 1 to 3 gives
		/// fromPriority 4 and toPriority 2. The mover becomes 2, and the others in the 2–4 range go
		/// up by one (3→4, 2→3), which matches their new positions. The list item is cloned,
		/// removed and reinserted, and the clone is returned.
		/// </summary>
		ListViewItem MoveItem(int fromIndex, int toIndex)
		{
			ushort fromPriority = (ushort)(configuration.Settings.Count - fromIndex);
			ushort toPriority = (ushort)(configuration.Settings.Count - toIndex);

			foreach (LedSetting setting in configuration.Settings)
			{
				if (setting.Priority == fromPriority)
					setting.Priority = toPriority;
				else if (fromPriority > toPriority && setting.Priority <= fromPriority && setting.Priority >= toPriority)
					setting.Priority++;
				else if (fromPriority < toPriority && setting.Priority >= fromPriority && setting.Priority <= toPriority)
					setting.Priority--;
			}

			ListViewItem item = (ListViewItem)lvPriority.Items[fromIndex].Clone();
			lvPriority.Items.RemoveAt(fromIndex);
			lvPriority.Items.Insert(toIndex, item);
			
			return item;
		}

		/// <summary>
		/// Drag-and-drop path. It does nothing for a target outside the list or a target that is
		/// itself selected. Each selected item is moved in turn to the same target index, and the
		/// returned clones are reselected.
		/// </summary>
		void MoveSelectedItems(int targetIndex)
		{
			if (targetIndex < 0 || targetIndex >= lvPriority.Items.Count || lvPriority.SelectedIndices.Contains(targetIndex))
				return;
			
			Cursor = Cursors.WaitCursor;

			ListViewItem[] itemsToMove = new ListViewItem[lvPriority.SelectedItems.Count];
			ListViewItem[] newItems = new ListViewItem[lvPriority.SelectedItems.Count];

			for (int i = 0; i <= lvPriority.SelectedItems.Count - 1; i++)
				itemsToMove[i] = lvPriority.SelectedItems[i];

			for (int i = 0; i < itemsToMove.Length; i++)
			{
				ListViewItem itemToMove = itemsToMove[i];
				int newIndex = targetIndex;

				if (newIndex == itemToMove.Index)
					return;

				newItems[i] = MoveItem(itemToMove.Index, newIndex);
			}

			for (int i = 0; i < newItems.Length; i++)
				newItems[i].Selected = true;

			UpdateListViewPriorities();

			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Instead of moving the selection, it moves the one item next to it to the other side. Up
		/// takes the item above the first selected and puts it at the last selected index; Down
		/// does the mirror. The selected items are not cloned, so the saved references stay valid
		/// for reselection.
		/// </summary>
		void MoveSelectedItems(SolvoZa.ListViewItemMoveDirection direction)
		{
			if (lvPriority.SelectedIndices.Count == 0)
				return;

			if (direction == SolvoZa.ListViewItemMoveDirection.Up && lvPriority.SelectedIndices[0] == 0)
				return;
			else if (direction == SolvoZa.ListViewItemMoveDirection.Down && lvPriority.SelectedIndices[lvPriority.SelectedIndices.Count - 1] == lvPriority.Items.Count - 1)
				return;

			ListViewItem[] itemsToMove = new ListViewItem[lvPriority.SelectedItems.Count];

			for (int i = 0; i <= lvPriority.SelectedItems.Count - 1; i++)
				itemsToMove[i] = lvPriority.SelectedItems[i];

			if (direction == SolvoZa.ListViewItemMoveDirection.Up)
				MoveItem(itemsToMove[0].Index - 1, itemsToMove[itemsToMove.Length - 1].Index);
			else
				MoveItem(itemsToMove[itemsToMove.Length - 1].Index + 1, itemsToMove[0].Index);

			for (int i = 0; i < itemsToMove.Length; i++)
				itemsToMove[i].Selected = true;

			UpdateListViewPriorities();
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Row index is the index into configuration.Settings. Column 1 holds the minimum and
		/// column 2 the maximum; column 0, the read-only name, is ignored.
		/// </summary>
		void dgvSettings_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			LedSetting setting = configuration.Settings[e.RowIndex];
			object value = this.dgvSettings[e.ColumnIndex, e.RowIndex].Value;
		
			switch (e.ColumnIndex)
			{
				case 1: //Min
					setting.MinValue = (float)value;
					break;
				case 2: //Max
					setting.MaxValue = (float)value;
					break;
			}
		}

		#endregion

		#region Drag & Drop

		void lvPriority_ItemDrag(object sender, ItemDragEventArgs e)
		{
			(sender as SolvoZa.EsListView).DoDragDrop((sender as SolvoZa.EsListView).SelectedItems, DragDropEffects.Move | DragDropEffects.Copy);
		}

		/// <summary>
		/// Move is accepted only when the single data format is a ListView's selected-items
		/// collection, which is what lvPriority_ItemDrag supplies.
		/// </summary>
		void lvPriority_DragEnter(object sender, DragEventArgs e)
		{
			string[] formats = e.Data.GetFormats();

			if (formats.Length == 1 && formats[0] == "System.Windows.Forms.ListView+SelectedListViewItemCollection")
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Shifts the insertion mark toward the selection. Example: item 5 dropped after item 2
		/// targets 3; item 0 dropped before item 4 targets 3. A missing mark (-1) or empty
		/// selection does nothing.
		/// </summary>
		void lvPriority_DragDrop(object sender, DragEventArgs e)
		{
			int idx;
			int ln;
			IList indices;

			idx = lvPriority.InsertionMark.Index;
			indices = lvPriority.SelectedIndices;
			ln = indices.Count;
			if (idx == -1 || ln < 1) return;
			if (lvPriority.InsertionMark.AppearsAfterItem)
			{
				if ((int)indices[ln - 1] > idx)
					idx += 1;
			}
			else
			{
				if (idx > 0)
				{
					if ((int)indices[ln - 1] < idx)
						idx -= 1;
				}
			}

			MoveSelectedItems(idx);
			lvPriority.EnsureVisible(idx);
		}

		#endregion

		/// <summary>
		/// Index and Model are internal, so only IsEnabled and Name are public for binding.
		/// IsEnabled reads and writes slot Index of the shared array.
		/// </summary>
		class OptionalDisplayModeViewModel
		{
			internal int Index { get; set; }

			internal bool[] Model { get; set; }

			[DisplayName("Вкл.")]
			public bool IsEnabled
			{
				get { return Model[Index]; }
				set { Model[Index] = value; }
			}

			[DisplayName("Режим")]
			public string Name { get; internal set; }
		}
	}
}
