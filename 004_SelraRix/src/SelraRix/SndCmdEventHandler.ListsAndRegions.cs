/*
 * Receives replies from a native SDK as raw pointers, copies them into managed structures and
 * arrays, and hands them to the form's thread for the rest of the application. Each reply has a
 * callback that walks native memory with Marshal.PtrToStructure, advancing by Marshal.SizeOf of
 * the element type, and a proc method that the callback queues with mainForm.BeginInvoke. The proc
 * side runs later on the form's thread, usually checks that garnemexSession still has a default
 * session, and forwards the managed data to cuToInterface, mainForm, alarmEventAction or
 * remotePuGroup. Each BeginInvoke delegate is created on first use and kept in a field, and
 * nothing is queued while mainForm is null or has no window handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SelraRix
{
    public partial class SndCmdEventHandler
    {
        /// <summary>
        /// Runs on the form's thread through BeginInvoke from getChannelStatusInfo; if the default
        /// session has gone by then, the array is dropped instead of being passed on.
        /// </summary>
        private void procGetChannelStatusInfo(string vtduId, GARNEMEX_CMSCFG_DialogInfo[] dialogInfoArray)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            m_globalParam.cuToInterface.getChannelStatusInfo(vtduId, dialogInfoArray);
        }

        /// <summary>
        /// Native callback: data points at dataCount consecutive GARNEMEX_CMSCFG_DialogInfo
        /// structures. With dataCount 0 an empty array is still posted; a negative count makes the
        /// array allocation throw OverflowException.
        /// </summary>
        private void getChannelStatusInfo(IntPtr session, string vtduId, IntPtr data, Int32 dataCount)
        {
            IntPtr pCurrent = data;
            GARNEMEX_CMSCFG_DialogInfo[] dialogInfoArray = new GARNEMEX_CMSCFG_DialogInfo[dataCount];
            for (Int32 i = 0; i < dataCount; i++)
            {
                GARNEMEX_CMSCFG_DialogInfo dialogInfo = (GARNEMEX_CMSCFG_DialogInfo)Marshal.PtrToStructure(pCurrent, typeof(GARNEMEX_CMSCFG_DialogInfo));
                dialogInfoArray[i] = dialogInfo;
                // Steps by the marshalled size, so if that size were 64 bytes and dataCount 3, the
                // reads would be at data, data+64 and data+128.
                pCurrent += Marshal.SizeOf(typeof(GARNEMEX_CMSCFG_DialogInfo));
            }

            // BeginInvoke throws InvalidOperationException on a control without a handle, so
            // replies that arrive before the form's window exists are discarded rather than
            // queued.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                // The delegate is built once and cached in a field; later callbacks reuse the same
                // instance.
                if (deleGetChannelStatusInfo == null)
                {
                    deleGetChannelStatusInfo = new OnGetChannelStatusInfo(procGetChannelStatusInfo);
                }
                    // BeginInvoke returns at once, so the proc method runs after this callback has
                    // returned; anything it needs must already be copied into managed objects
                    // here.
                    m_globalParam.mainForm.BeginInvoke(deleGetChannelStatusInfo, vtduId, dialogInfoArray);
            }
        }

        /// <summary>
        /// Unlike procGetChannelStatusInfo, this also tolerates a null m_globalParam or
        /// garnemexSession before forwarding.
        /// </summary>
        private void procGetBWListConfigInfo(string cmsID, GARNEMEX_CMSCFG_BWList_Info info)
        {
            if (m_globalParam == null || m_globalParam.garnemexSession == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.cuToInterface.getBWListConfigInfo(cmsID, info);
        }

        /// <summary>
        /// Reads a single GARNEMEX_CMSCFG_BWList_Info from data; a zero pointer ends the call with
        /// nothing posted.
        /// </summary>
        private void getBWListConfigInfo(IntPtr session, string cmsID, IntPtr data, Int32 dataCount)
        {
            if (IntPtr.Zero == data)
            {
                return;
            }
            GARNEMEX_CMSCFG_BWList_Info stBWlist = (GARNEMEX_CMSCFG_BWList_Info)Marshal.PtrToStructure(data, typeof(GARNEMEX_CMSCFG_BWList_Info));
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleGetBWListConfigInfo == null)
                {
                    deleGetBWListConfigInfo = new OnGetBWListConfigInfo(procGetBWListConfigInfo);
                }
                m_globalParam.mainForm.BeginInvoke(deleGetBWListConfigInfo, cmsID, stBWlist);
            }
        }
        /// <summary>
        /// Receives the list header and its items already copied by getBWList, and hands both to
        /// cuToInterface only when the session and interface objects all exist.
        /// </summary>
        private void procGetBWList(string cmsID, GARNEMEX_CMSCFG_BWList bwList, ArrayList itemList)
        {
            if (m_globalParam == null || m_globalParam.garnemexSession == null || m_globalParam.garnemexSession.DefaultSession == null || m_globalParam.cuToInterface == null)
            {
                return;
            }
            m_globalParam.cuToInterface.getBWList(cmsID, bwList, itemList);
        }

        /// <summary>
        /// data holds a GARNEMEX_CMSCFG_BWList header whose pList points at iCount item structures;
        /// both levels are read here while the SDK memory is still readable.
        /// </summary>
        private void getBWList(IntPtr session, string cmsID, IntPtr data, IntPtr userData, Int32 dataCount)
        {

            if (IntPtr.Zero == data)
            {
                return;
            }

            var stBWLIst = (GARNEMEX_CMSCFG_BWList)Marshal.PtrToStructure(data, typeof(GARNEMEX_CMSCFG_BWList));

            IntPtr tagetAddr = stBWLIst.pList;
            ArrayList stItemList = new ArrayList();
            // The item count comes from the header's iCount; with 0 or less the loop does nothing
            // and an empty ArrayList is posted.
            for (int i = 0; i < stBWLIst.iCount; i++)
            {
                GARNEMEX_CMSCFG_BWList_Item stBWLIstItemTmp = new GARNEMEX_CMSCFG_BWList_Item();
                stBWLIstItemTmp = (GARNEMEX_CMSCFG_BWList_Item)Marshal.PtrToStructure(tagetAddr, typeof(GARNEMEX_CMSCFG_BWList_Item));

                stItemList.Add(stBWLIstItemTmp);

                // Steps to the next item by the marshalled size of GARNEMEX_CMSCFG_BWList_Item, so
                // items must be packed back to back in native memory.
                tagetAddr = tagetAddr + Marshal.SizeOf(typeof(GARNEMEX_CMSCFG_BWList_Item));
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleGetBWList == null)
                {
                    deleGetBWList = new OnGetBWList(procGetBWList);
                }
                // The header goes out with its pList value unchanged; the receiver gets the items
                // through stItemList.
                m_globalParam.mainForm.BeginInvoke(deleGetBWList, cmsID, stBWLIst, stItemList);
            }
        }

        /// <summary>
        /// Called with a list supplied by the caller rather than by the SDK: pList must point at
        /// iCount readable items when this runs. The items are gathered into an ArrayList before
        /// the session check, so the pointer is read even when the method then returns without
        /// forwarding.
        /// </summary>
        private void addBWList(string cmsID, GARNEMEX_CMSCFG_BWList bwList)
        {
            IntPtr tagetAddr = bwList.pList;
            ArrayList stActionItemList = new ArrayList();
            for (int i = 0; i < bwList.iCount; i++)
            {
                GARNEMEX_CMSCFG_BWList_Item stActionItemListItemTmp = new GARNEMEX_CMSCFG_BWList_Item();
                stActionItemListItemTmp = (GARNEMEX_CMSCFG_BWList_Item)Marshal.PtrToStructure(tagetAddr, typeof(GARNEMEX_CMSCFG_BWList_Item));
                stActionItemList.Add(stActionItemListItemTmp);
                tagetAddr = tagetAddr + Marshal.SizeOf(typeof(GARNEMEX_CMSCFG_BWList_Item));
            }
            if (m_globalParam == null || m_globalParam.garnemexSession == null || m_globalParam.garnemexSession.DefaultSession == null || m_globalParam.cuToInterface == null)
            {
                return;
            }
            // cuToInterface receives the header together with the managed copies of its items.
            m_globalParam.cuToInterface.addBWList(cmsID, bwList, stActionItemList);
        }

        /// <summary>
        /// The notification to cuToInterface passes no data, so the list is reachable only through
        /// alarmEventAction, which has already been updated when it fires.
        /// </summary>
        private void procOnAlarmEventActionList(GARNEMEX_Event_LinkAction_Base[] actionBases)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.alarmEventAction.onGetAlarmActionList(actionBases);
            m_globalParam.cuToInterface.onGetAlarmEventActionList();
        }

        /// <summary>
        /// Same pattern as getChannelStatusInfo: dataCount consecutive
        /// GARNEMEX_Event_LinkAction_Base structures starting at data.
        /// </summary>
        private void onGetAlarmEventActionList(IntPtr session, IntPtr data, Int32 dataCount)
        {
            IntPtr pCurrent = data;
            GARNEMEX_Event_LinkAction_Base[] actionBases = new GARNEMEX_Event_LinkAction_Base[dataCount];
            for (Int32 i = 0; i < dataCount; i++)
            {
                GARNEMEX_Event_LinkAction_Base actionBase = (GARNEMEX_Event_LinkAction_Base)Marshal.PtrToStructure(pCurrent, typeof(GARNEMEX_Event_LinkAction_Base));
                actionBases[i] = actionBase;
                pCurrent += Marshal.SizeOf(typeof(GARNEMEX_Event_LinkAction_Base));
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnAlarmEventActionList == null)
                {
                    deleOnAlarmEventActionList = new OnAlarmEventActionList(procOnAlarmEventActionList);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnAlarmEventActionList, actionBases);
            }
        }

        /// <summary>
        /// Calls into mainForm directly, which works because BeginInvoke has already moved
        /// execution to the form's thread.
        /// </summary>
        private void ProcGetMapRegionList(List<GARNEMEX_Region_Base> baseRegionList)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.mainForm.OnGetMapRegionList(baseRegionList);
        }
        /// <summary>
        /// The list is created with capacity userDataCount and the loop runs to Capacity, which
        /// equals that count: for 3 regions Capacity is 3 and Add never grows it mid-loop, so
        /// exactly three structures are read. A negative count makes the List constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void OnGetMapRegionList(IntPtr session, IntPtr userData, Int32 userDataCount)
        {
            List<GARNEMEX_Region_Base> baseRegionList = new List<GARNEMEX_Region_Base>(userDataCount);
            IntPtr ptrTmp = userData;
            for (int i = 0; i < baseRegionList.Capacity; i++)
            {
                GARNEMEX_Region_Base valueTmp = (GARNEMEX_Region_Base)Marshal.PtrToStructure(ptrTmp, typeof(GARNEMEX_Region_Base));
                ptrTmp = ptrTmp + Marshal.SizeOf(typeof(GARNEMEX_Region_Base));
                baseRegionList.Add(valueTmp);
            }
            // The list posted here is a fully managed copy, so the form can keep it after the SDK
            // reuses its memory.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (dgtOnGetMapRegionList == null)
                {
                    dgtOnGetMapRegionList = new DgtOnGetMapRegionList(ProcGetMapRegionList);
                }
                m_globalParam.mainForm.BeginInvoke(dgtOnGetMapRegionList, baseRegionList);
            }
        }

        /// <summary>
        /// Runs on the form's thread with a route whose coordinate pointer already refers to the
        /// copied points.
        /// </summary>
        private void ProcGetRoutePathMapRegionInfo(GARNEMEX_Route_Path baseRegionInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.mainForm.OnGetRoutePathMapRegionInfo(baseRegionInfo);
        }
        /// <summary>
        /// Reads one GARNEMEX_Route_Path from userData; until pCoord is replaced below, the value
        /// still points at coordinates in the SDK's block.
        /// </summary>
        private void OnGetRoutePathMapRegionInfo(IntPtr session, IntPtr userData)
        {
            GARNEMEX_Route_Path routePathInfo;
            routePathInfo = (GARNEMEX_Route_Path)Marshal.PtrToStructure(userData, typeof(GARNEMEX_Route_Path));
            // the points are copied: the SDK frees its block when this callback returns
            routePathInfo.pCoord = GARNEMEX_Path_Coord.WriteList(routePathInfo.CoordPointList);
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (dgtOnGetRoutePathMapRegionInfo == null)
                {
                    dgtOnGetRoutePathMapRegionInfo = new DgtOnGetRoutePathMapRegionInfo(ProcGetRoutePathMapRegionInfo);
                }
                m_globalParam.mainForm.BeginInvoke(dgtOnGetRoutePathMapRegionInfo, routePathInfo);
            }
        }

        private void ProcGetMapRegionInfo(GARNEMEX_Region_Info baseRegionInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.mainForm.OnGetMapRegionInfo(baseRegionInfo);
        }
        /// <summary>
        /// Reads one GARNEMEX_Region_Info from userData for the map view.
        /// </summary>
        private void OnGetMapRegionInfo(IntPtr session, IntPtr userData)
        {
            GARNEMEX_Region_Info baseRegionInfo;
            baseRegionInfo = (GARNEMEX_Region_Info)Marshal.PtrToStructure(userData, typeof(GARNEMEX_Region_Info));
            // Copy is taken here on the callback thread, before BeginInvoke lets the SDK reclaim
            // its block, for the same reason as in onGetPuRegion.
            baseRegionInfo = baseRegionInfo.Copy();
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (dgtOnGetMapRegionInfo == null)
                {
                    dgtOnGetMapRegionInfo = new DgtOnGetMapRegionInfo(ProcGetMapRegionInfo);
                }
                m_globalParam.mainForm.BeginInvoke(dgtOnGetMapRegionInfo, baseRegionInfo);
            }
        }

        private void ProcGetMapRegionRouteList(List<GARNEMEX_Route_Path> baseRegionInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.mainForm.OnGetMapRegionRouteList(baseRegionInfo);
        }
        /// <summary>
        /// Each GARNEMEX_Route_Path in the block gets its own coordinate copy before it is stored,
        /// so every list entry carries points that outlive the callback.
        /// </summary>
        private void OnGetRouteMapRegionRouteList(IntPtr session, IntPtr userData, Int32 userDataCount)
        {
            List<GARNEMEX_Route_Path> routePathInfo = new List<GARNEMEX_Route_Path>(userDataCount);
            IntPtr ptr = userData;
            for (int i = 0; i < routePathInfo.Capacity; i++)
            {
                GARNEMEX_Route_Path xxTmp = (GARNEMEX_Route_Path)Marshal.PtrToStructure(ptr, typeof(GARNEMEX_Route_Path));
                // the points are copied: the SDK frees its block when this callback returns
                xxTmp.pCoord = GARNEMEX_Path_Coord.WriteList(xxTmp.CoordPointList);
                ptr = ptr + Marshal.SizeOf(typeof(GARNEMEX_Route_Path));
                // pCoord is replaced before Add, so the stored entry is the one holding the copied
                // points.
                routePathInfo.Add(xxTmp);
            }
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (dgtOnGetMapRegionRouteList == null)
                {
                    dgtOnGetMapRegionRouteList = new DgtOnGetMapRegionRouteList(ProcGetMapRegionRouteList);
                }
                m_globalParam.mainForm.BeginInvoke(dgtOnGetMapRegionRouteList, routePathInfo);
            }
        }


        private void ProcGetRouteMapRegionInfo(List<GARNEMEX_Route_Plan> routePlanInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.mainForm.OnGetRouteMapRegionInfo(routePlanInfo);
        }
        /// <summary>
        /// Reads userDataCount GARNEMEX_Route_Plan structures; unlike the route paths, no nested
        /// data is copied for them.
        /// </summary>
        private void OnGetRouteMapRegionInfo(IntPtr session, IntPtr userData, Int32 userDataCount)
        {
            List<GARNEMEX_Route_Plan> routePlanInfo = new List<GARNEMEX_Route_Plan>(userDataCount);
            IntPtr ptr = userData;
            for (int i = 0; i < routePlanInfo.Capacity; i++)
            {
                GARNEMEX_Route_Plan xxTmp = (GARNEMEX_Route_Plan)Marshal.PtrToStructure(ptr, typeof(GARNEMEX_Route_Plan));
                ptr = ptr + Marshal.SizeOf(typeof(GARNEMEX_Route_Plan));
                routePlanInfo.Add(xxTmp);
            }
            // A zero userData ends the call without posting the list to the form.
            if (userData == IntPtr.Zero)
            {
                return;
            }
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (dgtOnGetRouteMapRegionList == null)
                {
                    dgtOnGetRouteMapRegionList = new DgtOnGetRouteMapRegionList(ProcGetRouteMapRegionInfo);
                }
                m_globalParam.mainForm.BeginInvoke(dgtOnGetRouteMapRegionList, routePlanInfo);
            }
        }

        /// <summary>
        /// Forwards the region bases to cuToInterface once the default session is confirmed on the
        /// form's thread.
        /// </summary>
        private void procOnRegionList(GARNEMEX_Region_Base[] regionBases)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.cuToInterface.onGetRegionList(regionBases);
        }

        /// <summary>
        /// Same array pattern as getChannelStatusInfo, with dataCount GARNEMEX_Region_Base
        /// structures.
        /// </summary>
        private void onGetRegionList(IntPtr session, IntPtr data, Int32 dataCount)
        {
            IntPtr pCurrent = data;
            GARNEMEX_Region_Base[] regionBases = new GARNEMEX_Region_Base[dataCount];
            for (Int32 i = 0; i < dataCount; i++)
            {
                GARNEMEX_Region_Base regionBase = (GARNEMEX_Region_Base)Marshal.PtrToStructure(pCurrent, typeof(GARNEMEX_Region_Base));
                regionBases[i] = regionBase;
                pCurrent += Marshal.SizeOf(typeof(GARNEMEX_Region_Base));
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnRegionList == null)
                {
                    deleOnRegionList = new OnRegionList(procOnRegionList);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnRegionList, regionBases);
            }
        }

        /// <summary>
        /// Unlike procOnRegionList, no default-session check is made before forwarding.
        /// </summary>
        private void procOnGetRegion(GARNEMEX_Region_Info regionInfo)
        {
            m_globalParam.cuToInterface.onGetRegion(regionInfo);
        }

        private void onGetRegion(IntPtr session, IntPtr data)
        {
            GARNEMEX_Region_Info regionInfo = (GARNEMEX_Region_Info)Marshal.PtrToStructure(data, typeof(GARNEMEX_Region_Info));
            // Copy is made before posting, as in onGetPuRegion, so the form never reads through
            // pointers into the SDK's block.
            regionInfo = regionInfo.Copy();
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetRegion == null)
                {
                    deleOnGetRegion = new OnGetRegion(procOnGetRegion);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetRegion, regionInfo);
            }
        }

        /// <summary>
        /// Resolves puid against the PUs of the default session; an unknown PU stops here, so
        /// neither sendDone nor cuToInterface is reached.
        /// </summary>
        private void procOnPuRegionList(string puid, GARNEMEX_Region_Base[] regionBases)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puid);
            if (pu == null)
            {
                return;
            }
            // A NetCommand carrying the PU in both commandData and pu, with commandType 6400 and
            // commandOper -2, goes to netCmdSender.sendDone before the list is forwarded.
            NetworkCmdSend.NetCommand nc = new NetworkCmdSend.NetCommand();
            nc.commandData = pu;
            nc.pu = pu;
            nc.commandType = 6400;
            nc.commandOper = -2;
            m_globalParam.netCmdSender.sendDone(nc);

            m_globalParam.cuToInterface.onGetPuRegionList(pu, regionBases);
        }

        /// <summary>
        /// Same array pattern as onGetRegionList, with puid carried through so the proc method can
        /// find the PU.
        /// </summary>
        private void onGetPuRegionList(IntPtr session, string puid, IntPtr data, Int32 dataCount)
        {
            IntPtr pCurrent = data;
            GARNEMEX_Region_Base[] regionBases = new GARNEMEX_Region_Base[dataCount];
            for (Int32 i = 0; i < dataCount; i++)
            {
                GARNEMEX_Region_Base regionBase = (GARNEMEX_Region_Base)Marshal.PtrToStructure(pCurrent, typeof(GARNEMEX_Region_Base));
                regionBases[i] = regionBase;
                pCurrent += Marshal.SizeOf(typeof(GARNEMEX_Region_Base));
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnPuRegionList == null)
                {
                    deleOnPuRegionList = new OnPuRegionList(procOnPuRegionList);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnPuRegionList, puid, regionBases);
            }
        }

        /// <summary>
        /// BeginInvoke supplies (regionInfo, puid) in this order; cuToInterface takes them the
        /// other way round.
        /// </summary>
        private void procOnGetPuRegion(GARNEMEX_Region_Info regionInfo, string id)
        {
            m_globalParam.cuToInterface.onGetPuRegion(id, regionInfo);
        }

        private void onGetPuRegion(IntPtr session, string puid, IntPtr data)
        {
            GARNEMEX_Region_Info regionInfo = (GARNEMEX_Region_Info)Marshal.PtrToStructure(data, typeof(GARNEMEX_Region_Info));
            // the paths are copied: the SDK frees its block when this callback returns
            regionInfo = regionInfo.Copy();

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetPuRegion == null)
                {
                    deleOnGetPuRegion = new OnGetPuRegion(procOnGetPuRegion);
                }
                // The argument array is matched to OnGetPuRegion's parameters by position only
                // when the delegate runs, so swapping the two values still compiles but fails on
                // the form's thread.
                m_globalParam.mainForm.BeginInvoke(deleOnGetPuRegion, regionInfo, puid);
            }
        }

        /// <summary>
        /// Runs on the form's thread and forwards only the base part of the added region.
        /// </summary>
        private void procOnAddPuRegion(GARNEMEX_Region_Base regionBase, string puid)
        {
            m_globalParam.cuToInterface.onAddPuRegion(puid, regionBase);
        }

        /// <summary>
        /// usrData is read as a full GARNEMEX_Region_Info, but only stBase is posted, so no nested
        /// path data is dereferenced or copied.
        /// </summary>
        private void onAddPuRegion(IntPtr usrData, string puid, Int32 result)
        {
            GARNEMEX_Region_Info regionInfo = (GARNEMEX_Region_Info)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Region_Info));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnAddPuRegion == null)
                {
                    deleOnAddPuRegion = new OnAddPuRegion(procOnAddPuRegion);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnAddPuRegion, regionInfo.stBase, puid);
            }
        }

        private void procOnSetPuRegion(GARNEMEX_Region_Base regionBase, string puid)
        {
            m_globalParam.cuToInterface.onSetPuRegion(puid, regionBase);
        }

        /// <summary>
        /// Same as onAddPuRegion: the full GARNEMEX_Region_Info is read and only its stBase goes to
        /// the form.
        /// </summary>
        private void onSetPuRegion(IntPtr usrData, string puid, Int32 result)
        {
            GARNEMEX_Region_Info regionInfo = (GARNEMEX_Region_Info)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Region_Info));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnSetPuRegion == null)
                {
                    deleOnSetPuRegion = new OnSetPuRegion(procOnSetPuRegion);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnSetPuRegion, regionInfo.stBase, puid);
            }
        }

        /// <summary>
        /// result has already been turned into a bool by onSetRegionReply.
        /// </summary>
        private void procOnSetRegionReply(GARNEMEX_Region_Base regionBase, bool result)
        {
            m_globalParam.cuToInterface.onSetRegionReply(result, regionBase);
        }


        private void onSetRegionReply(IntPtr usrData, Int32 result)
        {
            // only the base is read: it heads the add/set data (GARNEMEX_Region_Info) and is the whole delete data
            GARNEMEX_Region_Base regionBase = (GARNEMEX_Region_Base)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Region_Base));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnSetRegionReply == null)
                {
                    deleOnSetRegionReply = new OnSetRegionReply(procOnSetRegionReply);
                }
                // Only a result of exactly 1 becomes true; 0, -1 or 2 all arrive as false.
                m_globalParam.mainForm.BeginInvoke(deleOnSetRegionReply, regionBase, (result == 1 ? true : false));
            }
        }

        /// <summary>
        /// Forwards the deleted region's base with puid first, the order cuToInterface takes.
        /// </summary>
        private void procOnDelPuRegion(GARNEMEX_Region_Base regionBase, string puid)
        {
            m_globalParam.cuToInterface.onDelPuRegion(puid, regionBase);
        }

        private void onDelPuRegion(IntPtr usrData, string puid, Int32 result)
        {
            // This reply is read as a GARNEMEX_Region_Base, whereas the add and set replies read a
            // GARNEMEX_Region_Info and forward its stBase.
            GARNEMEX_Region_Base regionInfo = (GARNEMEX_Region_Base)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Region_Base));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnDelPuRegion == null)
                {
                    deleOnDelPuRegion = new OnDelPuRegion(procOnDelPuRegion);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnDelPuRegion, regionInfo, puid);
            }
        }

        /// <summary>
        /// The lists arrive in BeginInvoke order (linkAction, actions, actionObjs, sources), but
        /// onEventLinkAction takes sources second. After that, only the link action's name goes to
        /// cuToInterface.
        /// </summary>
        private void procOnGetAlarmEventAction(GARNEMEX_Event_LinkAction linkAction, ArrayList actions, ArrayList actionObjs, ArrayList sources)
        {
            m_globalParam.alarmEventAction.onEventLinkAction(linkAction, sources, actions, actionObjs);
            m_globalParam.cuToInterface.onGetAlarmEventAction(linkAction.stBase.szName);
        }

        /// <summary>
        /// All three lists are filled here on the callback thread, because every entry is reached
        /// through pointers held in the SDK block: pAction and pSource, and each action's own
        /// pAction.
        /// </summary>
        private void onGetAlarmEventAction(IntPtr session, IntPtr data)
        {
            GARNEMEX_Event_LinkAction linkAction = (GARNEMEX_Event_LinkAction)Marshal.PtrToStructure(data, typeof(GARNEMEX_Event_LinkAction));
            IntPtr tagetActionAddr = linkAction.pAction;
            IntPtr tagetSourceAddr = linkAction.pSource;

            ArrayList stActionList = new ArrayList();
            ArrayList stActionObjsList = new ArrayList();
            ArrayList stSourceList = new ArrayList();

            // The pointer advance sits in the for header, so it runs after every iteration,
            // including those whose code falls to default.
            for (int i = 0; i < linkAction.iActionCount; tagetActionAddr = tagetActionAddr + Marshal.SizeOf(typeof(GARNEMEX_Event_Action)), i++)
            {
                GARNEMEX_Event_Action stActionTmp = (GARNEMEX_Event_Action)Marshal.PtrToStructure(tagetActionAddr, typeof(GARNEMEX_Event_Action));
                stActionList.Add(stActionTmp);
                // iAction picks the struct type used to read the action's payload from its
                // pAction; each listed case adds exactly one object to stActionObjsList.
                switch (stActionTmp.iAction)
                {
                    case 4096:
                        GARNEMEX_Event_Action_PURecord stPURecord = (GARNEMEX_Event_Action_PURecord)Marshal.PtrToStructure(stActionTmp.pAction, typeof(GARNEMEX_Event_Action_PURecord));
                        stActionObjsList.Add(stPURecord);
                        break;
                    case 4097:
                        GARNEMEX_Event_Action_AlertOut stAlertOut = (GARNEMEX_Event_Action_AlertOut)Marshal.PtrToStructure(stActionTmp.pAction, typeof(GARNEMEX_Event_Action_AlertOut));
                        stActionObjsList.Add(stAlertOut);
                        break;
                    case 4098:
                        GARNEMEX_Event_Action_Snapshot stActionSnapshot = (GARNEMEX_Event_Action_Snapshot)Marshal.PtrToStructure(stActionTmp.pAction, typeof(GARNEMEX_Event_Action_Snapshot));
                        stActionObjsList.Add(stActionSnapshot);
                        break;
                    case 4099:
                        GARNEMEX_Event_Action_PTZ stActionPTZ = (GARNEMEX_Event_Action_PTZ)Marshal.PtrToStructure(stActionTmp.pAction, typeof(GARNEMEX_Event_Action_PTZ));
                        stActionObjsList.Add(stActionPTZ);
                        break;
                    case 4100:
                        GARNEMEX_Event_Action_AudioOut stActionAudioOut = (GARNEMEX_Event_Action_AudioOut)Marshal.PtrToStructure(stActionTmp.pAction, typeof(GARNEMEX_Event_Action_AudioOut));
                        stActionObjsList.Add(stActionAudioOut);
                        break;
                    case 4101:
                        GARNEMEX_Event_Action_SMS stActionSMS = (GARNEMEX_Event_Action_SMS)Marshal.PtrToStructure(stActionTmp.pAction, typeof(GARNEMEX_Event_Action_SMS));
                        stActionObjsList.Add(stActionSMS);
                        break;
                    case 12288:
                        GARNEMEX_Event_Action_Email stActionEmail = (GARNEMEX_Event_Action_Email)Marshal.PtrToStructure(stActionTmp.pAction, typeof(GARNEMEX_Event_Action_Email));
                        stActionObjsList.Add(stActionEmail);
                        break;
                    case 1:
                        GARNEMEX_Event_Action_ShowMsg stActionShowMsg = (GARNEMEX_Event_Action_ShowMsg)Marshal.PtrToStructure(stActionTmp.pAction, typeof(GARNEMEX_Event_Action_ShowMsg));
                        stActionObjsList.Add(stActionShowMsg);
                        break;
                    case 16384:
                        GARNEMEX_Event_Action_EventRecord stActionEventRecord = (GARNEMEX_Event_Action_EventRecord)Marshal.PtrToStructure(stActionTmp.pAction, typeof(GARNEMEX_Event_Action_EventRecord));
                        stActionObjsList.Add(stActionEventRecord);
                        break;
                    case 20480:
                        GARNEMEX_Event_Action_OpenDialog stActionOpenDialog = (GARNEMEX_Event_Action_OpenDialog)Marshal.PtrToStructure(stActionTmp.pAction, typeof(GARNEMEX_Event_Action_OpenDialog));
                        stActionObjsList.Add(stActionOpenDialog);
                        break;
                    // An unrecognised code adds to stActionList but not to stActionObjsList, so
                    // the indexes drift apart: codes 4096, 7, 4098 give three actions but two
                    // payloads, and the Snapshot payload sits at index 1 while its action sits at
                    // index 2.
                    default:
                        break;
                }

            }
            // Sources are read from pSource, iSourceCount entries packed back to back; with 0 or
            // less the list stays empty.
            for (int j = 0; j < linkAction.iSourceCount; j++)
            {
                GARNEMEX_Event_Source stSourceTmp = (GARNEMEX_Event_Source)Marshal.PtrToStructure(tagetSourceAddr, typeof(GARNEMEX_Event_Source));
                stSourceList.Add(stSourceTmp);
                tagetSourceAddr = tagetSourceAddr + Marshal.SizeOf(typeof(GARNEMEX_Event_Source));
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetAlarmEventAction == null)
                {
                    deleOnGetAlarmEventAction = new OnGetAlarmEventAction(procOnGetAlarmEventAction);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetAlarmEventAction, linkAction, stActionList, stActionObjsList, stSourceList);
            }
        }

        /// <summary>
        /// Stores the group items in remotePuGroup first, then notifies cuToInterface, which
        /// receives no arguments.
        /// </summary>
        private void procOnGetRemotePuGroupList(IntPtr session, GARNEMEX_PUCFG_GroupItem[] itemList)
        {
            m_globalParam.remotePuGroup.onGetGroupList(itemList);
            m_globalParam.cuToInterface.onGetRemotePuGroupList();
        }

        /// <summary>
        /// session is passed through BeginInvoke as the first argument to match
        /// OnGetRemotePuGroupList's parameters.
        /// </summary>
        private void onGetRemotePuGroupList(IntPtr session, IntPtr data, Int32 dataCount)
        {
            GARNEMEX_PUCFG_GroupItem[] itemList = new GARNEMEX_PUCFG_GroupItem[dataCount];
            IntPtr pCurrent = data;
            for (Int32 i = 0; i < dataCount; i++)
            {
                itemList[i] = (GARNEMEX_PUCFG_GroupItem)Marshal.PtrToStructure(pCurrent, typeof(GARNEMEX_PUCFG_GroupItem));
                pCurrent += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupItem));
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetRemotePuGroupList == null)
                {
                    deleOnGetRemotePuGroupList = new OnGetRemotePuGroupList(procOnGetRemotePuGroupList);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetRemotePuGroupList, session, itemList);
            }
        }

        /// <summary>
        /// remotePuGroup gets the group and its PUs before cuToInterface is told the group's szID.
        /// </summary>
        private void procOnGetRemotePuGroupInfo(GARNEMEX_PUCFG_GroupInfo info, GARNEMEX_PUCFG_GroupPU[] puList)
        {
            m_globalParam.remotePuGroup.onGetGroupInfo(info, puList);
            m_globalParam.cuToInterface.onGetRemotePuGroupInfo(info.szID);
        }

        /// <summary>
        /// The group header is read from data, then iPUCount GARNEMEX_PUCFG_GroupPU entries from
        /// its pPU; a negative iPUCount makes the array allocation throw OverflowException.
        /// </summary>
        private void onGetRemotePuGroupInfo(IntPtr session, IntPtr data)
        {
            GARNEMEX_PUCFG_GroupInfo info = (GARNEMEX_PUCFG_GroupInfo)Marshal.PtrToStructure(data, typeof(GARNEMEX_PUCFG_GroupInfo));

            GARNEMEX_PUCFG_GroupPU[] puList = new GARNEMEX_PUCFG_GroupPU[info.iPUCount];
            IntPtr pCurrent = info.pPU;
            for (int i = 0; i < info.iPUCount; i++)
            {
                puList[i] = (GARNEMEX_PUCFG_GroupPU)Marshal.PtrToStructure(pCurrent, typeof(GARNEMEX_PUCFG_GroupPU));
                pCurrent += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupPU));
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetRemotePuGroupInfo == null)
                {
                    deleOnGetRemotePuGroupInfo = new OnGetRemotePuGroupInfo(procOnGetRemotePuGroupInfo);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetRemotePuGroupInfo, info, puList);
            }
        }

        /// <summary>
        /// Same flow as procOnPuRegionList: the PU is looked up in the default session, and an
        /// unknown PU stops everything. Otherwise a NetCommand with commandType 5888 goes to
        /// sendDone before the list.
        /// </summary>
        private void procOnPuLinkActionList(string puid, GARNEMEX_Event_LinkAction_Base[] actionBases)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puid);
            if (pu == null)
            {
                return;
            }
            NetworkCmdSend.NetCommand nc = new NetworkCmdSend.NetCommand();
            nc.commandData = pu;
            nc.pu = pu;
            nc.commandType = 5888;
            nc.commandOper = -2;
            m_globalParam.netCmdSender.sendDone(nc);

            m_globalParam.cuToInterface.onGetPuLinkActionList(pu, actionBases);
        }

        /// <summary>
        /// Reads dataCount GARNEMEX_Event_LinkAction_Base structures and posts them with the puid
        /// they belong to.
        /// </summary>
        private void onGetPuLinkActionList(IntPtr session, string puid, IntPtr data, Int32 dataCount)
        {
            IntPtr pCurrent = data;
            GARNEMEX_Event_LinkAction_Base[] actionBases = new GARNEMEX_Event_LinkAction_Base[dataCount];
            for (Int32 i = 0; i < dataCount; i++)
            {
                GARNEMEX_Event_LinkAction_Base actionBase = (GARNEMEX_Event_LinkAction_Base)Marshal.PtrToStructure(pCurrent, typeof(GARNEMEX_Event_LinkAction_Base));
                actionBases[i] = actionBase;
                pCurrent += Marshal.SizeOf(typeof(GARNEMEX_Event_LinkAction_Base));
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnPuLinkActionList == null)
                {
                    deleOnPuLinkActionList = new OnPuLinkActionList(procOnPuLinkActionList);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnPuLinkActionList, puid, actionBases);
            }
        }

        /// <summary>
        /// Forwards with the id first, reversing the order in which BeginInvoke supplies the two
        /// values.
        /// </summary>
        private void procOnGetPuLinkAction(GARNEMEX_Event_LinkAction linkAction, string id)
        {
            m_globalParam.cuToInterface.onGetPuLinkAction(id, linkAction);
        }

        /// <summary>
        /// Only the top-level GARNEMEX_Event_LinkAction is read; its action and source pointers are
        /// passed along as they are, without being walked as in onGetAlarmEventAction.
        /// </summary>
        private void onGetPuLinkAction(IntPtr session, string puid, IntPtr data)
        {
            GARNEMEX_Event_LinkAction linkAction = (GARNEMEX_Event_LinkAction)Marshal.PtrToStructure(data, typeof(GARNEMEX_Event_LinkAction));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetPuLinkAction == null)
                {
                    deleOnGetPuLinkAction = new OnGetPuLinkAction(procOnGetPuLinkAction);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetPuLinkAction, linkAction, puid);
            }
        }

        private void procOnAddPuLinkAction(GARNEMEX_Event_LinkAction_Base actionBase, string puid)
        {
            m_globalParam.cuToInterface.onAddPuLinkAction(puid, actionBase);
        }

        /// <summary>
        /// Reads the full GARNEMEX_Event_LinkAction but posts only its stBase together with puid.
        /// </summary>
        private void onAddPuLinkAction(IntPtr usrData, string puid, Int32 result)
        {
            GARNEMEX_Event_LinkAction linkAction = (GARNEMEX_Event_LinkAction)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Event_LinkAction));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnAddPuLinkAction == null)
                {
                    deleOnAddPuLinkAction = new OnAddPuLinkAction(procOnAddPuLinkAction);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnAddPuLinkAction, linkAction.stBase, puid);
            }
        }
    }
}
