/*
 * Plain value struct with five fields in declared order; CLIPFORMAT is aliased to UInt16, so
 * cfFormat holds a 16-bit unsigned format code, and ComVisible(false) hides it from COM export.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using CLIPFORMAT = System.UInt16;

namespace EvneTra
{
    [ComVisible(false)]
    public struct FORMATETC
    {
        public CLIPFORMAT cfFormat;
        public IntPtr ptd;
        public DVASPECT dwAspect;
        public int lindex;
        public TYMED tymed;
    }
}
