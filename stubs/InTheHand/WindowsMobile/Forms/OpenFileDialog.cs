// Stand-in for InTheHand's Smartphone OpenFileDialog (mobile library, not served): hands on to the
// desktop System.Windows.Forms.OpenFileDialog.
using System.Windows.Forms;

namespace InTheHand.WindowsMobile.Forms
{
	public class OpenFileDialog
	{
		private System.Windows.Forms.OpenFileDialog _dialog = new System.Windows.Forms.OpenFileDialog();

		public string Filter
		{
			get { return _dialog.Filter; }
			set { _dialog.Filter = value; }
		}

		public string FileName
		{
			get { return _dialog.FileName; }
		}

		public DialogResult ShowDialog()
		{
			return _dialog.ShowDialog();
		}
	}
}
