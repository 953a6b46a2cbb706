/*
 * Orders local file records for a grid by the clicked column, scaling most results by order so one
 * comparer serves both ascending and descending sorts.
 */
namespace EvneTra.RecordCheck
{
	using System;
	using System.Collections;

	/// <summary>
	/// Custom comparison plugged in for column 8; its result is used as it is, without the order
	/// factor.
	/// </summary>
	public delegate int LocalFileRecordCompare(RecordCheckControl.LocalFileRecord mx, RecordCheckControl.LocalFileRecord my);

	class dataGridView_Sort : IComparer
	{
		public int which_column;
		public LocalFileRecordCompare CompareHandle;
		public int order = 1;

		public dataGridView_Sort(int order, int which_column)
		{
			this.order = order;
			this.which_column = which_column;
		}

		/// <summary>
		/// Both arguments must be LocalFileRecord, or the cast throws. Column 2 compares paths, 4
		/// and 5 compare times, 6 compares the text of fileType and 7 compares sizes. Column 8 uses
		/// CompareHandle, or returns 0 when it is unset, and any other column treats the records as
		/// equal.
		/// </summary>
		public int Compare(object x, object y)
		{
			RecordCheckControl.LocalFileRecord p1 = (RecordCheckControl.LocalFileRecord)x;
			RecordCheckControl.LocalFileRecord p2 = (RecordCheckControl.LocalFileRecord)y;

			if (2 == which_column)
			{
				return order * p1.filePath.CompareTo(p2.filePath);
			}
			else if (4 == which_column)
			{
				return order * p1.beginTime.CompareTo(p2.beginTime);
			}
			else if (5 == which_column)
			{
				return order * p1.endTime.CompareTo(p2.endTime);
			}
			else if (6 == which_column)
			{
				return order * p1.fileType.ToString().CompareTo(p2.fileType.ToString());
			}
			else if (8 == which_column)
			{
                if (CompareHandle != null)
                {
                    return CompareHandle(p1, p2);
                }
                else
                {
                    return 0;
                }
			}
			else if (7 == which_column)
			{
				if (p1.FileSize > p2.FileSize)
				{
					return (order);
				}
				else if (p1.FileSize < p2.FileSize)
				{
					return -(order);
				}
                else
                {
                    return 0;
                }
			}
			else
			{
				return 0;
			}
		}

	}
}
