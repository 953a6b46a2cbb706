/*
 * Carries an upgrade request for protobuf-net: three strings that default to "" and an unsigned
 * bPromptly value. Every member is optional, so an object left at its defaults serializes to
 * nothing except any unknown fields held in its extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = "Upgrade")]
    public class Upgrade : IExtensible
    {
        /// <summary>
        /// The empty string is omitted on the wire, so an empty szFTPID, szFilePath or szFileName
        /// reads back as "", never as null.
        /// </summary>
        private string _szFTPID = "";

        [ProtoMember(1, IsRequired = false, Name = "szFTPID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szFTPID
        {
            get { return _szFTPID; }
            set { _szFTPID = value; }
        }

        private string _szFilePath = "";

        [ProtoMember(2, IsRequired = false, Name = "szFilePath", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szFilePath
        {
            get { return _szFilePath; }
            set { _szFilePath = value; }
        }

        private string _szFileName = "";

        [ProtoMember(3, IsRequired = false, Name = "szFileName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szFileName
        {
            get { return _szFileName; }
            set { _szFileName = value; }
        }

        /// <summary>
        /// This is a uint, not a bool. 0 is the default and is omitted, and any other value is
        /// written and read back as is.
        /// </summary>
        private uint _bPromptly = 0;

        [ProtoMember(4, IsRequired = false, Name = "bPromptly", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint bPromptly
        {
            get { return _bPromptly; }
            set { _bPromptly = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


    }
}
