namespace ActivePrint_SP.Helpers
{
    /// <summary>
    /// Filters for the file dialogs, covering the document and picture types the print queue has
    /// icons for.
    /// </summary>
    internal class FileTypes
    {
        public static string OFDString
        {
            get
            {
                return "All Files (*.*)|*.*|" +
                    "Documents (*.doc;*.psw;*.pwd;*.rtf;*.txt)|*.doc;*.psw;*.pwd;*.rtf;*.txt|" +
                    "Spreadsheets (*.xls;*.pxl)|*.xls;*.pxl|" +
                    "Web Pages (*.htm;*.html)|*.htm;*.html|" +
                    "Presentations (*.ppt)|*.ppt|" +
                    "Notes (*.pwi)|*.pwi|" +
                    "Calendar and Contact Items (*.vcs;*.vcf)|*.vcs;*.vcf|" +
                    OFDImageString;
            }
        }

        public static string OFDImageString
        {
            get { return "Pictures (*.bmp;*.jpg;*.jpeg;*.gif)|*.bmp;*.jpg;*.jpeg;*.gif"; }
        }
    }
}
