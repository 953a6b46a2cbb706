/*
 * Builds a one-based name from a zero-based int: 0 gives "PuServer1".
 */
namespace SelraRix
{
    public class PuServer
    {
        public static string DefaultName(int index)
        {
            return "PuServer" + (index + 1).ToString();
        }
    }
}
