/*
 * Shows a dialog for editing one print job's printer, copy count, paper orientation, print quality
 * and colour. The constructor fills the controls from the job passed in. Each control's change
 * handler then writes the new value straight back into that same job object, which the
 * PrintJobClass property hands back to the caller. InitializeComponent wires the handlers before
 * the constructor sets the controls, so those first assignments also fire the handlers and store
 * the shown values in the job. OK and Cancel only set DialogResult and close; neither copies nor
 * restores the job.
 */
using System;
using System.Windows.Forms;
using PrintJobClass = ActivePrint.ActivePrintCore.PrintQueueClass.PrintJobClass;
using PrintQuality = ActivePrint.ActivePrintCore.PrintQueueClass.Enums.PrintQuality;
using ColorType = ActivePrint.ActivePrintCore.PrintQueueClass.Enums.ColorType;
using PaperOrientation = ActivePrint.ActivePrintCore.PrintQueueClass.Enums.PaperOrientation;
using System.Drawing;


namespace ActivePrint.Forms
{
    internal class PrintJobProperties : System.Windows.Forms.Form
    {
        /// <summary>
        /// The job being edited, shared by every change handler and returned unchanged in identity
        /// by the PrintJobClass property.
        /// </summary>
        PrintJobClass _pjc;
        private System.Windows.Forms.ComboBox printer_combo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown copies_updn;
        private System.Windows.Forms.DomainUpDown paperorientation_updn;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DomainUpDown printquality_updn;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DomainUpDown color_updn;
        private System.Windows.Forms.MenuItem Mnu_OK;
        private MenuItem Mnu_Cancel;
        private MainMenu mainMenu1;

        
		public PrintJobProperties(PrintJobClass pjc)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            _pjc = pjc;
            this.Text = this.Text + PrintJobClass.FileName;
            // The printer list comes from settings, and the job's printer is shown by matching its
            // name against these entries.
            foreach (string printer in ActivePrint.Internals.Settings.Default.Printers)
            {					
				printer_combo.Items.Add(printer);
            }
            printer_combo.SelectedItem = pjc.PrinterName;
            // NumericUpDown throws if the value lies outside Minimum (1) to Maximum (default 100),
            // so the job's Copies must be in that range; a job with 0 copies fails here.
            copies_updn.Value = pjc.Copies;
            // Maps the enum onto the item order set in InitializeComponent (Draft, Normal, High,
            // Maximum). An unrecognised value shows Normal, and the SelectedItemChanged this
            // raises then stores Normal in the job.
            switch (pjc.PrintQuality)
            {
                case PrintQuality.Draft:
                    printquality_updn.SelectedIndex = 0;
                    break;
                case PrintQuality.Normal:
                    printquality_updn.SelectedIndex = 1;
                    break;
                case PrintQuality.High:
                    printquality_updn.SelectedIndex = 2;
                    break;
                case PrintQuality.Maximum:
                    printquality_updn.SelectedIndex = 3;
                    break;
                default:
                    printquality_updn.SelectedIndex = 1;
                    break;
            }
            // The items are ordered Color then Black & White, so BlackAndWhite maps to index 1,
            // not 0. Any other value shows Color.
            switch (pjc.ColorType)
            {
                case ColorType.BlackAndWhite:
                    color_updn.SelectedIndex = 1;
                    break;
                case ColorType.Color:
                    color_updn.SelectedIndex = 0;
                    break;
                default:
                    color_updn.SelectedIndex = 0;
                    break;
            }
            // Portrait is index 0 and Landscape index 1; an unknown orientation shows Portrait.
            switch (pjc.PaperOrientation)
            {
                case PaperOrientation.Portrait:
                    paperorientation_updn.SelectedIndex = 0;
                    break;
                case PaperOrientation.Landscape:
                    paperorientation_updn.SelectedIndex = 1;
                    break;
                default:
                    paperorientation_updn.SelectedIndex = 0;
                    break;
            }

		}
        /// <summary>
        /// Returns the object given to the constructor, already changed by the handlers as the user
        /// edited.
        /// </summary>
        public PrintJobClass PrintJobClass
        { get { return _pjc; } }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_OK = new System.Windows.Forms.MenuItem();
            this.Mnu_Cancel = new System.Windows.Forms.MenuItem();
            this.printer_combo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.copies_updn = new System.Windows.Forms.NumericUpDown();
            this.paperorientation_updn = new System.Windows.Forms.DomainUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.printquality_updn = new System.Windows.Forms.DomainUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.color_updn = new System.Windows.Forms.DomainUpDown();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Mnu_OK);
            this.mainMenu1.MenuItems.Add(this.Mnu_Cancel);
            // 
            // Mnu_OK
            // 
            this.Mnu_OK.Text = "OK";
            this.Mnu_OK.Click += new System.EventHandler(this.Mnu_OK_Click);
            // 
            // Mnu_Cancel
            // 
            this.Mnu_Cancel.Text = "Cancel";
            this.Mnu_Cancel.Click += new System.EventHandler(this.Mnu_Cancel_Click);
            // 
            // printer_combo
            // 
            this.printer_combo.Location = new System.Drawing.Point(3, 19);
            this.printer_combo.Size = new System.Drawing.Size(234, 22);
            this.printer_combo.SelectedIndexChanged += new System.EventHandler(this.printer_combo_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Size = new System.Drawing.Size(75, 16);
            this.label1.Text = "Printer:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 44);
            this.label2.Size = new System.Drawing.Size(60, 16);
            this.label2.Text = "Copies:";
            // 
            // copies_updn
            // 
            this.copies_updn.Location = new System.Drawing.Point(3, 63);
            this.copies_updn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.copies_updn.Size = new System.Drawing.Size(60, 22);
            this.copies_updn.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.copies_updn.ValueChanged += new System.EventHandler(this.copies_updn_ValueChanged);
            // 
            // paperorientation_updn
            // 
            this.paperorientation_updn.Items.Add("Portrait");
            this.paperorientation_updn.Items.Add("Landscape");
            this.paperorientation_updn.Location = new System.Drawing.Point(69, 63);
            this.paperorientation_updn.ReadOnly = true;
            this.paperorientation_updn.Size = new System.Drawing.Size(168, 22);
            this.paperorientation_updn.SelectedItemChanged += new System.EventHandler(this.paperorientation_updn_SelectedItemChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(69, 44);
            this.label4.Size = new System.Drawing.Size(112, 16);
            this.label4.Text = "Paper Orientation:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 88);
            this.label3.Size = new System.Drawing.Size(85, 16);
            this.label3.Text = "Print Quality:";
            // 
            // printquality_updn
            // 
            this.printquality_updn.Items.Add("Draft");
            this.printquality_updn.Items.Add("Normal");
            this.printquality_updn.Items.Add("High");
            this.printquality_updn.Items.Add("Maximum");
            this.printquality_updn.Location = new System.Drawing.Point(3, 107);
            this.printquality_updn.ReadOnly = true;
            this.printquality_updn.Size = new System.Drawing.Size(234, 22);
            this.printquality_updn.SelectedItemChanged += new System.EventHandler(this.printquality_updn_SelectedItemChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 132);
            this.label5.Size = new System.Drawing.Size(48, 16);
            this.label5.Text = "Color:";
            // 
            // color_updn
            // 
            this.color_updn.Items.Add("Color");
            this.color_updn.Items.Add("Black & White");
            this.color_updn.Location = new System.Drawing.Point(3, 151);
            this.color_updn.ReadOnly = true;
            this.color_updn.Size = new System.Drawing.Size(234, 22);
            this.color_updn.SelectedItemChanged += new System.EventHandler(this.color_updn_SelectedItemChanged);
            // 
            // PrintJobProperties
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.color_updn);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.printquality_updn);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.paperorientation_updn);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.copies_updn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.printer_combo);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "ActivePrint - ";
            this.Load += new System.EventHandler(this.PrintJobProperties_Load);

        }
        #region Event Handlers
        private void PrintJobProperties_Load(object sender, EventArgs e)
        {
           
        }
        private void printer_combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo holds only the printer-name strings added in the constructor, so the cast
            // matches its items.
            PrintJobClass.PrinterName = (string)printer_combo.SelectedItem;
        }
        private void copies_updn_ValueChanged(object sender, EventArgs e)
        {
            // The control shows no decimal places, so the cast keeps the whole count; for example,
            // 3 stays 3.
            PrintJobClass.Copies= (int)copies_updn.Value;
        }
        private void paperorientation_updn_SelectedItemChanged(object sender, EventArgs e)
        {
            // Indices 0 and 1 follow the Portrait and Landscape items; any other index, such as
            // -1, falls back to Portrait.
            switch (paperorientation_updn.SelectedIndex)
            {
                case 0:
                    PrintJobClass.PaperOrientation = PaperOrientation.Portrait;
                    break;
                case 1:
                    PrintJobClass.PaperOrientation = PaperOrientation.Landscape;
                    break;
                default:
                    PrintJobClass.PaperOrientation = PaperOrientation.Portrait;
                    break;
            }

        }
        private void printquality_updn_SelectedItemChanged(object sender, EventArgs e)
        {
            // This mirrors the constructor's quality switch, so the two must change together if
            // the item list changes.
            switch (printquality_updn.SelectedIndex)
            {
                case 0:
                    PrintJobClass.PrintQuality = PrintQuality.Draft;
                    break;
                case 1:
                    PrintJobClass.PrintQuality = PrintQuality.Normal;
                    break;
                case 2:
                    PrintJobClass.PrintQuality = PrintQuality.High;
                    break;
                case 3:
                    PrintJobClass.PrintQuality = PrintQuality.Maximum;
                    break;
                default:
                    PrintJobClass.PrintQuality = PrintQuality.Normal;
                    break;
            }
        }
        private void color_updn_SelectedItemChanged(object sender, EventArgs e)
        {
            // Index 0 is Color and 1 is Black & White, the reverse of the order the constructor's
            // cases are written in.
            switch (color_updn.SelectedIndex)
            {
                case 0:
                    PrintJobClass.ColorType = ColorType.Color;
                    break;
                case 1:
                    PrintJobClass.ColorType = ColorType.BlackAndWhite;
                    break;
                default:
                    PrintJobClass.ColorType = ColorType.Color;
                    break;
            }
        }

        private void Mnu_OK_Click(object sender, System.EventArgs e)
        {
            // ShowDialog returns this value to the caller. The edits already sit in the job
            // whichever button is chosen.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Mnu_Cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion
    }
}
