/*
 * Handles linkage actions pushed to the logged-in user. Each overload looks up the target channel
 * in the session, then either shows the device's track on the electronic map or opens video,
 * browsing or intercom for it. The first overload reads the open-dialog payload out of unmanaged
 * memory itself; the second receives it already decoded. After that both follow the same route,
 * differing in intercom mode, map-mode opening and whether a channel that is already transmitting
 * is reopened. The shared field lastShow limits how often either overload switches the main
 * window's panels.
 */
using System;
using SelraRix;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BrariDex;
using System.Threading;

namespace EvneTra
{
    public class DoLinkAction
    {
        /// <summary>
        /// Shared application state; every UI, session and adapter call in this class goes through
        /// it.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Time the last action was handled; panels switch only when more than five seconds have
        /// passed since then.
        /// </summary>
        DateTime lastShow;

        public DoLinkAction( MonitorGlobalParam globalParam )
        {
            m_globalParam = globalParam;
            // Starting at 1970 makes the first action always older than five seconds, so the first
            // action always switches panels.
            lastShow = new DateTime( 1970, 1, 1 );
        }

        /// <summary>
        /// Acts only when iAction equals 20480; any other value is ignored with no output.
        /// </summary>
        public void doAction( GARNEMEX_Event_Action eventAction )
        {
            if ( eventAction.iAction == 20480 )
            {
                GARNEMEX_Event_Action_OpenDialog open_dialog;
                // Copies the struct that pAction points to into managed memory, so pAction must
                // address a block with the layout of GARNEMEX_Event_Action_OpenDialog.
                open_dialog = ( GARNEMEX_Event_Action_OpenDialog )Marshal.PtrToStructure(
                    eventAction.pAction,
                    typeof( GARNEMEX_Event_Action_OpenDialog ) );

                // Actions carrying a different user ID are dropped silently.
                if ( m_globalParam.config.LoginUsrName.Equals( open_dialog.szUserID ) )
                {
                    // Looks up the channel by device ID and channel index in the default session;
                    // a null result ends the action after a console message.
                    CuSession.Channel channel = m_globalParam.garnemexSession.getChannel( m_globalParam.garnemexSession.DefaultSession.session,
                        open_dialog.szID, open_dialog.iChannelIndex );

                    if ( null == channel )
                    {
                        System.Console.WriteLine( "channel 为空" );
                        return;
                    }
                    //电子地图轨迹联动
                    if ( ( 65536 <= open_dialog.iChannelIndex ) && ( 65791 >= open_dialog.iChannelIndex ) )
                    {
                        // Indexes 65536 to 65791 inclusive take this map-track branch instead of
                        // opening video; for example, index 65540 shows the track of
                        // channel.parent.
                        TimeSpan ts1 = DateTime.Now - lastShow;
                        // 5*10000000 ticks is five seconds, since a tick is 100 ns. With events 3
                        // s apart, only the first switches to the map and centres on the device;
                        // later ones only redraw the track.
                        if ( new TimeSpan( 5*10000000 ) < ts1 ) //切换到电子地图界面
                        {
                            System.Console.WriteLine( "打开电子地图" );
                            m_globalParam.MonitorMainForm.leftPanelShiftButton.showMapReview();
                            m_globalParam.mapReviewer.centralizePuPoint( channel.parent );
                        }
                        m_globalParam.mapReviewList.showTrack( channel.parent );
                        // Stamped after every track update, so a steady stream of events never
                        // switches the view again until a gap of more than five seconds.
                        lastShow = DateTime.Now;
                        return;
                    }
                    else //联动打开视频监控
                    {
                        CuSession.Pu pu = channel.parent; //需要打开的Pu

                        // Button index 3 selects the map-mode path: the channel video opens
                        // through the map list, with no panel switch and no stream-flag decoding.
                        if ( 3 == m_globalParam.MonitorMainForm.leftPanelShiftButton.CurrentButtonIdx ) //电子地图模式打开
                        {
                            m_globalParam.mapReviewList.OpenChannelVideo( channel );
                            // Blocks the calling thread for 300 ms before lastShow is stamped.
                            Thread.Sleep( 300 );
                        }
                        else //正常打开
                        {
                            TimeSpan ts1 = DateTime.Now - lastShow;

                            if ( new TimeSpan( 5*10000000 ) < ts1 ) //切换到监控界面
                            {
                                m_globalParam.MonitorMainForm.leftPanelShiftButton.showVideoPreview();
                            }
                          

                            // iAVStreamDir is a bit mask: 2 sets stream transfer, 8 sets video
                            // transfer and 4 requests intercom. For example, 6 sets stream plus
                            // intercom, and because intercom is checked first the stream flags go
                            // unused.
                            bool bTransStream = ( open_dialog.iAVStreamDir & 2 ) != 0 ? true : false;
                            bool bTransVideo = ( open_dialog.iAVStreamDir & 8 ) != 0 ? true : false;
                            bool bSend = ( open_dialog.iAVStreamDir & 4 )!=0;
                            if ( bSend ) //发送对讲  
                            {//联动对讲

                                pu = channel.parent;

                                // Intercom needs the device, its speak channel and its parent; if
                                // any is missing the method returns before lastShow is updated.
                                if ( null == pu || null == pu.speakChannel || null == pu.parent )
                                    return;

                                if ( null != m_globalParam )
                                {
                                    // Passes mode 2 to the adapter's talk call; the second
                                    // overload passes 1.
                                    if ( null != m_globalParam.CuAdapter )
                                    {
                                        //单工模式外部联动请求对讲时按全双工功率打开
                                        m_globalParam.CuAdapter.talk( pu.parent.Name, pu.id, 2 );
                                    }

                                    if ( null != m_globalParam.videoReview )
                                    {
                                        m_globalParam.videoReview.refreshSpeakNode( pu.parent.Name, pu.id );
                                    }
                                }
                            }
                            else
                            {
                                //监控联动
                                channel.recordTrans = open_dialog.bRecord == 1 ? true : false;
                                // Applies the decoded flags before openBrowseAlarm; this overload
                                // opens the channel even if it is already transmitting.
                                channel.UpdateTransMode( bTransVideo, bTransStream, true );
                                m_globalParam.monitors.openBrowseAlarm( channel );
                            }
                            
                        }
                        // Reached from both the map-mode and normal paths.
                        lastShow = DateTime.Now;

                        
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Same flow as the first overload, but the payload arrives decoded, so neither iAction nor
        /// pAction is read here.
        /// </summary>
        public void doAction( GARNEMEX_Event_Action eventAction, GARNEMEX_Event_Action_OpenDialog actionOpenDialog )
        {
            if ( m_globalParam.config.LoginUsrName.Equals( actionOpenDialog.szUserID ) ) //如果报警推送是当前用户
            {
                CuSession.Channel channel = m_globalParam.garnemexSession.getChannel( m_globalParam.garnemexSession.DefaultSession.session,
                    actionOpenDialog.szID, actionOpenDialog.iChannelIndex ); //获取报警联动打开的通道指针

                if ( null == channel )
                {
                    System.Console.WriteLine( "channel 为空" );
                    return;
                }
                //电子地图轨迹联动
                if ( ( 65536 <= actionOpenDialog.iChannelIndex ) && ( 65791 >= actionOpenDialog.iChannelIndex ) )
                {
                    TimeSpan ts1 = DateTime.Now - lastShow;
                    if ( new TimeSpan( 5*10000000 ) < ts1 ) //切换到电子地图界面
                    {
                        System.Console.WriteLine( "打开电子地图" );
                        m_globalParam.MonitorMainForm.leftPanelShiftButton.showMapReview();
                        m_globalParam.mapReviewer.centralizePuPoint( channel.parent );
                    }
                    m_globalParam.mapReviewList.showTrack( channel.parent ); //显示机构的轨迹
                    lastShow = DateTime.Now;
                    return;
                }
                else //联动打开视频监控
                {
                    CuSession.Pu pu = channel.parent; //需要打开的Pu

                    if ( 3 == m_globalParam.MonitorMainForm.leftPanelShiftButton.CurrentButtonIdx ) //电子地图模式打开
                    {
                        // In map mode the mask picks the dialog. A value of 12 needs both bits 4
                        // and 8 and opens the intercom dialog for the device; otherwise bit 2 or
                        // bit 8 opens the AV dialog. For example, 10 opens AV, while 4 alone opens
                        // nothing.
                        if ( 12 == ( actionOpenDialog.iAVStreamDir & 12 ) )
                        {
                            m_globalParam.mapReviewList.OpenIntercom_MultiDialog_ForAction( pu );
                        }
                        else if ( 2 == ( 2 & actionOpenDialog.iAVStreamDir )
                            || 8 == ( 8 & actionOpenDialog.iAVStreamDir ) )
                        {
                            m_globalParam.mapReviewList.OpenAV_MultiDialog_ForAction( channel,actionOpenDialog.iAVStreamDir );
                        }
                        // The 300 ms pause happens whether or not a dialog was opened.
                        Thread.Sleep( 300 );
                    }
                    else //正常打开
                    {
                        TimeSpan ts1 = DateTime.Now - lastShow;

                        if ( new TimeSpan( 5*10000000 ) < ts1 ) //切换到监控界面
                        {
                            m_globalParam.MonitorMainForm.leftPanelShiftButton.showVideoPreview();
                        }


                        bool bTransStream = ( actionOpenDialog.iAVStreamDir & 2 ) != 0 ? true : false;
                        bool bTransVideo = ( actionOpenDialog.iAVStreamDir & 8 ) != 0 ? true : false;
                        bool bSend = ( actionOpenDialog.iAVStreamDir & 4 )!=0;
                        if ( bSend ) //发送对讲  
                        {//联动对讲
                            

                            pu = channel.parent;

                            if ( null == pu || null == pu.speakChannel || null == pu.parent )
                                return;

                            if ( null != m_globalParam )
                            {
                                if ( null != m_globalParam.CuAdapter )
                                {
                                    // Mode 1 here, against mode 2 in the first overload.
                                    m_globalParam.CuAdapter.talk( pu.parent.Name, pu.id, 1 );
                                }

                                if ( null != m_globalParam.videoReview )
                                {
                                    m_globalParam.videoReview.refreshSpeakNode( pu.parent.Name, pu.id );
                                }
                            }
                        }
                        else
                        {
                            //监控联动
                            if ( false == channel.beginTrans )
                            {
                                // Only a channel whose beginTrans is false gets new record and
                                // transfer settings and is opened with openBrowse; a channel
                                // already transmitting is left as it is.
                                channel.recordTrans = actionOpenDialog.bRecord == 1 ? true : false;
                                channel.UpdateTransMode( bTransVideo, bTransStream, true );
                                m_globalParam.monitors.openBrowse( channel );
                            }
                        }

                    }
                    // Stamped on every path that reaches this point, including map mode; the
                    // intercom early return skips it.
                    lastShow = DateTime.Now;


                }
            }
        }
    }
}
