/*
 * Edits the indicator's general communication settings as label/control rows and hides the rows
 * and protocols that the chosen model and version number do not support. Values go in and out
 * through typed properties, which return defaults when nothing is selected and clamp or extend the
 * lists for values outside the offered range. Two counters control the change events. While
 * _refilling is above zero, changes caused by refilling a combo raise nothing. While _updating is
 * above zero, changes are only recorded, and the outermost EndUpdate reports them as a single
 * ValuesChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleTra.Properties;
using IED;

namespace ElleTra
{
    /// <summary>
    /// Общие настройки связи индикатора: протокол, скорость, адрес (из списка ЕНИП),
    /// тип ЕНИП, число дискретных входов, коэффициенты трансформации тока и напряжения
    /// </summary>
    public class GeneralSettingsPanel : UserControl
    {
        readonly ComboBox cmbProtocol = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        readonly ComboBox cmbBaudRate = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
        readonly ComboBox cmbAddress = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
        readonly ComboBox cmbEnipType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        /// <summary>
        /// Allows up to 32 discrete inputs. The coefficient fields below accept 1 to 65535, so
        /// their values fit in a ushort.
        /// </summary>
        readonly NumericUpDown nudDiscreteInputsCount = new NumericUpDown { Maximum = 32, Width = 100 };
        readonly NumericUpDown nudCurrentCoefficient = new NumericUpDown { Minimum = 1, Maximum = ushort.MaxValue, Width = 100 };
        readonly NumericUpDown nudVoltageCoefficient = new NumericUpDown { Minimum = 1, Maximum = ushort.MaxValue, Width = 100 };
        readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(6) };
        readonly ComponentResourceManager resources = new ComponentResourceManager(typeof(GeneralSettingsPanel));
        IndicatorModel _model = IndicatorModel.Full2;
        int _versionNumber = 1;
        /// <summary>
        /// _updating counts nested BeginUpdate calls; _refilling counts list refills that are in
        /// progress.
        /// </summary>
        int _updating, _refilling;
        /// <summary>
        /// Set when a change arrives during an update, so that EndUpdate knows whether to report
        /// it.
        /// </summary>
        bool _changedWhileUpdating;

        public GeneralSettingsPanel()
        {
            AddRow("lProtocol", cmbProtocol);
            AddRow("lBaudRate", cmbBaudRate);
            AddRow("lAddress", cmbAddress);
            AddRow("lEnipType", cmbEnipType);
            AddRow("lDiscreteInputsCount", nudDiscreteInputsCount);
            AddRow("lCurrentCoefficient", nudCurrentCoefficient);
            AddRow("lVoltageCoefficient", nudVoltageCoefficient);
            Controls.Add(table);
            Name = "GeneralSettingsPanel";
            Size = new Size(420, 240);

            cmbEnipType.Items.AddRange(EnipResolution.Resolutions.Select(r => (object)r.Name).ToArray());
            foreach (int baudRate in Protocol.GetBaudRates())
                cmbBaudRate.Items.Add((ushort)baudRate);
            // Fills the protocol list before the handlers below are attached, so this first fill
            // raises no events.
            UpdateVersion();

            cmbProtocol.SelectedIndexChanged += (s, e) => OnValuesChanged(null);
            cmbBaudRate.SelectedIndexChanged += (s, e) => OnValuesChanged(null);
            cmbAddress.SelectedIndexChanged += (s, e) => OnValuesChanged(AddressChanged);
            cmbEnipType.SelectedIndexChanged += (s, e) => OnValuesChanged(null);
            nudDiscreteInputsCount.ValueChanged += (s, e) => OnValuesChanged(null);
            nudCurrentCoefficient.ValueChanged += (s, e) => OnValuesChanged(CurrentCoefficientChanged);
            nudVoltageCoefficient.ValueChanged += (s, e) => OnValuesChanged(VoltageCoefficientChanged);
        }

        public event EventHandler ValuesChanged;
        public event EventHandler AddressChanged;
        public event EventHandler CurrentCoefficientChanged;
        public event EventHandler VoltageCoefficientChanged;

        [DefaultValue(IndicatorModel.Full2)]
        public IndicatorModel IndicatorModel
        {
            get { return _model; }
            set { _model = value; UpdateVersion(); }
        }

        [DefaultValue(1)]
        public int IndicatorVersionNumber
        {
            get { return _versionNumber; }
            set { _versionNumber = value; UpdateVersion(); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IndicatorProtocolType ProtocolType
        {
            get { return cmbProtocol.SelectedItem == null ? IndicatorProtocolType.Modbus : ((ProtocolItem)cmbProtocol.SelectedItem).Type; }
            // A type that is not in the current list leaves nothing selected, and the getter then
            // reports Modbus.
            set { cmbProtocol.SelectedItem = cmbProtocol.Items.Cast<ProtocolItem>().FirstOrDefault(p => p.Type == value); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ushort BaudRate
        {
            // 19200 is reported when nothing is selected.
            get { return cmbBaudRate.SelectedItem == null ? (ushort)19200 : (ushort)cmbBaudRate.SelectedItem; }
            set { cmbBaudRate.SelectedItem = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public byte Address
        {
            get { return cmbAddress.SelectedItem == null ? (byte)1 : (byte)cmbAddress.SelectedItem; }
            set
            {
                // An address missing from the list is added first, so a value that is not offered
                // can still be shown and selected.
                if (!cmbAddress.Items.Contains(value))
                    cmbAddress.Items.Add(value);
                cmbAddress.SelectedItem = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ushort EnipTypeIndex
        {
            get { return (ushort)Math.Max(0, cmbEnipType.SelectedIndex); }
            set
            {
                // The list holds the known resolutions plus at most one trailing unknown item, and
                // any earlier unknown item is removed first.
                while (cmbEnipType.Items.Count > EnipResolution.Resolutions.Count)
                    cmbEnipType.Items.RemoveAt(cmbEnipType.Items.Count - 1);
                // An index past the known resolutions selects an added unknown item. For example,
                // with 5 known resolutions, setting 7 selects index 5, and the getter then returns
                // 5. When nothing is selected, the getter returns 0.
                if (value >= cmbEnipType.Items.Count)
                    cmbEnipType.Items.Add(Localization.EnipTypeUnknown);
                cmbEnipType.SelectedIndex = Math.Min(value, cmbEnipType.Items.Count - 1);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ushort DiscreteInputsCount
        {
            get { return (ushort)nudDiscreteInputsCount.Value; }
            // Values above 32 are clamped to 32.
            set { nudDiscreteInputsCount.Value = Math.Min(value, nudDiscreteInputsCount.Maximum); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ushort CurrentCoefficient
        {
            get { return (ushort)nudCurrentCoefficient.Value; }
            // Zero is raised to the minimum of 1, and the voltage coefficient setter does the
            // same.
            set { nudCurrentCoefficient.Value = Math.Max(value, nudCurrentCoefficient.Minimum); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ushort VoltageCoefficient
        {
            get { return (ushort)nudVoltageCoefficient.Value; }
            set { nudVoltageCoefficient.Value = Math.Max(value, nudVoltageCoefficient.Minimum); }
        }

        /// <summary>
        /// Начинает изменение значений из кода: события откладываются до EndUpdate
        /// </summary>
        public void BeginUpdate()
        {
            _updating++;
        }

        /// <summary>
        /// Завершает изменение значений из кода; если значения изменились, сообщает ValuesChanged
        /// </summary>
        public void EndUpdate()
        {
            // Only the outermost EndUpdate reports. The address and coefficient events are not
            // raised for changes that were deferred.
            if (--_updating == 0 && _changedWhileUpdating)
            {
                _changedWhileUpdating = false;
                ValuesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void UpdateAddressCombo(IndicatorEnipDescriptionCollection descriptions)
        {
            // Suppresses the events caused by clearing and refilling the list, including the
            // reselection below.
            _refilling++;
            object selected = cmbAddress.SelectedItem;
            // Addresses from the ENIP descriptions appear once each, and zero is skipped.
            cmbAddress.Items.Clear();
            // BasePQI and BaseU have no ENIP page to take an address from: any Modbus address
            foreach (byte address in _model == IndicatorModel.BasePQI || _model == IndicatorModel.BaseU ? Enumerable.Range(1, 247).Select(a => (byte)a)
                     : descriptions.Select(d => d.EnipAddress).Where(a => a != 0).Distinct())
                cmbAddress.Items.Add(address);
            // The previous address is selected again; if it is no longer offered, the Address
            // setter adds it back.
            if (selected != null)
                Address = (byte)selected;
            _refilling--;
        }

        public void SetVersion(IndicatorVersion version)
        {
            // Both fields are set before a single UpdateVersion call, instead of going through the
            // two properties, which would each call it.
            _model = version.Model;
            _versionNumber = version.Number;
            UpdateVersion();
        }

        void UpdateVersion()
        {
            _refilling++;
            // The selected protocol is remembered and restored after the list is rebuilt. If it is
            // no longer offered, for example periodical Modbus after switching to a model without
            // it, nothing is selected and ProtocolType then reads as Modbus.
            IndicatorProtocolType protocol = ProtocolType;
            cmbProtocol.Items.Clear();
            cmbProtocol.Items.Add(new ProtocolItem(IndicatorProtocolType.FT3, "FT3"));
            cmbProtocol.Items.Add(new ProtocolItem(IndicatorProtocolType.Modbus, "Modbus RTU"));
            // Touch gets its own periodical Modbus type; other models get the common one only when
            // they support it.
            if (_model == IndicatorModel.Touch)
                cmbProtocol.Items.Add(new ProtocolItem(IndicatorProtocolType.TouchPeriodicalModbus, resources.GetString("ProtocolPeriodicalModbus")));
            else if (IndicatorVersion.SupportsPeriodicalModbus(_model))
                cmbProtocol.Items.Add(new ProtocolItem(IndicatorProtocolType.PeriodicalModbus, resources.GetString("ProtocolPeriodicalModbus")));
            ProtocolType = protocol;
            // Each row's label and control are shown or hidden together, depending on the model
            // and version number.
            SetRowVisible(cmbEnipType, IndicatorVersion.SupportsEnipType(_model, _versionNumber));
            SetRowVisible(nudDiscreteInputsCount, IndicatorVersion.SupportsDiscreteInputsCount(_model, _versionNumber));
            // Touch keeps its coefficients in the ENIP list only
            bool coefficients = IndicatorVersion.SupportsEnipCoefficients(_model, _versionNumber) && _model != IndicatorModel.Touch;
            SetRowVisible(nudCurrentCoefficient, coefficients);
            SetRowVisible(nudVoltageCoefficient, coefficients);
            _refilling--;
        }

        void AddRow(string labelName, Control control)
        {
            var label = new Label { Name = labelName, AutoSize = true, Anchor = AnchorStyles.Left };
            resources.ApplyResources(label, labelName);
            // The label is kept in the control's Tag so that SetRowVisible can find it. Only
            // controls added here can be passed to SetRowVisible.
            control.Tag = label;
            table.Controls.Add(label);
            // The table has two columns, so each label and its control fill one row.
            table.Controls.Add(control);
        }

        void SetRowVisible(Control control, bool visible)
        {
            control.Visible = visible;
            ((Label)control.Tag).Visible = visible;
        }

        void OnValuesChanged(EventHandler specific)
        {
            // Changes made during a refill are dropped outright, not deferred.
            if (_refilling > 0)
                return;
            if (_updating > 0)
            {
                _changedWhileUpdating = true;
                return;
            }
            // The general event is raised before the specific one.
            ValuesChanged?.Invoke(this, EventArgs.Empty);
            specific?.Invoke(this, EventArgs.Empty);
        }

        class ProtocolItem
        {
            public ProtocolItem(IndicatorProtocolType type, string name)
            {
                Type = type;
                Name = name;
            }

            public IndicatorProtocolType Type { get; private set; }

            public string Name { get; private set; }

            /// <summary>
            /// This text is what the combo shows for each protocol.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
    }
}
