using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelneVel
{
    partial class frmPrintPreview
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Дизайнер форм Windows
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.webPreview = new WebBrowser();
            this.pbLoading = new PictureBox();
            this.btnBackToMain = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // webPreview
            // 
            this.webPreview.Dock = DockStyle.Fill;
            this.webPreview.Location = new Point(0, 0);
            this.webPreview.MinimumSize = new Size(20, 20);
            this.webPreview.Name = "webPreview";
            this.webPreview.Size = new Size(1232, 584);
            this.webPreview.TabIndex = 0;
            // 
            // pbLoading
            // 
            this.pbLoading.Image = global::TelneVel.Properties.Resources.loading_gif;
            this.pbLoading.Location = new Point(520, 100);
            this.pbLoading.Name = "pbLoading";
            this.pbLoading.Size = new Size(200, 200);
            this.pbLoading.TabIndex = 1;
            this.pbLoading.TabStop = false;
            this.pbLoading.Visible = false;
            // 
            // btnBackToMain
            // 
            this.btnBackToMain.BackColor = SystemColors.MenuHighlight;
            this.btnBackToMain.FlatStyle = FlatStyle.Flat;
            this.btnBackToMain.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnBackToMain.ForeColor = SystemColors.ControlLightLight;
            this.btnBackToMain.Location = new Point(560, 25);
            this.btnBackToMain.Name = "btnBackToMain";
            this.btnBackToMain.Size = new Size(120, 30);
            this.btnBackToMain.TabIndex = 2;
            this.btnBackToMain.Text = "Back To Main";
            this.btnBackToMain.UseVisualStyleBackColor = false;
            this.btnBackToMain.Visible = false;
            this.btnBackToMain.Click += new EventHandler(this.btnBackToMain_Click);
            // 
            // frmPrintPreview
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1232, 584);
            this.Controls.Add(this.btnBackToMain);
            this.Controls.Add(this.pbLoading);
            this.Controls.Add(this.webPreview);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrintPreview";
            this.ShowIcon = false;
            this.Text = "Print Preview";
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            this.ResumeLayout(false);
        }

        private WebBrowser webPreview;
        private PictureBox pbLoading;
        private Button btnBackToMain;
        #endregion

        #endregion
    }
}
