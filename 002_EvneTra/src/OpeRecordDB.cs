/*
 * Writes each chat message as one row through parameterized SQL. The message's wall-time becomes a
 * DateTime and its byte body becomes text. While SQLiteDBHelper has no connection string, nothing
 * is written and 0 is returned; otherwise the result is ExecuteNonQuery's.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Text;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The local store of chat messages: the IMMsgRecord table of IMMsgRecord.db (SQLiteDBHelper),
    /// one row per message. Text and face messages keep their text; the others keep the message
    /// body in base64.
    /// </summary>
    public static class OpeRecordDB
    {
        public static int AddMsg(GARNEMEX_IM_Msg msg, string szSendDevId, string szSendUserId, string szConfId, string szRecvDevId, string szRecvUserId, int iCombMsgOrder)
        {
            // The database has not been opened, so the message is not stored.
            if (string.IsNullOrEmpty(SQLiteDBHelper.ConnectionString))
            {
                return 0;
            }
            string sql = "insert into IMMsgRecord (id,szsenddevid,szsenduserid,szconfid,szrecvdevid,szrecvuserid,szsendtime,imsgtype,stmsgcontent,icombmsgorder) "
                + "values (@id,@szsenddevid,@szsenduserid,@szconfid,@szrecvdevid,@szrecvuserid,@szsendtime,@imsgtype,@stmsgcontent,@icombmsgorder)";
            // The SDK message id becomes the row id, and null ids are stored as empty strings.
            return SQLiteDBHelper.ExecuteNonQuery(sql,
                new SQLiteParameter("@id", msg.iMsgID),
                new SQLiteParameter("@szsenddevid", szSendDevId ?? ""),
                new SQLiteParameter("@szsenduserid", szSendUserId ?? ""),
                new SQLiteParameter("@szconfid", szConfId ?? ""),
                new SQLiteParameter("@szrecvdevid", szRecvDevId ?? ""),
                new SQLiteParameter("@szrecvuserid", szRecvUserId ?? ""),
                new SQLiteParameter("@szsendtime", sendTime(msg.msgSendTime)),
                new SQLiteParameter("@imsgtype", (int)msg.msgType),
                new SQLiteParameter("@stmsgcontent", content(msg)),
                new SQLiteParameter("@icombmsgorder", iCombMsgOrder));
        }

        private static DateTime sendTime(GARNEMEX_WallTime time)
        {
            try
            {
                // A field out of range, e.g. month 0, throws, and the catch below stores the
                // current UTC time instead.
                return new DateTime(time.iYear, time.iMonth, time.iDay, time.iHour, time.iMinute, time.iSecond);
            }
            catch (ArgumentException)
            {
                return DateTime.UtcNow;
            }
        }

        private static string content(GARNEMEX_IM_Msg msg)
        {
            if (msg.stMsg == null)
            {
                return "";
            }
            if (msg.msgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT || msg.msgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FACE)
            {
                // The body is zero-terminated: bytes "hi\0\0" give length 2 and "hi", and with no
                // zero byte the whole array is used.
                int len = Array.IndexOf(msg.stMsg, (byte)0);
                return Encoding.UTF8.GetString(msg.stMsg, 0, len < 0 ? msg.stMsg.Length : len);
            }
            // Other types keep the whole buffer, trailing zeros included.
            return Convert.ToBase64String(msg.stMsg);
        }
    }
}
