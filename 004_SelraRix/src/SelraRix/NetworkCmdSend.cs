/*
 * Throttles outgoing network requests through three lists: a waiting queue, an in-flight list and
 * a set of timer-delayed requests. sendCmd and sendCmdImmediate send a command at once while the
 * in-flight list is below its limit (30 and 60) and otherwise queue it. A NetCommand's send runs
 * its sendFunction, and the returned code decides whether the command is dropped or kept in
 * flight. sendDone retires in-flight commands, posts their sendDoneFunction to the main form's
 * thread, then releases one queued command through sendOneCmd. Where both list locks are taken,
 * m_cmdsList is locked before m_cmdsSentList, and new code should keep that order.
 */
namespace SelraRix
{
    using System;
    using System.Collections;
    using System.Threading;

    public class NetworkCmdSend
    {
        /// <summary>
        /// One request: sendFunction issues it and receives this NetCommand as its argument,
        /// resultProc sees each raw result, and sendDoneFunction runs when sendDone retires the
        /// command.
        /// </summary>
        public class NetCommand
        {
            public delegate void ResultProc(object result);

            public delegate object SndCommandFunc(object data);

            /// <summary>
            /// Set only by sendCmd and sendCmdImmediate when they send the command directly; a
            /// command sent later from the waiting queue keeps whatever value it already held.
            /// </summary>
            internal NetworkCmdSend parent;

            /// <summary>
            /// Set by send when sendFunction returns DELETE_CMD_AFTER_SEND; sendDone(null) retires
            /// every in-flight command that has this flag.
            /// </summary>
            internal bool sendDone;

            public CuSession.Pu pu;

            public const int DELETE_CMD_AFTER_SEND = 0x2711;

            public const int DELETE_CMD_IMMEDIATE = 0x2712;

            /// <summary>commandOper of a query; its answer is marked done with the same value.</summary>
            public const int CMD_OPER_QUERY = 1;

            /// <summary>commandType values (the SDK method code of the request).</summary>
            public static class CommandType
            {
                public const int PC_EVENT_GETLINKACTIONLIST = BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_LIST_GET;
            }

            /// <summary>commandType values of the Monitor's queries (the SDK method code of the request).</summary>
            public enum NetCmdType
            {
                CMD_TYPE_PU_CFG = BVCUSDK.GARNEMEX_METHOD_PUCFG_DEVICEINFO_GET,
                CMD_TYPE_USERGROUP_USER = BVCUSDK.GARNEMEX_METHOD_USER_UCFG_USERINFO_GET,
                CMD_TYPE_MYO = BVCUSDK.GARNEMEX_METHOD_PUCFG_ALERTOUT_GET,
            }

            /// <summary>commandOper values by command type.</summary>
            public static class NetCmd
            {
                public enum CMD_PU_CFG
                {
                    CMD_CFGTYPE_DEVICEINFO = CMD_OPER_QUERY,
                }
            }

            public int retryTimes;

            public object commandData;

            public object userData;

            public int userResult;

            public SndCommandFunc sendFunction;

            public SndCommandFunc sendDoneFunction;

            public ResultProc resultProc;

            public int commandType;

            public int commandOper;

            public NetCommand()
            {
                sendDone = false;
            }

            /// <summary>
            /// sendFunction must return null or a boxed int, since the result is unboxed with
            /// (int). resultProc sees every result first, including results that cause removal.
            /// Null or DELETE_CMD_IMMEDIATE makes send return DELETE_CMD_IMMEDIATE, so the caller
            /// does not track the command. Any other int returns 0 and counts a retry, and
            /// DELETE_CMD_AFTER_SEND also flags the command for the next sendDone(null) sweep.
            /// </summary>
            public int send()
            {
                object result = sendFunction(this);

                if (resultProc != null)
                {
                    resultProc(result);
                }

                if (result == null || (int)result == DELETE_CMD_IMMEDIATE)
                {
                    return DELETE_CMD_IMMEDIATE;
                }

                retryTimes++;

                if ((int)result == DELETE_CMD_AFTER_SEND)
                    sendDone = true;
                return 0;
            }
        }

        /// <summary>
        /// Pairs a delayed command with the timer that will resend it, so timer_Tick can dispose
        /// that timer and drop the entry.
        /// </summary>
        private class AfterSendCmd
        {
            public Timer timer;
            public NetCommand cmd;
        }

        private const int MAX_SAME_TIME_CMD_SND_NUM = 30;

        private ArrayList m_cmdsList;

        private ArrayList m_cmdsSentList;

        private GlobalParam m_globalParam;

        private ArrayList m_aftersendList;

        /// <summary>
        /// Counts the commands at the head of m_cmdsList that sendCmdImmediate inserted, which stay
        /// ahead of normal commands. sendOneCmd and sendCmdImmediate keep this count in step as the
        /// head changes.
        /// </summary>
        private int m_immediateCmdCount;

        public bool alreadySent(NetCommand cmd)
        {
            foreach (object obj in this.m_cmdsSentList)
            {
                if (NetworkCmdSend.CommandEqual((NetCommand)obj, cmd))
                {
                    return true;
                }
            }
            return false;
        }

        public NetworkCmdSend(GlobalParam global)
        {
            m_globalParam = global;
            m_cmdsList = new ArrayList();
            m_cmdsSentList = new ArrayList();
            m_aftersendList = new ArrayList();
            m_immediateCmdCount = 0;
        }

        /// <summary>
        /// Given a command, retires the first in-flight entry that CommandEqual matches to it. It
        /// copies the command's userResult onto that stored entry before posting the entry's
        /// sendDoneFunction through BeginInvoke. Given null, it sweeps the whole list for entries
        /// flagged sendDone. In both cases sendOneCmd runs after the lock is released, whether or
        /// not anything was removed, so one queued command can take the freed slot.
        /// </summary>
        public void sendDone(NetCommand cmd)
        {
            lock (m_cmdsSentList.SyncRoot)
            {
                if (cmd != null)
                {
                    for (int i = 0; i < m_cmdsSentList.Count; i++)
                    {
                        NetCommand cmd2 = (NetCommand)m_cmdsSentList[i];
                        if (cmd2 == null)
                        {
                            m_cmdsSentList.RemoveAt(i);
                        }
                        else if (NetworkCmdSend.CommandEqual(cmd2, cmd))
                        {
                            cmd2.userResult = cmd.userResult;
                            if (cmd2.sendDoneFunction != null)
                            {
                                m_globalParam.mainForm.BeginInvoke(cmd2.sendDoneFunction, new object[] { cmd2 });
                            }
                            m_cmdsSentList.RemoveAt(i);
                            break;
                        }
                    }
                }
                else
                {
                    // Walks backwards so that RemoveAt does not shift entries not yet visited.
                    for (int i = this.m_cmdsSentList.Count; i > 0; i--)
                    {
                        NetCommand cmd2 = (NetCommand)this.m_cmdsSentList[i - 1];
                        if (cmd2 == null)
                        {
                            this.m_cmdsSentList.RemoveAt(i - 1);
                        }
                        else if (cmd2.sendDone)
                        {
                            if (cmd2.sendDoneFunction != null)
                            {
                                this.m_globalParam.mainForm.BeginInvoke(cmd2.sendDoneFunction, new object[] { cmd2 });
                            }
                            this.m_cmdsSentList.RemoveAt(i - 1);
                        }
                    }
                }
            }
            sendOneCmd();
        }

        /// <summary>
        /// Removes the head before sending it, so a null entry, or a command whose send returns
        /// DELETE_CMD_IMMEDIATE, is simply gone.
        /// </summary>
        private void sendOneCmd()
        {
            lock (m_cmdsList.SyncRoot)
            {
                if (m_cmdsList.Count == 0)
                {
                    return;
                }

                NetCommand cmd = (NetCommand)m_cmdsList[0];

                // While that count is positive the head belongs to the immediate block, so taking
                // it shrinks the block by one.
                if (m_immediateCmdCount > 0)
                {
                    m_immediateCmdCount--;
                }
                m_cmdsList.RemoveAt(0);
                if (cmd == null || cmd.send() == NetCommand.DELETE_CMD_IMMEDIATE)
                {
                    return;
                }

                lock (m_cmdsSentList.SyncRoot)
                {
                    m_cmdsSentList.Add(cmd);
                }
            }
        }

        /// <summary>
        /// Strings and ints compare by value and anything else by reference: boxed 5 and boxed 5
        /// match, while two separate Session objects with the same contents do not.
        /// </summary>
        private static bool commandDataEqual(object data1, object data2)
        {
            bool bRlt = false;
            if (data1 is string && data2 is string)
            {
                bRlt = ((string)data2).Equals((string)data1);
            }
            else if (data1 is int && data2 is int)
            {
                bRlt = (int)data2 == (int)data1;
            }
            else
            {
                bRlt = (data2 == data1);
            }
            return bRlt;
        }

        /// <summary>
        /// Needs equal data, operation and type. The PU check applies only when both sides carry a
        /// PU, so a command with a null pu matches an otherwise equal command for any PU.
        /// </summary>
        private static bool CommandEqual(NetCommand cmd1, NetCommand cmd2)
        {
            if (cmd1 == null || cmd2 == null)
            {
                return false;
            }

            bool bRlt = false;
            if (commandDataEqual(cmd1.commandData, cmd2.commandData) &&
                cmd1.commandOper == cmd2.commandOper && cmd1.commandType == cmd2.commandType)
            {
                bRlt = true;
            }
            if (cmd1.pu != null && cmd2.pu != null)
            {
                if ((object)cmd1.pu != (object)cmd2.pu)
                {
                    bRlt = false;
                }
            }

            return bRlt;
        }

        private bool userDataEqual(object data1, object data2)
        {
            bool bRlt = false;
            if (data1 is string && data2 is string)
            {
                bRlt = ((string)data2).Equals((string)data1);
            }
            else if (data1 is int && data2 is int)
            {
                bRlt = (int)data2 == (int)data1;
            }
            else
            {
                bRlt = (data2 == data1);
            }
            return bRlt;
        }

        /// <summary>
        /// An equal command already waiting makes this call a no-op. If an equal command is in
        /// flight, the new command's send runs once more, but the new object is not tracked and the
        /// in-flight entry stays as it was. Otherwise the command is sent directly while fewer than
        /// 30 are in flight, or appended to the waiting queue.
        /// </summary>
        public void sendCmd(NetCommand netCmd)
        {
            lock (m_cmdsList.SyncRoot)
            {
                for (int i = 0; i < m_cmdsList.Count; i++)
                {
                    NetCommand cmd2 = (NetCommand)m_cmdsList[i];
                    if (NetworkCmdSend.CommandEqual(netCmd, cmd2))
                    {
                        return;
                    }
                }
                lock (m_cmdsSentList.SyncRoot)
                {
                    for (int i = 0; i < m_cmdsSentList.Count; i++)
                    {
                        NetCommand cmd2 = (NetCommand)m_cmdsSentList[i];
                        if (cmd2 == null)
                        {
                            m_cmdsSentList.RemoveAt(i);
                        }
                        else if (NetworkCmdSend.CommandEqual(cmd2, netCmd))
                        {
                            netCmd.send();
                            return;
                        }
                    }
                    if (m_cmdsSentList.Count < 30)
                    {
                        netCmd.parent = this;
                        if (netCmd.send() == NetCommand.DELETE_CMD_IMMEDIATE)
                        {
                            return;
                        }
                        m_cmdsSentList.Add(netCmd);
                        return;
                    }
                }
                m_cmdsList.Add(netCmd);
            }
        }

        /// <summary>
        /// A request equal to one still pending is ignored. The timer's due time and period are
        /// both second * 1000 ms, so 3 gives 3000 ms. timer_Tick disposes the timer on its first
        /// tick, so it fires once, on a thread-pool thread.
        /// </summary>
        public void sendCmdAfterSec(NetCommand netCmd, int second)
        {
            lock (m_aftersendList.SyncRoot)
            {
            foreach (AfterSendCmd c in m_aftersendList)
            {
                if (NetworkCmdSend.CommandEqual(c.cmd, netCmd))
                {
                    return;
                }
            }
            AfterSendCmd cmd2 = new AfterSendCmd();
            cmd2.cmd = netCmd;
            Timer t = new Timer(new TimerCallback(timer_Tick), cmd2, second * 1000, second * 1000);
            cmd2.timer = t;
            m_aftersendList.Add(cmd2);
            }
        }

        /// <summary>
        /// The entry is removed only after sendCmd returns, so an equal sendCmdAfterSec call made
        /// in the meantime is still rejected.
        /// </summary>
        private void timer_Tick(object state)
        {
            AfterSendCmd cmd = (AfterSendCmd)state;
            cmd.timer.Dispose();
            sendCmd(cmd.cmd);
            lock (m_aftersendList.SyncRoot)
            {
                m_aftersendList.Remove(cmd);
            }
        }

        /// <summary>
        /// First pulls an equal waiting copy out of the queue so the command is not held twice. If
        /// an equal command with equal userData is in flight, this one is retried after 3 seconds
        /// instead. Otherwise it is sent directly while fewer than 60 are in flight, or queued
        /// behind the earlier immediate commands.
        /// </summary>
        public void sendCmdImmediate(NetCommand netCmd)
        {
            lock (m_cmdsList.SyncRoot)
            {
                for (int i = 0; i < m_cmdsList.Count; i++)
                {
                    NetCommand cmd = (NetCommand)m_cmdsList[i];
                    if (NetworkCmdSend.CommandEqual(cmd, netCmd))
                    {
                        m_cmdsList.RemoveAt(i);
                        // Only removing an entry inside the immediate block shrinks that block;
                        // removing a normal entry leaves the count alone.
                        if (i < m_immediateCmdCount)
                        {
                            m_immediateCmdCount--;
                        }
                        break;
                    }
                }
                lock (m_cmdsSentList.SyncRoot)
                {
                    for (int i = 0; i < m_cmdsSentList.Count; i++)
                    {
                        NetCommand cmd2 = (NetCommand)m_cmdsSentList[i];
                        if (NetworkCmdSend.CommandEqual(netCmd, cmd2) && userDataEqual(netCmd.userData, cmd2.userData))
                        {
                            sendCmdAfterSec(netCmd, 3);
                            return;
                        }
                    }
                    if (m_cmdsSentList.Count < 60)
                    {
                        netCmd.parent = this;
                        if (netCmd.send() == NetCommand.DELETE_CMD_IMMEDIATE)
                        {
                            return;
                        }
                        m_cmdsSentList.Add(netCmd);
                        return;
                    }
                }
                // A queue of [I1, I2, N1] with count 2 puts the new command at index 2, giving
                // [I1, I2, I3, N1] and count 3.
                m_cmdsList.Insert(m_immediateCmdCount, netCmd);
                m_immediateCmdCount++;
            }
        }

        /// <summary>
        /// Delayed commands in m_aftersendList are not cleared, so their timers still fire and call
        /// sendCmd. In-flight commands cleared here never get their sendDoneFunction run.
        /// </summary>
        public void clearNetCmdListAll()
        {
            lock (m_cmdsList.SyncRoot)
            {
                m_cmdsList.Clear();
            }
            lock (m_cmdsSentList.SyncRoot)
            {
                m_cmdsSentList.Clear();
            }
            m_immediateCmdCount = 0;
        }
    }
}
