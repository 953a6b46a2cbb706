using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using SelraRix;

namespace EvneTra.Tests
{
    /// <summary>
    /// The other side of a conference or a private chat: a second client of the ManagedLayer stand-in (another
    /// user's Monitor), logged in through the same SDK calls, that creates conferences and sends messages.
    /// </summary>
    public class ConferenceOtherClient
    {
        private readonly IntPtr m_sdk;
        private IntPtr m_session;
        // kept, so that the stand-in can call them back
        private readonly SessionEventHandler.GARNEMEX_Server_OnEvent m_onEvent = delegate { };
        private readonly SessionEventHandler.GARNEMEX_Cu_OnCommand m_onCommand;
        /// <summary>
        /// The sub-methods of the commands the server sent this client.
        /// </summary>
        public readonly System.Collections.Concurrent.ConcurrentQueue<int> Commands = new System.Collections.Concurrent.ConcurrentQueue<int>();
        private GARNEMEX_Command m_lastCommand;
        // the clients logged in by the running test, logged out when it ends
        private static readonly List<ConferenceOtherClient> s_loggedIn = new List<ConferenceOtherClient>();

        public ConferenceOtherClient(MonitorGlobalParam globalParam, string user, string password, string clientId = "CU_02", string userAgent = "EvneTra.Tests")
            : this(globalParam.garnemexSdkHandle, user, password, clientId, userAgent)
        {
        }

        public ConferenceOtherClient(IntPtr sdk, string user, string password, string clientId, string userAgent)
        {
            m_sdk = sdk;
            m_onCommand = command =>
            {
                m_lastCommand = (GARNEMEX_Command)Marshal.PtrToStructure(command, typeof(GARNEMEX_Command));
                Commands.Enqueue(m_lastCommand.iSubMethod);
            };
            GARNEMEX_ServerParam param = MonitorFixture.OtherClientParam(clientId, userAgent, user, password);
            int result = BVSDKAdapter.ManagedLayer_CuLogin(m_sdk, ref m_session, ref param, m_onEvent, m_onCommand);
            if (!BVSDKAdapter.SUCCEEDED(result))
            {
                throw new InvalidOperationException("login of " + user + ": " + result);
            }
            s_loggedIn.Add(this);
        }

        /// <summary>
        /// Logs out every other client the test logged in, so that the next test meets the server as the fixture left it.
        /// </summary>
        public static void LogoutAll()
        {
            foreach (ConferenceOtherClient client in s_loggedIn)
            {
                BVSDKAdapter.ManagedLayer_CuLogout(client.m_sdk, client.m_session);
            }
            s_loggedIn.Clear();
        }

        /// <summary>
        /// Creates a conference (joined with its password when one is given); the server's id of it.
        /// </summary>
        public string CreateConference(string name, string password)
        {
            GARNEMEX_Conf_BaseInfo info = new GARNEMEX_Conf_BaseInfo();
            info.szName = name;
            info.iMode = password.Length > 0 ? Conference.GARNEMEX_CONF_MODE_JOIN_PASSWORD : 0;
            info.szPassword = password;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_BaseInfo)));
            Marshal.StructureToPtr(info, ptr, false);
            BVSDKAdapter.ManagedLayer_ConfCreate(m_sdk, m_session, Encoding.UTF8.GetBytes("CU_02"), ptr);
            return ((GARNEMEX_Conf_BaseInfo)Marshal.PtrToStructure(ptr, typeof(GARNEMEX_Conf_BaseInfo))).szID;
        }

        public void Delete(string confId)
        {
            BVSDKAdapter.ManagedLayer_ConfDelete(m_sdk, m_session, Encoding.UTF8.GetBytes(confId));
        }

        public void Start(string confId)
        {
            BVSDKAdapter.ManagedLayer_ConfStart(m_sdk, m_session, Encoding.UTF8.GetBytes(confId));
        }

        public void Invite(string confId, string account)
        {
            GARNEMEX_Conf_Participator_Info info = new GARNEMEX_Conf_Participator_Info();
            info.szID = "CU_";
            info.szUserName = account;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(info, ptr, false);
            BVSDKAdapter.ManagedLayer_ConfAddParticipator(m_sdk, m_session, Encoding.UTF8.GetBytes(confId), ptr, 1);
        }

        /// <summary>
        /// Asks a user for a voice call (a CU dialog with sound both ways), or hangs up (no media).
        /// </summary>
        public void CallVoice(string caller, string targetUser, bool hangUp)
        {
            GARNEMEX_PUCFG_OpenDialog dialog = new GARNEMEX_PUCFG_OpenDialog();
            dialog.iType = BVSDKAdapter.GARNEMEX_PUCFG_DIALOG_TYPE_CUCHAT;
            dialog.szID = "CU_02";
            dialog.iAVStreamDir = hangUp ? BVUserData.GARNEMEX_CHANNEL_MEDIA_DIRECTION_NONE : BVUserData.GARNEMEX_CHANNEL_MEDIA_DIRECTION_AUDIO;
            dialog.iApplierID = 2;
            dialog.szApplyerUserID = caller;
            dialog.szApplyeeUserID = targetUser;
            dialog.szCallID = "call-" + caller + "-" + targetUser;
            BVSDKAdapter.ManagedLayer_CuSendOpenDialogCmd(m_sdk, m_session, Encoding.UTF8.GetBytes(targetUser), 1, ref dialog, IntPtr.Zero);
        }

        /// <summary>
        /// Asks a user to open the live video of a device's channel (as a device or the center does).
        /// </summary>
        public void PushLiveVideo(string targetUser, string puId, int channel)
        {
            GARNEMEX_PUCFG_OpenDialog dialog = new GARNEMEX_PUCFG_OpenDialog();
            dialog.iType = BVSDKAdapter.GARNEMEX_PUCFG_DIALOG_TYPE_LV;
            dialog.szID = puId;
            dialog.iChannelIndex = channel;
            dialog.iAVStreamDir = (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEO_AUDIO_RECEIVE;
            BVSDKAdapter.ManagedLayer_CuSendOpenDialogCmd(m_sdk, m_session, Encoding.UTF8.GetBytes(targetUser), 1, ref dialog, IntPtr.Zero);
        }

        /// <summary>
        /// Answers the last command the server sent this client (as the user's answer to a call: 0 accepts it).
        /// </summary>
        public void Answer(int result)
        {
            GARNEMEX_Event_SessionCmd answer = new GARNEMEX_Event_SessionCmd();
            answer.iPercent = 100;
            answer.iResult = result;
            IntPtr command = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Command)));
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_SessionCmd)));
            Marshal.StructureToPtr(m_lastCommand, command, false);
            Marshal.StructureToPtr(answer, ptr, false);
            BVSDKAdapter.ManagedLayer_CuAfterCuCommand(m_sdk, m_session, command, ptr);
        }

        /// <summary>
        /// Sends a message whose content is a struct (a file, a position).
        /// </summary>
        public void Send(string targetUser, GARNEMEX_IM_TYPE type, object content)
        {
            byte[] bytes = new byte[Marshal.SizeOf(content)];
            IntPtr ptr = Marshal.AllocHGlobal(bytes.Length);
            Marshal.StructureToPtr(content, ptr, false);
            Marshal.Copy(ptr, bytes, 0, bytes.Length);
            send(targetUser, type, bytes);
        }

        public void SendText(string targetUser, string text)
        {
            send(targetUser, GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT, Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// Rings a conference's members (a notify message), or ends the ring (control message 2).
        /// </summary>
        public void Ring(string confId, bool start)
        {
            send(confId, start ? GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_NOTIFY : GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CTRL, BitConverter.GetBytes(start ? unchecked((int)0x80000000) : 2));
        }

        private void send(string target, GARNEMEX_IM_TYPE type, byte[] bytes)
        {
            GARNEMEX_IM_Msg msg = new GARNEMEX_IM_Msg();
            msg.msgType = type;
            msg.stMsg = new byte[GARNEMEX_IM_Msg.MSG_SIZE];
            Array.Copy(bytes, msg.stMsg, bytes.Length);
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_IM_Msg)));
            Marshal.StructureToPtr(msg, ptr, false);
            BVSDKAdapter.ManagedLayer_SendIMMessage(m_sdk, m_session, target, 0, ptr, IntPtr.Zero);
        }
    }
}
