using System;
using System.Collections;
using System.Windows.Forms;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// Orders a ListView's rows by the text of one column, as a column click asks.
	/// </summary>
	public class ListViewColumnSorter : IComparer
	{
		public int SortColumn = 0;
		public SortOrder Order = SortOrder.None;

		public int Compare(object x, object y)
		{
			if (Order == SortOrder.None)
			{
				return 0;
			}
			ListViewItem itemX = (ListViewItem)x;
			ListViewItem itemY = (ListViewItem)y;
			string sX = SortColumn < itemX.SubItems.Count ? itemX.SubItems[SortColumn].Text : "";
			string sY = SortColumn < itemY.SubItems.Count ? itemY.SubItems[SortColumn].Text : "";
			int iResult = String.Compare(sX, sY, StringComparison.CurrentCultureIgnoreCase);
			return Order == SortOrder.Ascending ? iResult : -iResult;
		}
	}
}
