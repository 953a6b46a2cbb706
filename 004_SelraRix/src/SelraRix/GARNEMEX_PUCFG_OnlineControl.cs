/*
 * Declares a byte-packed, sequential struct for marshaling to native code. It holds an int flag,
 * two inline arrays of seven per-day entries that each hold six elements, and a nested event
 * struct. Field order and Pack = 1 fix the native byte layout, so reordering fields changes it.
 */
using System.Security.Cryptography;
using System.Runtime.InteropServices;
namespace SelraRix
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public unsafe struct GARNEMEX_PUCFG_OnlineControl
    {
        public int bPowerOnOnline;
        /// <summary>
        /// SizeConst fixes stWeek at seven inline day entries, so with six slices each the native
        /// block holds 42 slices back to back.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 7)]
        public GARNEMEX_DayTimeSlice_OneDay[] stWeek;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 7)]
        public GARNEMEX_PUCFG_OnlineControlOne_OneDay[] stRCO;
        public GARNEMEX_PUCFG_OnlineEventSMS stRESMS;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public unsafe struct GARNEMEX_DayTimeSlice_OneDay
        {
            /// <summary>
            /// Six slices per day, inlined. Each day therefore occupies six GARNEMEX_DayTimeSlice
            /// sizes.
            /// </summary>
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 6)]
            public GARNEMEX_DayTimeSlice[] stOneDay;  /* Time区域 */

            /// <summary>
            /// Wraps this day's six-slice array in a Max_Time_Slice_Count, so a day can be passed
            /// where that type is expected without an explicit cast.
            /// </summary>
            public static implicit operator Max_Time_Slice_Count(GARNEMEX_DayTimeSlice_OneDay value)
            {
                return new Max_Time_Slice_Count() { maxTimeSlice = value.stOneDay };
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public unsafe struct GARNEMEX_PUCFG_OnlineControlOne_OneDay
        {
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 6)]
            public GARNEMEX_PUCFG_OnlineControlOne[] stOneDay;  /* Time区域-选择器 */
        }
    }
}
