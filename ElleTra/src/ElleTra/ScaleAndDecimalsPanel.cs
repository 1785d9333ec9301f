/*
 * Edits an indicator's scale and decimal-place settings through drop-down lists and keeps them in
 * step with an IndicatorConfiguration object. The model and version number decide which groups of
 * lists are visible and which items each list holds. Each rebuild clears all the lists and then
 * reloads their selections from the configuration. A selection maps to an enum value by its
 * position in the list, shifted by one where the list has no Auto item. A change by the user first
 * runs correction rules and then copies every list back into the configuration, while the Updating
 * flag mutes the change handler whenever code itself moves selections.
 */
using SolvoZa;
using ElleTra.Properties;
using IED;
using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace ElleTra
{
    /// <summary>
    /// DockingBehavior.Ask makes the designer offer a docking action for this control without
    /// docking it automatically.
    /// </summary>
    [Docking(DockingBehavior.Ask)]
    public class ScaleAndDecimalsPanel : UserControl
    {
        /// <summary>
        /// Guard flag that is set while code fills or reselects the combo boxes, so the
        /// SelectedIndexChanged handler ignores those changes and does not write half-built state
        /// into the configuration.
        /// </summary>
        bool Updating;

        #region Properties

        /// <summary>
        /// Only compared with 1: versions above 1 of the BasePQI2 and BaseU2 models show extra
        /// groups.
        /// </summary>
        private int _versionNumber;
        /// <summary>
        /// Drives both panel visibility and list contents, and GetScale and SetScale read it
        /// directly to decide whether a scale list starts with Auto.
        /// </summary>
        private IndicatorModel _model;
        /// <summary>
        /// Matches the value the constructor assigns, so the designer does not serialize the
        /// default.
        /// </summary>
        [DefaultValue(IndicatorModel.Full2)]
        public IndicatorModel IndicatorModel { get { return _model; } set { if (_model != value) { _model = value; OnIndicatorVersionChanged(); } } }
        /// <summary>
        /// Like IndicatorModel, this setter rebuilds the layout only when the value actually
        /// changes.
        /// </summary>
        public int IndicatorVersionNumber { get { return _versionNumber; } set { if (_versionNumber != value) { _versionNumber = value; OnIndicatorVersionChanged(); } } }

        /// <summary>
        /// Runtime data object that is read by UpdateView and written by UpdateConfiguration; the
        /// change handler assumes it has been set.
        /// </summary>
        private IndicatorConfiguration _configuration;
        /// <summary>
        /// Hidden from the designer and from serialization, because the configuration is supplied
        /// at run time.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IndicatorConfiguration Configuration { get { return _configuration; } set { _configuration = value; UpdateView(); } }

        #endregion Properties

        /// <summary>
        /// The first build happens before any handler is attached, so filling the lists cannot
        /// reach UpdateConfiguration while the configuration is still null.
        /// </summary>
        public ScaleAndDecimalsPanel()
        {
            InitializeComponent();

            // The setter skips its rebuild when the field already equals Full2, so the explicit
            // call below guarantees the lists are filled in either case.
            IndicatorModel = IndicatorModel.Full2;
            OnIndicatorVersionChanged();

            cmbVoltageScale.SelectedIndexChanged += UpdateConfiguration;
            cmbCurrentScale.SelectedIndexChanged += UpdateConfiguration;
            cmbPowerScale.SelectedIndexChanged += UpdateConfiguration;
            cmbActivePowerScale.SelectedIndexChanged += UpdateConfiguration;
            cmbReactivePowerScale.SelectedIndexChanged += UpdateConfiguration;
            cmbApparentPowerScale.SelectedIndexChanged += UpdateConfiguration;
            cmbVoltageDecimals.SelectedIndexChanged += UpdateConfiguration;
            cmbCurrentDecimals.SelectedIndexChanged += UpdateConfiguration;
            cmbPowerDecimals.SelectedIndexChanged += UpdateConfiguration;
            cmbActivePowerDecimals.SelectedIndexChanged += UpdateConfiguration;
            cmbReactivePowerDecimals.SelectedIndexChanged += UpdateConfiguration;
            cmbApparentPowerDecimals.SelectedIndexChanged += UpdateConfiguration;
            cmbFrequencyDecimals.SelectedIndexChanged += UpdateConfiguration;
            cmbPowerFactorDecimals.SelectedIndexChanged += UpdateConfiguration;
        }

        /// <summary>
        /// Writes both fields without going through the setters and then rebuilds once. The rebuild
        /// runs even when neither value changed, instead of up to twice through the property
        /// setters.
        /// </summary>
        public void SetVersion(IndicatorVersion version)
        {
            _model = version.Model;
            _versionNumber = version.Number;
            OnIndicatorVersionChanged();
        }

        #region Common

        /// <summary>
        /// List position maps directly to the scale value when the list starts with Auto. Touch
        /// lists have no Auto item, so one is added. For example, kilovolts is at index 2 with Auto
        /// and at index 1 without, and both give scale value 2.
        /// </summary>
        IndicatorScale GetScale(ComboBox cmbScale)
        {
            IndicatorScale value = (IndicatorScale)(_model != IndicatorModel.Touch ?
                (ushort)cmbScale.SelectedIndex : (ushort)(cmbScale.SelectedIndex + 1));
            // For non-Touch lists, no selection (-1) casts to 65535 as ushort, and any value above
            // 3 falls back to Auto.
            if ((ushort)value < 0 || (ushort)value > 3)
                return value = IndicatorScale.Auto;
            return value;
        }

        /// <summary>
        /// Works for lists with or without an Auto item. An index outside 0 to 4 yields Auto if the
        /// list has an Auto item and Three if it does not.
        /// </summary>
        IndicatorDecimals GetDecimals(ComboBox cmbDecimals)
        {
            // Detects the Auto item by comparing the first item's text with the localized Auto
            // string, because the same list can be built with or without Auto depending on the
            // model.
            bool hasAuto = (string)cmbDecimals.Items[0] == Localization.Auto;
            if (cmbDecimals.SelectedIndex < 0 || cmbDecimals.SelectedIndex > 4)
                return hasAuto ? IndicatorDecimals.Auto : IndicatorDecimals.Three;
            // Without Auto, the items start at "0", so the index is shifted by one. For example,
            // "2" at index 2 gives the same value as "2" at index 3 in a list that starts with
            // Auto.
            return (IndicatorDecimals)(ushort)(hasAuto ? cmbDecimals.SelectedIndex : cmbDecimals.SelectedIndex + 1);
        }

        /// <summary>
        /// Inverse of GetScale, so a Touch list is set one position lower than the enum value.
        /// </summary>
        void SetScale(ComboBox cmbScale, IndicatorScale value)
        {
            ControlManager.SetSelectedIndex(cmbScale, (_model != IndicatorModel.Touch) ? (ushort)value : (ushort)value - 1);
        }

        /// <summary>
        /// Inverse of GetDecimals, and it uses the same Auto-item test on the current list
        /// contents.
        /// </summary>
        void SetDecimals(ComboBox cmbDecimals, IndicatorDecimals value)
        {
            bool hasAuto = (string)cmbDecimals.Items[0] == Localization.Auto;
            ControlManager.SetSelectedIndex(cmbDecimals, hasAuto ? (ushort)value : (ushort)value - 1);
        }

        #endregion Common

        #region Layout

        /// <summary>
        /// Rebuilds visibility and item lists for the current model and version. Clearing a list
        /// resets its selection and raises SelectedIndexChanged, so Updating is held true
        /// throughout and the selections are restored from the configuration at the end.
        /// </summary>
        void OnIndicatorVersionChanged()
        {
            //decimals
            string[] decimalsArray = { Localization.Auto, "0", "1", "2", "3" };

            // View
            SuspendLayout();
            Updating = true;

            // decimals
            decimalsPanel.Visible = !(_model == IndicatorModel.Seven);

            pFrequencyAndPowerFactorDecimals.Visible = true;
            switch (_model)
            {
                case IndicatorModel.BasePQI:
                case IndicatorModel.BaseU:
                    pFrequencyAndPowerFactorDecimals.Visible = false;
                    break;

                case IndicatorModel.BasePQI2:
                case IndicatorModel.BaseU2:
                    // Second-generation base models gain these fields only in versions above 1;
                    // version 1 behaves like the first-generation model.
                    pFrequencyAndPowerFactorDecimals.Visible = _versionNumber > 1;
                    break;
            }


            pPowerScale.Visible = true;
            pPowerDecimals.Visible = true;
            switch (_model)
            {
                case IndicatorModel.BaseU:
                case IndicatorModel.Mimic:
                case IndicatorModel.Seven:
                    pPowerScale.Visible = false;
                    pPowerDecimals.Visible = false;
                    break;

                case IndicatorModel.BaseU2:
                    pPowerScale.Visible = _versionNumber > 1;
                    pPowerDecimals.Visible = _versionNumber > 1;
                    break;
            }

            // The detailed active, reactive and apparent power scales replace the combined power
            // scale only for Mimic and Seven.
            pDetailedPowerScale.Visible = false;
            pDetailedPowerDecimals.Visible = false;
            if (_model == IndicatorModel.Mimic || _model == IndicatorModel.Seven)
            {
                pDetailedPowerScale.Visible = true;
                pDetailedPowerDecimals.Visible = true;
            }

            pVoltageScale.Visible = true;
            pVoltageDecimals.Visible = true;
            pCurrentScale.Visible = true;
            pCurrentDecimals.Visible = true;
            switch (_model)
            {
                case IndicatorModel.BasePQI:
                    pVoltageScale.Visible = false;
                    pVoltageDecimals.Visible = false;
                    break;

                case IndicatorModel.BasePQI2:
                    pVoltageScale.Visible = _versionNumber > 1;
                    pVoltageDecimals.Visible = _versionNumber > 1;
                    break;

                case IndicatorModel.BaseU:
                    pCurrentScale.Visible = false;
                    pCurrentDecimals.Visible = false;
                    break;

                case IndicatorModel.BaseU2:
                    pCurrentScale.Visible = _versionNumber > 1;
                    pCurrentDecimals.Visible = _versionNumber > 1;
                    break;
            }

            // Touch scale lists omit Auto, which is the one-position offset that GetScale and
            // SetScale apply for that model.
            cmbVoltageScale.Items.Clear();
            if (_model != IndicatorModel.Touch)
                cmbVoltageScale.Items.Add(Localization.Auto);
            cmbVoltageScale.Items.AddRange(new string[] { Localization.UnitVolts, Localization.UnitKilovolts });

            cmbCurrentScale.Items.Clear();
            if (_model != IndicatorModel.Touch)
                cmbCurrentScale.Items.Add(Localization.Auto);
            cmbCurrentScale.Items.AddRange(new string[] { Localization.UnitAmperes, Localization.UnitKiloamperes });

            cmbPowerScale.Items.Clear();
            if (_model != IndicatorModel.Touch)
                cmbPowerScale.Items.Add(Localization.Auto);
            cmbPowerScale.Items.AddRange(new string[] { Localization.UnitWatts + " / " + Localization.UnitVars + " / " + Localization.UnitVoltAmperes,
                Localization.UnitKilowatts + " / " + Localization.UnitKilovars + " / " + Localization.UnitKilovoltAmperes,
                Localization.UnitMegawatts + " / " + Localization.UnitMegavars + " / " + Localization.UnitMegavoltAmperes });

            // Detailed scale lists always start with Auto, whatever the model.
            cmbActivePowerScale.Items.Clear();
            cmbActivePowerScale.Items.AddRange(new string[] { Localization.Auto, Localization.UnitWatts, Localization.UnitKilowatts, Localization.UnitMegawatts });

            cmbReactivePowerScale.Items.Clear();
            cmbReactivePowerScale.Items.AddRange(new string[] { Localization.Auto, Localization.UnitVars, Localization.UnitKilovars, Localization.UnitMegavars });

            cmbApparentPowerScale.Items.Clear();
            cmbApparentPowerScale.Items.AddRange(new string[] { Localization.Auto, Localization.UnitVoltAmperes, Localization.UnitKilovoltAmperes, Localization.UnitMegavoltAmperes });

            // Touch allows voltage only up to 2 decimals; the other models also get "3".
            cmbVoltageDecimals.Items.Clear();
            cmbVoltageDecimals.Items.AddRange(new string[] { Localization.Auto, "0", "1", "2" });
            if (_model != IndicatorModel.Touch)
                cmbVoltageDecimals.Items.Add("3");

            cmbCurrentDecimals.Items.Clear();
            cmbCurrentDecimals.Items.AddRange(decimalsArray);

            cmbPowerDecimals.Items.Clear();
            // Touch caps the combined power decimals at 1.
            cmbPowerDecimals.Items.AddRange(new string[] { Localization.Auto, "0", "1" });
            if (_model != IndicatorModel.Touch)
                cmbPowerDecimals.Items.AddRange(new string[] { "2", "3" });

            cmbActivePowerDecimals.Items.Clear();
            cmbActivePowerDecimals.Items.AddRange(decimalsArray);

            cmbReactivePowerDecimals.Items.Clear();
            cmbReactivePowerDecimals.Items.AddRange(decimalsArray);

            cmbApparentPowerDecimals.Items.Clear();
            cmbApparentPowerDecimals.Items.AddRange(decimalsArray);

            cmbFrequencyDecimals.Items.Clear();
            // Here Auto is added only for Touch, the reverse of the scale lists, which is why
            // GetDecimals detects Auto from the item text rather than from the model.
            if (_model == IndicatorModel.Touch)
                cmbFrequencyDecimals.Items.Add(Localization.Auto);
            cmbFrequencyDecimals.Items.AddRange(new string[] { "0", "1", "2" });
            switch (_model)
            {
                case IndicatorModel.Full2:
                case IndicatorModel.Full3:
                case IndicatorModel.Mimic:
                case IndicatorModel.Touch:
                case IndicatorModel.Seven:
                    cmbFrequencyDecimals.Items.Add("3");
                    break;
            }

            cmbPowerFactorDecimals.Items.Clear();
            if (_model == IndicatorModel.Touch)
                cmbPowerFactorDecimals.Items.Add(Localization.Auto);
            cmbPowerFactorDecimals.Items.AddRange(new string[] { "0", "1", "2", "3" });
            // Cleared before UpdateView, which sets and clears the flag again itself.
            Updating = false;

            ResumeLayout(false);
            PerformLayout();

            // Restores the selections that clearing the lists removed; nothing happens while no
            // configuration is set.
            UpdateView();
        }

        /// <summary>
        /// Pushes each configuration value into its combo box, with the handler muted so these
        /// programmatic selections do not trigger ApplyLogic or write back.
        /// </summary>
        void UpdateView()
        {
            if (_configuration == null)
                return;
            Updating = true;
            SetScale(cmbVoltageScale, _configuration.VoltageScale);
            SetScale(cmbCurrentScale, _configuration.CurrentScale);
            SetScale(cmbPowerScale, _configuration.PowerScale);
            SetScale(cmbActivePowerScale, _configuration.ActivePowerScale);
            SetScale(cmbReactivePowerScale, _configuration.ReactivePowerScale);
            SetScale(cmbApparentPowerScale, _configuration.ApparentPowerScale);
            SetDecimals(cmbVoltageDecimals, _configuration.VoltageDecimals);
            SetDecimals(cmbCurrentDecimals, _configuration.CurrentDecimals);
            SetDecimals(cmbPowerDecimals, _configuration.PowerDecimals);
            SetDecimals(cmbActivePowerDecimals, _configuration.ActivePowerDecimals);
            SetDecimals(cmbReactivePowerDecimals, _configuration.ReactivePowerDecimals);
            SetDecimals(cmbApparentPowerDecimals, _configuration.ApparentPowerDecimals);
            SetDecimals(cmbFrequencyDecimals, _configuration.FrequencyDecimals);
            SetDecimals(cmbPowerFactorDecimals, _configuration.PowerFactorDecimals);
            Updating = false;
        }

        /// <summary>
        /// Reads all fourteen lists, hidden ones included, into the configuration. A hidden list
        /// still holds whatever UpdateView last selected, so its value is written back unchanged.
        /// </summary>
        void UpdateConfiguration()
        {
            _configuration.VoltageScale = GetScale(cmbVoltageScale);
            _configuration.CurrentScale = GetScale(cmbCurrentScale);
            _configuration.PowerScale = GetScale(cmbPowerScale);
            _configuration.ActivePowerScale = GetScale(cmbActivePowerScale);
            _configuration.ReactivePowerScale = GetScale(cmbReactivePowerScale);
            _configuration.ApparentPowerScale = GetScale(cmbApparentPowerScale);
            _configuration.VoltageDecimals = GetDecimals(cmbVoltageDecimals);
            _configuration.CurrentDecimals = GetDecimals(cmbCurrentDecimals);
            _configuration.PowerDecimals = GetDecimals(cmbPowerDecimals);
            _configuration.ActivePowerDecimals = GetDecimals(cmbActivePowerDecimals);
            _configuration.ReactivePowerDecimals = GetDecimals(cmbReactivePowerDecimals);
            _configuration.ApparentPowerDecimals = GetDecimals(cmbApparentPowerDecimals);
            _configuration.FrequencyDecimals = GetDecimals(cmbFrequencyDecimals);
            _configuration.PowerFactorDecimals = GetDecimals(cmbPowerFactorDecimals);
        }

        /// <summary>
        /// The order matters: ApplyLogic may move selections, and UpdateConfiguration must then
        /// read the corrected lists.
        /// </summary>
        void UpdateConfiguration(object sender, EventArgs e)
        {
            if (DesignMode) return;
            if (Updating) return;

            ApplyLogic();
            UpdateConfiguration();
        }

        /// <summary>
        /// Sets Updating so that its own selection changes do not re-enter the handler. Touch
        /// forces minimum scales from the measuring coefficients, and the other models restrict
        /// decimals according to the chosen scale.
        /// </summary>
        void ApplyLogic()
        {
            Updating = true;
            if (_model == IndicatorModel.Touch)
            {
                bool scaleChanged = false;
                bool hasKiloVoltCoefficient = false;
                bool hasKiloAmpereCoefficient = false;
                // Read before the voltage and current lists are adjusted; the power rules below
                // compare against this original value.
                IndicatorScale powerScale = GetScale(cmbPowerScale);

                // Only the first description whose address matches the configuration's address is
                // used; with no match both flags stay false and nothing changes.
                foreach (IndicatorEnipDescription enipDescription in _configuration.EnipDescriptions)
                {
                    if (enipDescription.EnipAddress == _configuration.Address)
                    {
                        hasKiloVoltCoefficient = enipDescription.VoltageCoefficient >= 1000;
                        hasKiloAmpereCoefficient = enipDescription.CurrentCoefficient >= 1000;
                        break;
                    }
                }
                if (hasKiloVoltCoefficient && GetScale(cmbVoltageScale) != IndicatorScale.Kilo)
                {
                    scaleChanged = true;
                    SetScale(cmbVoltageScale, IndicatorScale.Kilo);
                }
                if (hasKiloAmpereCoefficient && GetScale(cmbCurrentScale) != IndicatorScale.Kilo)
                {
                    scaleChanged = true;
                    SetScale(cmbCurrentScale, IndicatorScale.Kilo);
                }
                // The power minimum relies on the enum's numeric order. For example, a voltage
                // coefficient of 1000 with a current coefficient of 5 forces volts to Kilo and
                // power at least to Kilo, and both coefficients at 1000 or more force power to
                // Mega.
                if (hasKiloAmpereCoefficient && hasKiloVoltCoefficient && (ushort)powerScale < (ushort)IndicatorScale.Mega)
                {
                    scaleChanged = true;
                    SetScale(cmbPowerScale, IndicatorScale.Mega);
                }
                else if ((hasKiloVoltCoefficient || hasKiloAmpereCoefficient) && (ushort)powerScale < (ushort)IndicatorScale.Kilo)
                {
                    scaleChanged = true;
                    SetScale(cmbPowerScale, IndicatorScale.Kilo);
                }

                // Shows one message however many lists were corrected.
                if (scaleChanged)
                    Notifier.Show(Localization.MessageUnitCoefficientConflict);
            }
            else
            {
                // The voltage limit is two decimals, current allows three, and all power
                // quantities allow one; these limits apply only to unscaled units.
                LimitDecimalsChoice(IndicatorDecimals.Two, cmbVoltageDecimals, cmbVoltageScale);
                LimitDecimalsChoice(IndicatorDecimals.Three, cmbCurrentDecimals, cmbCurrentScale);
                LimitDecimalsChoice(IndicatorDecimals.One, cmbPowerDecimals, cmbPowerScale);
                LimitDecimalsChoice(IndicatorDecimals.One, cmbActivePowerDecimals, cmbActivePowerScale);
                LimitDecimalsChoice(IndicatorDecimals.One, cmbReactivePowerDecimals, cmbReactivePowerScale);
                LimitDecimalsChoice(IndicatorDecimals.One, cmbApparentPowerDecimals, cmbApparentPowerScale);
            }
            Updating = false;
        }

        /// <summary>
        /// Does nothing when decimals are Auto or the scale is a multiple such as Kilo. An Auto
        /// scale forces decimals back to Auto, and an unscaled unit caps them at limit.
        /// </summary>
        void LimitDecimalsChoice(IndicatorDecimals limit, ComboBox cmbDecimals, ComboBox cmbScale)
        {
            IndicatorDecimals decimals = GetDecimals(cmbDecimals);
            IndicatorScale scale = GetScale(cmbScale);
            if (decimals != IndicatorDecimals.Auto)
            {
                switch (scale)
                {
                    case IndicatorScale.Auto:
                        Notifier.Show(Localization.MessageDecimalPlacesAuto);
                        // Index 0 is the Auto item in every list this method is called with for
                        // non-Touch models.
                        ControlManager.SetSelectedIndex(cmbDecimals, 0);
                        break;

                    case IndicatorScale.NotScaled:
                        if (decimals > limit)
                        {
                            Notifier.Show(Localization.MessageDecimalPlacesLimit);
                            // These lists start with Auto, so the list index equals the enum value
                            // and selecting index limit picks exactly the capped value.
                            ControlManager.SetSelectedIndex(cmbDecimals, (ushort)limit);
                        }
                        break;
                }
            }
        }
        #endregion Layout

        #region Component Designer generated code

        /// <summary>
        /// Holds designer-created components so that Dispose can release them.
        /// </summary>
        private IContainer components = null;
        private Panel pScale;
        private ComboBox cmbVoltageScale;
        private ComboBox cmbCurrentScale;
        private Panel pPowerScale;
        private ComboBox cmbPowerScale;
        private Panel pDetailedPowerScale;
        private ComboBox cmbApparentPowerScale;
        private ComboBox cmbReactivePowerScale;
        private ComboBox cmbActivePowerScale;
        private Panel pVoltageScale;
        private Panel pCurrentScale;
        private Panel decimalsPanel;
        private Panel pFrequencyAndPowerFactorDecimals;
        private ComboBox cmbPowerFactorDecimals;
        private ComboBox cmbFrequencyDecimals;
        private Panel pDetailedPowerDecimals;
        private ComboBox cmbApparentPowerDecimals;
        private ComboBox cmbReactivePowerDecimals;
        private ComboBox cmbActivePowerDecimals;
        private Panel pPowerDecimals;
        private ComboBox cmbPowerDecimals;
        private Panel pVoltageDecimals;
        private ComboBox cmbVoltageDecimals;
        private Panel pCurrentDecimals;
        private ComboBox cmbCurrentDecimals;
        /// <summary>
        /// Header panel holding the decimals title label inside decimalsPanel.
        /// </summary>
        private Panel pDecimals;

        /// <summary>
        /// Releases designer components only on explicit disposal, then lets the base class release
        /// the control's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies text and layout from localized resources. The labels
        /// are locals reachable only through their parent panels. Every combo box uses
        /// DropDownList, so SelectedIndex is the only value the getters need to read.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ScaleAndDecimalsPanel));
            pScale = new Panel();
            cmbCurrentScale = new ComboBox();
            cmbVoltageScale = new ComboBox();
            pPowerScale = new Panel();
            cmbPowerScale = new ComboBox();
            pDetailedPowerScale = new Panel();
            cmbApparentPowerScale = new ComboBox();
            cmbReactivePowerScale = new ComboBox();
            cmbActivePowerScale = new ComboBox();
            pVoltageScale = new Panel();
            pCurrentScale = new Panel();
            decimalsPanel = new Panel();
            pFrequencyAndPowerFactorDecimals = new Panel();
            cmbPowerFactorDecimals = new ComboBox();
            cmbFrequencyDecimals = new ComboBox();
            pDetailedPowerDecimals = new Panel();
            cmbApparentPowerDecimals = new ComboBox();
            cmbReactivePowerDecimals = new ComboBox();
            cmbActivePowerDecimals = new ComboBox();
            pPowerDecimals = new Panel();
            cmbPowerDecimals = new ComboBox();
            pVoltageDecimals = new Panel();
            cmbVoltageDecimals = new ComboBox();
            pCurrentDecimals = new Panel();
            cmbCurrentDecimals = new ComboBox();
            pDecimals = new Panel();
            Label lScale = new Label();
            Label lCurrentScale = new Label();
            Label lVoltageScale = new Label();
            Label lPowerScale = new Label();
            Label lApparentPowerScale = new Label();
            Label lReactivePowerScale = new Label();
            Label lActivePowerScale = new Label();
            Label lPowerFactorDecimals = new Label();
            Label lFrequencyDecimals = new Label();
            Label lApparentPowerDecimals = new Label();
            Label lReactivePowerDecimals = new Label();
            Label lActivePowerDecimals = new Label();
            Label lPowerDecimals = new Label();
            Label lVoltageDecimals = new Label();
            Label lCurrentDecimals = new Label();
            Label lDecimals = new Label();
            pScale.SuspendLayout();
            pPowerScale.SuspendLayout();
            pDetailedPowerScale.SuspendLayout();
            pVoltageScale.SuspendLayout();
            pCurrentScale.SuspendLayout();
            decimalsPanel.SuspendLayout();
            pFrequencyAndPowerFactorDecimals.SuspendLayout();
            pDetailedPowerDecimals.SuspendLayout();
            pPowerDecimals.SuspendLayout();
            pVoltageDecimals.SuspendLayout();
            pCurrentDecimals.SuspendLayout();
            pDecimals.SuspendLayout();
            SuspendLayout();
            // 
            // lScale
            // 
            resources.ApplyResources(lScale, "lScale");
            lScale.Name = "lScale";
            // 
            // lCurrentScale
            // 
            resources.ApplyResources(lCurrentScale, "lCurrentScale");
            lCurrentScale.Name = "lCurrentScale";
            // 
            // lVoltageScale
            // 
            resources.ApplyResources(lVoltageScale, "lVoltageScale");
            lVoltageScale.Name = "lVoltageScale";
            // 
            // lPowerScale
            // 
            resources.ApplyResources(lPowerScale, "lPowerScale");
            lPowerScale.Name = "lPowerScale";
            // 
            // lApparentPowerScale
            // 
            resources.ApplyResources(lApparentPowerScale, "lApparentPowerScale");
            lApparentPowerScale.Name = "lApparentPowerScale";
            // 
            // lReactivePowerScale
            // 
            resources.ApplyResources(lReactivePowerScale, "lReactivePowerScale");
            lReactivePowerScale.Name = "lReactivePowerScale";
            // 
            // lActivePowerScale
            // 
            resources.ApplyResources(lActivePowerScale, "lActivePowerScale");
            lActivePowerScale.Name = "lActivePowerScale";
            // 
            // pScale
            // 
            pScale.Controls.Add(lScale);
            resources.ApplyResources(pScale, "pScale");
            pScale.Name = "pScale";
            // 
            // cmbCurrentScale
            // 
            cmbCurrentScale.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCurrentScale.FormattingEnabled = true;
            resources.ApplyResources(cmbCurrentScale, "cmbCurrentScale");
            cmbCurrentScale.Name = "cmbCurrentScale";
            // 
            // cmbVoltageScale
            // 
            cmbVoltageScale.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbVoltageScale.FormattingEnabled = true;
            resources.ApplyResources(cmbVoltageScale, "cmbVoltageScale");
            cmbVoltageScale.Name = "cmbVoltageScale";
            // 
            // pPowerScale
            // 
            pPowerScale.Controls.Add(cmbPowerScale);
            pPowerScale.Controls.Add(lPowerScale);
            resources.ApplyResources(pPowerScale, "pPowerScale");
            pPowerScale.Name = "pPowerScale";
            // 
            // cmbPowerScale
            // 
            cmbPowerScale.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPowerScale.FormattingEnabled = true;
            resources.ApplyResources(cmbPowerScale, "cmbPowerScale");
            cmbPowerScale.Name = "cmbPowerScale";
            // 
            // pDetailedPowerScale
            // 
            pDetailedPowerScale.Controls.Add(cmbApparentPowerScale);
            pDetailedPowerScale.Controls.Add(lApparentPowerScale);
            pDetailedPowerScale.Controls.Add(cmbReactivePowerScale);
            pDetailedPowerScale.Controls.Add(lReactivePowerScale);
            pDetailedPowerScale.Controls.Add(cmbActivePowerScale);
            pDetailedPowerScale.Controls.Add(lActivePowerScale);
            resources.ApplyResources(pDetailedPowerScale, "pDetailedPowerScale");
            pDetailedPowerScale.Name = "pDetailedPowerScale";
            // 
            // cmbApparentPowerScale
            // 
            cmbApparentPowerScale.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbApparentPowerScale.FormattingEnabled = true;
            resources.ApplyResources(cmbApparentPowerScale, "cmbApparentPowerScale");
            cmbApparentPowerScale.Name = "cmbApparentPowerScale";
            // 
            // cmbReactivePowerScale
            // 
            cmbReactivePowerScale.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbReactivePowerScale.FormattingEnabled = true;
            resources.ApplyResources(cmbReactivePowerScale, "cmbReactivePowerScale");
            cmbReactivePowerScale.Name = "cmbReactivePowerScale";
            // 
            // cmbActivePowerScale
            // 
            cmbActivePowerScale.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbActivePowerScale.FormattingEnabled = true;
            resources.ApplyResources(cmbActivePowerScale, "cmbActivePowerScale");
            cmbActivePowerScale.Name = "cmbActivePowerScale";
            // 
            // pVoltageScale
            // 
            pVoltageScale.Controls.Add(cmbVoltageScale);
            pVoltageScale.Controls.Add(lVoltageScale);
            resources.ApplyResources(pVoltageScale, "pVoltageScale");
            pVoltageScale.Name = "pVoltageScale";
            // 
            // pCurrentScale
            // 
            pCurrentScale.Controls.Add(cmbCurrentScale);
            pCurrentScale.Controls.Add(lCurrentScale);
            resources.ApplyResources(pCurrentScale, "pCurrentScale");
            pCurrentScale.Name = "pCurrentScale";
            // 
            // decimalsPanel
            // 
            decimalsPanel.Controls.Add(pFrequencyAndPowerFactorDecimals);
            decimalsPanel.Controls.Add(pDetailedPowerDecimals);
            decimalsPanel.Controls.Add(pPowerDecimals);
            decimalsPanel.Controls.Add(pVoltageDecimals);
            decimalsPanel.Controls.Add(pCurrentDecimals);
            decimalsPanel.Controls.Add(pDecimals);
            resources.ApplyResources(decimalsPanel, "decimalsPanel");
            decimalsPanel.Name = "decimalsPanel";
            // 
            // pFrequencyAndPowerFactorDecimals
            // 
            pFrequencyAndPowerFactorDecimals.Controls.Add(cmbPowerFactorDecimals);
            pFrequencyAndPowerFactorDecimals.Controls.Add(lPowerFactorDecimals);
            pFrequencyAndPowerFactorDecimals.Controls.Add(cmbFrequencyDecimals);
            pFrequencyAndPowerFactorDecimals.Controls.Add(lFrequencyDecimals);
            resources.ApplyResources(pFrequencyAndPowerFactorDecimals, "pFrequencyAndPowerFactorDecimals");
            pFrequencyAndPowerFactorDecimals.Name = "pFrequencyAndPowerFactorDecimals";
            // 
            // cmbPowerFactorDecimals
            // 
            cmbPowerFactorDecimals.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPowerFactorDecimals.FormattingEnabled = true;
            resources.ApplyResources(cmbPowerFactorDecimals, "cmbPowerFactorDecimals");
            cmbPowerFactorDecimals.Name = "cmbPowerFactorDecimals";
            // 
            // lPowerFactorDecimals
            // 
            resources.ApplyResources(lPowerFactorDecimals, "lPowerFactorDecimals");
            lPowerFactorDecimals.Name = "lPowerFactorDecimals";
            // 
            // cmbFrequencyDecimals
            // 
            cmbFrequencyDecimals.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFrequencyDecimals.FormattingEnabled = true;
            resources.ApplyResources(cmbFrequencyDecimals, "cmbFrequencyDecimals");
            cmbFrequencyDecimals.Name = "cmbFrequencyDecimals";
            // 
            // lFrequencyDecimals
            // 
            resources.ApplyResources(lFrequencyDecimals, "lFrequencyDecimals");
            lFrequencyDecimals.Name = "lFrequencyDecimals";
            // 
            // pDetailedPowerDecimals
            // 
            pDetailedPowerDecimals.Controls.Add(cmbApparentPowerDecimals);
            pDetailedPowerDecimals.Controls.Add(lApparentPowerDecimals);
            pDetailedPowerDecimals.Controls.Add(cmbReactivePowerDecimals);
            pDetailedPowerDecimals.Controls.Add(lReactivePowerDecimals);
            pDetailedPowerDecimals.Controls.Add(cmbActivePowerDecimals);
            pDetailedPowerDecimals.Controls.Add(lActivePowerDecimals);
            resources.ApplyResources(pDetailedPowerDecimals, "pDetailedPowerDecimals");
            pDetailedPowerDecimals.Name = "pDetailedPowerDecimals";
            // 
            // cmbApparentPowerDecimals
            // 
            cmbApparentPowerDecimals.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbApparentPowerDecimals.FormattingEnabled = true;
            resources.ApplyResources(cmbApparentPowerDecimals, "cmbApparentPowerDecimals");
            cmbApparentPowerDecimals.Name = "cmbApparentPowerDecimals";
            // 
            // lApparentPowerDecimals
            // 
            resources.ApplyResources(lApparentPowerDecimals, "lApparentPowerDecimals");
            lApparentPowerDecimals.Name = "lApparentPowerDecimals";
            // 
            // cmbReactivePowerDecimals
            // 
            cmbReactivePowerDecimals.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbReactivePowerDecimals.FormattingEnabled = true;
            resources.ApplyResources(cmbReactivePowerDecimals, "cmbReactivePowerDecimals");
            cmbReactivePowerDecimals.Name = "cmbReactivePowerDecimals";
            // 
            // lReactivePowerDecimals
            // 
            resources.ApplyResources(lReactivePowerDecimals, "lReactivePowerDecimals");
            lReactivePowerDecimals.Name = "lReactivePowerDecimals";
            // 
            // cmbActivePowerDecimals
            // 
            cmbActivePowerDecimals.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbActivePowerDecimals.FormattingEnabled = true;
            resources.ApplyResources(cmbActivePowerDecimals, "cmbActivePowerDecimals");
            cmbActivePowerDecimals.Name = "cmbActivePowerDecimals";
            // 
            // lActivePowerDecimals
            // 
            resources.ApplyResources(lActivePowerDecimals, "lActivePowerDecimals");
            lActivePowerDecimals.Name = "lActivePowerDecimals";
            // 
            // pPowerDecimals
            // 
            pPowerDecimals.Controls.Add(cmbPowerDecimals);
            pPowerDecimals.Controls.Add(lPowerDecimals);
            resources.ApplyResources(pPowerDecimals, "pPowerDecimals");
            pPowerDecimals.Name = "pPowerDecimals";
            // 
            // cmbPowerDecimals
            // 
            cmbPowerDecimals.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPowerDecimals.FormattingEnabled = true;
            resources.ApplyResources(cmbPowerDecimals, "cmbPowerDecimals");
            cmbPowerDecimals.Name = "cmbPowerDecimals";
            // 
            // lPowerDecimals
            // 
            resources.ApplyResources(lPowerDecimals, "lPowerDecimals");
            lPowerDecimals.Name = "lPowerDecimals";
            // 
            // pVoltageDecimals
            // 
            pVoltageDecimals.Controls.Add(cmbVoltageDecimals);
            pVoltageDecimals.Controls.Add(lVoltageDecimals);
            resources.ApplyResources(pVoltageDecimals, "pVoltageDecimals");
            pVoltageDecimals.Name = "pVoltageDecimals";
            // 
            // cmbVoltageDecimals
            // 
            cmbVoltageDecimals.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbVoltageDecimals.FormattingEnabled = true;
            resources.ApplyResources(cmbVoltageDecimals, "cmbVoltageDecimals");
            cmbVoltageDecimals.Name = "cmbVoltageDecimals";
            // 
            // lVoltageDecimals
            // 
            resources.ApplyResources(lVoltageDecimals, "lVoltageDecimals");
            lVoltageDecimals.Name = "lVoltageDecimals";
            // 
            // pCurrentDecimals
            // 
            pCurrentDecimals.Controls.Add(cmbCurrentDecimals);
            pCurrentDecimals.Controls.Add(lCurrentDecimals);
            resources.ApplyResources(pCurrentDecimals, "pCurrentDecimals");
            pCurrentDecimals.Name = "pCurrentDecimals";
            // 
            // cmbCurrentDecimals
            // 
            cmbCurrentDecimals.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCurrentDecimals.FormattingEnabled = true;
            resources.ApplyResources(cmbCurrentDecimals, "cmbCurrentDecimals");
            cmbCurrentDecimals.Name = "cmbCurrentDecimals";
            // 
            // lCurrentDecimals
            // 
            resources.ApplyResources(lCurrentDecimals, "lCurrentDecimals");
            lCurrentDecimals.Name = "lCurrentDecimals";
            // 
            // pDecimals
            // 
            pDecimals.Controls.Add(lDecimals);
            resources.ApplyResources(pDecimals, "pDecimals");
            pDecimals.Name = "pDecimals";
            // 
            // lDecimals
            // 
            resources.ApplyResources(lDecimals, "lDecimals");
            lDecimals.Name = "lDecimals";
            // 
            // ScaleAndDecimalsPanel
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(decimalsPanel);
            Controls.Add(pDetailedPowerScale);
            Controls.Add(pPowerScale);
            Controls.Add(pVoltageScale);
            Controls.Add(pCurrentScale);
            Controls.Add(pScale);
            Name = "ScaleAndDecimalsPanel";
            pScale.ResumeLayout(false);
            pScale.PerformLayout();
            pPowerScale.ResumeLayout(false);
            pPowerScale.PerformLayout();
            pDetailedPowerScale.ResumeLayout(false);
            pDetailedPowerScale.PerformLayout();
            pVoltageScale.ResumeLayout(false);
            pVoltageScale.PerformLayout();
            pCurrentScale.ResumeLayout(false);
            pCurrentScale.PerformLayout();
            decimalsPanel.ResumeLayout(false);
            pFrequencyAndPowerFactorDecimals.ResumeLayout(false);
            pFrequencyAndPowerFactorDecimals.PerformLayout();
            pDetailedPowerDecimals.ResumeLayout(false);
            pDetailedPowerDecimals.PerformLayout();
            pPowerDecimals.ResumeLayout(false);
            pPowerDecimals.PerformLayout();
            pVoltageDecimals.ResumeLayout(false);
            pVoltageDecimals.PerformLayout();
            pCurrentDecimals.ResumeLayout(false);
            pCurrentDecimals.PerformLayout();
            pDecimals.ResumeLayout(false);
            pDecimals.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
