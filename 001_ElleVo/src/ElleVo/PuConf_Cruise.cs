/*
 * Edits one cruise path of a PTZ unit. The left list shows the unit's preset points, and the right
 * grid holds the ordered cruise points, each with a stop time and a speed. One constructor starts
 * an empty path at a given index; the other loads an existing PuCruiseLine into the grid. Buttons
 * add, remove and reorder grid rows, and cell edits are limited to digits and then range-checked.
 * Setting the path validates the name and rows, then sends a NetCommand whose callback,
 * setPuPtzCruiseLine, rebuilds the cruise struct from the grid and name box, copies it to
 * unmanaged memory and calls PTZControl.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SelraRix;
using static SelraRix.Event;
using static SelraRix.NetworkCmdSend;


namespace ElleVo
{
    public partial class PuConf_Cruise : Form
    {
        /// <summary>
        /// Set only by the constructor that takes an existing path; with the other constructor it
        /// stays null, and refreshCruiseLinePoints is never called.
        /// </summary>
        private PuCruiseLine m_puCruiseLine;
        private ManagerGlobalParam m_globalParam;
        private PuPtz m_puPtz;
        /// <summary>
        /// Stop time, in seconds, given to newly added rows and restored when a stop-time cell does
        /// not parse.
        /// </summary>
        private const int DEFAULT_STOP_TIME = 60;
        private const int DEFAULT_PTZ_SPEED = 7;
        /// <summary>
        /// Upper bound for the speed column, and also the value written back when a speed is out of
        /// range.
        /// </summary>
        private const int MAX_PTZ_SPEED = 15;

        /// <summary>
        /// Holds the editing control most recently shown by the grid; it is reassigned on every
        /// EditingControlShowing.
        /// </summary>
        public DataGridViewTextBoxEditingControl CellEdit;

        /// <summary>
        /// For a path with no saved points: index is zero-based and shown one-based, so index 0
        /// appears as "1". m_puPtz must be set before refreshPresetPoints, which reads its
        /// presetArray.
        /// </summary>
        public PuConf_Cruise(ManagerGlobalParam global, PuPtz ptz, int index)
        {
            m_globalParam = global;
            m_puPtz = ptz;
            InitializeComponent();
            labelCruiseLineNo.Text = (index + 1).ToString();
            refreshPresetPoints();
        }

        public PuConf_Cruise(ManagerGlobalParam global, PuCruiseLine cruiseLine)
        {
            m_globalParam = global;
            m_puCruiseLine = cruiseLine;
            InitializeComponent();
            // The path number label is later parsed back in setPuPtzCruiseLine as the zero-based
            // path index, so its text must remain a plain number.
            labelCruiseLineNo.Text = (cruiseLine.index + 1).ToString();

            tNumEditBoxCruiseLineName.Text = cruiseLine.name;
            // The PTZ is taken from the path's parent before both refresh calls, because both of
            // them iterate its presetArray.
            m_puPtz = cruiseLine.parent;
            refreshPresetPoints();
            refreshCruiseLinePoints();
        }

        /// <summary>
        /// Shows each preset as its one-based number and name. The add button copies this text
        /// straight into grid column 0, which is why that column holds one-based numbers.
        /// </summary>
        private void refreshPresetPoints()
        {
            listViewPreset.Items.Clear();

            foreach (PuPresetPoint preset in m_puPtz.presetArray)
            {
                listViewPreset.Items.Add(new ListViewItem(new string[]{
                    (preset.index + 1).ToString(),
                    preset.name
                }));
            }
        }

        /// <summary>
        /// Resolves each point's preset name by a linear search over the presets; the last match
        /// wins, and an unknown preset leaves the name empty. Rows.Insert throws if
        /// cruisePoint.index exceeds the rows already present, so points with indexes 0, 1, 2
        /// arriving in that order simply append.
        /// </summary>
        private void refreshCruiseLinePoints()
        {
            int displayRow = 0;
            dataGridViewCruiseLine.Rows.Clear();

            foreach (PuCruisePoint cruisePoint in m_puCruiseLine.cruisePoints)
            {
                string presetName = "";
                foreach (PuPresetPoint preset in m_puPtz.presetArray)
                {
                    if (preset.index == cruisePoint.presetIdx)
                    {
                        presetName = preset.name;
                    }
                }
                displayRow++;
                // The counter is raised before the insert, so the 33rd point returns early and the
                // grid keeps at most 32 rows.
                if (displayRow > 32)
                    return;
                dataGridViewCruiseLine.Rows.Insert(cruisePoint.index,new string[]{
                    (cruisePoint.presetIdx + 1).ToString(),
                    presetName,
                    cruisePoint.duration.ToString(),
                    cruisePoint.speed.ToString()
                });
            }

        }

        private void buttonAddPresetToCruiseLine_Click(object sender, EventArgs e)
        {
            if (listViewPreset.SelectedItems.Count == 0)
            {
                return;
            }

            // 32 is the same row limit used when loading and when the end marker is written in
            // setPuPtzCruiseLine.
            if(dataGridViewCruiseLine.Rows.Count >= 32)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "一条巡航路径最多只能包含") + 32.ToString() + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "个预置点"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            // Only the text of the two subitems is read, giving the number and the name; the stop
            // time and speed start at their defaults.
            ListViewItem item = (ListViewItem)listViewPreset.Items[listViewPreset.SelectedItems[0].Index].Clone();
            dataGridViewCruiseLine.Rows.Add(new string[]{
                        item.SubItems[0].Text, 
                        item.SubItems[1].Text, 
                        DEFAULT_STOP_TIME.ToString(), 
                        DEFAULT_PTZ_SPEED.ToString()
                    });
        }

        private void dataGridViewCruiseLine_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the stop-time (2) and speed (3) columns are checked; a RowIndex of -1 belongs
            // to the header row.
            if (e.ColumnIndex != 2 && e.ColumnIndex != 3 || e.RowIndex < 0)
            {
                return;
            }

            // Assigning a cell's Value inside this handler raises CellValueChanged again, so every
            // corrected value passes through this check once more.
            string destString = (string)dataGridViewCruiseLine.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

            try
            {
                int number = Int32.Parse(destString);
                if (number > Int16.MaxValue)
                {
                    dataGridViewCruiseLine.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Int16.MaxValue;
                }
                // Example: a speed of 20 shows the message and writes "15"; the re-entry then
                // parses 15 and accepts it. A speed of 0 is also replaced by 15, not by the
                // default.
                if (e.ColumnIndex == 3)
                {
                    if (number > MAX_PTZ_SPEED || number < 1)
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "云台速度最低为1最高为") + MAX_PTZ_SPEED.ToString(), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        dataGridViewCruiseLine.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = MAX_PTZ_SPEED.ToString();
                    }
                }
            }
            catch
            {
                // Reached when Parse throws, for instance on an empty cell whose Value is null.
                // Such a cell is reset to 60 for stop time or 7 for speed.
                if (e.ColumnIndex == 2)
                {
                    dataGridViewCruiseLine.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = DEFAULT_STOP_TIME.ToString();
                }

                if (e.ColumnIndex == 3)
                {
                    dataGridViewCruiseLine.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = DEFAULT_PTZ_SPEED.ToString();
                }
            }
        }

        /// <summary>
        /// Removes every selected row; any exception raised by a removal is swallowed so the loop
        /// continues.
        /// </summary>
        private void buttonDelPresetFromCuriseLine_Click(object sender, EventArgs e)
        {
            if (dataGridViewCruiseLine.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in dataGridViewCruiseLine.SelectedRows)
                {
                    try
                    {
                        dataGridViewCruiseLine.Rows.Remove(row);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Moves the single selected row one place up by copying its four cell strings, removing
        /// the row and reinserting it at index-1. Example: with row 2 selected, it is removed and
        /// reinserted at 1, and row 1 is reselected.
        /// </summary>
        private void buttonCruisePointUp_Click(object sender, EventArgs e)
        {
            if (dataGridViewCruiseLine.SelectedRows.Count != 1 || dataGridViewCruiseLine.Rows.Count < 2)
            {
                return;
            }

            int index = dataGridViewCruiseLine.SelectedRows[0].Index;

            if (index <= 0)
            {
                return;
            }

            string[] itemStrings = new string[]{
                (string)dataGridViewCruiseLine.SelectedRows[0].Cells[0].Value,
                (string)dataGridViewCruiseLine.SelectedRows[0].Cells[1].Value,
                (string)dataGridViewCruiseLine.SelectedRows[0].Cells[2].Value,
                (string)dataGridViewCruiseLine.SelectedRows[0].Cells[3].Value
            };
            dataGridViewCruiseLine.Rows.RemoveAt(index);
            dataGridViewCruiseLine.Rows.Insert(index - 1, itemStrings);
            dataGridViewCruiseLine.ClearSelection();
            dataGridViewCruiseLine.Rows[index - 1].Selected = true;
        }

        /// <summary>
        /// Mirror of the up move. Because index &lt; Count-1 before removal, index+1 is at most the
        /// reduced count, so Insert is valid. Example: with 3 rows and row 1 selected, removal
        /// leaves 2 rows and the copy is inserted at 2, the end.
        /// </summary>
        private void buttonCruisePointDown_Click(object sender, EventArgs e)
        {
            if (dataGridViewCruiseLine.SelectedRows.Count != 1 || dataGridViewCruiseLine.Rows.Count < 2)
            {
                return;
            }

            int index = dataGridViewCruiseLine.SelectedRows[0].Index;

            if (index >= dataGridViewCruiseLine.Rows.Count - 1)
            {
                return;
            }

            string[] itemStrings = new string[]{
                (string)dataGridViewCruiseLine.SelectedRows[0].Cells[0].Value,
                (string)dataGridViewCruiseLine.SelectedRows[0].Cells[1].Value,
                (string)dataGridViewCruiseLine.SelectedRows[0].Cells[2].Value,
                (string)dataGridViewCruiseLine.SelectedRows[0].Cells[3].Value
            };
            dataGridViewCruiseLine.Rows.RemoveAt(index);
            dataGridViewCruiseLine.Rows.Insert(index + 1, itemStrings);
            dataGridViewCruiseLine.ClearSelection();
            dataGridViewCruiseLine.Rows[index + 1].Selected = true;
        }

        private void buttonSetCruiseLine_Click(object sender, EventArgs e)
        {
            // The trimmed name is written back to the box, so the callback sees the same text that
            // was validated here.
            tNumEditBoxCruiseLineName.Text = tNumEditBoxCruiseLineName.Text.Trim();

            if (tNumEditBoxCruiseLineName.Text.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "巡航路径名称不能为空"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            // The limit of 31 UTF-8 bytes matches the MaxByteLength of the name box; multi-byte
            // characters count for more than one byte.
            if (Encoding.UTF8.GetBytes(tNumEditBoxCruiseLineName.Text).Length > 31)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "巡航路径名称太长"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            if (dataGridViewCruiseLine.RowCount == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "巡航路径不能为空"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            NetCommand cmd = new NetCommand();
            cmd.commandType = (int)PuConfigs.CONFIG_FUNCTIONS.FUNC_PTZ_KEY;
            cmd.commandOper = 0;

            //获取后置云台信息后执行下一步
            PuPtz puPtz = m_globalParam.garnemexSession.getPtz(m_globalParam.garnemexSession.DefaultSessionName, m_puPtz.parent.id, m_puPtz.ptzIndex);
            if (puPtz != null)
            {
                cmd.commandData = puPtz;
                cmd.pu = m_puPtz.parent;
                // The command carries this method as its send function; the sender later calls it
                // to perform the actual PTZ request.
                cmd.sendFunction = new NetCommand.SndCommandFunc(this.setPuPtzCruiseLine);

                m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            }
            Close();
        }

        private object setPuPtzCruiseLine(Object obj)
        {
            // The result starts as an error code, so a missing session is reported as a failure.
            int result = (int)(BVSDKAdapter.MESSAGE_ID.BV_ECODE_ERROR);
            IntPtr pCruiseData = IntPtr.Zero;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                GARNEMEX_PUCFG_PTZControl ptzControl = new GARNEMEX_PUCFG_PTZControl();
                ptzControl.iPTZCommand = (int)GARNEMEX_PUCFG_PTZControl.PTZ_ControlCommand.BVC_PTZC_CRUISE_SET;
                ptzControl.iParam1 = int.Parse(labelCruiseLineNo.Text) - 1; //巡航路径号从1开始
                GARNEMEX_PUCFG_Cruise gorup = new GARNEMEX_PUCFG_Cruise();
                gorup.init();


                gorup.iIndex = ptzControl.iParam1;
                gorup.szName =tNumEditBoxCruiseLineName.Text.Trim();

                // Each grid row becomes one cruise point: duration from column 2, preset from
                // column 0 converted back to zero-based, and speed from column 3.
                for (int i = 0; i < dataGridViewCruiseLine.Rows.Count; i++)
                {
                    gorup.stPoints[i] = new GARNEMEX_PUCFG_CruisePoint();
                    gorup.stPoints[i].iDuration = int.Parse((string)dataGridViewCruiseLine.Rows[i].Cells[2].Value);
                    gorup.stPoints[i].iPreset = (short)(short.Parse((string)dataGridViewCruiseLine.Rows[i].Cells[0].Value) - 1); // pu端预置点编号实际是n-1
                    gorup.stPoints[i].iSpeed = short.Parse((string)dataGridViewCruiseLine.Rows[i].Cells[3].Value);
                }

                // With fewer than 32 rows, the slot after the last point gets preset -1. Example:
                // 3 rows mark stPoints[3]. A full 32-row path has no marker.
                if (dataGridViewCruiseLine.Rows.Count < 32)//最后的预置点
                {
                    gorup.stPoints[dataGridViewCruiseLine.Rows.Count].iPreset = -1;
                }

                // Unmanaged memory is sized to the struct and passed through iParam2. It is freed
                // here only on the failure path; when there is no session the pointer is still
                // IntPtr.Zero, which FreeHGlobal ignores.
                pCruiseData = Marshal.AllocHGlobal(Marshal.SizeOf(gorup));
                Marshal.StructureToPtr(gorup, pCruiseData, true);

                ptzControl.iParam2 = pCruiseData;

                result = (int)m_globalParam.interfaceToCu.PTZControl(
                    m_globalParam.garnemexSession.DefaultSession.session,
                    m_puPtz.parent.id,
                    m_puPtz.ptzIndex,
                    ptzControl);
            }
            if (!BVSDKAdapter.SUCCEEDED(result))
            {
                string body = MultiLanguage.ConvertString("SHOW_BOX_MSG",
                                       "SET_CRUISE_PATH_FAIL",
                                       "设置巡航路径失败");

                EventRecord ev = new EventRecord(body); 

                m_globalParam.cuToInterface.showMessageBox(ev,CuToInterface.SHOW_MSG_TYPE.MSG_BOX);

                Marshal.FreeHGlobal(pCruiseData);

                return (int)NetCommandReturn.CNT_RETURN_ERROR;
            }

            // the set's reply (procControlResult's sendDone) finishes the command
            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        #region 输入验证
        private void cell_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only the digits 0 to 9 and backspace (char 8); every other key is
            // marked handled and dropped.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        private void dataGridViewCruiseLine_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            CellEdit = (DataGridViewTextBoxEditingControl)e.Control;

            // Selecting the whole text means the first keystroke replaces the old value instead of
            // appending to it.
            CellEdit.SelectAll();
            CellEdit.KeyPress += new KeyPressEventHandler(cell_KeyPress);
        }
        #endregion
        #region 界面多语言
        /// <summary>
        /// Runs at load time, once the designer layout is built, so the translated strings
        /// overwrite the designer text.
        /// </summary>
        private void PuConf_Cruise_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// ListView column headers are translated separately by key, after the translation pass
        /// over the whole form, and the font is changed last.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);

            columnHeader3.Text = MultiLanguage.ConvertString("PuConf_Cruise", "columnHeader3.ColHeader");
            columnHeader4.Text = MultiLanguage.ConvertString("PuConf_Cruise", "columnHeader4.ColHeader");

            MultiLanguage.ChangeFont(this);
        }
        #endregion
    }
}
