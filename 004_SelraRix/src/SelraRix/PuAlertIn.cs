/*
 * Turns a zero-based index string into a one-based name: "0" gives "AlertIn1".
 */
namespace SelraRix
{
    public class PuAlertIn
    {
        public static string DefaultName(string index)
        {
            return "AlertIn" + (int.Parse(index) + 1).ToString();
        }

        private PuAlertIn()
        {
        }
    }
}
