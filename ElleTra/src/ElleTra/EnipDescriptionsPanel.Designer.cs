using System.Drawing;
using System.Windows.Forms;
using ElleTra.Properties;

namespace ElleTra {
    partial class EnipDescriptionsPanel {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnipDescriptionsPanel));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pDescriptionControls = new System.Windows.Forms.Panel();
            this.btnRemoveDescriptions = new System.Windows.Forms.Button();
            this.btnAddDescription = new System.Windows.Forms.Button();
            this.pPadding = new System.Windows.Forms.Panel();
            this.dgvDescriptions = new SolvoZa.EsDataGridView();
            this.cmiDescriptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAddDescription = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveDescriptions = new System.Windows.Forms.ToolStripMenuItem();
            this.pDescriptionControls.SuspendLayout();
            this.pPadding.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDescriptions)).BeginInit();
            this.cmiDescriptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // pDescriptionControls
            // 
            resources.ApplyResources(this.pDescriptionControls, "pDescriptionControls");
            this.pDescriptionControls.Controls.Add(this.btnRemoveDescriptions);
            this.pDescriptionControls.Controls.Add(this.btnAddDescription);
            this.pDescriptionControls.Name = "pDescriptionControls";
            // 
            // btnRemoveDescriptions
            // 
            resources.ApplyResources(this.btnRemoveDescriptions, "btnRemoveDescriptions");
            this.btnRemoveDescriptions.Name = "btnRemoveDescriptions";
            this.btnRemoveDescriptions.UseVisualStyleBackColor = true;
            // 
            // btnAddDescription
            // 
            resources.ApplyResources(this.btnAddDescription, "btnAddDescription");
            this.btnAddDescription.Name = "btnAddDescription";
            this.btnAddDescription.UseVisualStyleBackColor = true;
            // 
            // pPadding
            // 
            resources.ApplyResources(this.pPadding, "pPadding");
            this.pPadding.Controls.Add(this.dgvDescriptions);
            this.pPadding.Name = "pPadding";
            // 
            // dgvDescriptions
            // 
            resources.ApplyResources(this.dgvDescriptions, "dgvDescriptions");
            this.dgvDescriptions.AllowUserToOrderColumns = false;
            this.dgvDescriptions.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.NullValue = "—";
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDescriptions.DefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle2.NullValue = "—";
            this.dgvDescriptions.InactiveCellStyle = dataGridViewCellStyle2;
            this.dgvDescriptions.Name = "dgvDescriptions";
            // 
            // cmiDescriptions
            // 
            resources.ApplyResources(this.cmiDescriptions, "cmiDescriptions");
            this.cmiDescriptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAddDescription,
            this.miRemoveDescriptions});
            this.cmiDescriptions.Name = "cmiDescriptions";
            // 
            // miAddDescription
            // 
            resources.ApplyResources(this.miAddDescription, "miAddDescription");
            this.miAddDescription.Name = "miAddDescription";
            // 
            // miRemoveDescriptions
            // 
            resources.ApplyResources(this.miRemoveDescriptions, "miRemoveDescriptions");
            this.miRemoveDescriptions.Name = "miRemoveDescriptions";
            // 
            // EnipDescriptionsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pPadding);
            this.Controls.Add(this.pDescriptionControls);
            this.Name = "EnipDescriptionsPanel";
            this.pDescriptionControls.ResumeLayout(false);
            this.pPadding.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDescriptions)).EndInit();
            this.cmiDescriptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel pDescriptionControls;
        private Panel pPadding;
        private Button btnRemoveDescriptions;
        private Button btnAddDescription;
        private SolvoZa.EsDataGridView dgvDescriptions;
        private ContextMenuStrip cmiDescriptions;
        private ToolStripMenuItem miAddDescription;
        private ToolStripMenuItem miRemoveDescriptions;
    }
}
