namespace ActivePrint_SP.Transports.APToGo.Forms
{
	partial class APToGoForm
	{
		#region Windows Form Designer generated code

		void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(APToGoForm));
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.Mnu_Next = new System.Windows.Forms.MenuItem();
      this.label1 = new System.Windows.Forms.Label();
      this.drivelist_list = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.imageList1 = new System.Windows.Forms.ImageList();
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.Add(this.Mnu_Next);
      // 
      // Mnu_Next
      // 
      this.Mnu_Next.Text = "Next";
      this.Mnu_Next.Click += new System.EventHandler(this.Mnu_Next_Click);
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
      this.label1.Location = new System.Drawing.Point(3, 0);
      this.label1.Size = new System.Drawing.Size(170, 33);
      this.label1.Text = "Please select the storage card you want to export the print queue to:";
      // 
      // drivelist_list
      // 
      this.drivelist_list.Columns.Add(this.columnHeader1);
      this.drivelist_list.Location = new System.Drawing.Point(0, 36);
      this.drivelist_list.Size = new System.Drawing.Size(176, 144);
      this.drivelist_list.SmallImageList = this.imageList1;
      this.drivelist_list.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "";
      this.columnHeader1.Width = 160;
      // 
      // imageList1
      // 
      this.imageList1.Images.Clear();
      this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
      // 
      // APToGoForm
      // 
      this.ClientSize = new System.Drawing.Size(176, 180);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.drivelist_list);
      this.Menu = this.mainMenu1;
      this.Text = "ActivePrint - ToGo";

		}

		#endregion

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem Mnu_Next;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView drivelist_list;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
	}
}
