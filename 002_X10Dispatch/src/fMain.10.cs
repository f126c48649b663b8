using System;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// E-mail and Twitter.
	/// </summary>
	public partial class fMain : System.Windows.Forms.Form
	{
		private void timerTwitterPing_Tick(object sender, System.EventArgs e)
		{
		}
	}
}
