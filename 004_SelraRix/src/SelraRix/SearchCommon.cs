/*
 * Declares a packed sequential struct that bundles search info, a raw pointer and two managed
 * objects, laid out for marshalling to native code.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraRix
{
    public class SearchCommon
    {
        public SearchCommon()
        {

        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct SearchUserData
        {
            public GARNEMEX_SearchInfo stSearchInfo;
            public IntPtr pData;
            public object oData;
            public object userData;
        }

    }


}
