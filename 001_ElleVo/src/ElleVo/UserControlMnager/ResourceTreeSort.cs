/*
 * Orders TriStateTreeNode items by image index, check state and text, for use as a tree sorter.
 * Nodes with image index 0 or 1 put checked or indeterminate nodes before unchecked ones, then
 * index 0 before index 1, then order by text. Nodes with index 2 or 3 are ordered by the integer
 * in their Tag.
 */
using ElleVo.CustomControls;
using System;
using System.Collections.Generic;
using System.Collections;
namespace ElleVo.UserControlMnager
{
    public class ResourceTreeSort : IComparer
    {
        public int Compare(object x, object y)
        {
            TriStateTreeNode mTsnX = x as TriStateTreeNode;
            TriStateTreeNode mTsnY = y as TriStateTreeNode;
            // Null or non-TriStateTreeNode arguments compare as equal.
            if (mTsnX == null || mTsnY == null)
            {
                return 0;
            }

            if (mTsnX.ImageIndex == 0 || 1 == mTsnX.ImageIndex)
            {
                if (mTsnY.ImageIndex == 0 || 1 == mTsnY.ImageIndex)
                {

                    if (mTsnX.CheckState != System.Windows.Forms.CheckState.Unchecked && mTsnY.CheckState == System.Windows.Forms.CheckState.Unchecked)
                    {
                        return -1;
                    }
                    if (mTsnX.CheckState == System.Windows.Forms.CheckState.Unchecked && mTsnY.CheckState != System.Windows.Forms.CheckState.Unchecked)
                    {
                        return 1;
                    }

                    // Check states match here, so X=0 and Y=1 gives -1.
                    if (mTsnX.ImageIndex == 0 && 1 == mTsnY.ImageIndex)
                    {
                        return -1;
                    }
                    if (1 == mTsnX.ImageIndex && mTsnY.ImageIndex == 0)
                    {
                        return 1;
                    }
                    return mTsnX.Text.CompareTo(mTsnY.Text);
                }
            }
            if (2 == mTsnX.ImageIndex || 3 == mTsnX.ImageIndex)
            {
                if (2 == mTsnY.ImageIndex || 3 == mTsnY.ImageIndex)
                {
                    // Tag must hold a boxed int or the cast throws; Tags 5 and 3 give 2, placing X
                    // after Y.
                    return (int)mTsnX.Tag - (int)mTsnY.Tag;
                }
            }
            // Pairs from different groups, or with other image indexes, compare as equal.
            return 0;
        }
    }
}
