/*
 * Represents one transparent serial-port channel of a parent PU. Each Open overload opens a dialog
 * and stores its native handle, and Close and Write then act on that handle, so an Open must
 * succeed first. The first two Open overloads, Close and Write send through the command object on
 * the global main form. The third Open goes through the parent session's GARNEMEX_Dialog_Open. The
 * channel's sub-device index is its ID offset by the start of the TSP range, and its Type is
 * derived from the ID.
 */
using GARNEMEX;
using ManagedLayer;
using SelraRix;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;
using spPlugInterrelate_Event;
using System;

namespace spPlugInterrelate_Entity
{
    ///<summary>
    ///bvcu透明串口通道
    ///</summary>
    public class GARNEMEXTsp : IBVCUTsp
    {
        /// <summary>
        /// Native dialog handle. The Open overloads write it, either by ref through the command
        /// call or through the Handle setter.
        /// </summary>
        private IntPtr _Handle = IntPtr.Zero;

        ///<summary>
        ///构造函数
        ///</summary>
        public GARNEMEXTsp(IBVCUPu parentPu)
        {
            Parent = parentPu;
            // The channel starts with a fresh listener manager; ID and Name keep their defaults
            // until Set.
            EventListener = new GARNEMEXTspListenerManage();
        }

        ///<summary>
        ///父PU
        ///</summary>
        public IBVCUPu Parent { get; protected set; }

        ///<summary>
        ///GARNEMEXTsp句柄
        ///</summary>
        public System.IntPtr Handle
        {
            get { return _Handle; }
            protected set { _Handle = value; }
        }

        ///<summary>
        ///IBVCUTsp标识
        ///</summary>
        public int ID { get; protected set; }

        ///<summary>
        ///IBVCUTsp名称
        ///</summary>
        public string Name { get; protected set; }

        ///<summary>
        ///IBVCUTsp类型
        ///</summary>
        public ChannelType Type
        {
            get
            {
                // Type is computed from ID on every read rather than stored, so it follows any
                // change made by Set.
                return (ChannelType)ChannelIndexValueRange.GetChannelType(ID);
            }
        }

        ///<summary>
        ///bvcu透明串口通道监听管理
        ///</summary>
        public GARNEMEXTspListenerManage EventListener { get; protected set; }


        /// <summary>
        /// 打开(可读可写)
        /// </summary>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue Open(GARNEMEXPlugInformation plugInfo)
        {
            // No global instance means there is no command sender, so the open fails.
            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            if (g_ParamInstance == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            IBVCUPu parentPu = Parent;
            // The session is the parent of the parent PU; its Handle addresses the open command.
            IBVCUSession pSession = parentPu.Parent;
            // ID is relative within the TSP channels; adding the range minimum gives the absolute
            // sub-device index. For example, ID 0 maps to the minimum itself and ID 2 maps to two
            // above it.
            Int32 subDevID = ID + (Int32)ChannelIndexValueRange.GARNEMEX_SUBDEV_INDEXMAJOR_MIN_TSP;
            // _Handle is passed by ref so the command can write the opened dialog handle straight
            // into the field. Both reading and writing are enabled here.
            return g_ParamInstance.mainForm.GARNEMEXCmd.SendCmd_TspDialog_Open(ref _Handle, pSession.Handle, parentPu.ID, subDevID, plugInfo, true, true);
        }

        /// <summary>
        /// Works the same as the first Open, but the caller chooses whether reading and writing are
        /// enabled.
        /// </summary>
        public ResultValue Open(GARNEMEXPlugInformation plugInfo,bool enableReadTsp,bool enableWriteTsp)
        {
            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            if (g_ParamInstance == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            IBVCUPu parentPu = Parent;
            IBVCUSession pSession = parentPu.Parent;
            Int32 subDevID = ID + (Int32)ChannelIndexValueRange.GARNEMEX_SUBDEV_INDEXMAJOR_MIN_TSP;
            return g_ParamInstance.mainForm.GARNEMEXCmd.SendCmd_TspDialog_Open(ref _Handle, pSession.Handle, parentPu.ID, subDevID, plugInfo, enableReadTsp,enableWriteTsp);
        }

        /// <summary>
        /// Opens with caller-supplied dialog and control parameters through the session object
        /// instead of the global command sender, and makes no global-instance check.
        /// </summary>
        public ResultValue Open(GARNEMEXPlugInformation plugInfo, ManagedLayer.Layer_GARNEMEX_DialogParam dialogParam, ManagedLayer.Layer_GARNEMEX_DialogControlParam dialogControlParam)
        {
            IBVCUPu parentPu = Parent;
            IBVCUSession pSession = parentPu.Parent;
            Layer_LCMT_GARNEMEX_Dialog_Open dlgOpen = new Layer_LCMT_GARNEMEX_Dialog_Open();
            dlgOpen.param = dialogParam;
            dlgOpen.controlParam = dialogControlParam;
            Layer_LCMT_GARNEMEX_HDialog hDlg;
            ResultValue result = pSession.GARNEMEX_Dialog_Open(plugInfo, dlgOpen, out hDlg);
            // Handle changes only on success; after a failure the previous handle stays.
            if (result == ResultValue.GARNEMEX_RESULT_S_OK)
            {
                this.Handle = new IntPtr(hDlg.hDialog);
            }
            return result;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue Close(GARNEMEXPlugInformation plugInfo)
        {
            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            if (g_ParamInstance == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            IBVCUPu parentPu = Parent;
            IBVCUSession pSession = parentPu.Parent;
            // Only the stored handle is sent; plugInfo and the session looked up above are not
            // passed to the close command.
            return g_ParamInstance.mainForm.GARNEMEXCmd.SendCmd_TspDialog_Close(this.Handle);
        }

        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="plugInfo"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResultValue Write(GARNEMEXPlugInformation plugInfo, byte[] data)
        {
            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            if (g_ParamInstance == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            IBVCUPu parentPu = Parent;
            IBVCUSession pSession = parentPu.Parent;
            // Data goes to the dialog identified by Handle. Without a prior successful Open, that
            // handle is still IntPtr.Zero.
            return g_ParamInstance.mainForm.GARNEMEXCmd.SendCmd_TspDialog_Write(this.Handle, data, plugInfo);
        }


        ///<summary>
        ///设置BVCUTsp
        ///</summary>
        public void Set(int id, string name)
        {
            // Changing ID here also changes Type and the sub-device index that Open computes.
            ID = id;
            Name = name;
        }
    }
}
