/*
 * Sequential layout keeps the two int fields in declared order for native interop.
 */
using System.Runtime.InteropServices;
namespace EvneTra
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CHARRANGE
    {
        public int cpMin;
        public int cpMax;
    }
}
