using System;
using System.IO;
using System.Windows.Forms;
using ElleVo;
using ElleVo.UserControlMnager;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Logs: the log section queries the server's logs through the left panel, the result page shows them,
    /// and the export writes them to an .xls workbook.
    /// </summary>
    [Collection("Manager")]
    public class LogTests
    {
        private readonly ManagerFixture m_manager;
        private readonly LogManageLeftSetting m_logLeft;
        private readonly ShowLogQurryResult m_result;

        public LogTests(ManagerFixture manager)
        {
            m_manager = manager;
            m_logLeft = manager.GlobalParam.globalPage.logLeft;
            m_result = manager.GlobalParam.globalPage.logQurryResult;
        }

        /// <summary>
        /// Queries one kind of log over a time range (today when none is given) for the target typed in the filter's box
        /// (all when none), as the left panel's query button does.
        /// </summary>
        private void query(bool deviceTab, int comboIndex, DateTime? from = null, DateTime? to = null, string target = "")
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_LOG);
            LogFilter filter = ManagerFixture.Field<LogFilter>(m_logLeft, "logFilter");
            filter.m_SearchTree.Controls.Find("textBoxSearch", true)[0].Text = target;
            filter.dateTimeSetStart.setValue(from ?? DateTime.Today);
            filter.dateTimeSetEnd.setValue(to ?? DateTime.Today.AddDays(1).AddSeconds(-1));
            TabControl tabs = ManagerFixture.Field<TabControl>(m_logLeft, "tabControlLog");
            tabs.SelectedIndex = deviceTab ? 0 : 1;
            ManagerFixture.Field<ComboBox>(m_logLeft, deviceTab ? "comboBoxDeviceLog" : "comboBoxUserLog").SelectedIndex = comboIndex;
            ManagerFixture.Call(m_logLeft, "buttonQuery_Click", null, EventArgs.Empty);
        }

        private static string cells(DataGridView grid)
        {
            string text = "";
            foreach (DataGridViewRow row in grid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    text += cell.Value + "|";
                }
                text += "\n";
            }
            return text;
        }

        // The users' login log lists the login of this Manager (admin, with its address).
        [Fact]
        public void UserLoginLogIsListed()
        {
            query(false, 0);
            DataGridView grid = ManagerFixture.Field<DataGridView>(m_result, "dataGridViewLoginLog");
            Assert.True(m_manager.WaitFor(() => grid.Rows.Count > 0), "login log rows; messages: " + string.Join(" ## ", m_manager.Messages));
            Assert.Contains("admin", cells(grid));
            Assert.Contains("127.0.0.1", cells(grid));
        }

        // The operation log holds what this Manager did (the login tests' changes land there), and none
        // for a target that nothing was done to.
        [Fact]
        public void OperationLogIsListedAndExported()
        {
            // an operation of our own: a user group added through the user section's menu
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_USER);
            m_manager.DialogHandlers[typeof(FormAddGroup)] = form =>
            {
                ManagerFixture.Field<TextBox>(form, "textBoxGroupId").Text = "G_LOG";
                ManagerFixture.Field<TextBox>(form, "textBoxGroupName").Text = "Log group";
                ManagerFixture.Call(form, "buttonOK_Click", null, EventArgs.Empty);
            };
            ManagerFixture.Call(m_manager.GlobalParam.globalPage.userLeft, "toolStripMenuItemAddGroup_Click", null, EventArgs.Empty);
            m_manager.Pump(500);

            query(false, 1);
            DataGridView grid = ManagerFixture.Field<DataGridView>(m_result, "dataGridViewOperationLog");
            Assert.True(m_manager.WaitFor(() => grid.Rows.Count > 0), "operation log rows");
            // the newest operations are on the last page
            ManagerFixture.Call(m_result, "buttonPage_Click", ManagerFixture.Field<Button>(m_result, "buttonPagefear"), EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => cells(grid).Contains("G_LOG")), "G_LOG on the last page");
            int rows = int.Parse((string)grid.Rows[grid.Rows.Count - 1].Cells[0].Value);

            // export: the export window asks the server for every page and writes the workbook
            string path = Path.Combine(Path.GetTempPath(), "ElleVoLog_" + Guid.NewGuid().ToString("N") + ".xls");
            m_manager.KeepDialogs.Add(typeof(FormLogExportStatus));
            try
            {
                FileStream file = new FileStream(path, FileMode.Create);
                FormLogExportStatus export = new FormLogExportStatus(m_result, file);
                runExport("m_logExportStatus", export);

                using (FileStream read = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    HSSFWorkbook book = new HSSFWorkbook(read);
                    ISheet sheet = book.GetSheetAt(0);
                    Assert.True(sheet.LastRowNum >= rows, "rows in the workbook: " + sheet.LastRowNum + " < " + rows);
                    Assert.Contains("admin", sheet.GetRow(1).GetCell(4).StringCellValue);
                }
            }
            finally
            {
                m_manager.KeepDialogs.Remove(typeof(FormLogExportStatus));
                File.Delete(path);
            }

            // An operation log for a target that nothing was done to, or that ends before today, is empty
            query(false, 1, target: "G_NONE");
            m_manager.Pump(500);
            Assert.Equal(0, grid.Rows.Count);
            query(false, 1, DateTime.Today.AddDays(-2), DateTime.Today.AddSeconds(-1));
            m_manager.Pump(500);
            Assert.Equal(0, grid.Rows.Count);
        }

        // The 257 operations of February 2024 exported: the last one is written too (at 256 of them the export
        // is at 99.6%, which must not end it)
        [Fact]
        public void EveryOperationOfAMonthIsExported()
        {
            query(false, 1, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29, 23, 59, 59));
            DataGridView grid = ManagerFixture.Field<DataGridView>(m_result, "dataGridViewOperationLog");
            Assert.True(m_manager.WaitFor(() => grid.Rows.Count == 20), "operations of February 2024");
            string path = Path.Combine(Path.GetTempPath(), "ElleVoLog_" + Guid.NewGuid().ToString("N") + ".xls");
            m_manager.KeepDialogs.Add(typeof(FormLogExportStatus));
            try
            {
                FormLogExportStatus export = new FormLogExportStatus(m_result, new FileStream(path, FileMode.Create));
                runExport("m_logExportStatus", export);
                ISheet sheet = sheetOf(path);
                Assert.Equal(257, sheet.LastRowNum);
                Assert.Equal("257", text(sheet, 257, 0));
            }
            finally
            {
                m_manager.KeepDialogs.Remove(typeof(FormLogExportStatus));
                File.Delete(path);
            }
        }

        /// <summary>
        /// Runs an export window to its end (it closes itself when all pages are in), at most 15 s.
        /// </summary>
        // The result page holds the export form in its field while the form runs, as the page's own export does.
        private void runExport(string field, Form export)
        {
            System.Reflection.FieldInfo exportField = m_result.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            exportField.SetValue(m_result, export);
            Timer guard = new Timer();
            guard.Interval = 15000;
            guard.Tick += (s, e) => { guard.Stop(); export.Close(); };
            guard.Start();
            export.ShowDialog();
            guard.Stop();
            exportField.SetValue(m_result, null);
        }

        private static ISheet sheetOf(string path)
        {
            using (FileStream read = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return new HSSFWorkbook(read).GetSheetAt(0);
            }
        }

        private static string text(ISheet sheet, int row, int column)
        {
            IRow r = sheet.GetRow(row);
            return r == null || r.GetCell(column) == null ? null : r.GetCell(column).StringCellValue;
        }

        // The device login log of a month lists the device's 22 logins 20 to a page; the page buttons
        // and the jump move through the pages (a page past the last goes to the last), 50 to a page shows them all;
        // another device typed in the target box has none.
        [Fact]
        public void DeviceLoginLogPagesAndJumps()
        {
            query(true, 0, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31, 23, 59, 59));
            DataGridView grid = ManagerFixture.Field<DataGridView>(m_result, "dataGridViewLoginLog");
            NumericUpDown page = ManagerFixture.Field<NumericUpDown>(m_result, "numericUpDown_CurrentPage");
            Label pages = ManagerFixture.Field<Label>(m_result, "labelTotalPage");
            Assert.True(m_manager.WaitFor(() => grid.Rows.Count == 20), "first page: " + grid.Rows.Count);
            Assert.Equal("2", pages.Text);
            Assert.Equal("1", grid.Rows[0].Cells[0].Value);
            Assert.Equal("PU_0004", grid.Rows[0].Cells[1].Value);
            Assert.Equal("Depot camera", grid.Rows[0].Cells[2].Value);

            Action<string> press = name => ManagerFixture.Call(m_result, "buttonPage_Click", ManagerFixture.Field<Button>(m_result, name), EventArgs.Empty);
            press("buttonPageUp");
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal(2, page.Value);
            Assert.Equal("21", grid.Rows[0].Cells[0].Value);
            press("buttonPageUp");
            Assert.Equal(2, page.Value);
            press("buttonAhead");
            Assert.Equal(20, grid.Rows.Count);
            press("buttonPagefear");
            Assert.Equal(2, grid.Rows.Count);

            page.Value = 1;
            ManagerFixture.Call(m_result, "button_Jump_Click", null, EventArgs.Empty);
            Assert.Equal(20, grid.Rows.Count);
            page.Value = 9;
            ManagerFixture.Call(m_result, "button_Jump_Click", null, EventArgs.Empty);
            Assert.Equal(2, page.Value);
            Assert.Equal(2, grid.Rows.Count);

            ManagerFixture.Call(m_result, "labelItemsPerP_Click", ManagerFixture.Field<Label>(m_result, "label50perP_"), EventArgs.Empty);
            Assert.Equal("1", pages.Text);
            Assert.Equal(22, grid.Rows.Count);
            ManagerFixture.Call(m_result, "labelItemsPerP_Click", ManagerFixture.Field<Label>(m_result, "label20perP_"), EventArgs.Empty);

            // The logins of the device typed in the target box only
            query(true, 0, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31, 23, 59, 59), "PU_0001");
            m_manager.Pump(500);
            Assert.Equal(0, grid.Rows.Count);
        }

        // The device login log of a month exported day by day (a login over midnight split at 23:59:59,
        // each day with its total) and the monthly report of the devices' online time per day and month.
        [Fact]
        public void DeviceLoginsAreExportedDayByDayAndMonthly()
        {
            query(true, 0, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31, 23, 59, 59));
            DataGridView grid = ManagerFixture.Field<DataGridView>(m_result, "dataGridViewLoginLog");
            Assert.True(m_manager.WaitFor(() => grid.Rows.Count > 0), "login log of January 2024");
            string daily = Path.Combine(Path.GetTempPath(), "ElleVoDaily_" + Guid.NewGuid().ToString("N") + ".xls");
            string monthly = Path.Combine(Path.GetTempPath(), "ElleVoMonthly_" + Guid.NewGuid().ToString("N") + ".xls");
            m_manager.KeepDialogs.Add(typeof(FormPuLoginLogExportStatus));
            m_manager.KeepDialogs.Add(typeof(FormPuLoginLogMonthExportStatus));
            try
            {
                FormPuLoginLogExportStatus export = new FormPuLoginLogExportStatus(m_manager.GlobalParam, m_result, daily);
                runExport("m_formPuLoginLogExportStatus", export);

                ISheet sheet = sheetOf(daily);
                Assert.Equal("PU_0004", text(sheet, 1, 1));
                Assert.Equal("Depot camera", text(sheet, 1, 2));
                string all = "";
                for (int i = 0; i <= sheet.LastRowNum; i++)
                {
                    all += text(sheet, i, 0) + "|" + text(sheet, i, 8) + "\n";
                }
                Assert.Contains(new DateTime(2024, 1, 1).ToShortDateString() + "  总上线时长  00 02:00:00s", all);
                Assert.Contains(new DateTime(2024, 1, 22).ToShortDateString() + "  总上线时长  00 01:59:59s", all);
                Assert.Contains(new DateTime(2024, 1, 23).ToShortDateString() + "  总上线时长  00 02:00:00s", all);
                Assert.Contains("23|00 02:00:00s", all);
                Assert.Equal(1 + 2 * 23, sheet.LastRowNum + 1);

                m_logLeft.exportMonthReport(monthly);
                sheet = sheetOf(monthly);
                Assert.Equal("设备在线时长月度报表", sheet.SheetName);
                int first = -1;
                for (int i = 1; i <= sheet.LastRowNum && first < 0; i++)
                {
                    if (text(sheet, i, 1) == "Depot camera")
                    {
                        first = i;
                    }
                }
                Assert.True(first > 0, "rows of Depot camera");
                Assert.Equal("2024.1.1", text(sheet, first, 2));
                Assert.Equal("00 02:00:00s", text(sheet, first, 3));
                Assert.Equal("00 01:59:59s", text(sheet, first + 21, 3));
                Assert.Equal("00 02:00:00s", text(sheet, first + 22, 3));
                Assert.Equal("00 00:00:00s", text(sheet, first + 23, 3));
                Assert.Equal("全月在线总时长", text(sheet, first + 31, 1));
                Assert.Equal("01 21:59:59s", text(sheet, first + 31, 3));
            }
            finally
            {
                m_manager.KeepDialogs.Remove(typeof(FormPuLoginLogExportStatus));
                m_manager.KeepDialogs.Remove(typeof(FormPuLoginLogMonthExportStatus));
                File.Delete(daily);
                File.Delete(monthly);
            }
        }

        // The 513 logins of February 2024: a page past the two chunks the result page keeps shows its own
        // rows, and the export writes every login, each day with its total
        [Fact]
        public void ManyDeviceLoginsArePagedAndExported()
        {
            query(true, 0, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29, 23, 59, 59));
            DataGridView grid = ManagerFixture.Field<DataGridView>(m_result, "dataGridViewLoginLog");
            NumericUpDown page = ManagerFixture.Field<NumericUpDown>(m_result, "numericUpDown_CurrentPage");
            Assert.True(m_manager.WaitFor(() => grid.Rows.Count == 20), "logins of February 2024");
            foreach (int p in new[] { 11, 21 })
            {
                page.Value = p;
                ManagerFixture.Call(m_result, "button_Jump_Click", null, EventArgs.Empty);
                string first = ((p - 1) * 20 + 1).ToString();
                Assert.True(m_manager.WaitFor(() => grid.Rows.Count == 20 && (string)grid.Rows[0].Cells[0].Value == first),
                    "page " + p + " starts at " + grid.Rows[0].Cells[0].Value);
            }
            Assert.Equal(new DateTime(2024, 2, 1).AddMinutes(80 * 400).ToString(), grid.Rows[0].Cells[6].Value);

            string daily = Path.Combine(Path.GetTempPath(), "ElleVoDaily_" + Guid.NewGuid().ToString("N") + ".xls");
            m_manager.KeepDialogs.Add(typeof(FormPuLoginLogExportStatus));
            try
            {
                FormPuLoginLogExportStatus export = new FormPuLoginLogExportStatus(m_manager.GlobalParam, m_result, daily);
                runExport("m_formPuLoginLogExportStatus", export);
                // the header, 513 logins and the totals of 29 days
                Assert.Equal(1 + 513 + 29, sheetOf(daily).LastRowNum + 1);
            }
            finally
            {
                m_manager.KeepDialogs.Remove(typeof(FormPuLoginLogExportStatus));
                File.Delete(daily);
            }
        }
    }
}
