/*
 * Defines protobuf-net message contracts for dialog traffic. The first is an event message that
 * carries a dialog handle, an event code and a target, and can hold up to two nested payloads: a
 * common result and a storage record with a file name and a timestamp. The second is a snapshot
 * message keyed by the same kind of handle. Every member is optional and carries a DefaultValue,
 * so protobuf-net leaves default values off the wire and a reader gets the field initializer back.
 * Each class keeps an extension object, so fields it does not declare survive a read and rewrite.
 */
using System;
using ProtoBuf;

namespace ManagedLayer
{
    [global::ProtoBuf.ProtoContract(Name = @"Layer_LCMT_GARNEMEX_Dialog_OnEvent")]
    [Serializable]
    public partial class Layer_LCMT_GARNEMEX_Dialog_OnEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Dialog handle. 0 is never written, so a reader cannot tell an explicit 0 from a missing
        /// handle. TwosComplement writes a plain varint, so a negative handle takes ten bytes on
        /// the wire.
        /// </summary>
        private long _hDialog = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hDialog", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long hDialog
        {
            get { return _hDialog; }
            set { _hDialog = value; }
        }

        /// <summary>
        /// The initializer must stay equal to the DefaultValue below. protobuf-net skips a value
        /// equal to DefaultValue when writing and keeps the initializer when the field is missing
        /// on read, so GARNEMEX_EVENT_DIALOG_OPEN is never sent and is what a reader sees for a
        /// missing code.
        /// </summary>
        private Layer_GARNEMEX_EVENT_DIALOG_Type _iEventCode = Layer_GARNEMEX_EVENT_DIALOG_Type.GARNEMEX_EVENT_DIALOG_OPEN;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iEventCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(Layer_GARNEMEX_EVENT_DIALOG_Type.GARNEMEX_EVENT_DIALOG_OPEN)]
        public Layer_GARNEMEX_EVENT_DIALOG_Type iEventCode
        {
            get { return _iEventCode; }
            set { _iEventCode = value; }
        }

        /// <summary>
        /// An empty target id is not written and reads back as "", so to a reader absent and empty
        /// are the same.
        /// </summary>
        private string _szTargetID = "";
        /// <summary>
        /// Tags 20 and 21 sit apart from tags 1 to 4. The wire knows fields only by these numbers,
        /// so they must stay fixed once peers exchange this message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"szTargetID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szTargetID
        {
            get { return _szTargetID; }
            set { _szTargetID = value; }
        }

        /// <summary>
        /// Index 0 is omitted like the handle, so readers see 0 both for index zero and for an
        /// unset index.
        /// </summary>
        private int _iTargetIndex = default(int);
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"iTargetIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int iTargetIndex
        {
            get { return _iTargetIndex; }
            set { _iTargetIndex = value; }
        }

        /// <summary>
        /// Null by default and not written while null, so a reader must check for null before
        /// reading iResult.
        /// </summary>
        private Layer_GARNEMEX_Event_Common _paramEventDialog = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"paramEventDialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Layer_GARNEMEX_Event_Common paramEventDialog
        {
            get { return _paramEventDialog; }
            set { _paramEventDialog = value; }
        }

        /// <summary>
        /// Independent of paramEventDialog: either, both or neither may be present, and an absent
        /// one reads back as null.
        /// </summary>
        private Layer_GARNEMEX_Event_Storage _paramEventStorage = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"paramEventStorage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Layer_GARNEMEX_Event_Storage paramEventStorage
        {
            get { return _paramEventStorage; }
            set { _paramEventStorage = value; }
        }

        /// <summary>
        /// Holds fields read from the wire that this class does not declare, so they are written
        /// back out. GetExtensionObject creates it only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name = @"Layer_GARNEMEX_Event_Common")]
    [Serializable]
    public partial class Layer_GARNEMEX_Event_Common : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Result code. 0 is the default and is not serialized, so a result of 0 and no result at
        /// all read back the same.
        /// </summary>
        private int _iResult = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int iResult
        {
            get { return _iResult; }
            set { _iResult = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name = @"Layer_GARNEMEX_Event_Storage")]
    [Serializable]
    public partial class Layer_GARNEMEX_Event_Storage : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Result code of the storage step. It has the same zero-equals-absent rule as
        /// Layer_GARNEMEX_Event_Common.iResult.
        /// </summary>
        private int _iResult = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int iResult
        {
            get { return _iResult; }
            set { _iResult = value; }
        }
  
        /// <summary>
        /// This tag-3 member is declared ahead of tag 2, and its backing field comes further down.
        /// protobuf-net matches fields by tag, not by declaration order, so this layout does not
        /// affect reading.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iTimestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long iTimestamp
        {
            get { return _iTimestamp; }
            set { _iTimestamp = value; }
        }

        private string _szFileName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szFileName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szFileName
        {
            get { return _szFileName; }
            set { _szFileName = value; }
        }
        /// <summary>
        /// Backing field for iTimestamp. A timestamp of 0 is not written and is what a reader gets
        /// when the field is missing.
        /// </summary>
        private long _iTimestamp = default(long);

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name = @"Layer_LCMT_GARNEMEX_Dialog_Snapshot")]
    [Serializable]
    public partial class Layer_LCMT_GARNEMEX_Dialog_Snapshot : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Uses the same tag number and encoding as hDialog in the event message, so both messages
        /// carry the handle in the same wire form.
        /// </summary>
        private long _hDialog = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hDialog", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long hDialog
        {
            get { return _hDialog; }
            set { _hDialog = value; }
        }

        private string _szFileName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szFileName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szFileName
        {
            get { return _szFileName; }
            set { _szFileName = value; }
        }

        /// <summary>
        /// Quality defaults to 0 and is omitted on write. Nothing here checks its range, so any int
        /// is stored and sent.
        /// </summary>
        private int _iQuality = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iQuality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int iQuality
        {
            get { return _iQuality; }
            set { _iQuality = value; }
        }

        /// <summary>
        /// Same extension storage as in the other contracts, so a snapshot keeps unknown fields
        /// through a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
