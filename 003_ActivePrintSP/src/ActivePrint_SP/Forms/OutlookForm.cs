/*
 * Shows a menu of four Outlook item kinds and opens a print form for the one picked with the
 * number keys 1 to 4. One Outlook session is opened when the form is built, handed to whichever
 * child form is opened, and disposed with this form. Each child form is shown modally and disposed
 * once it closes or throws, and any error goes to the shared error display. A resize handler
 * widens the labels and swaps in smaller fonts on larger screens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActivePrint_SP.Forms
{
	/// <summary>
	/// This form lets the user choose which kind of Outlook item to print
	/// </summary>
	internal class OutlookForm : Form
	{
		#region screen designer controls
			private Label label1;
			private PictureBox pictureBox1;
			private Label label2;
			private PictureBox pictureBox2;
			private Label label3;
			private PictureBox pictureBox3;
			private Label label4;
			private PictureBox pictureBox4;
			private Label label5;
			private MainMenu mainMenu1;
			private MenuItem Mnu_Close;
		#endregion

		/// <summary>
		/// Opened in the constructor and passed to every child form the key handler opens; Dispose
		/// releases it before the base form.
		/// </summary>
		private InTheHand.WindowsMobile.PocketOutlook.OutlookSession session=null;

		public OutlookForm()
		{
			InitializeComponent();

			session = new InTheHand.WindowsMobile.PocketOutlook.OutlookSession();

			// Attached after InitializeComponent and not called here, so the layout changes only
			// when a Resize event is raised.
			this.Resize+=new EventHandler(OutlookForm_Resize);
		}

		private void OutlookForm_Resize(object sender, EventArgs e)
		{
			// The layout adjusts only once either side reaches 240 pixels; smaller forms keep the
			// designer sizes and fonts.
			if (this.Width>=240 || this.Height>=240)
			{
				// Keeps a 3-pixel margin on each side, since label1 sits at X = 3.
				label1.Width = this.Width-6;

				// Stretches each item label to 3 pixels short of the right edge; at a width of
				// 240, label2 (Left 41) becomes 240 - 41 - 3 = 196 wide.
				label2.Width = this.Width - label2.Left - 3;
				label3.Width = this.Width - label3.Left - 3;
				label4.Width = this.Width - label4.Left - 3;
				label5.Width = this.Width - label5.Left - 3;

				// Every resize builds new fonts, with the heading at 9 points and the list items
				// at 8 points, and disposes the fonts they replace.
				using (Font old = label1.Font) label1.Font = new Font(old.Name,9f,FontStyle.Regular);
				using (Font old = label2.Font) label2.Font = new Font(old.Name,8f,FontStyle.Regular);
				using (Font old = label3.Font) label3.Font = new Font(old.Name,8f,FontStyle.Regular);
				using (Font old = label4.Font) label4.Font = new Font(old.Name,8f,FontStyle.Regular);
				using (Font old = label5.Font) label5.Font = new Font(old.Name,8f,FontStyle.Regular);

			}
		}
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			session.Dispose();
			base.Dispose( disposing );

			try
			{
				System.GC.Collect();
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookForm));
			this.label1 = new Label();
			this.pictureBox1 = new PictureBox();
			this.label2 = new Label();
			this.pictureBox2 = new PictureBox();
			this.label3 = new Label();
			this.pictureBox3 = new PictureBox();
			this.label4 = new Label();
			this.pictureBox4 = new PictureBox();
			this.label5 = new Label();
			this.mainMenu1 = new MainMenu();
			this.Mnu_Close = new MenuItem();
			// 
			// label1
			// 
			this.label1.Font = new Font("Segoe Condensed", 11F, FontStyle.Regular);
			this.label1.Location = new Point(3, 0);
			this.label1.Size = new Size(170, 20);
			this.label1.Text = "What would you like to print?";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new Point(3, 20);
			this.pictureBox1.Size = new Size(32, 32);
			// 
			// label2
			// 
			this.label2.Font = new Font("Segoe Condensed", 10F, FontStyle.Regular);
			this.label2.Location = new Point(41, 20);
			this.label2.Size = new Size(132, 32);
			this.label2.Text = "1. Email and SMS Messages";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new Point(3, 58);
			this.pictureBox2.Size = new Size(32, 32);
			// 
			// label3
			// 
			this.label3.Font = new Font("Segoe Condensed", 10F, FontStyle.Regular);
			this.label3.Location = new Point(41, 58);
			this.label3.Size = new Size(132, 32);
			this.label3.Text = "2. Outlook Appointments";
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = ((Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new Point(3, 96);
			this.pictureBox3.Size = new Size(32, 32);
			// 
			// label4
			// 
			this.label4.Font = new Font("Segoe Condensed", 10F, FontStyle.Regular);
			this.label4.Location = new Point(41, 96);
			this.label4.Size = new Size(132, 32);
			this.label4.Text = "3. Outlook Contacts";
			// 
			// pictureBox4
			// 
			this.pictureBox4.Image = ((Image)(resources.GetObject("pictureBox4.Image")));
			this.pictureBox4.Location = new Point(3, 134);
			this.pictureBox4.Size = new Size(32, 32);
			// 
			// label5
			// 
			this.label5.Font = new Font("Segoe Condensed", 10F, FontStyle.Regular);
			this.label5.Location = new Point(41, 134);
			this.label5.Size = new Size(132, 32);
			this.label5.Text = "4. Outlook Tasks";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.Mnu_Close);
			// 
			// Mnu_Close
			// 
			this.Mnu_Close.Text = "Close";
			this.Mnu_Close.Click+=new EventHandler(Mnu_Close_Click);
			// 
			// OutlookForm
			// 
			this.ClientSize = new Size(176, 180);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.label5);
			this.Menu = this.mainMenu1;
			this.Text = "ActivePrint - Outlook Items";
			this.KeyDown+=new KeyEventHandler(OutlookForm_KeyDown);

		}
		#endregion

		#region Key Strokes
		private void OutlookForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys.D1 to D4 match the numbers shown in the label texts; any other key does
			// nothing.
			if (e.KeyCode == Keys.D1)
			{
				EmailFormEx frm = null;
				try
				{
					// ShowDialog blocks until the email form closes, so on the normal path the
					// form is disposed right after.
					frm = new EmailFormEx(session);
					frm.ShowDialog();
					frm.Dispose();
				}
				catch (Exception ex)
				{
					ex.ToString();

					// The child form is disposed here, and any error it raised is still shown to
					// the user.
					if (frm != null)
						frm.Dispose();
					Helpers.ErrorHandler.ShowError(ex);
				}
			}
			else if (e.KeyCode == Keys.D2)
			{
				StandardPIM frm = null;
				try
				{
					// The three StandardPIM cases differ only in the item type passed along with
					// the shared session.
					frm = new StandardPIM(session,POOM.StandardPOOMItemTypes.Appointments);
					frm.ShowDialog();
					frm.Dispose();
				}
				catch (Exception ex)
				{
					ex.ToString();

					if (frm != null)
						frm.Dispose();
					Helpers.ErrorHandler.ShowError(ex);
				}
			}
			else if (e.KeyCode == Keys.D3)
			{
				StandardPIM frm = null;
				try
				{
					frm = new StandardPIM(session,POOM.StandardPOOMItemTypes.Contacts);
					frm.ShowDialog();
					frm.Dispose();
				}
				catch (Exception ex)
				{
					ex.ToString();

					if (frm != null)
						frm.Dispose();
					Helpers.ErrorHandler.ShowError(ex);
				}
			}
			else if (e.KeyCode == Keys.D4)
			{
				StandardPIM frm = null;
				try
				{
					frm = new StandardPIM(session,POOM.StandardPOOMItemTypes.Tasks);
					frm.ShowDialog();
					frm.Dispose();
				}
				catch (Exception ex)
				{
					ex.ToString();

					if (frm != null)
						frm.Dispose();
					Helpers.ErrorHandler.ShowError(ex);
				}
			}
		}
		#endregion

		#region menus
		private void Mnu_Close_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
