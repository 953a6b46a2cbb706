/*
 * One login of a user, identified by a device id together with an applier id. The type defaults to
 * Client; the manager changes it to UA from the device id prefix.
 */
using System;


namespace EvneTra
{
	public class P2PTalkUserLoginInstance
	{
		public enum InstanceType
		{
			Client,
			UA
		}

		private string m_szDeviceID;

		private int m_iApplierID;

		private InstanceType m_type;

		/// <summary>
		/// Marks the login as being in a call. onUserLogout reads it.
		/// </summary>
		private bool m_bVoiceCall;

		public string DeviceID
		{
			get
			{
				return m_szDeviceID;
			}
			set
			{
				m_szDeviceID = value;
			}
		}

		public int ApplierID
		{
			get
			{
				return m_iApplierID;
			}
			set
			{
				m_iApplierID = value;
			}
		}

		public InstanceType Type
		{
			get
			{
				return m_type;
			}
			set
			{
				m_type = value;
			}
		}

		public bool VoiceCall
		{
			get
			{
				return m_bVoiceCall;
			}
			set
			{
				m_bVoiceCall = value;
			}
		}

		public P2PTalkUserLoginInstance(string deviceId, int applyId)
		{
			m_szDeviceID = deviceId;
			m_iApplierID = applyId;
			m_type = InstanceType.Client;
			m_bVoiceCall = false;
		}
	}
}
