// Stand-in for OpenNETCF's LinkLabel (mobile library, not served): the desktop
// System.Windows.Forms.LinkLabel, with LinkBehavior taking OpenNETCF's enum.
namespace OpenNETCF.Windows.Forms
{
	public enum LinkBehavior
	{
		NeverUnderline = System.Windows.Forms.LinkBehavior.NeverUnderline
	}

	public class LinkLabel : System.Windows.Forms.LinkLabel
	{
		public new LinkBehavior LinkBehavior
		{
			get { return (LinkBehavior)base.LinkBehavior; }
			set { base.LinkBehavior = (System.Windows.Forms.LinkBehavior)value; }
		}
	}
}
