/*
 * Keeps the list of chat users and their login instances. onUserLogin finds or creates the user,
 * then adds an instance. onUserLogout removes the instance and resets the node's call state. Both
 * can refresh the title button or hide the voice call interface when the node is the one currently
 * selected. Lookups are linear and use the first match. OnSessionDisconnect drops every user.
 */
using static SelraRix.UserGroupInfo;
using System;
using System.Collections.Generic;


namespace EvneTra
{
	public class P2PTalkUserManager
	{
		private MonitorGlobalParam m_globalParam;

		private List<P2PTalkUser> m_p2pTalkUserList;

		public P2PTalkUserManager(MonitorGlobalParam globalParam)
		{
			m_globalParam = globalParam;
			m_p2pTalkUserList = new List<P2PTalkUser>();
		}

		public P2PTalkUser AddP2PTalkUser(UserInfo userInfo)
		{
			// The user is added without a duplicate check; onUserLogin calls FindP2PTalkUser
			// first.
			if (userInfo == null)
			{
				return null;
			}
			P2PTalkUser p2PTalkUser = new P2PTalkUser(userInfo);
			m_p2pTalkUserList.Add(p2PTalkUser);
			return p2PTalkUser;
		}

		public P2PTalkUser FindP2PTalkUser(string userAccount)
		{
			foreach (P2PTalkUser m_p2pTalkUser in m_p2pTalkUserList)
			{
				// The account is compared with the user's id using string Equals, so the match is
				// case-sensitive.
				if (m_p2pTalkUser.TalkUserInfo.id.Equals(userAccount))
				{
					return m_p2pTalkUser;
				}
			}
			return null;
		}

		public P2PTalkUserLoginInstance AddLoginInstance(P2PTalkUser talkUser, string deviceId, int applyId)
		{
			P2PTalkUserLoginInstance p2PTalkUserLoginInstance = null;
			// A duplicate device id and applier id pair returns null and adds nothing.
			if (!InstanceIsExsit(talkUser, deviceId, applyId))
			{
				p2PTalkUserLoginInstance = new P2PTalkUserLoginInstance(deviceId, applyId);
				// "UA_7" becomes UA and "CU_7" becomes Client. Any other prefix keeps the
				// constructor's default, Client.
				if (deviceId.StartsWith("CU_"))
				{
					p2PTalkUserLoginInstance.Type = P2PTalkUserLoginInstance.InstanceType.Client;
				}
				else if (deviceId.StartsWith("UA_"))
				{
					p2PTalkUserLoginInstance.Type = P2PTalkUserLoginInstance.InstanceType.UA;
				}
				talkUser.UserLoginInstanceList.Add(p2PTalkUserLoginInstance);
			}
			return p2PTalkUserLoginInstance;
		}

		public bool InstanceIsExsit(P2PTalkUser talkUser, string deviceId, int applyId)
		{
			foreach (P2PTalkUserLoginInstance userLoginInstanceList in talkUser.UserLoginInstanceList)
			{
				if (userLoginInstanceList.DeviceID.Equals(deviceId) && userLoginInstanceList.ApplierID == applyId)
				{
					return true;
				}
			}
			return false;
		}

		public void onUserLogin(string userAccount, string userName, string deviceId, int applyId, P2PTalkTreeNode treeNode, P2PTalkNode talkNode)
		{
			P2PTalkUser p2PTalkUser = FindP2PTalkUser(userAccount);
			if (p2PTalkUser == null)
			{
				// Users unknown to the group info get a new UserInfo holding the account and the
				// given name.
				UserInfo userInfo = m_globalParam.userGroupInfo.getUser(userAccount);
				if (userInfo == null)
				{
					userInfo = new UserInfo(userAccount);
					userInfo.Name = userName;
				}
				p2PTalkUser = AddP2PTalkUser(userInfo);
			}
			if (p2PTalkUser != null)
			{
				p2PTalkUser.SetTalkTreeNode(treeNode);
				AddLoginInstance(p2PTalkUser, deviceId, applyId);
			}
			// The title's button is refreshed only when this node is the selected one, is in
			// Normal status, has a title dialog and its user now has a login instance.
			if (talkNode != null && talkNode.VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Normal && (object)talkNode == m_globalParam.p2pTalkMain.GetCurrentSelectNode() && IsExistUserLoginInstance(userAccount) && talkNode.GetTalkTitleDialog() != null)
			{
				talkNode.GetTalkTitleDialog().SetCurrentTalkNode();
			}
		}

		/// <summary>
		/// Removes only the first matching instance. When one was removed and it was in a call, or no
		/// other instance is in a call, the node's call state is reset to Normal and not initiator.
		/// </summary>
		public void onUserLogout(string userAccount, string deviceId, int applyId, P2PTalkNode talkNode)
		{
			P2PTalkUser p2PTalkUser = FindP2PTalkUser(userAccount);
			P2PTalkUserLoginInstance p2PTalkUserLoginInstance = null;
			if (p2PTalkUser != null)
			{
				for (int i = 0; i < p2PTalkUser.UserLoginInstanceList.Count; i++)
				{
					P2PTalkUserLoginInstance p2PTalkUserLoginInstance2 = (P2PTalkUserLoginInstance)p2PTalkUser.UserLoginInstanceList[i];
					if (p2PTalkUserLoginInstance2.DeviceID.Equals(deviceId) && p2PTalkUserLoginInstance2.ApplierID == applyId)
					{
						p2PTalkUserLoginInstance = p2PTalkUserLoginInstance2;
						p2PTalkUser.UserLoginInstanceList.RemoveAt(i);
						break;
					}
				}
				if (p2PTalkUserLoginInstance != null && talkNode != null && (p2PTalkUserLoginInstance.VoiceCall || !HasVoiceCallInstance(p2PTalkUser)))
				{
					talkNode.VoiceCallStatus = P2PTalkNode.EVoiceCallStatus.Normal;
					talkNode.VoiceCallInitiator = false;
					// Example: CU_a and UA_b are logged in and neither is in a call. Logging out
					// CU_a resets the status but leaves the interface visible, because a UA
					// instance remains.
					if ((object)talkNode == m_globalParam.p2pTalkMain.GetCurrentSelectNode())
					{
						if (p2PTalkUserLoginInstance.VoiceCall)
						{
							m_globalParam.p2pTalkMain.HiddenVoiceCallInterface();
						}
						else if (!IsExistUALoginInstance(userAccount))
						{
							m_globalParam.p2pTalkMain.HiddenVoiceCallInterface();
						}
					}
				}
			}
		}

		private static bool HasVoiceCallInstance(P2PTalkUser talkUser)
		{
			// Called after the removal, so only the remaining instances are checked.
			foreach (P2PTalkUserLoginInstance instance in talkUser.UserLoginInstanceList)
			{
				if (instance.VoiceCall)
				{
					return true;
				}
			}
			return false;
		}

		public UserInfo GetUserInfo(string deviceId, int applyId)
		{
			// Every user is searched, and the first user owning a matching instance is returned.
			foreach (P2PTalkUser p2pTalkUser in m_p2pTalkUserList)
			{
				foreach (P2PTalkUserLoginInstance userLoginInstanceList in p2pTalkUser.UserLoginInstanceList)
				{
					if (userLoginInstanceList.DeviceID.Equals(deviceId) && userLoginInstanceList.ApplierID == applyId)
					{
						return p2pTalkUser.TalkUserInfo;
					}
				}
			}
			return null;
		}

		public bool IsExistUserLoginInstance(string userAccount)
		{
			P2PTalkUser p2PTalkUser = FindP2PTalkUser(userAccount);
			// An unknown account returns false.
			if (p2PTalkUser != null && p2PTalkUser.UserLoginInstanceList != null && p2PTalkUser.UserLoginInstanceList.Count > 0)
			{
				return true;
			}
			return false;
		}

		public bool IsExistUALoginInstance(string userAccount)
		{
			P2PTalkUser p2PTalkUser = FindP2PTalkUser(userAccount);
			if (p2PTalkUser != null)
			{
				foreach (object userLoginInstanceList in p2PTalkUser.UserLoginInstanceList)
				{
					if (((P2PTalkUserLoginInstance)userLoginInstanceList).Type == P2PTalkUserLoginInstance.InstanceType.UA)
					{
						return true;
					}
				}
			}
			return false;
		}

		public P2PTalkUserLoginInstance FindUserLoginInstance(string userAccount, string deviceId, int apply)
		{
			P2PTalkUser p2PTalkUser = FindP2PTalkUser(userAccount);
			if (p2PTalkUser != null)
			{
				foreach (P2PTalkUserLoginInstance userLoginInstanceList in p2PTalkUser.UserLoginInstanceList)
				{
					if (userLoginInstanceList.DeviceID.Equals(deviceId) && userLoginInstanceList.ApplierID == apply)
					{
						return userLoginInstanceList;
					}
				}
			}
			return null;
		}

		public void OnSessionDisconnect()
		{
			// After this, every lookup finds nothing until logins add users again.
			m_p2pTalkUserList.Clear();
		}
	}
}
