/*
 * Fills a WinForms ComboBox with ListItem entries keyed 1, 2, 3… from a string, int or double
 * array, or from an ArrayList whose element kind is set by a code. Every overload clears the box
 * first, so each call replaces the list rather than adding to it.
 */
using System.Collections;
using System.Windows.Forms;

namespace ElleVo
{
    class AddListToComboBox
    {
        public static void AddListComboBox(string[] name, int num, ComboBox comboBox)
        {
            comboBox.Items.Clear();
            // num must not exceed the array length, or indexing throws.
            for (int i = 0; i < num; i++)
            {
                // Stops at the first null or empty name, so later names are dropped even when num
                // is larger.
                if (name[i] == null || name[i].Length == 0)
                {
                    break;
                }
                ListItem item = new ListItem(i + 1, name[i]);
                comboBox.Items.Add(item);
            }
        }

        public static void AddListComboBox(int[] value, int num, ComboBox comboBox)
        {
            comboBox.Items.Clear();
            for (int i = 0; i < num; i++)
            {
                ListItem item = new ListItem(i + 1, value[i]);
                comboBox.Items.Add(item);
            }
        }

        public static void AddListComboBox(double[] value, int num, ComboBox comboBox)
        {
            comboBox.Items.Clear();
            for (int i = 0; i < num; i++)
            {
                ListItem item = new ListItem(i + 1, value[i]);
                comboBox.Items.Add(item);
            }
        }

        public static void AddListComboBox(ArrayList value, int dataType, ComboBox comboBox)
        {
            comboBox.Items.Clear();
            ListItem item = null;
            for (int i = 0; i < value.Count; i++)
            {
                // dataType 1 reads ints, 2 reads strings, 3 reads ImageRect values shown as their
                // size.
                switch (dataType)
                {
                    case 1:
                        int tmp = (int)value[i];
                        // A zero ends the whole fill (return, not break), keeping the items
                        // already added.
                        if (tmp == 0) return;

                        item = new ListItem(i + 1, tmp);
                        break;

                    case 2:
                        string str = (string)value[i];
                        item = new ListItem(i + 1, str);
                        break;

                    case 3:
                        SelraRix.ImageRect rect = (SelraRix.ImageRect)value[i];
                        if (rect.imageSize.width == 0 && rect.imageSize.height == 0)
                            return;

                        // A width of 640 and height of 480 give the text "640 x 480".
                        string size = rect.imageSize.width.ToString() + " x " +rect.imageSize.height.ToString();
                        item = new ListItem(i + 1, size);
                        break;
                }
                comboBox.Items.Add(item);
            }
        }
    }
}
