namespace ElleTra
{
	partial class LedConfigurationPanel
	{
		/// <summary> 
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LedConfigurationPanel));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.ColumnHeader columnHeader1;
            System.Windows.Forms.ColumnHeader columnHeader2;
            System.Windows.Forms.Label lRequestInterval;
            System.Windows.Forms.Label lDisplayMode;
            System.Windows.Forms.Label lAdditionalDisplayMode;
            System.Windows.Forms.Label lSleepModeBrightness;
            System.Windows.Forms.Label lSleepModeDelay;
            System.Windows.Forms.Label lBrightness;
            System.Windows.Forms.Label displayModesLabel;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.scSettings = new System.Windows.Forms.SplitContainer();
            this.dgvSettings = new SolvoZa.EsDataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MinSettingColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaxSettingColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lvPriority = new SolvoZa.EsListView();
            this.pPriorityButtons = new System.Windows.Forms.Panel();
            this.btnPriorityDown = new System.Windows.Forms.Button();
            this.btnPriorityUp = new System.Windows.Forms.Button();
            this.pPriority = new System.Windows.Forms.Panel();
            this.chbUstavDisplayMode = new System.Windows.Forms.CheckBox();
            this.chbUsePriority = new System.Windows.Forms.CheckBox();
            this.pgScalesAndDecimals = new SolvoZa.Page();
            this.pScaleAndDecimals = new ElleTra.ScaleAndDecimalsPanel();
            this.pgDisplay = new SolvoZa.Page();
            this.displayModesPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dgvOptionalDisplayModes = new SolvoZa.EsDataGridView();
            this.isEnabledColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pBrightness = new System.Windows.Forms.Panel();
            this.trbBrightness = new ElleTra.CustomTrackBar();
            this.chbUseSleepMode = new System.Windows.Forms.CheckBox();
            this.pSleepMode = new System.Windows.Forms.Panel();
            this.trbSleepModeBrightness = new ElleTra.CustomTrackBar();
            this.nudSleepModeDelay = new System.Windows.Forms.NumericUpDown();
            this.pAdditionalDisplayMode = new System.Windows.Forms.Panel();
            this.cmbAdditionalDisplayMode = new System.Windows.Forms.ComboBox();
            this.pDisplayGeneral = new System.Windows.Forms.Panel();
            this.cmbDisplayMode = new System.Windows.Forms.ComboBox();
            this.nudRequestInterval = new System.Windows.Forms.NumericUpDown();
            this.pgSettings = new SolvoZa.Page();
            this.pgEnipDescriptions = new SolvoZa.Page();
            this.pEnipDescriptions = new ElleTra.EnipDescriptionsPanel();
            this.pgGeneral = new SolvoZa.Page();
            this.pGeneralSettings = new ElleTra.GeneralSettingsPanel();
            this.listPageControl = new SolvoZa.ListPageControl();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            lRequestInterval = new System.Windows.Forms.Label();
            lDisplayMode = new System.Windows.Forms.Label();
            lAdditionalDisplayMode = new System.Windows.Forms.Label();
            lSleepModeBrightness = new System.Windows.Forms.Label();
            lSleepModeDelay = new System.Windows.Forms.Label();
            lBrightness = new System.Windows.Forms.Label();
            displayModesLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.scSettings)).BeginInit();
            this.scSettings.Panel1.SuspendLayout();
            this.scSettings.Panel2.SuspendLayout();
            this.scSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettings)).BeginInit();
            this.pPriorityButtons.SuspendLayout();
            this.pPriority.SuspendLayout();
            this.pgScalesAndDecimals.SuspendLayout();
            this.pgDisplay.SuspendLayout();
            this.displayModesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOptionalDisplayModes)).BeginInit();
            this.pBrightness.SuspendLayout();
            this.pSleepMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSleepModeDelay)).BeginInit();
            this.pAdditionalDisplayMode.SuspendLayout();
            this.pDisplayGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRequestInterval)).BeginInit();
            this.pgSettings.SuspendLayout();
            this.pgEnipDescriptions.SuspendLayout();
            this.pgGeneral.SuspendLayout();
            this.listPageControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // scSettings
            // 
            resources.ApplyResources(this.scSettings, "scSettings");
            this.scSettings.Name = "scSettings";
            // 
            // scSettings.Panel1
            // 
            this.scSettings.Panel1.Controls.Add(this.dgvSettings);
            resources.ApplyResources(this.scSettings.Panel1, "scSettings.Panel1");
            // 
            // scSettings.Panel2
            // 
            this.scSettings.Panel2.Controls.Add(this.lvPriority);
            this.scSettings.Panel2.Controls.Add(this.pPriorityButtons);
            this.scSettings.Panel2.Controls.Add(this.pPriority);
            resources.ApplyResources(this.scSettings.Panel2, "scSettings.Panel2");
            // 
            // dgvSettings
            // 
            this.dgvSettings.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.MinSettingColumn,
            this.MaxSettingColumn});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.NullValue = "—";
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSettings.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dgvSettings, "dgvSettings");
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle2.NullValue = "—";
            this.dgvSettings.InactiveCellStyle = dataGridViewCellStyle2;
            this.dgvSettings.Name = "dgvSettings";
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MinSettingColumn
            // 
            resources.ApplyResources(this.MinSettingColumn, "MinSettingColumn");
            this.MinSettingColumn.Name = "MinSettingColumn";
            this.MinSettingColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MaxSettingColumn
            // 
            this.MaxSettingColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.MaxSettingColumn, "MaxSettingColumn");
            this.MaxSettingColumn.Name = "MaxSettingColumn";
            this.MaxSettingColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lvPriority
            // 
            this.lvPriority.AllowDrop = true;
            this.lvPriority.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2});
            resources.ApplyResources(this.lvPriority, "lvPriority");
            this.lvPriority.FullRowSelect = true;
            this.lvPriority.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvPriority.HideSelection = false;
            this.lvPriority.Name = "lvPriority";
            this.lvPriority.UseCompatibleStateImageBehavior = false;
            this.lvPriority.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(columnHeader2, "columnHeader2");
            // 
            // pPriorityButtons
            // 
            this.pPriorityButtons.Controls.Add(this.btnPriorityDown);
            this.pPriorityButtons.Controls.Add(this.btnPriorityUp);
            resources.ApplyResources(this.pPriorityButtons, "pPriorityButtons");
            this.pPriorityButtons.Name = "pPriorityButtons";
            // 
            // btnPriorityDown
            // 
            resources.ApplyResources(this.btnPriorityDown, "btnPriorityDown");
            this.btnPriorityDown.Name = "btnPriorityDown";
            this.btnPriorityDown.UseVisualStyleBackColor = true;
            // 
            // btnPriorityUp
            // 
            resources.ApplyResources(this.btnPriorityUp, "btnPriorityUp");
            this.btnPriorityUp.Name = "btnPriorityUp";
            this.btnPriorityUp.UseVisualStyleBackColor = true;
            // 
            // pPriority
            // 
            this.pPriority.Controls.Add(this.chbUstavDisplayMode);
            this.pPriority.Controls.Add(this.chbUsePriority);
            resources.ApplyResources(this.pPriority, "pPriority");
            this.pPriority.Name = "pPriority";
            // 
            // chbUstavDisplayMode
            // 
            resources.ApplyResources(this.chbUstavDisplayMode, "chbUstavDisplayMode");
            this.chbUstavDisplayMode.Name = "chbUstavDisplayMode";
            this.chbUstavDisplayMode.UseVisualStyleBackColor = true;
            // 
            // chbUsePriority
            // 
            resources.ApplyResources(this.chbUsePriority, "chbUsePriority");
            this.chbUsePriority.Name = "chbUsePriority";
            this.chbUsePriority.UseVisualStyleBackColor = true;
            // 
            // lRequestInterval
            // 
            resources.ApplyResources(lRequestInterval, "lRequestInterval");
            lRequestInterval.Name = "lRequestInterval";
            // 
            // lDisplayMode
            // 
            resources.ApplyResources(lDisplayMode, "lDisplayMode");
            lDisplayMode.Name = "lDisplayMode";
            // 
            // lAdditionalDisplayMode
            // 
            resources.ApplyResources(lAdditionalDisplayMode, "lAdditionalDisplayMode");
            lAdditionalDisplayMode.Name = "lAdditionalDisplayMode";
            // 
            // lSleepModeBrightness
            // 
            resources.ApplyResources(lSleepModeBrightness, "lSleepModeBrightness");
            lSleepModeBrightness.Name = "lSleepModeBrightness";
            // 
            // lSleepModeDelay
            // 
            resources.ApplyResources(lSleepModeDelay, "lSleepModeDelay");
            lSleepModeDelay.Name = "lSleepModeDelay";
            // 
            // lBrightness
            // 
            resources.ApplyResources(lBrightness, "lBrightness");
            lBrightness.Name = "lBrightness";
            // 
            // displayModesLabel
            // 
            resources.ApplyResources(displayModesLabel, "displayModesLabel");
            displayModesLabel.Name = "displayModesLabel";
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
            this.pScaleAndDecimals.IndicatorVersionNumber = 0;
            this.pScaleAndDecimals.Name = "pScaleAndDecimals";
            // 
            // pgDisplay
            // 
            resources.ApplyResources(this.pgDisplay, "pgDisplay");
            this.pgDisplay.Controls.Add(this.displayModesPanel);
            this.pgDisplay.Controls.Add(this.pBrightness);
            this.pgDisplay.Controls.Add(this.pAdditionalDisplayMode);
            this.pgDisplay.Controls.Add(this.pDisplayGeneral);
            this.pgDisplay.Name = "pgDisplay";
            // 
            // displayModesPanel
            // 
            resources.ApplyResources(this.displayModesPanel, "displayModesPanel");
            this.displayModesPanel.Controls.Add(this.dgvOptionalDisplayModes, 0, 1);
            this.displayModesPanel.Controls.Add(displayModesLabel, 0, 0);
            this.displayModesPanel.Name = "displayModesPanel";
            // 
            // dgvOptionalDisplayModes
            // 
            this.dgvOptionalDisplayModes.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvOptionalDisplayModes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.isEnabledColumn,
            this.nameColumn});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.NullValue = "—";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvOptionalDisplayModes.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dgvOptionalDisplayModes, "dgvOptionalDisplayModes");
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle4.NullValue = "—";
            this.dgvOptionalDisplayModes.InactiveCellStyle = dataGridViewCellStyle4;
            this.dgvOptionalDisplayModes.Name = "dgvOptionalDisplayModes";
            // 
            // isEnabledColumn
            // 
            this.isEnabledColumn.DataPropertyName = "IsEnabled";
            resources.ApplyResources(this.isEnabledColumn, "isEnabledColumn");
            this.isEnabledColumn.Name = "isEnabledColumn";
            // 
            // nameColumn
            // 
            this.nameColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameColumn, "nameColumn");
            this.nameColumn.Name = "nameColumn";
            // 
            // pBrightness
            // 
            this.pBrightness.Controls.Add(this.trbBrightness);
            this.pBrightness.Controls.Add(lBrightness);
            this.pBrightness.Controls.Add(this.chbUseSleepMode);
            this.pBrightness.Controls.Add(this.pSleepMode);
            resources.ApplyResources(this.pBrightness, "pBrightness");
            this.pBrightness.Name = "pBrightness";
            // 
            // trbBrightness
            // 
            this.trbBrightness.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.trbBrightness, "trbBrightness");
            this.trbBrightness.Maximum = 15;
            this.trbBrightness.Name = "trbBrightness";
            this.trbBrightness.Value = 15;
            // 
            // chbUseSleepMode
            // 
            resources.ApplyResources(this.chbUseSleepMode, "chbUseSleepMode");
            this.chbUseSleepMode.Name = "chbUseSleepMode";
            this.chbUseSleepMode.UseVisualStyleBackColor = true;
            // 
            // pSleepMode
            // 
            this.pSleepMode.Controls.Add(this.trbSleepModeBrightness);
            this.pSleepMode.Controls.Add(lSleepModeDelay);
            this.pSleepMode.Controls.Add(lSleepModeBrightness);
            this.pSleepMode.Controls.Add(this.nudSleepModeDelay);
            resources.ApplyResources(this.pSleepMode, "pSleepMode");
            this.pSleepMode.Name = "pSleepMode";
            // 
            // trbSleepModeBrightness
            // 
            this.trbSleepModeBrightness.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.trbSleepModeBrightness, "trbSleepModeBrightness");
            this.trbSleepModeBrightness.Maximum = 15;
            this.trbSleepModeBrightness.Name = "trbSleepModeBrightness";
            this.trbSleepModeBrightness.Value = 0;
            // 
            // nudSleepModeDelay
            // 
            resources.ApplyResources(this.nudSleepModeDelay, "nudSleepModeDelay");
            this.nudSleepModeDelay.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudSleepModeDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSleepModeDelay.Name = "nudSleepModeDelay";
            this.nudSleepModeDelay.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // pAdditionalDisplayMode
            // 
            this.pAdditionalDisplayMode.Controls.Add(this.cmbAdditionalDisplayMode);
            this.pAdditionalDisplayMode.Controls.Add(lAdditionalDisplayMode);
            resources.ApplyResources(this.pAdditionalDisplayMode, "pAdditionalDisplayMode");
            this.pAdditionalDisplayMode.Name = "pAdditionalDisplayMode";
            // 
            // cmbAdditionalDisplayMode
            // 
            this.cmbAdditionalDisplayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAdditionalDisplayMode.FormattingEnabled = true;
            resources.ApplyResources(this.cmbAdditionalDisplayMode, "cmbAdditionalDisplayMode");
            this.cmbAdditionalDisplayMode.Name = "cmbAdditionalDisplayMode";
            // 
            // pDisplayGeneral
            // 
            this.pDisplayGeneral.Controls.Add(this.cmbDisplayMode);
            this.pDisplayGeneral.Controls.Add(lDisplayMode);
            this.pDisplayGeneral.Controls.Add(this.nudRequestInterval);
            this.pDisplayGeneral.Controls.Add(lRequestInterval);
            resources.ApplyResources(this.pDisplayGeneral, "pDisplayGeneral");
            this.pDisplayGeneral.Name = "pDisplayGeneral";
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
            // pgSettings
            // 
            resources.ApplyResources(this.pgSettings, "pgSettings");
            this.pgSettings.Controls.Add(this.scSettings);
            this.pgSettings.Name = "pgSettings";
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
            this.pEnipDescriptions.IndicatorVersionNumber = 0;
            this.pEnipDescriptions.Name = "pEnipDescriptions";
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
            this.pGeneralSettings.IndicatorVersionNumber = 1;
            this.pGeneralSettings.Name = "pGeneralSettings";
            // 
            // listPageControl
            // 
            this.listPageControl.BackColor = System.Drawing.Color.Transparent;
            this.listPageControl.Controls.Add(this.pgGeneral);
            this.listPageControl.Controls.Add(this.pgEnipDescriptions);
            this.listPageControl.Controls.Add(this.pgSettings);
            this.listPageControl.Controls.Add(this.pgDisplay);
            this.listPageControl.Controls.Add(this.pgScalesAndDecimals);
            resources.ApplyResources(this.listPageControl, "listPageControl");
            this.listPageControl.ListBoxItemHeight = 24;
            this.listPageControl.Name = "listPageControl";
            // 
            // LedConfigurationPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listPageControl);
            this.DoubleBuffered = true;
            this.Name = "LedConfigurationPanel";
            this.scSettings.Panel1.ResumeLayout(false);
            this.scSettings.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scSettings)).EndInit();
            this.scSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettings)).EndInit();
            this.pPriorityButtons.ResumeLayout(false);
            this.pPriority.ResumeLayout(false);
            this.pPriority.PerformLayout();
            this.pgScalesAndDecimals.ResumeLayout(false);
            this.pgDisplay.ResumeLayout(false);
            this.displayModesPanel.ResumeLayout(false);
            this.displayModesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOptionalDisplayModes)).EndInit();
            this.pBrightness.ResumeLayout(false);
            this.pBrightness.PerformLayout();
            this.pSleepMode.ResumeLayout(false);
            this.pSleepMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSleepModeDelay)).EndInit();
            this.pAdditionalDisplayMode.ResumeLayout(false);
            this.pAdditionalDisplayMode.PerformLayout();
            this.pDisplayGeneral.ResumeLayout(false);
            this.pDisplayGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRequestInterval)).EndInit();
            this.pgSettings.ResumeLayout(false);
            this.pgEnipDescriptions.ResumeLayout(false);
            this.pgGeneral.ResumeLayout(false);
            this.listPageControl.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		private SolvoZa.Page pgScalesAndDecimals;
		private ScaleAndDecimalsPanel pScaleAndDecimals;
		private SolvoZa.Page pgDisplay;
		private System.Windows.Forms.TableLayoutPanel displayModesPanel;
		private SolvoZa.EsDataGridView dgvOptionalDisplayModes;
		private System.Windows.Forms.DataGridViewCheckBoxColumn isEnabledColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
		private System.Windows.Forms.Panel pBrightness;
		private CustomTrackBar trbBrightness;
		private System.Windows.Forms.CheckBox chbUseSleepMode;
		private System.Windows.Forms.Panel pSleepMode;
		private CustomTrackBar trbSleepModeBrightness;
		private System.Windows.Forms.NumericUpDown nudSleepModeDelay;
		private System.Windows.Forms.Panel pAdditionalDisplayMode;
		private System.Windows.Forms.ComboBox cmbAdditionalDisplayMode;
		private System.Windows.Forms.Panel pDisplayGeneral;
		private System.Windows.Forms.ComboBox cmbDisplayMode;
		private System.Windows.Forms.NumericUpDown nudRequestInterval;
		private SolvoZa.Page pgSettings;
		private System.Windows.Forms.SplitContainer scSettings;
		private SolvoZa.EsDataGridView dgvSettings;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn MinSettingColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn MaxSettingColumn;
		private SolvoZa.EsListView lvPriority;
		private System.Windows.Forms.Panel pPriorityButtons;
		private System.Windows.Forms.Button btnPriorityDown;
		private System.Windows.Forms.Button btnPriorityUp;
		private System.Windows.Forms.Panel pPriority;
		private System.Windows.Forms.CheckBox chbUstavDisplayMode;
		private System.Windows.Forms.CheckBox chbUsePriority;
		private SolvoZa.Page pgEnipDescriptions;
		private EnipDescriptionsPanel pEnipDescriptions;
		private SolvoZa.Page pgGeneral;
		private GeneralSettingsPanel pGeneralSettings;
        private SolvoZa.ListPageControl listPageControl;
	}
}
