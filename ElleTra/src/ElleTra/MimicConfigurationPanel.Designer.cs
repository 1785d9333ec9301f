namespace ElleTra
{
    partial class MimicConfigurationPanel
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label lBrightness;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MimicConfigurationPanel));
            this.listPageControl = new SolvoZa.ListPageControl();
            this.pgGeneral = new SolvoZa.Page();
            this.pGeneralSettings = new GeneralSettingsPanel();
            this.pgEnipDescriptions = new SolvoZa.Page();
            this.pEnipDescriptions = new EnipDescriptionsPanel();
            this.pgDisplay = new SolvoZa.Page();
            this.pDisplayAdditional = new System.Windows.Forms.Panel();
            this.chbPowerSaving = new System.Windows.Forms.CheckBox();
            this.chbReverseReactivePowerDirection = new System.Windows.Forms.CheckBox();
            this.chbReverseActivePowerDirection = new System.Windows.Forms.CheckBox();
            this.chbInvertDisplay = new System.Windows.Forms.CheckBox();
            this.pBrightness = new System.Windows.Forms.Panel();
            this.trbBrightness = new CustomTrackBar();
            this.pDisplayGeneral = new System.Windows.Forms.Panel();
            this.chbRevertToPresetMode = new System.Windows.Forms.CheckBox();
            this.lEditDisplayMode = new System.Windows.Forms.LinkLabel();
            this.cmbDisplayMode = new System.Windows.Forms.ComboBox();
            this.nudRequestInterval = new System.Windows.Forms.NumericUpDown();
            this.pgScalesAndDecimals = new SolvoZa.Page();
            this.pScaleAndDecimals = new ScaleAndDecimalsPanel();
            this.pgMimicDiagram = new SolvoZa.Page();
            this.pMimicEditor = new MimicEditorPanel();
            this.pgMimicDispLabel = new SolvoZa.Page();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.MimicLabelScheme = new System.Windows.Forms.PictureBox();
            this.MimicComboboxlabel_1 = new System.Windows.Forms.ComboBox();
            this.LabelEnabled_5 = new System.Windows.Forms.CheckBox();
            this.MimicComboboxlabel_2 = new System.Windows.Forms.ComboBox();
            this.LabelEnabled_4 = new System.Windows.Forms.CheckBox();
            this.MimicComboboxlabel_3 = new System.Windows.Forms.ComboBox();
            this.LabelEnabled_3 = new System.Windows.Forms.CheckBox();
            this.MimicComboboxlabel_4 = new System.Windows.Forms.ComboBox();
            this.LabelEnabled_2 = new System.Windows.Forms.CheckBox();
            this.MimicComboboxlabel_5 = new System.Windows.Forms.ComboBox();
            this.LabelEnabled_1 = new System.Windows.Forms.CheckBox();
            this.pgMimicTable = new SolvoZa.Page();
            this.mimicTableEditor = new MimicTableEditor();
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
            System.Windows.Forms.Label lDisplayMode = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lRequestInterval = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximum4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximum1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximum5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximum2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximum6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximum3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMinimumCurrent = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMinimumLineVoltage = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMinimumVoltage = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMinimum1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMinimum2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMinimum3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximumApparentPower = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximumReactivePower = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximumActivePower = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximumLineVoltage = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximumCurrent = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximumValues = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lMaximumVoltage = new System.Windows.Forms.Label();
            this.listPageControl.SuspendLayout();
            this.pgGeneral.SuspendLayout();
            this.pgEnipDescriptions.SuspendLayout();
            this.pgDisplay.SuspendLayout();
            this.pDisplayAdditional.SuspendLayout();
            this.pBrightness.SuspendLayout();
            this.pDisplayGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRequestInterval)).BeginInit();
            this.pgScalesAndDecimals.SuspendLayout();
            this.pgMimicDiagram.SuspendLayout();
            this.pgMimicDispLabel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MimicLabelScheme)).BeginInit();
            this.pgMimicTable.SuspendLayout();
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
            this.listPageControl.Controls.Add(this.pgMimicDiagram);
            this.listPageControl.Controls.Add(this.pgMimicDispLabel);
            this.listPageControl.Controls.Add(this.pgMimicTable);
            this.listPageControl.Controls.Add(this.pgDiagrams);
            resources.ApplyResources(this.listPageControl, "listPageControl");
            this.listPageControl.ListBoxItemHeight = 24;
            this.listPageControl.Name = "listPageControl";
            // 
            // pgGeneral
            // 
            resources.ApplyResources(this.pgGeneral, "pgGeneral");
            this.pgGeneral.Controls.Add(this.pGeneralSettings);
            this.pgGeneral.Name = "pgGeneral";
            // 
            // pGeneralSettings
            // 
            resources.ApplyResources(this.pGeneralSettings, "pGeneralSettings");
            this.pGeneralSettings.IndicatorModel = IED.IndicatorModel.Mimic;
            this.pGeneralSettings.IndicatorVersionNumber = 1;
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
            resources.ApplyResources(this.pEnipDescriptions, "pEnipDescriptions");
            this.pEnipDescriptions.IndicatorModel = IED.IndicatorModel.Mimic;
            this.pEnipDescriptions.IndicatorVersionNumber = 0;
            this.pEnipDescriptions.Name = "pEnipDescriptions";
            // 
            // pgDisplay
            // 
            resources.ApplyResources(this.pgDisplay, "pgDisplay");
            this.pgDisplay.Controls.Add(this.pDisplayAdditional);
            this.pgDisplay.Controls.Add(this.pBrightness);
            this.pgDisplay.Controls.Add(this.pDisplayGeneral);
            this.pgDisplay.Name = "pgDisplay";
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
            this.nudRequestInterval.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.nudRequestInterval.Minimum = new decimal(new int[] {500, 0, 0, 0});
            this.nudRequestInterval.Name = "nudRequestInterval";
            this.nudRequestInterval.Value = new decimal(new int[] {500, 0, 0, 0});
            // 
            // pgScalesAndDecimals
            // 
            this.pgScalesAndDecimals.Controls.Add(this.pScaleAndDecimals);
            this.pgScalesAndDecimals.Name = "pgScalesAndDecimals";
            resources.ApplyResources(this.pgScalesAndDecimals, "pgScalesAndDecimals");
            // 
            // pScaleAndDecimals
            // 
            resources.ApplyResources(this.pScaleAndDecimals, "pScaleAndDecimals");
            this.pScaleAndDecimals.IndicatorModel = IED.IndicatorModel.Mimic;
            this.pScaleAndDecimals.IndicatorVersionNumber = 0;
            this.pScaleAndDecimals.Name = "pScaleAndDecimals";
            // 
            // pgMimicDiagram
            // 
            resources.ApplyResources(this.pgMimicDiagram, "pgMimicDiagram");
            this.pgMimicDiagram.Controls.Add(this.pMimicEditor);
            this.pgMimicDiagram.Name = "pgMimicDiagram";
            // 
            // pMimicEditor
            // 
            this.pMimicEditor.AllowDrop = true;
            resources.ApplyResources(this.pMimicEditor, "pMimicEditor");
            this.pMimicEditor.Name = "pMimicEditor";
            // 
            // pgMimicDispLabel
            // 
            this.pgMimicDispLabel.Controls.Add(this.panel1);
            this.pgMimicDispLabel.Name = "pgMimicDispLabel";
            resources.ApplyResources(this.pgMimicDispLabel, "pgMimicDispLabel");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.MimicLabelScheme);
            this.panel1.Controls.Add(this.MimicComboboxlabel_1);
            this.panel1.Controls.Add(this.LabelEnabled_5);
            this.panel1.Controls.Add(this.MimicComboboxlabel_2);
            this.panel1.Controls.Add(this.LabelEnabled_4);
            this.panel1.Controls.Add(this.MimicComboboxlabel_3);
            this.panel1.Controls.Add(this.LabelEnabled_3);
            this.panel1.Controls.Add(this.MimicComboboxlabel_4);
            this.panel1.Controls.Add(this.LabelEnabled_2);
            this.panel1.Controls.Add(this.MimicComboboxlabel_5);
            this.panel1.Controls.Add(this.LabelEnabled_1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // MimicLabelScheme
            // 
            this.MimicLabelScheme.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MimicLabelScheme.Image = global::ElleTra.Properties.Resources.MimicLabelImageScheme;
            resources.ApplyResources(this.MimicLabelScheme, "MimicLabelScheme");
            this.MimicLabelScheme.InitialImage = global::ElleTra.Properties.Resources.MimicLabelImageScheme;
            this.MimicLabelScheme.Name = "MimicLabelScheme";
            this.MimicLabelScheme.TabStop = false;
            // 
            // MimicComboboxlabel_1
            // 
            this.MimicComboboxlabel_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MimicComboboxlabel_1.FormattingEnabled = true;
            resources.ApplyResources(this.MimicComboboxlabel_1, "MimicComboboxlabel_1");
            this.MimicComboboxlabel_1.Name = "MimicComboboxlabel_1";
            // 
            // LabelEnabled_5
            // 
            resources.ApplyResources(this.LabelEnabled_5, "LabelEnabled_5");
            this.LabelEnabled_5.Checked = true;
            this.LabelEnabled_5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LabelEnabled_5.Name = "LabelEnabled_5";
            this.LabelEnabled_5.UseVisualStyleBackColor = true;
            // 
            // MimicComboboxlabel_2
            // 
            this.MimicComboboxlabel_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MimicComboboxlabel_2.FormattingEnabled = true;
            resources.ApplyResources(this.MimicComboboxlabel_2, "MimicComboboxlabel_2");
            this.MimicComboboxlabel_2.Name = "MimicComboboxlabel_2";
            // 
            // LabelEnabled_4
            // 
            resources.ApplyResources(this.LabelEnabled_4, "LabelEnabled_4");
            this.LabelEnabled_4.Checked = true;
            this.LabelEnabled_4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LabelEnabled_4.Name = "LabelEnabled_4";
            this.LabelEnabled_4.UseVisualStyleBackColor = true;
            // 
            // MimicComboboxlabel_3
            // 
            this.MimicComboboxlabel_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MimicComboboxlabel_3.FormattingEnabled = true;
            resources.ApplyResources(this.MimicComboboxlabel_3, "MimicComboboxlabel_3");
            this.MimicComboboxlabel_3.Name = "MimicComboboxlabel_3";
            // 
            // LabelEnabled_3
            // 
            resources.ApplyResources(this.LabelEnabled_3, "LabelEnabled_3");
            this.LabelEnabled_3.Checked = true;
            this.LabelEnabled_3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LabelEnabled_3.Name = "LabelEnabled_3";
            this.LabelEnabled_3.UseVisualStyleBackColor = true;
            // 
            // MimicComboboxlabel_4
            // 
            this.MimicComboboxlabel_4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MimicComboboxlabel_4.FormattingEnabled = true;
            resources.ApplyResources(this.MimicComboboxlabel_4, "MimicComboboxlabel_4");
            this.MimicComboboxlabel_4.Name = "MimicComboboxlabel_4";
            // 
            // LabelEnabled_2
            // 
            resources.ApplyResources(this.LabelEnabled_2, "LabelEnabled_2");
            this.LabelEnabled_2.Checked = true;
            this.LabelEnabled_2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LabelEnabled_2.Name = "LabelEnabled_2";
            this.LabelEnabled_2.UseVisualStyleBackColor = true;
            // 
            // MimicComboboxlabel_5
            // 
            this.MimicComboboxlabel_5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MimicComboboxlabel_5.FormattingEnabled = true;
            resources.ApplyResources(this.MimicComboboxlabel_5, "MimicComboboxlabel_5");
            this.MimicComboboxlabel_5.Name = "MimicComboboxlabel_5";
            // 
            // LabelEnabled_1
            // 
            resources.ApplyResources(this.LabelEnabled_1, "LabelEnabled_1");
            this.LabelEnabled_1.Checked = true;
            this.LabelEnabled_1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LabelEnabled_1.Name = "LabelEnabled_1";
            this.LabelEnabled_1.UseVisualStyleBackColor = true;
            // 
            // pgMimicTable
            // 
            this.pgMimicTable.Controls.Add(this.mimicTableEditor);
            this.pgMimicTable.Name = "pgMimicTable";
            resources.ApplyResources(this.pgMimicTable, "pgMimicTable");
            // 
            // mimicTableEditor
            // 
            this.mimicTableEditor.AllowDrop = true;
            resources.ApplyResources(this.mimicTableEditor, "mimicTableEditor");
            this.mimicTableEditor.Name = "mimicTableEditor";
            // 
            // pgDiagrams
            // 
            resources.ApplyResources(this.pgDiagrams, "pgDiagrams");
            this.pgDiagrams.Controls.Add(this.pMaximumValues);
            this.pgDiagrams.Controls.Add(this.pAutoMaximums);
            this.pgDiagrams.Name = "pgDiagrams";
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
            this.nudMaximumApparentPower.Maximum = new decimal(new int[] {999, 0, 0, 0});
            this.nudMaximumApparentPower.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nudMaximumApparentPower.Name = "nudMaximumApparentPower";
            this.nudMaximumApparentPower.Value = new decimal(new int[] {1, 0, 0, 0});
            // 
            // nudMaximumReactivePower
            // 
            resources.ApplyResources(this.nudMaximumReactivePower, "nudMaximumReactivePower");
            this.nudMaximumReactivePower.Maximum = new decimal(new int[] {999, 0, 0, 0});
            this.nudMaximumReactivePower.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nudMaximumReactivePower.Name = "nudMaximumReactivePower";
            this.nudMaximumReactivePower.Value = new decimal(new int[] {1, 0, 0, 0});
            // 
            // nudMaximumActivePower
            // 
            resources.ApplyResources(this.nudMaximumActivePower, "nudMaximumActivePower");
            this.nudMaximumActivePower.Maximum = new decimal(new int[] {999, 0, 0, 0});
            this.nudMaximumActivePower.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nudMaximumActivePower.Name = "nudMaximumActivePower";
            this.nudMaximumActivePower.Value = new decimal(new int[] {1, 0, 0, 0});
            // 
            // nudMaximumLineVoltage
            // 
            resources.ApplyResources(this.nudMaximumLineVoltage, "nudMaximumLineVoltage");
            this.nudMaximumLineVoltage.Maximum = new decimal(new int[] {999, 0, 0, 0});
            this.nudMaximumLineVoltage.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nudMaximumLineVoltage.Name = "nudMaximumLineVoltage";
            this.nudMaximumLineVoltage.Value = new decimal(new int[] {1, 0, 0, 0});
            // 
            // nudMaximumCurrent
            // 
            resources.ApplyResources(this.nudMaximumCurrent, "nudMaximumCurrent");
            this.nudMaximumCurrent.Maximum = new decimal(new int[] {999, 0, 0, 0});
            this.nudMaximumCurrent.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nudMaximumCurrent.Name = "nudMaximumCurrent";
            this.nudMaximumCurrent.Value = new decimal(new int[] {1, 0, 0, 0});
            // 
            // nudMaximumVoltage
            // 
            resources.ApplyResources(this.nudMaximumVoltage, "nudMaximumVoltage");
            this.nudMaximumVoltage.Maximum = new decimal(new int[] {999, 0, 0, 0});
            this.nudMaximumVoltage.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nudMaximumVoltage.Name = "nudMaximumVoltage";
            this.nudMaximumVoltage.Value = new decimal(new int[] {1, 0, 0, 0});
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
            // MimicConfigurationPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listPageControl);
            this.DoubleBuffered = true;
            this.Name = "MimicConfigurationPanel";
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
            this.pgMimicDiagram.ResumeLayout(false);
            this.pgMimicDispLabel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MimicLabelScheme)).EndInit();
            this.pgMimicTable.ResumeLayout(false);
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

        #endregion

        private SolvoZa.ListPageControl listPageControl;
        private SolvoZa.Page pgGeneral;
        private SolvoZa.Page pgEnipDescriptions;
        private EnipDescriptionsPanel pEnipDescriptions;
        private SolvoZa.Page pgDisplay;
        private System.Windows.Forms.Panel pDisplayAdditional;
        private System.Windows.Forms.CheckBox chbPowerSaving;
        private System.Windows.Forms.CheckBox chbReverseReactivePowerDirection;
        private System.Windows.Forms.CheckBox chbReverseActivePowerDirection;
        private System.Windows.Forms.CheckBox chbInvertDisplay;
        private System.Windows.Forms.Panel pBrightness;
        private CustomTrackBar trbBrightness;
        private System.Windows.Forms.Panel pDisplayGeneral;
        private System.Windows.Forms.CheckBox chbRevertToPresetMode;
        private System.Windows.Forms.LinkLabel lEditDisplayMode;
        private System.Windows.Forms.ComboBox cmbDisplayMode;
        private System.Windows.Forms.NumericUpDown nudRequestInterval;
        private SolvoZa.Page pgScalesAndDecimals;
        private ScaleAndDecimalsPanel pScaleAndDecimals;
        private SolvoZa.Page pgDiagrams;
        private System.Windows.Forms.NumericUpDown nudMaximumApparentPower;
        private System.Windows.Forms.NumericUpDown nudMaximumReactivePower;
        private System.Windows.Forms.NumericUpDown nudMaximumActivePower;
        private System.Windows.Forms.NumericUpDown nudMaximumLineVoltage;
        private System.Windows.Forms.NumericUpDown nudMaximumCurrent;
        private System.Windows.Forms.NumericUpDown nudMaximumVoltage;
        private GeneralSettingsPanel pGeneralSettings;
        private System.Windows.Forms.Panel pAutoMaximums;
        private System.Windows.Forms.CheckBox chbAutoMaximums;
        private System.Windows.Forms.Panel pMaximumValues;
        private System.Windows.Forms.Label lMinimumApparentPower;
        private System.Windows.Forms.Label lMinimumReactivePower;
        private System.Windows.Forms.Label lMinimum6;
        private System.Windows.Forms.Label lMinimumActivePower;
        private System.Windows.Forms.Label lMinimum5;
        private System.Windows.Forms.Label lMinimum4;
        private SolvoZa.Page pgMimicDiagram;
        private MimicEditorPanel pMimicEditor;
        private SolvoZa.Page pgMimicTable;
        private MimicTableEditor mimicTableEditor;
        private SolvoZa.Page pgMimicDispLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox MimicComboboxlabel_1;
        private System.Windows.Forms.CheckBox LabelEnabled_5;
        private System.Windows.Forms.ComboBox MimicComboboxlabel_2;
        private System.Windows.Forms.CheckBox LabelEnabled_4;
        private System.Windows.Forms.ComboBox MimicComboboxlabel_3;
        private System.Windows.Forms.CheckBox LabelEnabled_3;
        private System.Windows.Forms.ComboBox MimicComboboxlabel_4;
        private System.Windows.Forms.CheckBox LabelEnabled_2;
        private System.Windows.Forms.ComboBox MimicComboboxlabel_5;
        private System.Windows.Forms.CheckBox LabelEnabled_1;
        private System.Windows.Forms.PictureBox MimicLabelScheme;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}
