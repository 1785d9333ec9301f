using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleTra.Properties;
using IED;
using SolvoZa;

namespace ElleTra
{
    /// <summary>
    /// Редактор конфигурации индикатора Seven с поддержкой ЕНМВ (SevenConfiguration): общие
    /// настройки и режим работы, описания ЕНИП, отображение, масштабы, параметры ЕНМВ
    /// </summary>
    public class SevenConfigurationPanel : UserControl
    {
        readonly ListPageControl listPageControl = new ListPageControl { Dock = DockStyle.Fill, ListBoxItemHeight = 24 };
        readonly GeneralSettingsPanel pGeneralSettings = new GeneralSettingsPanel { Dock = DockStyle.Top, Height = 200, IndicatorModel = IndicatorModel.Seven };
        readonly ComboBox cmbOperationMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        readonly EnipDescriptionsPanel pEnipDescriptions = new EnipDescriptionsPanel { Dock = DockStyle.Fill, IndicatorModel = IndicatorModel.Seven };
        /// <summary>
        /// The interval is 100–10000 in steps of 50, and it is rounded to a multiple of 50 when the
        /// control loses focus.
        /// </summary>
        readonly NumericUpDown nudRequestInterval = new NumericUpDown { Minimum = 100, Maximum = 10000, Increment = 50, Width = 80 };
        readonly TrackBar trbBrightness = new TrackBar { Maximum = 100, TickFrequency = 10, Width = 220 };
        readonly CheckBox chbUseSleepMode = new CheckBox { AutoSize = true };
        readonly NumericUpDown nudSleepModeDelay = new NumericUpDown { Minimum = 1, Maximum = 60, Width = 80 };
        readonly TrackBar trbSleepModeBrightness = new TrackBar { Maximum = 100, TickFrequency = 10, Width = 220 };
        readonly ScaleAndDecimalsPanel pScaleAndDecimals = new ScaleAndDecimalsPanel { Dock = DockStyle.Fill, IndicatorModel = IndicatorModel.Seven };
        readonly DataGridView dgvEnmv = new EsDataGridView { Dock = DockStyle.Fill, AllowUserToOrderColumns = false };
        readonly ComponentResourceManager resources = new ComponentResourceManager(typeof(SevenConfigurationPanel));
        SevenConfiguration _cfg;
        bool _updating;

        public SevenConfigurationPanel()
        {
            // Item order must match the stored OperationMode values, because the selected index is
            // saved directly.
            cmbOperationMode.Items.AddRange(new object[] { Localization.OperModeAUTO, Localization.OperModeENIP, Localization.OperModeENMV, Localization.OperModeESM });
            var operationMode = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30, Padding = new Padding(6, 0, 0, 0) };
            operationMode.Controls.Add(CreateLabel("lOperationMode"));
            operationMode.Controls.Add(cmbOperationMode);
            AddPage("pgGeneral", operationMode, pGeneralSettings);
            AddPage("pgEnipDescriptions", pEnipDescriptions);

            var display = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            display.Controls.AddRange(new Control[] { CreateLabel("lRequestInterval"), nudRequestInterval, CreateLabel("lBrightness"), trbBrightness,
                chbUseSleepMode, new Label(), CreateLabel("lSleepModeDelay"), nudSleepModeDelay, CreateLabel("lSleepModeBrightness"), trbSleepModeBrightness });
            resources.ApplyResources(chbUseSleepMode, "chbUseSleepMode");
            AddPage("pgDisplay", display);
            AddPage("pgScalesAndDecimals", pScaleAndDecimals);

            dgvEnmv.Columns.Add(new DataGridViewTextBoxColumn { Name = "colNumber", ReadOnly = true, Width = 40 });
            dgvEnmv.Columns.Add(new DataGridViewTextBoxColumn { Name = "colMaxLevel", ValueType = typeof(ushort), Width = 110 });
            dgvEnmv.Columns.Add(new DataGridViewTextBoxColumn { Name = "colAddLevel", ValueType = typeof(ushort), Width = 110 });
            dgvEnmv.Columns.Add(new DataGridViewComboBoxColumn { Name = "colUnitsType", DataSource = Enum.GetValues(typeof(ENMVUnitsType)), ValueType = typeof(ENMVUnitsType), Width = 90 });
            dgvEnmv.Columns.Add(new DataGridViewComboBoxColumn { Name = "colUnitsOrder", DataSource = Enum.GetValues(typeof(ENMVUnitsOrder)), ValueType = typeof(ENMVUnitsOrder), Width = 90 });
            foreach (DataGridViewColumn column in dgvEnmv.Columns)
                column.HeaderText = resources.GetString(column.Name);
            AddPage("pgEnmv", dgvEnmv);

            Controls.Add(listPageControl);
            Name = "SevenConfigurationPanel";
            Size = new Size(760, 460);

            pGeneralSettings.ValuesChanged += UpdateConfiguration;
            // The guard stops the address being pushed while UpdateView is still filling the
            // controls.
            pGeneralSettings.AddressChanged += (s, e) => { if (!_updating) pEnipDescriptions.Address = _cfg.Address; };
            pEnipDescriptions.AddressChanged += (s, e) =>
            {
                // The address list is rebuilt first. The configuration then takes the address the
                // panel actually accepted.
                pGeneralSettings.BeginUpdate();
                pGeneralSettings.UpdateAddressCombo(_cfg.EnipDescriptions);
                pGeneralSettings.Address = e.Value;
                pGeneralSettings.EndUpdate();
                _cfg.Address = pGeneralSettings.Address;
            };
            pEnipDescriptions.AddressesModified += (s, e) =>
            {
                pGeneralSettings.BeginUpdate();
                pGeneralSettings.UpdateAddressCombo(_cfg.EnipDescriptions);
                pGeneralSettings.EndUpdate();
            };
            cmbOperationMode.SelectedIndexChanged += UpdateConfiguration;
            nudRequestInterval.ValueChanged += UpdateConfiguration;
            trbBrightness.ValueChanged += UpdateConfiguration;
            chbUseSleepMode.CheckedChanged += UpdateConfiguration;
            nudSleepModeDelay.ValueChanged += UpdateConfiguration;
            trbSleepModeBrightness.ValueChanged += UpdateConfiguration;
            nudRequestInterval.Leave += (s, e) => ControlManager.RoundOffValue(nudRequestInterval, 50);
            // An empty handler stops the grid's default error dialog on bad cell input, such as
            // text in a numeric column.
            dgvEnmv.DataError += (s, e) => { };
            dgvEnmv.CellValueChanged += (s, e) => UpdateEnmv(e.RowIndex);
            // Combo cells commit at once, so CellValueChanged fires on selection rather than when
            // the cell is left.
            dgvEnmv.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (dgvEnmv.CurrentCell is DataGridViewComboBoxCell)
                    dgvEnmv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SevenConfiguration Configuration
        {
            get { return _cfg; }
            set
            {
                _cfg = value;
                if (_cfg != null)
                    UpdateView();
            }
        }

        public void ResetView()
        {
            listPageControl.SelectedIndex = 0;
        }

        Label CreateLabel(string name)
        {
            var label = new Label { Name = name, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 8, 3, 3) };
            resources.ApplyResources(label, name);
            return label;
        }

        void AddPage(string name, params Control[] controls)
        {
            var page = new Page { Name = name };
            resources.ApplyResources(page, name);
            // Added in reverse so docking lays out the first control passed first. This puts the
            // operation-mode row above the general settings.
            page.Controls.AddRange(Enumerable.Reverse(controls).ToArray());
            listPageControl.Pages.Add(page);
        }

        void UpdateView()
        {
            // While set, UpdateConfiguration and UpdateEnmv do nothing. Otherwise each control
            // setter would write half-filled values back into _cfg.
            _updating = true;
            pGeneralSettings.SetVersion(_cfg.Version);
            pGeneralSettings.BeginUpdate();
            pGeneralSettings.ProtocolType = _cfg.ProtocolType;
            pGeneralSettings.BaudRate = _cfg.BaudRate;
            pGeneralSettings.UpdateAddressCombo(_cfg.EnipDescriptions);
            pGeneralSettings.Address = _cfg.Address;
            pGeneralSettings.CurrentCoefficient = _cfg.CurrentCoefficient;
            pGeneralSettings.VoltageCoefficient = _cfg.VoltageCoefficient;
            pGeneralSettings.EndUpdate();
            ControlManager.SetSelectedIndex(cmbOperationMode, _cfg.OperationMode);

            pEnipDescriptions.SetVersion(_cfg.Version);
            pEnipDescriptions.Descriptions = _cfg.EnipDescriptions;
            pEnipDescriptions.Address = _cfg.Address;

            ControlManager.SetValue(nudRequestInterval, _cfg.RequestInterval);
            // Clamped because TrackBar.Value throws for values above Maximum.
            trbBrightness.Value = Math.Min((int)_cfg.Brightness, trbBrightness.Maximum);
            chbUseSleepMode.Checked = _cfg.UseSleepMode;
            ControlManager.SetValue(nudSleepModeDelay, _cfg.SleepModeDelay);
            trbSleepModeBrightness.Value = Math.Min((int)_cfg.SleepModeBrightness, trbSleepModeBrightness.Maximum);

            pScaleAndDecimals.SetVersion(_cfg.Version);
            pScaleAndDecimals.Configuration = _cfg;

            dgvEnmv.Rows.Clear();
            for (int i = 0; i < _cfg.Trans.Length; i++)
            {
                // Null entries are replaced inside the configuration itself, so UpdateEnmv can
                // later write into them. Trans and UnitsEnmvAnalog are indexed together.
                ENMVTrans trans = _cfg.Trans[i] ?? (_cfg.Trans[i] = new ENMVTrans());
                ENMVUnits units = _cfg.UnitsEnmvAnalog[i] ?? (_cfg.UnitsEnmvAnalog[i] = new ENMVUnits());
                // Levels are stored as two bytes, low byte first; for example { 0x34, 0x12 } shows
                // as 4660.
                dgvEnmv.Rows.Add(i + 1, (ushort)(trans.MaxLevel[0] | trans.MaxLevel[1] << 8), (ushort)(trans.AddLevel[0] | trans.AddLevel[1] << 8),
                    (ENMVUnitsType)units.Type, (ENMVUnitsOrder)units.Order);
            }
            _updating = false;
        }

        void UpdateConfiguration(object sender, EventArgs e)
        {
            if (_updating || _cfg == null)
                return;
            _cfg.ProtocolType = pGeneralSettings.ProtocolType;
            _cfg.BaudRate = pGeneralSettings.BaudRate;
            _cfg.Address = pGeneralSettings.Address;
            _cfg.CurrentCoefficient = pGeneralSettings.CurrentCoefficient;
            _cfg.VoltageCoefficient = pGeneralSettings.VoltageCoefficient;
            // With no selection the index is -1, which is stored as mode 0.
            _cfg.OperationMode = (ushort)Math.Max(0, cmbOperationMode.SelectedIndex);
            _cfg.RequestInterval = (ushort)nudRequestInterval.Value;
            _cfg.Brightness = (ushort)trbBrightness.Value;
            _cfg.UseSleepMode = chbUseSleepMode.Checked;
            _cfg.SleepModeDelay = (ushort)nudSleepModeDelay.Value;
            _cfg.SleepModeBrightness = (ushort)trbSleepModeBrightness.Value;
        }

        void UpdateEnmv(int row)
        {
            // Row is negative for header cells.
            if (_updating || _cfg == null || row < 0)
                return;
            DataGridViewCellCollection cells = dgvEnmv.Rows[row].Cells;
            // a cleared level cell holds DBNull: it stands for 0
            ushort maxLevel = cells["colMaxLevel"].Value as ushort? ?? 0, addLevel = cells["colAddLevel"].Value as ushort? ?? 0;
            // Split back low byte first, so 4660 becomes { 0x34, 0x12 }.
            _cfg.Trans[row].MaxLevel = new[] { (byte)maxLevel, (byte)(maxLevel >> 8) };
            _cfg.Trans[row].AddLevel = new[] { (byte)addLevel, (byte)(addLevel >> 8) };
            _cfg.UnitsEnmvAnalog[row].Type = (byte)(ENMVUnitsType)cells["colUnitsType"].Value;
            _cfg.UnitsEnmvAnalog[row].Order = (byte)(ENMVUnitsOrder)cells["colUnitsOrder"].Value;
        }
    }
}
