namespace ActivePrint.Helpers
{
	/// <summary>
	/// Open-file dialog filters for the file types a print job knows (PrintJobClass's icons).
	/// </summary>
	internal class FileTypes
	{
		public static string OFDString
		{
			get
			{
				return "Documents (*.doc;*.psw;*.pwd;*.rtf;*.txt)|*.doc;*.psw;*.pwd;*.rtf;*.txt|" +
					"Spreadsheets (*.xls;*.pxl)|*.xls;*.pxl|" +
					"Presentations (*.ppt)|*.ppt|" +
					"Web Pages (*.htm;*.html)|*.htm;*.html|" +
					"Calendar Events and Contacts (*.vcs;*.vcf)|*.vcs;*.vcf|" +
					OFDImageString + "|" +
					"All Files (*.*)|*.*";
			}
		}

		public static string OFDImageString
		{
			get { return "Pictures (*.bmp;*.gif;*.jpg;*.jpeg;*.pwi)|*.bmp;*.gif;*.jpg;*.jpeg;*.pwi"; }
		}
	}
}
