/*
 * Edits a weekly schedule of six periods (Enum_Period) for each of the seven weekdays through a
 * grid control (puConf_TimeSliceInStance), a pair of begin/end time pickers and week/period combo
 * boxes. Clicking a grid cell makes it the focused cell, notifies the registered receiver and
 * loads its times into the pickers. Editing a picker writes the times back and asks that day's
 * TimeSliceWeek to keep the cell out of the day's other periods, optionally repeating the edit for
 * every day. TimeSliceWeek also merges touching periods before getTimeSlice copies every cell into
 * the caller's Max_Time_Slice_Count array. Picker handlers are detached around most programmatic
 * value changes so those changes do not re-run validation.
 */
using SelraRix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElleVo.PUControlManager
{
	public class PuConf_TimeSlice : UserControl
	{
		/// <summary>
		/// Label tagged with a week and period; the two caption labels beside the pickers use it,
		/// set to Sunday and FIRST in InitializeComponent.
		/// </summary>
		private class ContentLabel : Label
		{
			public PuConf_TimeSlice.Enum_Week eWeek { get; set; }

			public PuConf_TimeSlice.Enum_Period ePeriod { get; set; }
		}

		/// <summary>
		/// Identifies one grid cell by weekday and period index, both stored as ints with enum
		/// views; this is what the receiver gets on a cell click.
		/// </summary>
		public class TimeSliceDes
		{
			public int iWeek;

			public int iPeriod;

			public PuConf_TimeSlice.Enum_Week eWeek
			{
				get
				{
					return (PuConf_TimeSlice.Enum_Week)this.iWeek;
				}
				set
				{
					this.iWeek = value.EnumToInt();
				}
			}

			public PuConf_TimeSlice.Enum_Period ePeriod
			{
				get
				{
					return (PuConf_TimeSlice.Enum_Period)this.iPeriod;
				}
			}

			/// <summary>
			/// Negative inputs are clamped to 0, e.g. (-3, 2) gives week 0 (E_SUNDAY) and period 2
			/// (THIRD); values above the enum ranges are kept and cast as they are.
			/// </summary>
			public TimeSliceDes(int iWeek, int iPeriod)
			{
				if (iWeek >= 0)
				{
					this.iWeek = iWeek;
				}
				else
				{
					this.iWeek = 0;
				}
				if (iPeriod >= 0)
				{
					this.iPeriod = iPeriod;
					return;
				}
				this.iPeriod = 0;
			}

			public TimeSliceDes(PuConf_TimeSlice.Enum_Week eWeek, PuConf_TimeSlice.Enum_Period ePeriod)
			{
				this.iWeek = eWeek.EnumToInt();
				this.iPeriod = ePeriod.EnumToInt();
			}
		}

		/// <summary>
		/// Per-day helper over that day's grid cells: checkTime keeps an edited period out of the
		/// day's other periods by clipping or relocating it, and GetTimeSliceWeek merges touching
		/// periods. It changes the cell objects it was given directly.
		/// </summary>
		private class TimeSliceWeek
		{
			/// <summary>
			/// A gap between two neighbouring occupied periods of the day in begin order: begin is
			/// the period before the gap and end the one after, and a null side stands for the
			/// start (Zero) or end (Max) of the day's range.
			/// </summary>
			private class sliceCell
			{
				public PuConf_TimeSliceV2.RectangleWeekData begin;

				public PuConf_TimeSliceV2.RectangleWeekData end;

				public int index;

				/// <summary>
				/// The gap starts at the previous period's end, or at Zero with no previous period;
				/// with neither neighbour the gap has no bounds and this is null.
				/// </summary>
				public date_Time_Check dtBegin
				{
					get
					{
						if (this.begin == null && this.end == null)
						{
							return null;
						}
						if (this.begin == null)
						{
							return date_Time_Check.Zero;
						}
						return this.begin.dtTime.end;
					}
				}

				public date_Time_Check dtEnd
				{
					get
					{
						if (this.begin == null && this.end == null)
						{
							return null;
						}
						if (this.end == null)
						{
							return date_Time_Check.Max;
						}
						return this.end.dtTime.begin;
					}
				}

				/// <summary>
				/// False for a zero-length gap, where two periods touch; such gaps are skipped by
				/// checkCell and by the relocation walks in checkTime.
				/// </summary>
				public bool isValuable = true;

				/// <summary>
				/// Stays OUT_NULL unless check runs, which happens only for gaps with room.
				/// </summary>
				public PuConf_TimeSlice.TimeSliceWeek.Enum_Result eResult = PuConf_TimeSlice.TimeSliceWeek.Enum_Result.OUT_NULL;

				public sliceCell(PuConf_TimeSliceV2.RectangleWeekData begin, PuConf_TimeSliceV2.RectangleWeekData end)
				{
					this.begin = begin;
					this.end = end;
					// Example: periods 08:00-10:00 and 10:00-12:00 leave a gap from 10:00 to
					// 10:00, which is marked as having no room.
					if (this.dtBegin == this.dtEnd)
					{
						this.isValuable = false;
					}
				}

				/// <summary>
				/// Classifies where a candidate period lies relative to this gap, with both bounds
				/// inclusive. The score is +2 for a begin inside and -1 for an end inside: 1 means
				/// both inside, 2 begin inside only, -1 end inside only, 0 neither. Example: gap
				/// 10:00-12:00 and candidate 11:00-13:00 score 2, BEGIN_OUT_OF_RANGE.
				/// </summary>
				public void check(PuConf_TimeSliceV2.RectangleWeekData cell)
				{
					bool flag = false;
					bool flag2 = false;
					int num = 0;
					date_Time_Check dtBegin = this.dtBegin;
					date_Time_Check dtEnd = this.dtEnd;
					flag = (cell.dtTime.begin >= dtBegin && cell.dtTime.begin <= dtEnd);
					flag2 = (cell.dtTime.end >= dtBegin && cell.dtTime.end <= dtEnd);
					if (flag)
					{
						num += 2;
					}
					if (flag2)
					{
						num--;
					}
					switch (num)
					{
					case -1:
						this.eResult = PuConf_TimeSlice.TimeSliceWeek.Enum_Result.END_OUT_OF_RANGE;
						return;
					case 0:
						this.eResult = PuConf_TimeSlice.TimeSliceWeek.Enum_Result.NONE_OUT_OF_RANGE;
						return;
					case 1:
						this.eResult = PuConf_TimeSlice.TimeSliceWeek.Enum_Result.ALL_In_SAME_RANGE;
						return;
					case 2:
						this.eResult = PuConf_TimeSlice.TimeSliceWeek.Enum_Result.BEGIN_OUT_OF_RANGE;
						return;
					default:
						return;
					}
				}
			}

			private enum Enum_Result
			{
				END_OUT_OF_RANGE,
				NONE_OUT_OF_RANGE,
				ALL_In_SAME_RANGE,
				BEGIN_OUT_OF_RANGE,
				OUT_NULL
			}

			/// <summary>
			/// Times last assigned to the edited period by checkTime; set only when checkTime
			/// relocates or clips it.
			/// </summary>
			public Date_Time_Check LastDate
			{
				get
				{
					return this._lastDate;
				}
			}

			/// <summary>
			/// Gaps of the current checkTime call, rebuilt on each call; only the first
			/// valuableData + 1 entries are filled and the rest stay null.
			/// </summary>
			private PuConf_TimeSlice.TimeSliceWeek.sliceCell[] sliceCellArray;

			private Date_Time_Check _lastDate = new Date_Time_Check();

			/// <summary>
			/// The day's cells, indexed by period value, as the lookups through ePA and ePAAppay
			/// show.
			/// </summary>
			private PuConf_TimeSliceV2.RectangleWeekData[] _TimeSliceWeekArray;

			/// <summary>
			/// Number of other non-empty periods found by checkTime; there are always valuableData
			/// + 1 gaps.
			/// </summary>
			private int valuableData;

			/// <summary>
			/// Scratch buffer holding the period values of the other non-empty periods sorted by
			/// begin; only the first valuableData entries are meaningful. ePAAppay plays the same
			/// role for sortCells, with applyCount as its count.
			/// </summary>
			private PuConf_TimeSlice.Enum_Period[] ePA = (PuConf_TimeSlice.Enum_Period[])Enum.GetValues(typeof(PuConf_TimeSlice.Enum_Period));

			private PuConf_TimeSlice.Enum_Period[] ePAAppay = (PuConf_TimeSlice.Enum_Period[])Enum.GetValues(typeof(PuConf_TimeSlice.Enum_Period));

			private PuConf_TimeSlice.Enum_Week mEWeek;

			private int applyCount;

			public TimeSliceWeek(PuConf_TimeSliceV2.RectangleWeekData[] TimeSliceWeekArray, PuConf_TimeSlice.Enum_Week eWeek)
			{
				this._TimeSliceWeekArray = TimeSliceWeekArray;
				this.mEWeek = eWeek;
			}

			/// <summary>
			/// Finds the gap the edited period should move to when its tested endpoint lands inside
			/// another period. Returns -1 when some gap already holds the whole period or the
			/// endpoint lies inside no period. Occupied period i lies between gap i and gap i+1, so
			/// DECREASE picks the gap before it and INCREASE the one after. Example: periods 08-10
			/// and 12-14 with the begin moved to 09:00 match at i = 0 (08 &lt;= 09 &lt;= 10), so
			/// DECREASE gives 0 and INCREASE gives 1.
			/// </summary>
			private int getNearestCellBydt(bool isBegin, PuConf_TimeSlice.Enum_dtP_trend eTrend, PuConf_TimeSliceV2.RectangleWeekData sCell)
			{
				if (this.getNearestCellByEnum_Result(PuConf_TimeSlice.TimeSliceWeek.Enum_Result.ALL_In_SAME_RANGE) != null)
				{
					return -1;
				}
				date_Time_Check dtCheck;
				if (isBegin)
				{
					dtCheck = (date_Time_Check)sCell.begin;
				}
				else
				{
					dtCheck = (date_Time_Check)sCell.end;
				}
				for (int i = 0; i < this.valuableData; i++)
				{
					if (this.sliceCellArray[i].dtEnd <= dtCheck && dtCheck <= this.sliceCellArray[i + 1].dtBegin)
					{
						if (eTrend == PuConf_TimeSlice.Enum_dtP_trend.DECREASE)
						{
							return i;
						}
						if (eTrend == PuConf_TimeSlice.Enum_dtP_trend.INCREASE)
						{
							return i + 1;
						}
					}
				}
				return -1;
			}

			/// <summary>
			/// Returns the first gap in begin order with the given result, or null; the unused null
			/// entries are skipped. Needs sliceCellArray to have been built by checkTime first.
			/// </summary>
			private PuConf_TimeSlice.TimeSliceWeek.sliceCell getNearestCellByEnum_Result(PuConf_TimeSlice.TimeSliceWeek.Enum_Result eResult)
			{
				foreach (PuConf_TimeSlice.TimeSliceWeek.sliceCell sliceCell in this.sliceCellArray)
				{
					if (sliceCell != null && sliceCell.eResult == eResult)
					{
						return sliceCell;
					}
				}
				return null;
			}

			/// <summary>
			/// Checks the edited period sCell against the day's other periods and corrects it in
			/// place. Returns true when sCell is left unchanged and false when it was moved or
			/// clipped. An empty sCell, or a day with no other periods, returns true at once.
			/// isBegin says which picker was edited and eTrend which way the time moved; together
			/// they choose the endpoint tested and the direction a collision is resolved.
			/// </summary>
			public bool checkTime(PuConf_TimeSliceV2.RectangleWeekData sCell, PuConf_TimeSlice.Enum_dtP_trend eTrend, bool isBegin)
			{
				bool result = true;
				if (!sCell.isValuable())
				{
					return result;
				}
				// Insertion sort: each other non-empty cell's period goes before the first sorted
				// period whose begin is not earlier, shifting later entries right; a cell later
				// than all of them goes at the end. Example: begins 12:00 then 08:00 give ePA =
				// [period at 08:00, period at 12:00].
				this.valuableData = 0;
				PuConf_TimeSliceV2.RectangleWeekData[] timeSliceWeekArray = this._TimeSliceWeekArray;
				for (int i = 0; i < timeSliceWeekArray.Length; i++)
				{
					PuConf_TimeSliceV2.RectangleWeekData rectangleWeekData = timeSliceWeekArray[i];
					if (sCell != rectangleWeekData && !rectangleWeekData.isZero())
					{
						if (this.valuableData == 0)
						{
							this.ePA[0] = rectangleWeekData.m_timeSliceDes.ePeriod;
						}
						else
						{
							int j;
							for (j = 0; j < this.valuableData; j++)
							{
								if (!(rectangleWeekData.begin <= this._TimeSliceWeekArray[this.ePA[j].EnumToInt()].begin))
								{
									continue;
								}
								for (int k = this.valuableData; k > j; k--)
								{
									this.ePA[k] = this.ePA[k - 1];
								}
								break;
							}
							this.ePA[j] = rectangleWeekData.m_timeSliceDes.ePeriod;
						}
						this.valuableData++;
					}
				}
				if (this.valuableData == 0)
				{
					return true;
				}
				// Builds valuableData + 1 gaps: one before the first period, one between each
				// neighbouring pair and one after the last. Example: periods 08:00-10:00 and
				// 12:00-14:00 give the gaps Zero-08:00, 10:00-12:00 and 14:00-Max.
				this.sliceCellArray = new PuConf_TimeSlice.TimeSliceWeek.sliceCell[7];
				int num = 0;
				while (num <= this.valuableData)
				{
					PuConf_TimeSliceV2.RectangleWeekData begin = null;
					PuConf_TimeSliceV2.RectangleWeekData end = null;
					if (num != 0)
					{
						begin = this._TimeSliceWeekArray[this.ePA[num - 1].EnumToInt()];
					}
					if (num != this.valuableData)
					{
						end = this._TimeSliceWeekArray[this.ePA[num].EnumToInt()];
					}
					this.sliceCellArray[num] = new PuConf_TimeSlice.TimeSliceWeek.sliceCell(begin, end);
					num++;
				}
				if (this.valuableData > 0)
				{
					// The results set by checkCell feed both getNearestCellBydt and the clipping
					// branches below, so it must run first.
					this.checkCell(sCell);
					int nearestCellBydt = this.getNearestCellBydt(isBegin, eTrend, sCell);
					if (nearestCellBydt != -1)
					{
						// Start from the period's current times; the relocation below replaces
						// them.
						this._lastDate.begin = (date_Time_Check)sCell.begin;
						this._lastDate.end = (date_Time_Check)sCell.end;
						if (eTrend == PuConf_TimeSlice.Enum_dtP_trend.INCREASE)
						{
							// Skips forward past gaps with no room, wrapping to gap 0 when it runs
							// off the end. The period is moved to start at the chosen gap's
							// dtBegin and end at dtBegin.add(), or is collapsed to zero length at
							// dtBegin when that gap has no room. Example with the gaps above: an
							// INCREASE from inside 08:00-10:00 moves the period to start at 10:00.
							while (nearestCellBydt < this.valuableData + 1 && !this.sliceCellArray[nearestCellBydt].isValuable)
							{
								nearestCellBydt++;
							}
							if (nearestCellBydt == this.valuableData + 1)
							{
								nearestCellBydt = 0;
							}
							if (this.sliceCellArray[nearestCellBydt].isValuable)
							{
								sCell.SetDateTime(this.sliceCellArray[nearestCellBydt].dtBegin.dateTime(), this.sliceCellArray[nearestCellBydt].dtBegin.add().dateTime());
								this._lastDate.begin = this.sliceCellArray[nearestCellBydt].dtBegin;
								this._lastDate.end = this.sliceCellArray[nearestCellBydt].dtBegin.add();
							}
							else
							{
								sCell.SetDateTime(this.sliceCellArray[nearestCellBydt].dtBegin.dateTime(), this.sliceCellArray[nearestCellBydt].dtBegin.dateTime());
								this._lastDate.begin = this.sliceCellArray[nearestCellBydt].dtBegin;
								this._lastDate.end = this.sliceCellArray[nearestCellBydt].dtBegin;
							}
							result = false;
						}
						else if (eTrend == PuConf_TimeSlice.Enum_dtP_trend.DECREASE)
						{
							// This mirrors the upward case. It walks back to a gap with room and
							// on running out wraps to the last gap, index valuableData. The period
							// is then placed ending at that gap's dtEnd.
							while (nearestCellBydt >= 0 && !this.sliceCellArray[nearestCellBydt].isValuable)
							{
								nearestCellBydt--;
							}
							if (nearestCellBydt == -1)
							{
								nearestCellBydt = this.valuableData;
							}
							if (this.sliceCellArray[nearestCellBydt].isValuable)
							{
								sCell.SetDateTime(this.sliceCellArray[nearestCellBydt].dtEnd.minus().dateTime(), this.sliceCellArray[nearestCellBydt].dtEnd.dateTime());
								this._lastDate.begin = this.sliceCellArray[nearestCellBydt].dtEnd.minus();
								this._lastDate.end = this.sliceCellArray[nearestCellBydt].dtEnd;
							}
							else
							{
								sCell.SetDateTime(this.sliceCellArray[nearestCellBydt].dtEnd.dateTime(), this.sliceCellArray[nearestCellBydt].dtEnd.dateTime());
								this._lastDate.begin = this.sliceCellArray[nearestCellBydt].dtEnd;
								this._lastDate.end = this.sliceCellArray[nearestCellBydt].dtEnd;
							}
							result = false;
						}
					}
					else if (isBegin)
					{
						PuConf_TimeSlice.TimeSliceWeek.sliceCell nearestCellByEnum_Result = this.getNearestCellByEnum_Result(PuConf_TimeSlice.TimeSliceWeek.Enum_Result.BEGIN_OUT_OF_RANGE);
						if (nearestCellByEnum_Result != null && sCell.dtTime.end >= nearestCellByEnum_Result.dtEnd && sCell.dtTime.end != nearestCellByEnum_Result.dtEnd)
						{
							sCell.dtTime.end = nearestCellByEnum_Result.dtEnd;
							this._lastDate.end = nearestCellByEnum_Result.dtEnd;
							result = false;
						}
					}
					else
					{
						PuConf_TimeSlice.TimeSliceWeek.sliceCell nearestCellByEnum_Result = this.getNearestCellByEnum_Result(PuConf_TimeSlice.TimeSliceWeek.Enum_Result.END_OUT_OF_RANGE);
						if (nearestCellByEnum_Result != null && sCell.dtTime.begin <= nearestCellByEnum_Result.dtBegin && sCell.dtTime.begin != nearestCellByEnum_Result.dtBegin)
						{
							sCell.dtTime.begin = nearestCellByEnum_Result.dtBegin;
							this._lastDate.begin = nearestCellByEnum_Result.dtBegin;
							result = false;
						}
					}
				}
				return result;
			}

			/// <summary>
			/// Same insertion sort as in checkTime, but over all non-empty cells of the day, by
			/// dtTime.begin, into ePAAppay with applyCount as the count.
			/// </summary>
			private void sortCells()
			{
				this.applyCount = 0;
				PuConf_TimeSliceV2.RectangleWeekData[] timeSliceWeekArray = this._TimeSliceWeekArray;
				for (int i = 0; i < timeSliceWeekArray.Length; i++)
				{
					PuConf_TimeSliceV2.RectangleWeekData rectangleWeekData = timeSliceWeekArray[i];
					if (!rectangleWeekData.isZero())
					{
						if (this.applyCount == 0)
						{
							this.ePAAppay[0] = rectangleWeekData.m_timeSliceDes.ePeriod;
						}
						else
						{
							int j;
							for (j = 0; j < this.applyCount; j++)
							{
								if (!(rectangleWeekData.dtTime.begin <= this._TimeSliceWeekArray[this.ePAAppay[j].EnumToInt()].dtTime.begin))
								{
									continue;
								}
								for (int k = this.applyCount; k > j; k--)
								{
									this.ePAAppay[k] = this.ePAAppay[k - 1];
								}
								break;
							}
							this.ePAAppay[j] = rectangleWeekData.m_timeSliceDes.ePeriod;
						}
						this.applyCount++;
					}
				}
			}

			/// <summary>
			/// Classifies only the gaps with room; the others keep OUT_NULL, which
			/// getNearestCellByEnum_Result is never asked for.
			/// </summary>
			private void checkCell(PuConf_TimeSliceV2.RectangleWeekData sCell)
			{
				for (int i = 0; i < this.valuableData + 1; i++)
				{
					if (this.sliceCellArray[i].isValuable)
					{
						this.sliceCellArray[i].check(sCell);
					}
				}
			}

			/// <summary>
			/// Runs the merge of touching periods for this day; getTimeSlice calls it for every day
			/// before copying the cells out.
			/// </summary>
			public void GetTimeSliceWeek(Max_Time_Slice_Count[] max_Time_Slice)
			{
				this.onApplyTimeSlice();
			}

			/// <summary>
			/// Walks the day's periods in begin order and merges each pair that touches (earlier
			/// end equals later begin) into the cell with the lower period number, cleaning the
			/// other. Example: FIRST 08:00-10:00 and THIRD 10:00-12:00 become FIRST 08:00-12:00,
			/// with THIRD cleaned. With fewer than two periods there is nothing to merge.
			/// </summary>
			private void onApplyTimeSlice()
			{
				this.sortCells();
				int num = -1;
				int num2 = -1;
				if (this.applyCount <= 1)
				{
					return;
				}
				for (int i = 1; i < this.applyCount; i++)
				{
					num = this.ePAAppay[i - 1].EnumToInt();
					num2 = this.ePAAppay[i].EnumToInt();
					if (this._TimeSliceWeekArray[num].dtTime.end == this._TimeSliceWeekArray[num2].dtTime.begin)
					{
						if (this._TimeSliceWeekArray[num].m_timeSliceDes.iPeriod < this._TimeSliceWeekArray[num2].m_timeSliceDes.iPeriod)
						{
							this._TimeSliceWeekArray[num].dtTime.end = this._TimeSliceWeekArray[num2].dtTime.end;
							this._TimeSliceWeekArray[num].UpdateDisplay();
							this._TimeSliceWeekArray[num2].Clean();
						}
						else if (this._TimeSliceWeekArray[num].m_timeSliceDes.iPeriod > this._TimeSliceWeekArray[num2].m_timeSliceDes.iPeriod)
						{
							this._TimeSliceWeekArray[num2].dtTime.begin = this._TimeSliceWeekArray[num].dtTime.begin;
							this._TimeSliceWeekArray[num2].UpdateDisplay();
							this._TimeSliceWeekArray[num].Clean();
						}
					}
				}
			}
		}

		/// <summary>
		/// Label whose text follows its weekday, translated through EnumTranslate whenever eWeek is
		/// set.
		/// </summary>
		private class WeekLabel : Label
		{
			private PuConf_TimeSlice.Enum_Week _eWeek;

			[Category("Week"), Description("描述星期"), DefaultValue("E_SUNDAY")]
			public PuConf_TimeSlice.Enum_Week eWeek
			{
				get
				{
					return this._eWeek;
				}
				set
				{
					this._eWeek = value;
					this.Text = this._eWeek.EnumTranslate();
				}
			}
		}

		/// <summary>
		/// Label whose text follows its period, translated whenever ePeriod is set.
		/// </summary>
		private class PeriodLabel : Label
		{
			private PuConf_TimeSlice.Enum_Period _ePeriod;

			[Category("Period"), Description("描述时间段"), DefaultValue("First")]
			public PuConf_TimeSlice.Enum_Period ePeriod
			{
				get
				{
					return this._ePeriod;
				}
				set
				{
					this._ePeriod = value;
					this.Text = this._ePeriod.EnumTranslate();
				}
			}
		}

		/// <summary>
		/// Combo-box item wrapping a weekday so the list shows the translated name through
		/// ToString. Each conversion makes a new wrapper, so items are looked up by value with
		/// getSelectItem rather than by reference.
		/// </summary>
		private class Enum_WeekC
		{
			public PuConf_TimeSlice.Enum_Week EWeek;

			public Enum_WeekC(PuConf_TimeSlice.Enum_Week eWeek)
			{
				this.EWeek = eWeek;
			}

			public override string ToString()
			{
				return this.EWeek.EnumTranslate();
			}

			public static implicit operator PuConf_TimeSlice.Enum_WeekC(PuConf_TimeSlice.Enum_Week eWeek)
			{
				return new PuConf_TimeSlice.Enum_WeekC(eWeek);
			}
		}

		/// <summary>
		/// The same wrapper for periods, used by comboBox_TimeDate.
		/// </summary>
		private class Enum_PeriodC
		{
			public PuConf_TimeSlice.Enum_Period EPeriod;

			public Enum_PeriodC(PuConf_TimeSlice.Enum_Period ePeriod)
			{
				this.EPeriod = ePeriod;
			}

			public override string ToString()
			{
				return this.EPeriod.EnumTranslate();
			}

			public static implicit operator PuConf_TimeSlice.Enum_PeriodC(PuConf_TimeSlice.Enum_Period ePeriod)
			{
				return new PuConf_TimeSlice.Enum_PeriodC(ePeriod);
			}
		}

		public enum Enum_Week
		{
			E_SUNDAY,
			E_MONDAY,
			E_TUESDAY,
			E_WEDNESDAY,
			E_THURSDAY,
			E_FRIDAY,
			E_SATURDAY
		}

		public enum Enum_Period
		{
			FIRST,
			SECOND,
			THIRD,
			FOURTH,
			FIFTH,
			SIXTH
		}

		/// <summary>
		/// Which way the last picker edit moved the time; the picker handler only ever sets
		/// INCREASE or DECREASE.
		/// </summary>
		private enum Enum_dtP_trend
		{
			NONE,
			INCREASE,
			DECREASE
		}

		/// <summary>
		/// Implemented by the owner to hear which cell was clicked; registered through regReceived.
		/// </summary>
		public interface ReceivedTimeSliceInterface
		{
			void onSelectedTimeSlice(PuConf_TimeSlice.TimeSliceDes timeSliceDes);
		}

		private PuConf_TimeSlice.WeekLabel[] weekList = new PuConf_TimeSlice.WeekLabel[7];

		private PuConf_TimeSlice.PeriodLabel[] periodList = new PuConf_TimeSlice.PeriodLabel[7];

		/// <summary>
		/// One helper per weekday, indexed by the weekday's int value and built in initialDes.
		/// </summary>
		private PuConf_TimeSlice.TimeSliceWeek[] timeSliceWeekArray = new PuConf_TimeSlice.TimeSliceWeek[7];

		/// <summary>
		/// All grid cells as the grid returns them; clear and getTimeSlice walk them and skip null
		/// entries.
		/// </summary>
		private PuConf_TimeSliceV2.RectangleWeekData[][] SliceCellArray;

		private PuConf_TimeSliceV2.RectangleWeekData _lastFocusCell;

		private PuConf_TimeSlice.ReceivedTimeSliceInterface receiver;

		/// <summary>
		/// Cleared while setSelectItem changes the combos, so their change handler does not focus
		/// the grid again.
		/// </summary>
		private bool isEnableSliceFocus = true;

		private bool bCheckEveryday;

		private Array weekArray = Enum.GetValues(typeof(PuConf_TimeSlice.Enum_Week));

		private Array periodArray = Enum.GetValues(typeof(PuConf_TimeSlice.Enum_Period));

		/// <summary>
		/// Picker values after the last handled change; the next change is compared with them to
		/// tell INCREASE from DECREASE.
		/// </summary>
		private DateTime lastBegin;

		private DateTime lastEnd;

		private IContainer components;

		private DateTimePicker dateTimePicker_05End;

		private DateTimePicker dateTimePicker_05Begin;

		private CheckBox checkBox_Everyday;

		private GroupBox groupBox_TimeSlice;

		private ComboBox comboBox_Week;

		private ComboBox comboBox_TimeDate;

		private Button button_fill;

		private Button button_clear;

		private PuConf_TimeSlice.ContentLabel label2;

		private PuConf_TimeSlice.ContentLabel label3;

		private PuConf_TimeSliceV2 puConf_TimeSliceInStance;

		public bool isBSetEveryday
		{
			get
			{
				return this.checkBox_Everyday.Checked;
			}
		}

		/// <summary>
		/// The focused grid cell, which the pickers edit; it is null until a cell is clicked, and
		/// picker changes are ignored until then.
		/// </summary>
		private PuConf_TimeSliceV2.RectangleWeekData lastFocusCell
		{
			get
			{
				return this._lastFocusCell;
			}
			set
			{
				if (this.lastFocusCell != value)
				{
					this.onLastFocusCellChanged();
					this._lastFocusCell = value;
				}
			}
		}

		private PuConf_TimeSlice.TimeSliceWeek getTimeSliceWeek(PuConf_TimeSliceV2.RectangleWeekData data)
		{
			return this.timeSliceWeekArray[data.m_timeSliceDes.eWeek.EnumToInt()];
		}

		/// <summary>
		/// Subscribes to the grid's cell clicks and, while SliceCellArray is still null, caches all
		/// cells and builds one TimeSliceWeek per day from that day's cells. Needs
		/// InitializeComponent to have created the grid.
		/// </summary>
		private void initialDes()
		{
			this.puConf_TimeSliceInStance.AfterClickCell += new PuConf_TimeSliceV2.DeleAfterClick(this.c_onSliceClick);
			if (this.SliceCellArray == null)
			{
				this.SliceCellArray = this.puConf_TimeSliceInStance.getCellArray();
				PuConf_TimeSlice.Enum_Week[] array = (PuConf_TimeSlice.Enum_Week[])this.weekArray;
				for (int i = 0; i < array.Length; i++)
				{
					PuConf_TimeSlice.Enum_Week enum_Week = array[i];
					int num = enum_Week.EnumToInt();
					PuConf_TimeSliceV2.RectangleWeekData[] weekCellArray = this.puConf_TimeSliceInStance.getWeekCellArray(num);
					this.timeSliceWeekArray[num] = new PuConf_TimeSlice.TimeSliceWeek(weekCellArray, enum_Week);
				}
			}
		}

		/// <summary>
		/// Makes the clicked cell current and loads its times into the pickers with the change
		/// handler detached, so the load is not taken as an edit. lastBegin and lastEnd are reset
		/// to these times so the next edit's direction is measured from them, and then the combos
		/// are synced to the cell.
		/// </summary>
		private void c_onSliceClick(PuConf_TimeSliceV2.RectangleWeekData sender)
		{
			this.lastFocusCell = sender;
			this.onSelectedSliceChange(sender.m_timeSliceDes);
			this.setDateTimePickerChangeCall(false);
			this.dateTimePicker_05End.Value = sender.end;
			this.dateTimePicker_05Begin.Value = sender.begin;
			this.lastBegin = this.dateTimePicker_05Begin.Value;
			this.lastEnd = this.dateTimePicker_05End.Value;
			this.setDateTimePickerChangeCall(true);
			this.setSelectItem(sender.m_timeSliceDes);
		}

		/// <summary>
		/// Both pickers share one handler. Removing a handler that is not attached does nothing, so
		/// detaching and then attaching keeps exactly one subscription; attaching twice in a row
		/// would run it twice per change.
		/// </summary>
		private void setDateTimePickerChangeCall(bool isAdd)
		{
			if (isAdd)
			{
				this.dateTimePicker_05Begin.ValueChanged += new EventHandler(this.dateTimePicker_05Begin_ValueChanged);
				this.dateTimePicker_05End.ValueChanged += new EventHandler(this.dateTimePicker_05Begin_ValueChanged);
				return;
			}
			this.dateTimePicker_05Begin.ValueChanged -= new EventHandler(this.dateTimePicker_05Begin_ValueChanged);
			this.dateTimePicker_05End.ValueChanged -= new EventHandler(this.dateTimePicker_05Begin_ValueChanged);
		}

		/// <summary>
		/// Selects the combo items for the cell while isEnableSliceFocus is cleared, so the combo
		/// handler does not call focus back into the grid. Each item is assigned only when it
		/// differs from the current one.
		/// </summary>
		private void setSelectItem(PuConf_TimeSlice.TimeSliceDes timeSliceDes)
		{
			this.isEnableSliceFocus = false;
			PuConf_TimeSlice.Enum_PeriodC selectItem = this.getSelectItem(timeSliceDes.ePeriod);
			PuConf_TimeSlice.Enum_WeekC selectItem2 = this.getSelectItem(timeSliceDes.eWeek);
			if (this.comboBox_Week.SelectedItem != selectItem2)
			{
				this.comboBox_Week.SelectedItem = selectItem2;
			}
			if (this.comboBox_TimeDate.SelectedItem != selectItem)
			{
				this.comboBox_TimeDate.SelectedItem = selectItem;
			}
			this.isEnableSliceFocus = true;
		}

		/// <summary>
		/// Looks up the combo's own item for the period by value and returns null if none matches;
		/// because the result is that same instance, the reference comparison in setSelectItem
		/// works.
		/// </summary>
		private PuConf_TimeSlice.Enum_PeriodC getSelectItem(PuConf_TimeSlice.Enum_Period ePeriod)
		{
			foreach (PuConf_TimeSlice.Enum_PeriodC enum_PeriodC in this.comboBox_TimeDate.Items)
			{
				if (enum_PeriodC.EPeriod == ePeriod)
				{
					return enum_PeriodC;
				}
			}
			return null;
		}

		private PuConf_TimeSlice.Enum_WeekC getSelectItem(PuConf_TimeSlice.Enum_Week eWeek)
		{
			foreach (PuConf_TimeSlice.Enum_WeekC enum_WeekC in this.comboBox_Week.Items)
			{
				if (enum_WeekC.EWeek == eWeek)
				{
					return enum_WeekC;
				}
			}
			return null;
		}

		private PuConf_TimeSliceV2.RectangleWeekData sliceCellFindByEnum(PuConf_TimeSlice.Enum_Week eWeek, PuConf_TimeSlice.Enum_Period ePeriod)
		{
			int week = eWeek.EnumToInt();
			int period = ePeriod.EnumToInt();
			return this.getCellByCellDate(week, period);
		}

		private void onLastFocusCellChanged()
		{
		}

		/// <summary>
		/// Fills both combos with enum wrappers in enum order, replacing the designer's placeholder
		/// item. Setting SelectedIndex raises the combo handler, which only focuses a cell once
		/// both combos have a selection, so the grid is focused on Sunday, FIRST when the period
		/// combo is set.
		/// </summary>
		public PuConf_TimeSlice()
		{
			this.InitializeComponent();
			this.initialDes();
			this.comboBox_Week.Items.Clear();
			Array array = this.weekArray;
			for (int i = 0; i < array.Length; i++)
			{
				PuConf_TimeSlice.Enum_Week eWeek = (PuConf_TimeSlice.Enum_Week)array.GetValue(i);
				this.comboBox_Week.Items.Add((PuConf_TimeSlice.Enum_WeekC)eWeek);
			}
			this.comboBox_Week.SelectedIndex = 0;
			this.comboBox_TimeDate.Items.Clear();
			Array array2 = this.periodArray;
			for (int j = 0; j < array2.Length; j++)
			{
				PuConf_TimeSlice.Enum_Period ePeriod = (PuConf_TimeSlice.Enum_Period)array2.GetValue(j);
				this.comboBox_TimeDate.Items.Add((PuConf_TimeSlice.Enum_PeriodC)ePeriod);
			}
			this.comboBox_TimeDate.SelectedIndex = 0;
			this.changeControlsLanguage();
		}

		/// <summary>
		/// Loads the caller's slices into the grid. The grid's return value sets the Everyday
		/// checkbox, and a change to checked raises CheckedChanged, which calls SameSet. Focus then
		/// returns to the last clicked cell, or to Sunday, FIRST if there is none.
		/// </summary>
		private void showSlice(Max_Time_Slice_Count[] max_Time_Slice)
		{
			this.bCheckEveryday = true;
			this.bCheckEveryday = this.puConf_TimeSliceInStance.ShowSlice(max_Time_Slice);
			this.checkBox_Everyday.Checked = this.bCheckEveryday;
			if (this.lastFocusCell != null)
			{
				this.focus(this.lastFocusCell.m_timeSliceDes.eWeek, this.lastFocusCell.m_timeSliceDes.ePeriod);
				return;
			}
			this.focus(PuConf_TimeSlice.Enum_Week.E_SUNDAY, PuConf_TimeSlice.Enum_Period.FIRST);
		}

		private PuConf_TimeSliceV2.RectangleWeekData getCellByCellDate(int iWeek, int iPeriod)
		{
			return this.puConf_TimeSliceInStance.getCellByWeekPeriod(iWeek, iPeriod);
		}

		/// <summary>
		/// Only one receiver is kept; a later call replaces it.
		/// </summary>
		public void regReceived(PuConf_TimeSlice.ReceivedTimeSliceInterface reveiv)
		{
			this.receiver = reveiv;
		}

		private void onSelectedSliceChange(PuConf_TimeSlice.TimeSliceDes timeSliceDes)
		{
			if (this.receiver != null)
			{
				this.receiver.onSelectedTimeSlice(timeSliceDes);
			}
		}

		public void showTimeSlice(Max_Time_Slice_Count[] max_Time_Slice)
		{
			this.showSlice(max_Time_Slice);
		}

		/// <summary>
		/// First merges touching periods on every day, then copies each cell into
		/// max_Time_Slice[week].maxTimeSlice[period]. The array needs an entry for every week index
		/// with room for every period index, or the indexing throws. Returns true whenever it
		/// completes.
		/// </summary>
		public bool getTimeSlice(Max_Time_Slice_Count[] max_Time_Slice)
		{
			PuConf_TimeSlice.TimeSliceWeek[] array = this.timeSliceWeekArray;
			for (int i = 0; i < array.Length; i++)
			{
				PuConf_TimeSlice.TimeSliceWeek timeSliceWeek = array[i];
				timeSliceWeek.GetTimeSliceWeek(max_Time_Slice);
			}
			PuConf_TimeSliceV2.RectangleWeekData[][] sliceCellArray = this.SliceCellArray;
			for (int j = 0; j < sliceCellArray.Length; j++)
			{
				PuConf_TimeSliceV2.RectangleWeekData[] array2 = sliceCellArray[j];
				PuConf_TimeSliceV2.RectangleWeekData[] array3 = array2;
				for (int k = 0; k < array3.Length; k++)
				{
					PuConf_TimeSliceV2.RectangleWeekData rectangleWeekData = array3[k];
					// A period without content (empty or cleaned) is written as empty.
					if (rectangleWeekData != null)
					{
						max_Time_Slice[rectangleWeekData.m_timeSliceDes.iWeek].maxTimeSlice[rectangleWeekData.m_timeSliceDes.iPeriod] = rectangleWeekData.isValuable() ? rectangleWeekData.dtTime.dayTimeSlice : new GARNEMEX_DayTimeSlice();
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Lets the owner trigger the Fill button's action.
		/// </summary>
		public void TimeSlice_Fill()
		{
			this.button_fill_Click(null, null);
		}

		/// <summary>
		/// Shared by both combos: focuses the grid on the chosen week and period, unless a combo
		/// has no selection or setSelectItem is syncing them.
		/// </summary>
		private void comboBox_Week_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.comboBox_TimeDate.SelectedItem == null || this.comboBox_Week.SelectedItem == null || !this.isEnableSliceFocus)
			{
				return;
			}
			PuConf_TimeSlice.Enum_PeriodC enum_PeriodC = this.comboBox_TimeDate.SelectedItem as PuConf_TimeSlice.Enum_PeriodC;
			PuConf_TimeSlice.Enum_WeekC enum_WeekC = this.comboBox_Week.SelectedItem as PuConf_TimeSlice.Enum_WeekC;
			this.focus(enum_WeekC.EWeek, enum_PeriodC.EPeriod);
		}

		private void focus(PuConf_TimeSlice.Enum_Week eWeek, PuConf_TimeSlice.Enum_Period ePeriod)
		{
			int week = eWeek.EnumToInt();
			int period = ePeriod.EnumToInt();
			this.puConf_TimeSliceInStance.SetFocus(week, period);
		}

		/// <summary>
		/// Sets a picker without running the change handler, for corrections made inside that
		/// handler.
		/// </summary>
		private void setTimePickerDisableEvent(DateTimePicker dataTimePicker, DateTime dt)
		{
			this.setDateTimePickerChangeCall(false);
			dataTimePicker.Value = dt;
			this.setDateTimePickerChangeCall(true);
		}

		/// <summary>
		/// Handles both pickers. It works out the edit direction, keeps begin before end, writes
		/// the times to the focused cell and lets the day's TimeSliceWeek resolve collisions, then
		/// shows the corrected times in the pickers. With Everyday checked, the same times go to
		/// this period on every day.
		/// </summary>
		private void dateTimePicker_05Begin_ValueChanged(object sender, EventArgs e)
		{
			if (this.lastFocusCell == null)
			{
				return;
			}
			PuConf_TimeSlice.Enum_dtP_trend eTrend = PuConf_TimeSlice.Enum_dtP_trend.NONE;
			// A move to an earlier time on either picker counts as DECREASE; anything else,
			// including no move, counts as INCREASE.
			if (this.lastBegin > this.dateTimePicker_05Begin.Value || this.lastEnd > this.dateTimePicker_05End.Value)
			{
				eTrend = PuConf_TimeSlice.Enum_dtP_trend.DECREASE;
			}
			else
			{
				eTrend = PuConf_TimeSlice.Enum_dtP_trend.INCREASE;
			}
			this.lastBegin = this.dateTimePicker_05Begin.Value;
			this.lastEnd = this.dateTimePicker_05End.Value;
			DateTimePicker dateTimePicker = sender as DateTimePicker;
			bool flag = dateTimePicker == this.dateTimePicker_05Begin;
			// Begin may not be 23:59, so it is at most 23:58 and the end can still lie one minute
			// after it within the day.
			if (this.dateTimePicker_05Begin.Value.Hour == 23 && this.dateTimePicker_05Begin.Value.Minute == 59)
			{
				this.setTimePickerDisableEvent(this.dateTimePicker_05Begin, this.dateTimePicker_05Begin.Value.AddMinutes(-1.0));
			}
			// An end moved to 00:00 collapses the period: begin is set to the same time and the
			// cell becomes zero length, on every day's same period when Everyday is checked, and
			// no further checks run.
			if (!flag && this.dateTimePicker_05End.Value.TimeOfDay == TimeSpan.Zero)
			{
				this.setTimePickerDisableEvent(this.dateTimePicker_05Begin, this.dateTimePicker_05End.Value);
				this.lastFocusCell.SetDateTime(this.dateTimePicker_05Begin.Value, this.dateTimePicker_05End.Value);
				if (this.checkBox_Everyday.Checked)
				{
					Array weeks = this.weekArray;
					for (int w = 0; w < weeks.Length; w++)
					{
						this.getCellByCellDate(((PuConf_TimeSlice.Enum_Week)weeks.GetValue(w)).EnumToInt(), this.lastFocusCell.m_timeSliceDes.iPeriod).SetDateTime(this.dateTimePicker_05Begin.Value, this.dateTimePicker_05End.Value);
					}
				}
				return;
			}
			// Keeps begin strictly before end by time of day, nudging the other picker by one
			// minute. Example: with end 10:15 and begin moved to 10:30, end becomes 10:31; only
			// the time part counts, as the pickers show HH:mm.
			if (dateTimePicker == this.dateTimePicker_05Begin && this.dateTimePicker_05Begin.Value.TimeOfDay >= this.dateTimePicker_05End.Value.TimeOfDay)
			{
				this.setTimePickerDisableEvent(this.dateTimePicker_05End, this.dateTimePicker_05Begin.Value.AddMinutes(1.0));
			}
			if (dateTimePicker == this.dateTimePicker_05End && this.dateTimePicker_05Begin.Value.TimeOfDay >= this.dateTimePicker_05End.Value.TimeOfDay)
			{
				this.setTimePickerDisableEvent(this.dateTimePicker_05Begin, this.dateTimePicker_05End.Value.AddMinutes(-1.0));
			}
			DateTime value = this.dateTimePicker_05Begin.Value;
			DateTime value2 = this.dateTimePicker_05End.Value;
			if (!this.checkBox_Everyday.Checked)
			{
				this.lastFocusCell.SetDateTime(value, value2);
				// On a correction, show the cell's times in the pickers. The picker the user did
				// not edit is set silently; the edited one, if it differs, is assigned with the
				// handler attached, which re-enters this method to validate the corrected value.
				// If it already matches, the picker times are written back to the cell.
				if (!this.getTimeSliceWeek(this.lastFocusCell).checkTime(this.lastFocusCell, eTrend, flag))
				{
					if (flag)
					{
						this.setTimePickerDisableEvent(this.dateTimePicker_05End, this.lastFocusCell.end);
						if (this.dateTimePicker_05Begin.Value != this.lastFocusCell.begin)
						{
							this.dateTimePicker_05Begin.Value = this.lastFocusCell.begin;
						}
						else
						{
							this.lastFocusCell.SetDateTime(this.dateTimePicker_05Begin.Value, this.dateTimePicker_05End.Value);
						}
					}
					else
					{
						this.setTimePickerDisableEvent(this.dateTimePicker_05Begin, this.lastFocusCell.begin);
						if (this.dateTimePicker_05End.Value != this.lastFocusCell.end)
						{
							this.dateTimePicker_05End.Value = this.lastFocusCell.end;
						}
						else
						{
							this.lastFocusCell.SetDateTime(this.dateTimePicker_05Begin.Value, this.dateTimePicker_05End.Value);
						}
					}
				}
			}
			else
			{
				PuConf_TimeSliceV2.RectangleWeekData focusCell = this.lastFocusCell;
				// Unchecked during the loop and checked again at the end; the re-check raises
				// CheckedChanged and so calls the grid's SameSet.
				this.checkBox_Everyday.Checked = false;
				Array array = this.weekArray;
				// For every day, the same period takes the picker times and goes through that
				// day's checkTime. lastFocusCell points at each day's cell in turn, so it ends on
				// the last weekday in enum order, E_SATURDAY, whose corrected times the pickers
				// then show.
				for (int i = 0; i < array.Length; i++)
				{
					PuConf_TimeSlice.Enum_Week enum_Week = (PuConf_TimeSlice.Enum_Week)array.GetValue(i);
					this.lastFocusCell = this.getCellByCellDate(enum_Week.EnumToInt(), this.lastFocusCell.m_timeSliceDes.iPeriod);
					this.lastFocusCell.SetDateTime(value, value2);
					this.timeSliceWeekArray[enum_Week.EnumToInt()].checkTime(this.lastFocusCell, eTrend, flag);
					this.getCellByCellDate(enum_Week.EnumToInt(), this.lastFocusCell.m_timeSliceDes.iPeriod).SetDateTime(this.lastFocusCell.begin, this.lastFocusCell.end);
				}
				this.setTimePickerDisableEvent(this.dateTimePicker_05Begin, this.lastFocusCell.begin);
				this.setTimePickerDisableEvent(this.dateTimePicker_05End, this.lastFocusCell.end);
				this.checkBox_Everyday.Checked = true;
				// The originally focused cell is restored.
				this.lastFocusCell = focusCell;
			}
		}

		/// <summary>
		/// Cleans every cell of every day.
		/// </summary>
		private void button_clear_Click(object sender, EventArgs e)
		{
			PuConf_TimeSliceV2.RectangleWeekData[][] sliceCellArray = this.SliceCellArray;
			for (int i = 0; i < sliceCellArray.Length; i++)
			{
				PuConf_TimeSliceV2.RectangleWeekData[] array = sliceCellArray[i];
				PuConf_TimeSliceV2.RectangleWeekData[] array2 = array;
				for (int j = 0; j < array2.Length; j++)
				{
					PuConf_TimeSliceV2.RectangleWeekData rectangleWeekData = array2[j];
					if (rectangleWeekData != null)
					{
						rectangleWeekData.Clean();
					}
				}
			}
		}

		/// <summary>
		/// Clears everything first, then calls Fill on the FIRST period of each day; days without
		/// such a cell are skipped.
		/// </summary>
		private void button_fill_Click(object sender, EventArgs e)
		{
			this.button_clear_Click(null, null);
			Array array = this.weekArray;
			for (int i = 0; i < array.Length; i++)
			{
				PuConf_TimeSlice.Enum_Week week = (PuConf_TimeSlice.Enum_Week)array.GetValue(i);
				PuConf_TimeSliceV2.RectangleWeekData cellByCellDate = this.getCellByCellDate(week.EnumToInt(), PuConf_TimeSlice.Enum_Period.FIRST.EnumToInt());
				if (cellByCellDate != null)
				{
					cellByCellDate.Fill();
				}
			}
		}

		/// <summary>
		/// Translates the button, checkbox and caption texts. If the grid has not yet changed its
		/// language, it is then given the translated day names (7) and period names (6), each
		/// placed at its enum's int value.
		/// </summary>
		private void changeControlsLanguage()
		{
			this.changeControlLanguage(this.button_fill);
			this.changeControlLanguage(this.button_clear);
			this.changeControlLanguage(this.checkBox_Everyday);
			this.changeControlLanguage(this.label2);
			this.changeControlLanguage(this.label3);
			if (!this.puConf_TimeSliceInStance.isLanguageChanged)
			{
				string[] array = new string[7];
				Array array2 = this.weekArray;
				for (int i = 0; i < array2.Length; i++)
				{
					PuConf_TimeSlice.Enum_Week eWeek = (PuConf_TimeSlice.Enum_Week)array2.GetValue(i);
					array[eWeek.EnumToInt()] = eWeek.EnumTranslate();
				}
				string[] array3 = new string[6];
				Array array4 = this.periodArray;
				for (int j = 0; j < array4.Length; j++)
				{
					PuConf_TimeSlice.Enum_Period ePeriod = (PuConf_TimeSlice.Enum_Period)array4.GetValue(j);
					array3[ePeriod.EnumToInt()] = ePeriod.EnumTranslate();
				}
				this.puConf_TimeSliceInStance.changeLanguage(array, array3);
			}
		}

		/// <summary>
		/// Looks the text up under the key "&lt;control name&gt;.Ct" in the "puConf_TimeSlice"
		/// section, passing the current text along.
		/// </summary>
		private void changeControlLanguage(Control c)
		{
			c.Text = MultiLanguage.ConvertString("puConf_TimeSlice", c.Name + ".Ct", c.Text);
		}

		private void PuConf_TimeSlice_Load(object sender, EventArgs e)
		{
			MultiLanguage.ChangeFont(this);
		}

		/// <summary>
		/// Only a change to checked acts, by calling the grid's SameSet; unchecking does nothing
		/// here.
		/// </summary>
		private void checkBox_Everyday_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBox_Everyday.Checked)
			{
				this.puConf_TimeSliceInStance.SameSet();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Both pickers share one ValueChanged handler and both combos one
		/// SelectedIndexChanged handler; the constructor replaces the combos' placeholder items.
		/// </summary>
		private void InitializeComponent()
		{
			this.dateTimePicker_05End = new DateTimePicker();
			this.dateTimePicker_05Begin = new DateTimePicker();
			this.checkBox_Everyday = new CheckBox();
			this.label2 = new PuConf_TimeSlice.ContentLabel();
			this.label3 = new PuConf_TimeSlice.ContentLabel();
			this.groupBox_TimeSlice = new GroupBox();
			this.puConf_TimeSliceInStance = new PuConf_TimeSliceV2();
			this.comboBox_TimeDate = new ComboBox();
			this.comboBox_Week = new ComboBox();
			this.button_clear = new Button();
			this.button_fill = new Button();
			this.groupBox_TimeSlice.SuspendLayout();
			base.SuspendLayout();
			this.dateTimePicker_05End.CustomFormat = "HH:mm";
			this.dateTimePicker_05End.Format = DateTimePickerFormat.Custom;
			this.dateTimePicker_05End.Location = new Point(402, 19);
			this.dateTimePicker_05End.Name = "dateTimePicker_05End";
			this.dateTimePicker_05End.ShowUpDown = true;
			this.dateTimePicker_05End.Size = new Size(64, 21);
			this.dateTimePicker_05End.TabIndex = 91;
			this.dateTimePicker_05End.Value = new DateTime(2013, 11, 5, 0, 0, 0, 0);
			this.dateTimePicker_05End.ValueChanged += new EventHandler(this.dateTimePicker_05Begin_ValueChanged);
			this.dateTimePicker_05Begin.CustomFormat = "HH:mm";
			this.dateTimePicker_05Begin.Format = DateTimePickerFormat.Custom;
			this.dateTimePicker_05Begin.Location = new Point(268, 20);
			this.dateTimePicker_05Begin.Name = "dateTimePicker_05Begin";
			this.dateTimePicker_05Begin.ShowUpDown = true;
			this.dateTimePicker_05Begin.Size = new Size(60, 21);
			this.dateTimePicker_05Begin.TabIndex = 72;
			this.dateTimePicker_05Begin.Value = new DateTime(2013, 11, 6, 0, 0, 0, 0);
			this.dateTimePicker_05Begin.ValueChanged += new EventHandler(this.dateTimePicker_05Begin_ValueChanged);
			this.checkBox_Everyday.AutoSize = true;
			this.checkBox_Everyday.BackColor = Color.Transparent;
			this.checkBox_Everyday.Location = new Point(477, 22);
			this.checkBox_Everyday.Name = "checkBox_Everyday";
			this.checkBox_Everyday.Size = new Size(108, 16);
			this.checkBox_Everyday.TabIndex = 99;
			this.checkBox_Everyday.Text = "每天相同的设置";
			this.checkBox_Everyday.UseVisualStyleBackColor = false;
			this.checkBox_Everyday.CheckedChanged += new EventHandler(this.checkBox_Everyday_CheckedChanged);
			this.label2.AutoSize = true;
			this.label2.ePeriod = PuConf_TimeSlice.Enum_Period.FIRST;
			this.label2.eWeek = PuConf_TimeSlice.Enum_Week.E_SUNDAY;
			this.label2.Location = new Point(205, 23);
			this.label2.Name = "label2";
			this.label2.Size = new Size(59, 12);
			this.label2.TabIndex = 102;
			this.label2.Text = "起始时间:";
			this.label3.AutoSize = true;
			this.label3.ePeriod = PuConf_TimeSlice.Enum_Period.FIRST;
			this.label3.eWeek = PuConf_TimeSlice.Enum_Week.E_SUNDAY;
			this.label3.Location = new Point(337, 23);
			this.label3.Name = "label3";
			this.label3.Size = new Size(59, 12);
			this.label3.TabIndex = 102;
			this.label3.Text = "结束时间:";
			this.groupBox_TimeSlice.Controls.Add(this.puConf_TimeSliceInStance);
			this.groupBox_TimeSlice.Controls.Add(this.comboBox_TimeDate);
			this.groupBox_TimeSlice.Controls.Add(this.comboBox_Week);
			this.groupBox_TimeSlice.Controls.Add(this.label3);
			this.groupBox_TimeSlice.Controls.Add(this.label2);
			this.groupBox_TimeSlice.Controls.Add(this.checkBox_Everyday);
			this.groupBox_TimeSlice.Controls.Add(this.dateTimePicker_05Begin);
			this.groupBox_TimeSlice.Controls.Add(this.dateTimePicker_05End);
			this.groupBox_TimeSlice.Controls.Add(this.button_clear);
			this.groupBox_TimeSlice.Controls.Add(this.button_fill);
			this.groupBox_TimeSlice.Dock = DockStyle.Fill;
			this.groupBox_TimeSlice.FlatStyle = FlatStyle.System;
			this.groupBox_TimeSlice.Location = new Point(0, 0);
			this.groupBox_TimeSlice.Name = "groupBox_TimeSlice";
			this.groupBox_TimeSlice.Size = new Size(788, 293);
			this.groupBox_TimeSlice.TabIndex = 1;
			this.groupBox_TimeSlice.TabStop = false;
			this.puConf_TimeSliceInStance.Location = new Point(6, 47);
			this.puConf_TimeSliceInStance.Name = "puConf_TimeSliceInStance";
			this.puConf_TimeSliceInStance.Size = new Size(678, 240);
			this.puConf_TimeSliceInStance.TabIndex = 114;
			this.comboBox_TimeDate.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_TimeDate.FormattingEnabled = true;
			this.comboBox_TimeDate.Items.AddRange(new object[]
			{
				""
			});
			this.comboBox_TimeDate.Location = new Point(119, 18);
			this.comboBox_TimeDate.Name = "comboBox_TimeDate";
			this.comboBox_TimeDate.Size = new Size(72, 20);
			this.comboBox_TimeDate.TabIndex = 109;
			this.comboBox_TimeDate.SelectedIndexChanged += new EventHandler(this.comboBox_Week_SelectedIndexChanged);
			this.comboBox_Week.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_Week.FormattingEnabled = true;
			this.comboBox_Week.Items.AddRange(new object[]
			{
				""
			});
			this.comboBox_Week.Location = new Point(52, 18);
			this.comboBox_Week.Name = "comboBox_Week";
			this.comboBox_Week.Size = new Size(61, 20);
			this.comboBox_Week.TabIndex = 108;
			this.comboBox_Week.SelectedIndexChanged += new EventHandler(this.comboBox_Week_SelectedIndexChanged);
			this.button_clear.Location = new Point(695, 79);
			this.button_clear.Name = "button_clear";
			this.button_clear.Size = new Size(52, 23);
			this.button_clear.TabIndex = 113;
			this.button_clear.Text = "清除";
			this.button_clear.UseVisualStyleBackColor = true;
			this.button_clear.Click += new EventHandler(this.button_clear_Click);
			this.button_fill.Location = new Point(695, 50);
			this.button_fill.Name = "button_fill";
			this.button_fill.Size = new Size(52, 26);
			this.button_fill.TabIndex = 112;
			this.button_fill.Text = "填充";
			this.button_fill.UseVisualStyleBackColor = true;
			this.button_fill.Click += new EventHandler(this.button_fill_Click);
			base.AutoScaleMode = AutoScaleMode.None;
			base.Controls.Add(this.groupBox_TimeSlice);
			base.Name = "PuConf_TimeSlice";
			base.Size = new Size(788, 293);
			base.Load += new EventHandler(this.PuConf_TimeSlice_Load);
			this.groupBox_TimeSlice.ResumeLayout(false);
			this.groupBox_TimeSlice.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
