/*
 * Wraps the SDK's native file transfer calls and routes each transfer's callbacks back to the
 * caller that opened it. FileTransferOpen records a finder holding the caller's callbacks and user
 * data, and passes the finder's serial number to the SDK as pUserData. The SDK's event callback is
 * queued onto the main form's thread with BeginInvoke, where the serial number is looked up and
 * the caller's event handler is called. A receive-request event marks the transfer active, so a
 * 500 ms Windows Forms timer polls its info and reports progress, and a finished event removes the
 * finder.
 */
using static SelraRix.BVSDKAdapter;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace SelraRix
{
    public class FileTransferNew
    {
        public enum FTPVersion
        {
            OLD_FTP=0,
            NEW_FTP,
        }
        /// <summary>
        /// Static, so each new instance replaces the GlobalParam used by every instance and by the
        /// nested finder class's polling timer.
        /// </summary>
        private static GlobalParam m_globalParam;

        private DeleOnTransferOpenEvent procOnTransferOpenEvent = null;
        /// <summary>
        /// Holds the delegate handed to the SDK so that it stays referenced while native code may
        /// call it.
        /// </summary>
        private BVSDKAdapter.DeleOnTransferOpenEvent m_OnTransferOpenEvent;
        /// <summary>
        /// Static, so only the first instance constructed registers the SDK callback.
        /// </summary>
        private static bool isInit;


        /// <summary>
        /// Signature that OnTransferOpenEvent passes to BeginInvoke; the argument order given there
        /// must match it.
        /// </summary>
        public delegate void DeleOnTransferOpenEvent(IntPtr hTransfer, int iEventCode, int iResult, IntPtr pUserData,string strNruId);
        /// <summary>
        /// The caller's event handler, which receives the caller's own userData object instead of
        /// the raw pointer.
        /// </summary>
        public delegate void DeleOpenTransferEvent(IntPtr hTransfer, int iEventCode, int iResult, object pUserData, string strNruId);
        public delegate void DeleTickTransProgress(GARNEMEX_File_TransferInfo transferInfo, object userData);

        public FileTransferNew(GlobalParam global)
        {
            m_globalParam = global;
            if (!isInit)
            {
                m_OnTransferOpenEvent = OnTransferOpenEvent;
                BVSDKAdapter.ManagedLayer_BVFileTransferSetProcFunc(m_globalParam.garnemexSdkHandle, m_OnTransferOpenEvent);
                isInit = true;
            }
        }

        /// <summary>
        /// Called by the SDK on whatever thread it uses. For a successful receive-request event it
        /// reads the transfer info to pick up the target ID; for any other event the ID stays
        /// empty.
        /// </summary>
        private void OnTransferOpenEvent(IntPtr hTransfer, IntPtr pUserData,int iEventCode, int iResult)
        {
            if (procOnTransferOpenEvent == null)
            {
                procOnTransferOpenEvent = procTransferOpenEvent;
            } 
            string strNruId = "";
            if((int)FileTransProc.transfer_status.TRANSFER_STATUS_RECVRQCOMMAND == iEventCode && BVSDKAdapter.SUCCEEDED(iResult))
            {
                GARNEMEX_File_TransferInfo gtransferInfo = new GARNEMEX_File_TransferInfo();
                if (BVSDKAdapter.SUCCEEDED(m_globalParam.fileTransNew.FileTransferGetGetInfo(hTransfer, ref gtransferInfo)))
                {
                    strNruId = gtransferInfo.stParam.szTargetID;
                }
            }
            try
            {
                // BeginInvoke queues procTransferOpenEvent on the form's UI thread, where the
                // finder list and the polling timer are also used; when no form handle has been
                // created, the event is dropped silently.
                if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                   
                    m_globalParam.mainForm.BeginInvoke(procOnTransferOpenEvent, hTransfer, iEventCode, iResult, pUserData, strNruId);
            }
            catch (InvalidOperationException)
            {
                // The form handle was destroyed after the check; the event is dropped.
                return;
            }
        }

        /// <summary>
        /// Runs on the UI thread. pUserData holds the serial number set in FileTransferOpen, not a
        /// real pointer, so ToInt32 turns it back into the finder key; unknown serials are ignored.
        /// </summary>
        private void procTransferOpenEvent(IntPtr hTransfer, int iEventCode, int iResult, IntPtr pUserData, string strNruId)
        {
            InterfaceCallbackFinder.InterfaceFinderHelper finder = InterfaceCallbackFinder.GetFinderBySN(pUserData.ToInt32());
            if (finder != null && finder.bValuable)
            {
                
                DeleOpenTransferEvent objEvent = (DeleOpenTransferEvent)finder.OnEvent;
                if (objEvent != null)
                {
                    objEvent(hTransfer, iEventCode, iResult, finder.userData, strNruId);
                }
                // Marking the finder as transferring lets the timer start polling its progress; a
                // finished event stops polling and drops the finder, so any later events with that
                // serial are ignored.
                if (iEventCode == (int)FileTransProc.transfer_status.TRANSFER_STATUS_RECVRQCOMMAND)
                {
                    finder.bTransIng = true;
                }else if (iEventCode == (int)FileTransProc.transfer_status.TRANSFER_STATUS_FINISHED)
                {
                    finder.bTransIng = false;
                    InterfaceCallbackFinder.RemoveFinder(finder);
                }
            }
        }

        /// <summary>
        /// 文件传输打开
        /// </summary>
        /// <param name="phTransfer">文件传输句柄</param>
        /// <param name="transferParam">文件传输参数</param>
        /// <param name="OnOpenTrans">打开文件传输回调</param>
        /// <param name="userData">用户自定义数据</param>
        public int FileTransferOpen( ref IntPtr phTransfer, GARNEMEX_File_TransferParam transferParam, DeleOpenTransferEvent OnOpenTrans, DeleTickTransProgress OnProgress,object userData)
        {
            // The parameter block is marshalled into unmanaged memory that lives only for the SDK
            // call and is freed before returning.
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_File_TransferParam)));
            // The finder is recorded first because its serial number must be in pUserData before
            // marshalling; for example, the first transfer opened gets serial 1, so the SDK
            // reports its events with pUserData 1.
            InterfaceCallbackFinder.InterfaceFinderHelper finder=InterfaceCallbackFinder.RecordAFinder(userData,OnOpenTrans,OnProgress);            
            transferParam.pUserData=new IntPtr(finder.iSerialNumber);

            Marshal.StructureToPtr(transferParam, structPtr,false);
            int iResult = BVSDKAdapter.ManagedLayer_BVFileTransferOpen(m_globalParam.garnemexSdkHandle, ref phTransfer, structPtr);
            // On failure the finder is removed, so no entry lingers for a transfer that never
            // opened.
            if (BVSDKAdapter.SUCCEEDED(iResult))
            {
                finder.hTransfer = phTransfer;
            }
            else
            {
                InterfaceCallbackFinder.RemoveFinder(finder);
            }
            Marshal.FreeHGlobal(structPtr);
            return iResult;
        }

        /// <summary>
        /// 文件传输获取传输信息
        /// </summary>
        /// <param name="hTransfer">文件传输句柄</param>
        /// <param name="transferInfo">输针信息</param>
        public int FileTransferGetGetInfo(IntPtr hTransfer, ref GARNEMEX_File_TransferInfo transferInfo)
        {
            // Also used by OnTransferOpenEvent and by the polling timer to read the target ID and
            // progress.
            return BVSDKAdapter.ManagedLayer_BVFileTransferGetInfo(m_globalParam.garnemexSdkHandle, hTransfer, ref transferInfo);
        }

        /// <summary>
        /// 文件传输关闭
        /// </summary>
        /// <param name="hTransfer">文件传输句柄</param>
        public int FileTransferClose(IntPtr hTransfer)
        {
            return BVSDKAdapter.ManagedLayer_BVFileTransferClose(m_globalParam.garnemexSdkHandle, hTransfer);
        }

        
        /// <summary>
        /// Static registry that maps serial numbers to callers and polls the transfers that are
        /// active.
        /// </summary>
        private class InterfaceCallbackFinder
        {
            /// <summary>
            /// Incremented before each use, so serial numbers start at 1.
            /// </summary>
            private static int iSerialNumber = 0;
            private static List<InterfaceFinderHelper> m_finderList = new List<InterfaceFinderHelper>();
            private static Timer timerGetTransInfo;
            private static int I_TICK_M_SECOND = 500;
            public class InterfaceFinderHelper
            {
                public IntPtr hTransfer;
                public int iSerialNumber;
                /// <summary>
                /// Set true on construction; RemoveFinder acts only on entries that have it set.
                /// </summary>
                public bool bValuable;
                // 相关的UI
                public Object userData;
                // 事件方法
                public Object OnEvent;
                public Object OnProgress;
                /// <summary>
                /// True between the receive-request and finished events; only such entries are
                /// polled.
                /// </summary>
                public bool bTransIng = false;
                public GARNEMEX_File_TransferInfo transferInfo;
                
                public InterfaceFinderHelper(int iSN, object userData, Object OnEvent, Object OnProgress)
                {
                    this.iSerialNumber = iSN;
                    this.userData = userData;
                    this.OnEvent = OnEvent;
                    this.bValuable = true;
                    this.OnProgress = OnProgress;
                    this.bTransIng = false;

                }
            }

            /// <summary>
            /// Creates the timer on first use, assigns the next serial number and adds the entry;
            /// the Start after adding resumes polling even if the tick loop had stopped it on an
            /// empty list.
            /// </summary>
            public static InterfaceFinderHelper RecordAFinder(object userData,Object OnEvent,object OnProgress)
            {
                if (!isInit)
                {
                    isInit = true;
                    Init();
                }
                iSerialNumber++;
                InterfaceFinderHelper finder = new InterfaceFinderHelper(iSerialNumber,userData, OnEvent,OnProgress);
                // The timer is paused while the list changes and restarted afterwards; lookup and
                // removal use the same pattern.
                timerGetTransInfo.Stop();
                m_finderList.Add(finder);
                timerGetTransInfo.Start();
                return finder;
            }

            /// <summary>
            /// Linear search that returns null if the serial was never recorded or has already been
            /// removed.
            /// </summary>
            public static InterfaceFinderHelper GetFinderBySN(int iSN)
            {
                timerGetTransInfo.Stop();
                foreach (InterfaceFinderHelper finder in m_finderList)
                {
                    if (finder.iSerialNumber == iSN)
                    {
                        timerGetTransInfo.Start();
                        return finder;
                    }
                }
                timerGetTransInfo.Start();
                return null;
            }

            public static void RemoveFinder(InterfaceFinderHelper finder)
            {
                if (finder.bValuable)
                {
                    timerGetTransInfo.Stop();
                    m_finderList.Remove(finder);
                    timerGetTransInfo.Start();
                }
            }

            private static void Init()
            {
                timerGetTransInfo = new System.Windows.Forms.Timer();
                timerGetTransInfo.Interval = I_TICK_M_SECOND;
                timerGetTransInfo.Tick += new EventHandler(TickGetTransInfoLoop);
            }
            /// <summary>
            /// This flag belongs to the nested class and is separate from the outer isInit.
            /// </summary>
            static bool isInit = false;
            /// <summary>
            /// For each transferring entry whose info query succeeds, stores the fresh info in the
            /// entry and passes it to the progress callback; entries whose query fails are skipped
            /// until the next tick.
            /// </summary>
            private static void TickGetTransInfoLoop(object sender, EventArgs e)
            {
                foreach (InterfaceFinderHelper finder in m_finderList)
                {
                    if(finder.bTransIng &&BVSDKAdapter.SUCCEEDED(m_globalParam.fileTransNew.FileTransferGetGetInfo(finder.hTransfer, ref finder.transferInfo)))
                    {
                        DeleTickTransProgress objEvent = (DeleTickTransProgress)finder.OnProgress;
                        if(objEvent != null)
                        {
                            objEvent(finder.transferInfo, finder.userData);
                        }
                    }
                }
                // Polling stops once the list is empty; RecordAFinder starts it again.
                if(m_finderList.Count == 0)
                {
                    timerGetTransInfo.Stop();
                }
            }
        }
    }
}
