using System.Collections.Generic;

namespace GarnemexPkg
{
    /// <summary>
    /// Keeps managed user data on the managed side while a request is with the SDK: DepositAData
    /// returns a unique negative index that travels as the native user data (the command handlers take a
    /// negative user data for such an index and any other for a pointer), and the callback gets the object
    /// back with GetUserDataByIndex (null when the index is unknown or already taken).
    /// </summary>
    public class UserDataDeposit
    {
        private readonly Dictionary<int, object> m_userData = new Dictionary<int, object>();
        private int m_lastIndex;

        public int DepositAData(object userData)
        {
            lock (m_userData)
            {
                do
                {
                    m_lastIndex--;
                    if (m_lastIndex >= 0)
                    {
                        m_lastIndex = -1;
                    }
                } while (m_userData.ContainsKey(m_lastIndex));
                m_userData.Add(m_lastIndex, userData);
                return m_lastIndex;
            }
        }

        public object GetUserDataByIndex(int index, bool bIsDelete)
        {
            lock (m_userData)
            {
                object userData;
                if (!m_userData.TryGetValue(index, out userData))
                {
                    return null;
                }
                if (bIsDelete)
                {
                    m_userData.Remove(index);
                }
                return userData;
            }
        }
    }
}
