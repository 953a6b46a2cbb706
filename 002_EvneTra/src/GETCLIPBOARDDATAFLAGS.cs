/*
 * Values count up from zero in declared order, paste through drag.
 */
namespace EvneTra
{
    public enum GETCLIPBOARDDATAFLAGS
    {
        RECO_PASTE = 0,
        RECO_DROP,
        RECO_COPY,
        RECO_CUT,
        RECO_DRAG
    }
}
