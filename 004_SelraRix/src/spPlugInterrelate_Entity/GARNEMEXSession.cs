/*
 * Gives plug-ins a session object that stores no handle of its own. Each read of Handle walks the
 * global parameters to the core's default session, so the value follows that session and becomes
 * IntPtr.Zero when any link in the chain is null. Opening a dialog forwards this handle, the
 * plug-in information and the parameters to the main form's command layer and passes its result
 * back.
 */
using System;
using ManagedLayer;
using SelraRix;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Event;

namespace spPlugInterrelate_Entity
{
    ///<summary>
    ///bvcu会话: the CU session as the plug-ins see it (FormMain.GarnemexSession). Its handle is the
    ///handle of the default session of the core.
    ///</summary>
    public class GARNEMEXSession : IBVCUSession
    {
        public GARNEMEXSession()
        {
            PuManage = new GARNEMEXPuManage();
            EventListener = new GARNEMEXSessionListenerManage();
        }

        public IntPtr Handle
        {
            get
            {
                GlobalParam g_ParamInstance = GlobalParam.GetInstance();
                // Each null check short-circuits, so IntPtr.Zero comes back before any member of a
                // missing object is read.
                if (g_ParamInstance == null || g_ParamInstance.garnemexSession == null || g_ParamInstance.garnemexSession.DefaultSession == null)
                {
                    return IntPtr.Zero;
                }
                return g_ParamInstance.garnemexSession.DefaultSession.session;
            }
        }

        public IBVCUPuManage PuManage { get; protected set; }

        public GARNEMEXSessionListenerManage EventListener { get; protected set; }

        public ResultValue GARNEMEX_Dialog_Open(GARNEMEXPlugInformation plugInfo, Layer_LCMT_GARNEMEX_Dialog_Open param, out Layer_LCMT_GARNEMEX_HDialog hDialog)
        {
            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            // Only the global instance is checked here. When it is null, the out handle is set to
            // null and the call reports failure without sending anything.
            if (g_ParamInstance == null)
            {
                hDialog = null;
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            return g_ParamInstance.mainForm.GARNEMEXCmd.SendCmd_Request_GARNEMEX_Dialog_Open(Handle, plugInfo, param, out hDialog);
        }
    }
}
