/*
 * Modal dialog that collects a device security key in one text box. OK and Cancel set DialogResult
 * and close the dialog, and the caller then reads the typed text through DeviceSig.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActivePrintSystem.Forms
{
    class NewWirelessDevice : Form
    {
		private System.ComponentModel.IContainer components;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewWirelessDevice));
            this.label1 = new System.Windows.Forms.Label();
            this.signature_txt = new System.Windows.Forms.TextBox();
            this.ok_btn = new System.Windows.Forms.Button();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(413, 33);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please enter your Mobile Device\'s ActivePrint Security Key which is found under t" +
                "he Help menu in the ActivePrint Mobile Client.";
            // 
            // signature_txt
            // 
            this.signature_txt.Location = new System.Drawing.Point(15, 45);
            this.signature_txt.Name = "signature_txt";
            this.signature_txt.Size = new System.Drawing.Size(410, 20);
            this.signature_txt.TabIndex = 1;
            // 
            // ok_btn
            // 
            this.ok_btn.Location = new System.Drawing.Point(269, 88);
            this.ok_btn.Name = "ok_btn";
            this.ok_btn.Size = new System.Drawing.Size(75, 23);
            this.ok_btn.TabIndex = 2;
            this.ok_btn.Text = "OK";
            this.ok_btn.UseVisualStyleBackColor = true;
            this.ok_btn.Click += new System.EventHandler(this.ok_btn_Click);
            // 
            // cancel_btn
            // 
            this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_btn.Location = new System.Drawing.Point(350, 88);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(75, 23);
            this.cancel_btn.TabIndex = 3;
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.UseVisualStyleBackColor = true;
            this.cancel_btn.Click += new System.EventHandler(this.cancel_btn_Click);
            // 
            // NewWirelessDevice
            // 
            this.AcceptButton = this.ok_btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(437, 123);
            this.Controls.Add(this.cancel_btn);
            this.Controls.Add(this.ok_btn);
            this.Controls.Add(this.signature_txt);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewWirelessDevice";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New Wireless Device";
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox signature_txt;
		private System.Windows.Forms.Button ok_btn;
		private System.Windows.Forms.Button cancel_btn;

		#endregion

        #region Constructors

        public NewWirelessDevice()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void cancel_btn_Click(object sender, EventArgs e)
        {
            // Cancel is also the form's CancelButton with its DialogResult preset, so Esc closes
            // the dialog with the same result.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion
        #region Properties

        public string DeviceSig
        {
            // Returns the text exactly as typed, possibly empty, with no trimming or checking.
            get { return this.signature_txt.Text; }
        }
        #endregion
    }
}
