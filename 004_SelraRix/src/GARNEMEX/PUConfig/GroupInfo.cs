/*
 * Describes a group for protobuf-net: four optional strings, all defaulting to "", and a repeated
 * list of PU IDs under tag 5. szParentID holds another group's ID as a plain string, and nothing
 * here checks that such a group exists. Unknown fields round-trip through the extension object.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using System.ComponentModel;
namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = "GroupInfo")]
    public class GroupInfo : IExtensible
    {

        /// <summary>
        /// An empty ID equals the DefaultValue, so it is not written; a reader cannot tell an empty
        /// ID from an absent one.
        /// </summary>
        private string _szID = "";

        [ProtoMember(1, IsRequired = false, Name = "szID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }

        private string _szName = "";

        [ProtoMember(2, IsRequired = false, Name = "szName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }

        private string _szParentID = "";

        [ProtoMember(3, IsRequired = false, Name = "szParentID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szParentID
        {
            get { return _szParentID; }
            set { _szParentID = value; }
        }

        private string _szDescription = "";

        [ProtoMember(4, IsRequired = false, Name = "szDescription", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szDescription
        {
            get { return _szDescription; }
            set { _szDescription = value; }
        }

        /// <summary>
        /// This get-only list is filled by appending one string per repeated tag 5. Duplicates are
        /// kept as they arrive.
        /// </summary>
        private readonly List<string> _pPUID = new List<string>();

        [ProtoMember(5, Name = "pPUID", DataFormat = DataFormat.Default)]
        public List<string> pPUID
        {
            get { return _pPUID; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


    }
}
