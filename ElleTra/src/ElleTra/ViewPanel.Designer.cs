using System.Drawing;
using System.Windows.Forms;
using ElleTra.Properties;

namespace ElleTra {
    partial class ViewPanel {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewPanel));
            this.lModel = new ViewPanel.ShadedLabel();
            this.cmbView = new System.Windows.Forms.ComboBox();
            this.btnApply = new System.Windows.Forms.Button();
            System.Windows.Forms.Label lView = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lView
            // 
            resources.ApplyResources(lView, "lView");
            lView.BackColor = System.Drawing.Color.Transparent;
            lView.Name = "lView";
            // 
            // lModel
            // 
            resources.ApplyResources(this.lModel, "lModel");
            this.lModel.BackColor = System.Drawing.SystemColors.Control;
            this.lModel.Name = "lModel";
            // 
            // cmbView
            // 
            resources.ApplyResources(this.cmbView, "cmbView");
            this.cmbView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbView.FormattingEnabled = true;
            this.cmbView.Name = "cmbView";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // ViewPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.cmbView);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(lView);
            this.Controls.Add(this.lModel);
            this.MinimumSize = new System.Drawing.Size(426, GradientHeight);
            this.Name = "ViewPanel";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ViewPanel.ShadedLabel lModel;
        private ComboBox cmbView;
        private Button btnApply;
    }
}
