/*
 * Adapts a SelraRix user record to IBVCUUserInfo. SetUser stores the record, and each property
 * reads from it on demand, so later changes to that record show through. Before SetUser, or after
 * SetUser with null, the name properties return an empty string and the permission flags return
 * false.
 */
using spPlugInterrelate_Entity;

namespace spPlugInterrelate_Entity
{
    public class GARNEMEXUserInfo : IBVCUUserInfo
    {
        SelraRix.UserGroupInfo.UserInfo mUser;
        /// <summary>
        /// Passing null returns the wrapper to its empty state.
        /// </summary>
        public void SetUser(SelraRix.UserGroupInfo.UserInfo user)
        {
            mUser = user;
        }


        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get
            {
                if (mUser != null)
                {
                    // The user record's id serves as the user name.
                    return mUser.id;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 用户组
        /// </summary>
        public string GroupId
        {
            get
            {
                // A user without group info yields an empty group ID instead of throwing.
                if (mUser != null && mUser.groupInfo != null)
                {
                    return mUser.groupInfo.id;
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// 组管理权限
        /// </summary>
        public bool groupadmin
        {
            get
            {
                // Each permission getter returns false when no record is set, so a missing user
                // has none of the rights.
                if (mUser != null)
                {
                    return mUser.groupAdmin;
                }
                return false;
            }
        }

        /// <summary>
        /// 用户管理权限
        /// </summary>
        public bool useradmin
        {
            get
            {
                if (mUser != null)
                {
                    return mUser.userAdmin;
                }
                return false;
            }
        }

        /// <summary>
        /// 设备管理权限
        /// </summary>
        public bool devadmin
        {
            get
            {
                if (mUser != null)
                {
                    return mUser.deviceAdmin;
                }
                return false;
            }
        }

        /// <summary>
        /// 设备分配权限
        /// </summary>
        public bool devassign
        {
            get
            {
                if (mUser != null)
                {
                    return mUser.deviceAssign;
                }
                return false;
            }
        }
    }
}
