/*
 * Declares a packed sequential struct whose two object fields marshal as COM IUnknown pointers, so
 * two managed references can be handed to native code.
 */
using System.Runtime.InteropServices;

namespace SelraRix
{
    public class QueryCommon
    {
        public QueryCommon()
        {

        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct QueryUserData
        {
            [MarshalAs(UnmanagedType.IUnknown)]
            public object userData;
            [MarshalAs(UnmanagedType.IUnknown)]
            public object userData2;
        }
    }


}
