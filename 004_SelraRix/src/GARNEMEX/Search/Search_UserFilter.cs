/*
 * Holds the single condition of a user-list search, the group to start from, and travels as tag 9
 * of Search_Request.
 */
using System;
using ProtoBuf;

namespace GARNEMEX.Search
{
    /// <summary>
    /// 前端发起基于用户列表的搜索
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"Search_UserFilter")]
    public class Search_UserFilter : ProtoBuf.IExtensible
    {
        // 外层用户分组，如果填空，则是从根节点开始进行搜索
        private string _szGroupId = "";
        /// <summary>
        /// "" is the declared default and is omitted, so an empty group and a missing one decode
        /// alike and both mean the root.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szGroupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szGroupId
        {
            get { return _szGroupId; }
            set { _szGroupId = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
