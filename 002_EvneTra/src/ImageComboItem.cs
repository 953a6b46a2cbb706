using System.Drawing;

namespace EvneTra
{
    /// <summary>
    /// An entry of ImageCombo: text, image index (-1 for none), colour (Transparent for the
    /// system colour) and a bold mark.
    /// </summary>
    public class ImageComboItem
    {
        public ImageComboItem(string text, int imageIndex = -1)
        {
            Text = text;
            ImageIndex = imageIndex;
            ForeColor = Color.FromKnownColor(KnownColor.Transparent);
        }

        public string Text { get; set; }

        public int ImageIndex { get; set; }

        public Color ForeColor { get; set; }

        public bool Mark { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
