namespace ActivePrintSystem.Forms
{
    partial class FirstRunForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirstRunForm));
            this.label1 = new System.Windows.Forms.Label();
            this.mobiledevice_installer_btn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.aptutorial_btn = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.dontshowmessage_check = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.apx5_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(597, 62);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // mobiledevice_installer_btn
            // 
            this.mobiledevice_installer_btn.Location = new System.Drawing.Point(66, 74);
            this.mobiledevice_installer_btn.Name = "mobiledevice_installer_btn";
            this.mobiledevice_installer_btn.Size = new System.Drawing.Size(121, 52);
            this.mobiledevice_installer_btn.TabIndex = 1;
            this.mobiledevice_installer_btn.Text = "Setup My Mobile Device for Printing";
            this.mobiledevice_installer_btn.UseVisualStyleBackColor = true;
            this.mobiledevice_installer_btn.Click += new System.EventHandler(this.mobiledevice_installer_btn_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(193, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(361, 34);
            this.label2.TabIndex = 2;
            this.label2.Text = "Installs the ActivePrint Mobile Client to your Windows Mobile device so you can s" +
                "tart printing.";
            // 
            // aptutorial_btn
            // 
            this.aptutorial_btn.Location = new System.Drawing.Point(66, 132);
            this.aptutorial_btn.Name = "aptutorial_btn";
            this.aptutorial_btn.Size = new System.Drawing.Size(121, 52);
            this.aptutorial_btn.TabIndex = 3;
            this.aptutorial_btn.Text = "Read the ActivePrint Tutorial";
            this.aptutorial_btn.UseVisualStyleBackColor = true;
            this.aptutorial_btn.Click += new System.EventHandler(this.aptutorial_btn_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(193, 141);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(361, 34);
            this.label3.TabIndex = 4;
            this.label3.Text = "This tutorial will walk you through printing your first document with ActivePrint" +
                " system.";
            // 
            // dontshowmessage_check
            // 
            this.dontshowmessage_check.AutoSize = true;
            this.dontshowmessage_check.Location = new System.Drawing.Point(209, 260);
            this.dontshowmessage_check.Name = "dontshowmessage_check";
            this.dontshowmessage_check.Size = new System.Drawing.Size(189, 17);
            this.dontshowmessage_check.TabIndex = 5;
            this.dontshowmessage_check.Text = "Don\'t show this message anymore.";
            this.dontshowmessage_check.UseVisualStyleBackColor = true;
            this.dontshowmessage_check.CheckedChanged += new System.EventHandler(this.dontshowmessage_check_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(193, 199);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(361, 34);
            this.label4.TabIndex = 7;
            this.label4.Text = "Print where ever you go from your cell phone or other mobile device with ActivePr" +
                "int x5!";
            // 
            // apx5_btn
            // 
            this.apx5_btn.Location = new System.Drawing.Point(66, 190);
            this.apx5_btn.Name = "apx5_btn";
            this.apx5_btn.Size = new System.Drawing.Size(121, 52);
            this.apx5_btn.TabIndex = 6;
            this.apx5_btn.Text = "Find out about ActivePrint x5";
            this.apx5_btn.UseVisualStyleBackColor = true;
            this.apx5_btn.Click += new System.EventHandler(this.apx5_btn_Click);
            // 
            // FirstRunForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(621, 289);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.apx5_btn);
            this.Controls.Add(this.dontshowmessage_check);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.aptutorial_btn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mobiledevice_installer_btn);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirstRunForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ActivePrint System";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button mobiledevice_installer_btn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button aptutorial_btn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox dontshowmessage_check;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button apx5_btn;
    }
}
