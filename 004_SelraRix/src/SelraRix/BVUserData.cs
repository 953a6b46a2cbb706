using System.Runtime.InteropServices;

namespace SelraRix
{
    public class BVUserData
    {
        public BVUserData()
        {
        }
        public enum UserInfoType
        {
            Confrence = 0,
            P2PTalk = 1,
        }
        /// <summary>
        /// With Pack = 1, the object field m_Obj is a managed reference, so this struct is meant
        /// for managed use only and is not passed to native code.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        public struct UserInfoData
        {
            /// <summary>
            /// Selects conference or P2P talk. m_Obj carries the data for the matching kind.
            /// </summary>
            public UserInfoType m_Type;
            public object m_Obj;
            private int m_iCmdIdentifier;
            public int CmdIdentifier
            {
                get
                {
                    return m_iCmdIdentifier;
                }
                set
                {
                    m_iCmdIdentifier = value;
                }
            }
        }
    }
}
