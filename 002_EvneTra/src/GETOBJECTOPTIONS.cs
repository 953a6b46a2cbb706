/*
 * Bit flags: 1, 2 and 4 combine, and 7 sets all three.
 */
namespace EvneTra
{
    public enum GETOBJECTOPTIONS
    {
        REO_GETOBJ_NO_INTERFACES = 0,
        REO_GETOBJ_POLEOBJ = 1,
        REO_GETOBJ_PSTG = 2,
        REO_GETOBJ_POLESITE = 4,
        REO_GETOBJ_ALL_INTERFACES = 7
    }
}
