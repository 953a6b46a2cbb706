/*
 * Lists the radio network types with a display string for each, and builds default names: 0 gives
 * "RadioNet1".
 */
namespace SelraRix
{
    public class PuRadioNet
    {
        public enum RADIONETWORK_TYPE
        {
            GARNEMEX_RADIONETWORK_TYPE_INVALID /** 不可用 */,
            RADIONETWORK_TYPE_AUTO /** 自动选择 */,
            RADIONETWORK_TYPE_GPRS /** GPRS */,
            RADIONETWORK_TYPE_CDMA,
            RADIONETWORK_TYPE_EDGE,
            RADIONETWORK_TYPE_3GWCDMA,
            RADIONETWORK_TYPE_3GTDSCDMA,
            RADIONETWORK_TYPE_3GCDMA2K,
            GARNEMEX_RADIONETWORK_TYPE_4GTDLTE,
            GARNEMEX_RADIONETWORK_TYPE_4GFDLTE,
            GARNEMEX_RADIONETWORK_TYPE_4GLTE,
            GARNEMEX_RADIONETWORK_TYPE_GSM,
            GARNEMEX_RADIONETWORK_TYPE_EDGEPLUS,
            GARNEMEX_RADIONETWORK_TYPE_3GHSPA,
            GARNEMEX_RADIONETWORK_TYPE_3GHSPAPLUS,
            GARNEMEX_RADIONETWORK_TYPE_3GCDMA1X,
            GARNEMEX_RADIONETWORK_TYPE_5GNSA,
            GARNEMEX_RADIONETWORK_TYPE_5GSA
        };

        public static string DefaultName(int index)
        {
            return "RadioNet" + (index + 1).ToString();
        }

        /// <summary>
        /// Parallel to RADIONETWORK_TYPE: both have 18 entries in the same order, so
        /// (int)RADIONETWORK_TYPE_GPRS, which is 2, indexes "GPRS". A new enum member needs a
        /// string at the same position.
        /// </summary>
        public static string[] radioNetWorkType = new string[]{
        "不可用","Auto","GPRS","CDMA","EDGE","3GWCDMA","3GTDSCDMA","3GCDMA2K",
        "4GTDLTE","4GFDLTE","4GLTE","GSM","EDGE+","3GHSPA","GHSPA+","3GCDMA1X",
        "5GNSA","5GSA"
        };

    }
}
