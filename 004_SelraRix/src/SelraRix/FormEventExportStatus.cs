/*
 * Exports a grid to an .xls workbook built with NPOI on the caller's stream, doing all the work in
 * the Shown handler on the UI thread. It writes the header texts in row 0, then one row of cell
 * strings per grid row, and updates the progress and pumps messages after each row. At the end it
 * writes the workbook and closes both the stream and itself, so the caller must not use the stream
 * afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace SelraRix
{
    /// <summary>
    /// 导出进度: writes the rows of a grid, headers first, into an .xls sheet on the given stream,
    /// showing the progress, and closes itself (and the stream) when done.
    /// </summary>
    public class FormEventExportStatus : Form
    {
        private DataGridView m_dataGridView;
        private Stream m_stream;
        private ProgressBar progressBar;
        private Label labelPercent;

        public FormEventExportStatus(DataGridView dataGridView, Stream stream)
        {
            m_dataGridView = dataGridView;
            m_stream = stream;
            InitializeComponent();
            MultiLanguage.ReadConvertString(this);
        }

        private void FormEventExportStatus_Shown(object sender, EventArgs e)
        {
            HSSFWorkbook workBook = new HSSFWorkbook();
            ISheet sheet = workBook.CreateSheet("Sheet1");
            IRow header = sheet.CreateRow(0);
            for (int col = 0; col < m_dataGridView.ColumnCount; col++)
            {
                header.CreateCell(col).SetCellValue(m_dataGridView.Columns[col].HeaderText);
            }
            int rowCount = m_dataGridView.Rows.Count;
            for (int i = 0; i < rowCount; i++)
            {
                IRow row = sheet.CreateRow(i + 1);
                for (int col = 0; col < m_dataGridView.ColumnCount; col++)
                {
                    object value = m_dataGridView.Rows[i].Cells[col].Value;
                    // Null cells become empty strings, and every other value is written as its
                    // text.
                    row.CreateCell(col).SetCellValue(value == null ? "" : value.ToString());
                }
                // Integer percent of rows done: 3 of 8 rows gives 300/8 = 37; with no rows the
                // loop never runs, so there is no division.
                int percent = (i + 1) * 100 / rowCount;
                progressBar.Value = percent;
                labelPercent.Text = percent + "%";
                Application.DoEvents();
            }
            workBook.Write(m_stream);
            m_stream.Close();
            this.Close();
        }

        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.labelPercent = new Label();
            this.SuspendLayout();
            this.progressBar.Location = new System.Drawing.Point(12, 16);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(260, 20);
            this.labelPercent.AutoSize = true;
            this.labelPercent.Location = new System.Drawing.Point(278, 20);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Text = "0%";
            this.ClientSize = new System.Drawing.Size(320, 52);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelPercent);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEventExportStatus";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "导出";
            this.Shown += new EventHandler(this.FormEventExportStatus_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
