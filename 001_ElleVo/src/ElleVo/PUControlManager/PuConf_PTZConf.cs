/*
 * Shows a PTZ unit's serial parameters, presets and cruise lines in three side-by-side lists, and
 * opens modal dialogs to add or modify presets and cruise lines. setPtz stores the unit and
 * enables the page. onGetPtzInfo rebuilds all three lists and stores each preset or cruise object
 * in its row's Tag, which the modify buttons later pass to the dialog. The add buttons pick the
 * lowest index the unit does not yet use before opening the dialog. Indices are zero-based in the
 * objects and one-based on screen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo
{
    /// <summary>
    /// 云台页：云台参数，预置点列表（新增、修改用 PuConf_Preset），巡航线列表（新增、修改用 PuConf_Cruise）
    /// </summary>
    public class PuConf_PTZConf : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private PuPtz m_ptz;
        private ListView listViewAttr;
        private ListView listViewPreset;
        private ListView listViewCruise;
        private Button buttonAddPreset;
        private Button buttonModPreset;
        private Button buttonAddCruise;
        private Button buttonModCruise;

        public PuConf_PTZConf(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent();
        }

        /// <summary>
        /// Three equal columns hold parameters, presets and cruise lines. The second row is a fixed
        /// 32-pixel strip holding button bars under the preset and cruise lists only; the parameter
        /// column gets none.
        /// </summary>
        private void InitializeComponent()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 3;
            table.RowCount = 2;
            for (int i = 0; i < 3; i++)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3F));
            }
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            listViewAttr = newList("listViewAttr", "参数", "值");
            listViewPreset = newList("listViewPreset", "预置点号", "名称");
            listViewCruise = newList("listViewCruise", "巡航线号", "名称");
            buttonAddPreset = newButton("buttonAddPreset", "添加预置点", buttonAddPreset_Click);
            buttonModPreset = newButton("buttonModPreset", "修改预置点", buttonModPreset_Click);
            buttonAddCruise = newButton("buttonAddCruise", "添加巡航线", buttonAddCruise_Click);
            buttonModCruise = newButton("buttonModCruise", "修改巡航线", buttonModCruise_Click);
            FlowLayoutPanel presetButtons = new FlowLayoutPanel();
            presetButtons.Dock = DockStyle.Fill;
            presetButtons.Controls.Add(buttonAddPreset);
            presetButtons.Controls.Add(buttonModPreset);
            FlowLayoutPanel cruiseButtons = new FlowLayoutPanel();
            cruiseButtons.Dock = DockStyle.Fill;
            cruiseButtons.Controls.Add(buttonAddCruise);
            cruiseButtons.Controls.Add(buttonModCruise);
            table.Controls.Add(listViewAttr, 0, 0);
            table.Controls.Add(listViewPreset, 1, 0);
            table.Controls.Add(listViewCruise, 2, 0);
            table.Controls.Add(presetButtons, 1, 1);
            table.Controls.Add(cruiseButtons, 2, 1);
            this.Controls.Add(table);
            this.Name = "PuConf_PTZConf";
        }

        /// <summary>
        /// Each column text is both the translation key and the fallback, so the Chinese header
        /// shows when no translation exists. Single full-row selection is what the modify buttons
        /// rely on when they read SelectedItems[0].
        /// </summary>
        private ListView newList(string name, string column1, string column2)
        {
            ListView list = new ListView();
            list.Name = name;
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.FullRowSelect = true;
            list.MultiSelect = false;
            list.Columns.Add(MultiLanguage.ConvertString("PuConf_PTZConf", column1, column1), 80);
            list.Columns.Add(MultiLanguage.ConvertString("PuConf_PTZConf", column2, column2), 120);
            return list;
        }

        private Button newButton(string name, string text, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.AutoSize = true;
            // The control name is the translation key and the given Chinese text is the fallback
            // caption.
            button.Text = MultiLanguage.ConvertString("PuConf_PTZConf", name, text);
            button.Click += click;
            return button;
        }

        public void setPtz(PuPtz ptz)
        {
            m_ptz = ptz;
            this.Enabled = true;
        }

        /// <summary>
        /// 管理端不打开视频，没有要关闭的浏览
        /// </summary>
        public void closeBrowse()
        {
        }

        public void onGetPtzInfo(PuPtz ptz)
        {
            // Before setPtz, any unit's info is shown; afterwards only the stored unit's info is
            // shown and other replies leave the lists unchanged.
            if (m_ptz != null && ptz != m_ptz)
            {
                return;
            }
            listViewAttr.Items.Clear();
            addAttr("address485", ptz.address485);
            addAttr("protocol", ptz.protocol);
            addAttr("baudRate", ptz.baudRate);
            addAttr("dataBit", ptz.dataBit);
            addAttr("stopBit", ptz.stopBit);
            addAttr("parity", ptz.parity);
            addAttr("flowControl", ptz.flowControl);
            listViewPreset.Items.Clear();
            foreach (PuPresetPoint preset in ptz.presetArray)
            {
                // Example: a preset with index 0 is listed as "1". The Tag keeps the preset object
                // itself for buttonModPreset_Click.
                ListViewItem item = new ListViewItem(new string[] { (preset.index + 1).ToString(), preset.name });
                item.Tag = preset;
                listViewPreset.Items.Add(item);
            }
            listViewCruise.Items.Clear();
            foreach (PuCruiseLine cruise in ptz.cruiseLineArray)
            {
                ListViewItem item = new ListViewItem(new string[] { (cruise.index + 1).ToString(), cruise.name });
                item.Tag = cruise;
                listViewCruise.Items.Add(item);
            }
        }

        private void addAttr(string name, int value)
        {
            listViewAttr.Items.Add(new ListViewItem(new string[] { MultiLanguage.ConvertString("PuConf_PTZConf", name, name), value.ToString() }));
        }

        /// <summary>
        /// 新预置点用第一个未用的序号
        /// </summary>
        private void buttonAddPreset_Click(object sender, EventArgs e)
        {
            if (m_ptz == null)
            {
                return;
            }
            // A linear probe for the first gap: with presets at indices 0, 1 and 3 the loop stops
            // at 2, and with no presets it stays at 0.
            int index = 0;
            while (findPreset(index) != null)
            {
                index++;
            }
            using (PuConf_Preset dlg = new PuConf_Preset(index, m_ptz, m_globalParam))
            {
                dlg.ShowDialog();
            }
        }

        private PuPresetPoint findPreset(int index)
        {
            // Dereferences m_ptz without a check; its only caller has already returned when m_ptz
            // is null.
            foreach (PuPresetPoint preset in m_ptz.presetArray)
            {
                if (preset.index == index)
                {
                    return preset;
                }
            }
            return null;
        }

        private void buttonModPreset_Click(object sender, EventArgs e)
        {
            if (m_ptz == null || listViewPreset.SelectedItems.Count == 0)
            {
                return;
            }
            // Nothing happens without a selected row. The dialog receives the existing preset
            // object taken from the row's Tag.
            using (PuConf_Preset dlg = new PuConf_Preset((PuPresetPoint)listViewPreset.SelectedItems[0].Tag, m_ptz, m_globalParam))
            {
                dlg.ShowDialog();
            }
        }

        private void buttonAddCruise_Click(object sender, EventArgs e)
        {
            if (m_ptz == null)
            {
                return;
            }
            int index = 0;
            // The same first-gap search as for presets. Cast lets LINQ query the collection's
            // entries as PuCruiseLine.
            while (m_ptz.cruiseLineArray.Cast<PuCruiseLine>().Any(line => line.index == index))
            {
                index++;
            }
            // This constructor, for a new line, takes the unit and the free index. The modify path
            // passes only the existing line taken from the row's Tag.
            using (PuConf_Cruise dlg = new PuConf_Cruise(m_globalParam, m_ptz, index))
            {
                dlg.ShowDialog();
            }
        }

        private void buttonModCruise_Click(object sender, EventArgs e)
        {
            if (m_ptz == null || listViewCruise.SelectedItems.Count == 0)
            {
                return;
            }
            using (PuConf_Cruise dlg = new PuConf_Cruise(m_globalParam, (PuCruiseLine)listViewCruise.SelectedItems[0].Tag))
            {
                dlg.ShowDialog();
            }
        }
    }
}
