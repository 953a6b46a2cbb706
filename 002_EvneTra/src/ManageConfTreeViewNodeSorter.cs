/*
 * Orders tree nodes by their Text using string.CompareTo, for use as a TreeView sorter.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace EvneTra
{
	public class ManageConfTreeViewNodeSorter : IComparer {

		public int Compare(object x, object y)
		{
			TreeNode xTN = x as TreeNode;
			TreeNode yTN = y as TreeNode;

			return xTN.Text.CompareTo(yTN.Text);
		}
		
	}
}
