/*
 * Builds a one-based name from a zero-based int: 0 gives "Ethernet1".
 */
namespace SelraRix
{
    public class PuEtherNet
    {
        public static string DefaultName(int index)
        {
            return "Ethernet" + (index + 1).ToString();
        }
    }
}
