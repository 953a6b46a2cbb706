/*
 * Builds a one-based name from a zero-based int: 1 gives "Wifi2".
 */
namespace SelraRix
{
    public class PuWifi
    {
        public static string DefaultName(int index)
        {
            return "Wifi" + (index + 1).ToString();
        }
    }
}
