namespace SelraRix
{
    /// <summary>
    /// One message of the IM history search (made from GARNEMEX_Search_IMMsg, whose id strings are
    /// copied into the 32-byte buffers).
    /// </summary>
    public class GARNEMEX_History_IMMsg
    {
        public byte[] m_szSendDevID;
        public byte[] m_szSendUserID;
        public byte[] m_szConfID;
        public byte[] m_szRecvDevID;
        public byte[] m_szRecvUserID;
        public int iHasBeenRecv;
        public int iCombMsgOrder;
        public GARNEMEX_IM_Msg stMsg;

        public string szSendDevID
        {
            get { return BVSDKAdapter.GetUtf8Byte(m_szSendDevID); }
        }

        public string szSendUserID
        {
            get { return BVSDKAdapter.GetUtf8Byte(m_szSendUserID); }
        }

        public string szConfID
        {
            get { return BVSDKAdapter.GetUtf8Byte(m_szConfID); }
        }
    }
}
