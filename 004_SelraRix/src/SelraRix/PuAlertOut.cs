/*
 * A static-only helper that names alert outputs one-based from a numeric string: "2" gives
 * "AlertOut3".
 */
namespace SelraRix
{
    public class PuAlertOut
    {
        public static string DefaultName(string index)
        {
            return "AlertOut" + (int.Parse(index) + 1).ToString();
        }

        private PuAlertOut()
        {
        }
    }
}
