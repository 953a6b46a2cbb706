/*
 * Represents one alarm-input probe under a parent PU. The constructor fills placeholder values,
 * and Set later installs the real ID, handle and enabled flag, plus a listener manager if one is
 * given. GetCurrentData sends a query for this probe through the global default session and
 * returns that call's result. The query uses Parent.ID and ID, so Set should run before it.
 */
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;
using spPlugInterrelate_Event;

namespace spPlugInterrelate_Entity
{
    ///<summary>
    ///bvcu报警输入
    ///</summary>
    public class GARNEMEXAlertIn : IBVCUAlertIn
    {
        /// <summary>
        /// Backing field for Handle; it stays IntPtr.Zero until Set or the Handle setter supplies a
        /// native handle.
        /// </summary>
        protected System.IntPtr _Handle = System.IntPtr.Zero;

        ///<summary>
        ///构造函数
        ///</summary>
        public GARNEMEXAlertIn(IBVCUPu parentPu)
        {
            Parent = parentPu;
            AlertInType = GARNEMEXAlertInType.GARNEMEX_ALERTIN_TYPE_INVALID;
            Enable = false;
            EventListener = new GARNEMEXAlertInListenerInManage();
            Handle = System.IntPtr.Zero;
            // -65535 marks a probe whose ID has not yet been given by Set.
            ID = -65535;
        }

        ///<summary>
        ///父PU
        ///</summary>
        public IBVCUPu Parent { get; protected set; }

        ///<summary>
        ///报警探头ID
        ///</summary>
        public int ID { get; protected set; }

        ///<summary>
        ///BVCU报警探头句柄
        ///</summary>
        public System.IntPtr Handle
        {
            get { return _Handle; }
            set { _Handle = value; }
        }

        ///<summary>
        ///有效标识
        ///</summary>
        public bool Enable { get; protected set; }

        ///<summary>
        ///报警探头类型
        ///</summary>
        public GARNEMEXAlertInType AlertInType { get; protected set; }

        ///<summary>
        ///bvcu报警探头监听管理
        ///</summary>
        public GARNEMEXAlertInListenerInManage EventListener { get; protected set; }

        ///<summary>
        ///设置BVCUAlertIn
        ///</summary>
        public void Set(int id, System.IntPtr handle, bool enable, GARNEMEXAlertInListenerInManage eventListener)
        {
            ID = id;
            Handle = handle;
            Enable = enable;
            // A null listener keeps the current manager, so the one created in the constructor is
            // not replaced by null.
            EventListener = (eventListener == null) ? EventListener : eventListener;
        }

        ///<summary>
        ///获取当前数据
        ///</summary>
        public ResultValue GetCurrentData(GARNEMEXPlugInformation plugInfo)
        {
            SelraRix.GlobalParam g_ParamInstance = SelraRix.GlobalParam.GetInstance();
            // Without the global parameter object there is no command sender to call, so the
            // method fails at once.
            if (g_ParamInstance == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            // The query needs the default session; when none exists the method returns
            // GARNEMEX_RESULT_E_FAILED without sending anything.
            if (g_ParamInstance.garnemexSession.DefaultSession != null)
            {
                return g_ParamInstance.mainForm.GARNEMEXCmd.SendCmd_AlertIn_Get(g_ParamInstance.garnemexSession.DefaultSession.session, Parent.ID, ID, plugInfo);
            }
            return ResultValue.GARNEMEX_RESULT_E_FAILED;
        }
    }
}
