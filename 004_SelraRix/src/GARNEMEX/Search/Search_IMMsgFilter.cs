/*
 * Holds the conditions for an instant-message search and travels as tag 10 of Search_Request.
 * Sender and receiver IDs and the conference ID pick which messages are looked up. The time range,
 * type, reply state and content narrow the result further, and iOption chooses between a
 * conditional search and an online-only one. Every member is optional, and any member left at its
 * default is left off the wire.
 */
using System;
using ProtoBuf;

namespace GARNEMEX.Search
{
    /// <summary>
    /// 前端发起基于即时消息的搜索
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"Search_IMMsgFilter")]
    public class Search_IMMsgFilter : ProtoBuf.IExtensible
    {
        // IM发起者终端ID，用于获取离线消息
        private string _szSendDevID = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szSendDevID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szSendDevID
        {
            get { return _szSendDevID; }
            set { _szSendDevID = value; }
        }

        // IM发起者的用户ID，用于获取离线消息
        private string _szSendUserID = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szSendUserID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szSendUserID
        {
            get { return _szSendUserID; }
            set { _szSendUserID = value; }
        }

        // IM会话ID，用于获取历史消息
        private string _szConfID = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"szConfID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szConfID
        {
            get { return _szConfID; }
            set { _szConfID = value; }
        }

        // IM接收端的终端ID，用于获取离线消息
        private string _szRecvDevID = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"szRecvDevID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szRecvDevID
        {
            get { return _szRecvDevID; }
            set { _szRecvDevID = value; }
        }

        // IM接收端的用户ID，用于获取离线消息
        private string _szRecvUserID = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"szRecvUserID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szRecvUserID
        {
            get { return _szRecvUserID; }
            set { _szRecvUserID = value; }
        }

        // IM的呼叫ID
        private string _szCallID = "";
        /// <summary>
        /// Tag 12 is declared here ahead of tags 6 to 10. protobuf-net ignores declaration order
        /// and decodes by number alone, so this value must stay 12 to match the peer's contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"szCallID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szCallID
        {
            get { return _szCallID; }
            set { _szCallID = value; }
        }

        // 搜索选项，0是条件搜索，1搜索在线不需要查数据库（兼容原代码）
        private uint _iOption;
        /// <summary>
        /// The explicit (uint)0 default equals the type default, so option 0, conditional search,
        /// is never transmitted and the receiver sees it as absent. Only 1 produces a field: the
        /// key byte 0x58 (11 &lt;&lt; 3), then 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"iOption", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint iOption
        {
            get { return _iOption; }
            set { _iOption = value; }
        }

        // 查找的消息起始时间
        private ulong _iStartTime;
        /// <summary>
        /// Start and end are separate optional fields with no ordering check. A zero on either side
        /// is not sent, so the receiver cannot tell "from 0" apart from "no bound".
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"iStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong iStartTime
        {
            get { return _iStartTime; }
            set { _iStartTime = value; }
        }

        // 消息的结束时间
        private ulong _iEndTime;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"iEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong iEndTime
        {
            get { return _iEndTime; }
            set { _iEndTime = value; }
        }

        // 只搜查自已发送而未收到回可消息，1是已经收到回可，0是尚未收到
        private uint _iHasBeenRecv;
        /// <summary>
        /// Since 0 is the default and is omitted, "not yet acknowledged" and "not set" look
        /// identical on the wire. Only 1 is carried explicitly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"iHasBeenRecv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iHasBeenRecv
        {
            get { return _iHasBeenRecv; }
            set { _iHasBeenRecv = value; }
        }

        // 消息类型
        private uint _iMsgType;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"iMsgType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iMsgType
        {
            get { return _iMsgType; }
            set { _iMsgType = value; }
        }

        // 消息的内容
        private string _stMsgContent = "";
        /// <summary>
        /// Sent as a length-delimited UTF-8 string. An empty string is skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"stMsgContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string stMsgContent
        {
            get { return _stMsgContent; }
            set { _stMsgContent = value; }
        }

        /// <summary>
        /// Keeps unrecognised fields from an incoming message so they survive a later
        /// re-serialization. GetExtensionObject creates the holder only on request.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
