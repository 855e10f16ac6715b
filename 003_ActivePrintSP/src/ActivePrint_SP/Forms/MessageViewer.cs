/*
 * A read-only, multi-line text window for one message. The constructor sets the window title and
 * the text, and resizing keeps the box filling the client area. EmailFolderForm opens it modally
 * on Enter and disposes it afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActivePrint_SP.Forms
{
    /// <summary>
    /// Require to show messages larger than title of listviewitem.
    /// Also serves as a preview before printing too!
    /// </summary>
    internal class MessageViewer : System.Windows.Forms.Form
    {
        private MenuItem Mnu_Close;
        private TextBox message_txt;
        private MainMenu mainMenu1;

        public MessageViewer(string title, string msg)
        {
            this.InitializeComponent();

            // The title and the message replace the designer defaults, so this has to run after
            // InitializeComponent has created the text box.
            this.Text = title;
            message_txt.Text = msg;
            this.Resize += new EventHandler(MessageViewer_Resize);
        }

        void MessageViewer_Resize(object sender, EventArgs e)
        {
            message_txt.Left = 0;
            message_txt.Top = 0;
            // On resize the box fills the whole client area, replacing the designer's 3-pixel left
            // inset.
            message_txt.Size = this.ClientSize;
        }
        protected override void Dispose(bool disposing)
        {            
            base.Dispose(disposing);
        }
        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.message_txt = new System.Windows.Forms.TextBox();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // message_txt
            // 
            this.message_txt.Location = new System.Drawing.Point(3, 0);
            this.message_txt.Multiline = true;
            this.message_txt.ReadOnly = true;
            this.message_txt.Size = new System.Drawing.Size(170, 177);
            // 
            // MessageViewer
            // 
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.message_txt);
            this.Menu = this.mainMenu1;
            this.Text = "MessageViewer";

        }
        #endregion

        private void Mnu_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
