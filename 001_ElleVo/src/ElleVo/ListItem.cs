/*
 * Pairs a 1-based key with display text; ToString returns that text, so a ComboBox shows Value.
 */
namespace ElleVo
{
    class ListItem
    {
        public int Key { get; set; }
        public string Value { get; set; }

        public ListItem(int key, string value)
        {
            this.Key = key;
            this.Value = value;
        }

        public ListItem(int key, int value)
        {
            this.Key = key;
            this.Value = value.ToString();
        }

        public ListItem(int key, double value)
        {
            this.Key = key;
            // Doubles are turned into text with the current culture's number format.
            this.Value = value.ToString();
        }

        public override string ToString()
        {
            return this.Value;
        }
    }
}
