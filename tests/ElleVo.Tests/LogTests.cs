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
    /// Logs (issue 8): the log section queries the server's logs through the left panel, the result page shows them,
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

        private void query(bool deviceTab, int comboIndex)
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_LOG);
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

        // Job 33: the users' login log lists the login of this Manager (admin, with its address).
        [Fact]
        public void UserLoginLogIsListed()
        {
            query(false, 0);
            DataGridView grid = ManagerFixture.Field<DataGridView>(m_result, "dataGridViewLoginLog");
            Assert.True(m_manager.WaitFor(() => grid.Rows.Count > 0), "login log rows; messages: " + string.Join(" ## ", m_manager.Messages));
            Assert.Contains("admin", cells(grid));
            Assert.Contains("127.0.0.1", cells(grid));
        }

        // Job 33: the operation log holds what this Manager did (the login tests' changes land there).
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
            Assert.Contains("G_LOG", cells(grid));
            int rows = grid.Rows.Count;

            // export: the export window asks the server for every page and writes the workbook
            string path = Path.Combine(Path.GetTempPath(), "ElleVoLog_" + Guid.NewGuid().ToString("N") + ".xls");
            m_manager.KeepDialogs.Add(typeof(FormLogExportStatus));
            try
            {
                FileStream file = new FileStream(path, FileMode.Create);
                FormLogExportStatus export = new FormLogExportStatus(m_result, file);
                m_result.GetType().GetField("m_logExportStatus", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(m_result, export);
                Timer guard = new Timer();
                guard.Interval = 15000;
                guard.Tick += (s, e) => { guard.Stop(); export.Close(); };
                guard.Start();
                export.ShowDialog();
                guard.Stop();
                m_result.GetType().GetField("m_logExportStatus", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(m_result, null);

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
        }
    }
}
