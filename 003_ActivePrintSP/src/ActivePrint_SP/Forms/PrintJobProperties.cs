/*
 * Lets the user edit the printer, paper orientation, print quality and colour of one print job.
 * The constructor fills the printer list from the saved settings and selects the combo entries
 * that match the job's current values. Each combo's change handler writes the choice straight into
 * the job object, so the caller sees the edits whether OK or Cancel sets the DialogResult. Combo
 * indexes map to enum values by their position in the designer's item lists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static ActivePrint_SP.ActivePrintCore.PrintQueueClass;

namespace ActivePrint_SP.Forms
{
	/// <summary>
	/// This form is called to adjust Print Job Properties
	/// </summary>
	internal class PrintJobProperties : Form
	{
		#region screen designer controls
		private Label label1;
		private ComboBox printer_combo;
		private Label label2;
		private ComboBox paperorientation_combo;
		private ComboBox printqual_combo;
		private Label label3;
		private ComboBox color_combo;
		private Label label4;
		private MenuItem Mnu_Ok;
		private MenuItem Mnu_Cancel;
		private MainMenu mainMenu1;
		#endregion

		/// <summary>
		/// The job being edited; the handlers change it in place through the PrintJobClass
		/// property.
		/// </summary>
		private ActivePrintCore.PrintQueueClass.PrintJobClass _pjc;

		public PrintJobProperties(ActivePrintCore.PrintQueueClass.PrintJobClass pjc)
		{
			InitializeComponent();

			// This must be set before the selections below, because setting SelectedItem or
			// SelectedIndex raises the change handlers, which reach the job through this field.
			_pjc = pjc;

			// InitializeComponent runs first and sets the "ActivePrint - " title that FileName is
			// appended to.
			this.Text += PrintJobClass.FileName;

			foreach (string s in ActivePrint_SP.Internals.Settings.Default.Printers)
				this.printer_combo.Items.Add(s);

			// When the name is in the list, this raises printer_combo_SelectedIndexChanged, which
			// writes the same name back to the job.
			this.printer_combo.SelectedItem = pjc.PrinterName;

			// Each switch maps an enum value to the combo position holding that item; an
			// unrecognised quality selects index 1, and the handler this fires then stores Normal
			// on the job.
			switch (pjc.PrintQuality)
			{
				case Enums.PrintQuality.Draft:
					printqual_combo.SelectedIndex=0;
					break;
				case Enums.PrintQuality.Normal:
					printqual_combo.SelectedIndex=1;
					break;
				case Enums.PrintQuality.High:
					printqual_combo.SelectedIndex=2;
					break;
				case Enums.PrintQuality.Maximum:
					printqual_combo.SelectedIndex=3;
					break;
				default:
					printqual_combo.SelectedIndex=1;
					break;
			}

			// Color is item 0 and Black & White item 1, the reverse of the order the cases are
			// written in.
			switch (pjc.ColorType)
			{
				case Enums.ColorType.BlackAndWhite:
					color_combo.SelectedIndex=1;
					break;
				case Enums.ColorType.Color:
					color_combo.SelectedIndex=0;
					break;
				default:
					color_combo.SelectedIndex=0;
					break;
			}

			switch (pjc.PaperOrientation)
			{
				case Enums.PaperOrientation.Portrait:
					paperorientation_combo.SelectedIndex=0;
					break;
				case Enums.PaperOrientation.Landscape:
					paperorientation_combo.SelectedIndex=1;
					break;
				default:
					paperorientation_combo.SelectedIndex=0;
					break;
			}

			// resize labels and combos with the form
			this.Resize += new EventHandler(PrintJobProperties_Resize);
		}

		/// <summary>
		/// Sizes every label and combo to the form width less 6, a 3-pixel margin on both sides to
		/// match their X of 3; unlike OutlookForm_Resize there is no minimum size.
		/// </summary>
		private void PrintJobProperties_Resize(object sender, System.EventArgs e)
		{
			this.label1.Width = this.Width - 6;
			this.printer_combo.Width = this.Width -6;
			this.label2.Width= this.Width -6;
			this.paperorientation_combo.Width = this.Width-6;
			this.label3.Width=this.Width -6;
			this.printqual_combo.Width = this.Width-6;
			this.label4.Width= this.Width -6;
			this.color_combo.Width = this.Width-6;
		}

		public ActivePrintCore.PrintQueueClass.PrintJobClass PrintJobClass
		{
			get { return _pjc;}
		}
	
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new MainMenu();
			this.Mnu_Ok = new MenuItem();
			this.Mnu_Cancel = new MenuItem();
			this.label1 = new Label();
			this.printer_combo = new ComboBox();
			this.label2 = new Label();
			this.paperorientation_combo = new ComboBox();
			this.printqual_combo = new ComboBox();
			this.label3 = new Label();
			this.color_combo = new ComboBox();
			this.label4 = new Label();

			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.Mnu_Ok);
			this.mainMenu1.MenuItems.Add(this.Mnu_Cancel);
			// 
			// Mnu_Ok
			// 
			this.Mnu_Ok.Text = "OK";
			this.Mnu_Ok.Click += new EventHandler(Mnu_Ok_Click);
			// 
			// Mnu_Cancel
			// 
			this.Mnu_Cancel.Text = "Cancel";
			this.Mnu_Cancel.Click += new EventHandler(Mnu_Cancel_Click);
			// 
			// label1
			// 
			this.label1.Font = new Font("Segoe Condensed", 9F, FontStyle.Regular);
			this.label1.Location = new Point(3, 0);
			this.label1.Size = new Size(170, 19);
			this.label1.Text = "Printer:";
			// 
			// printer_combo
			// 
			this.printer_combo.Font = new Font("Segoe Condensed", 9F, FontStyle.Regular);
			this.printer_combo.Location = new Point(3, 22);
			this.printer_combo.Size = new Size(170, 20);
			this.printer_combo.SelectedIndexChanged+=new EventHandler(printer_combo_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Font = new Font("Segoe Condensed", 9F, FontStyle.Regular);
			this.label2.Location = new Point(3, 45);
			this.label2.Size = new Size(170, 19);
			this.label2.Text = "Paper Orientation:";
			// 
			// paperorientation_combo
			// 
			this.paperorientation_combo.Font = new Font("Segoe Condensed", 9F, FontStyle.Regular);
			this.paperorientation_combo.Items.Add("Portrait");
			this.paperorientation_combo.Items.Add("Landscape");
			this.paperorientation_combo.Location = new Point(3, 67);
			this.paperorientation_combo.Size = new Size(170, 20);
			this.paperorientation_combo.SelectedIndexChanged+=new EventHandler(paperorientation_combo_SelectedIndexChanged);
			// 
			// printqual_combo
			// 
			this.printqual_combo.Font = new Font("Segoe Condensed", 9F, FontStyle.Regular);
			this.printqual_combo.Items.Add("Draft");
			this.printqual_combo.Items.Add("Normal");
			this.printqual_combo.Items.Add("High");
			this.printqual_combo.Items.Add("Maximum");
			this.printqual_combo.Location = new Point(3, 112);
			this.printqual_combo.Size = new Size(170, 20);
			this.printqual_combo.SelectedIndexChanged+=new EventHandler(printqual_combo_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Font = new Font("Segoe Condensed", 9F, FontStyle.Regular);
			this.label3.Location = new Point(3, 90);
			this.label3.Size = new Size(170, 19);
			this.label3.Text = "Print Quality:";
			// 
			// color_combo
			// 
			this.color_combo.Font = new Font("Segoe Condensed", 9F, FontStyle.Regular);
			this.color_combo.Items.Add("Color");
			this.color_combo.Items.Add("Black & White");
			this.color_combo.Location = new Point(3, 157);
			this.color_combo.Size = new Size(170, 20);
			this.color_combo.SelectedIndexChanged+=new EventHandler(color_combo_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Font = new Font("Segoe Condensed", 9F, FontStyle.Regular);
			this.label4.Location = new Point(3, 135);
			this.label4.Size = new Size(170, 19);
			this.label4.Text = "Color:";
			// 
			// PrintJobProperties
			// 
			this.ClientSize = new Size(176, 180);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.printer_combo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.paperorientation_combo);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.printqual_combo);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.color_combo);
			this.Menu = this.mainMenu1;
			this.Text = "ActivePrint - ";
		}

		#endregion

		#region form controls
		/// <summary>
		/// The handlers have already changed the job, so OK only reports the result to the caller.
		/// </summary>
		private void Mnu_Ok_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Earlier values are not restored, so edits the handlers have already made to the job
		/// stay.
		/// </summary>
		private void Mnu_Cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void printer_combo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Stores the list text itself, so the constructor can reselect a printer only when the
			// job's PrinterName matches an entry in the settings list exactly.
			this.PrintJobClass.PrinterName = (string)printer_combo.SelectedItem;
		}

		private void paperorientation_combo_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (paperorientation_combo.SelectedIndex)
			{
				case 0:
					this.PrintJobClass.PaperOrientation = Enums.PaperOrientation.Portrait;
					break;
				case 1:
					this.PrintJobClass.PaperOrientation = Enums.PaperOrientation.Landscape;
					break;
				default:
					this.PrintJobClass.PaperOrientation = Enums.PaperOrientation.Portrait;
					break;
			}
		}

		private void printqual_combo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The indexes follow the item order Draft, Normal, High, Maximum, and the default case
			// covers -1 when nothing is selected.
			switch (printqual_combo.SelectedIndex)
			{
				case 0:
					this.PrintJobClass.PrintQuality = Enums.PrintQuality.Draft;
					break;
				case 1:
					this.PrintJobClass.PrintQuality = Enums.PrintQuality.Normal;
					break;
				case 2:
					this.PrintJobClass.PrintQuality = Enums.PrintQuality.High;
					break;
				case 3:
					this.PrintJobClass.PrintQuality = Enums.PrintQuality.Maximum;
					break;
				default:
					this.PrintJobClass.PrintQuality = Enums.PrintQuality.Normal;
					break;
			}
		}

		private void color_combo_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (color_combo.SelectedIndex)
			{
				case 0:
					this.PrintJobClass.ColorType = Enums.ColorType.Color;
					break;
				case 1:
					this.PrintJobClass.ColorType = Enums.ColorType.BlackAndWhite;
					break;
				default:
					this.PrintJobClass.ColorType = Enums.ColorType.Color;
					break;
			}
		}
		#endregion
	}
}
