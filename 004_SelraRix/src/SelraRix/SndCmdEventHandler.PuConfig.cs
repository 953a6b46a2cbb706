/*
 * Receives device configuration results on a native callback thread and hands them to the UI
 * thread. Most On... handlers copy the native struct, or a contiguous array of them, out of the
 * IntPtr with Marshal.PtrToStructure, then queue the matching proc... method on the main form with
 * BeginInvoke. Each proc... method resolves the device or channel from the session, reports the
 * command to netCmdSender.sendDone as NETCOMMAND_RESULT_OK, and then passes the data to
 * cuToInterface; procEncoderParam instead copies the parsed fields into the existing channel and
 * does not call sendDone. Each handler creates its delegate field on first use and reuses it
 * afterwards. If the main form is null or has no window handle, the result is dropped without any
 * completion being reported.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelraRix
{
    public partial class SndCmdEventHandler
    {
        /// <summary>
        /// Callback entry point for GPS parameters; it only unmarshals and forwards, and the proc
        /// method it queues does the lookups.
        /// </summary>
        private void OnGetPuGpsParam(IntPtr session, String puId, int index, IntPtr gpsParam)
        {
            // PtrToStructure copies the native data into a managed value here, on the callback
            // thread, so the queued UI-thread call works on this copy and never reads the native
            // pointer again.
            GARNEMEX_PUCFG_GPSParam param = (GARNEMEX_PUCFG_GPSParam)Marshal.PtrToStructure(gpsParam, typeof(GARNEMEX_PUCFG_GPSParam));
            // BeginInvoke needs a control with a created window handle, so results that arrive
            // before the form exists or after its handle is gone are skipped here instead of
            // throwing.
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                // The delegate is built once on first use and kept in the field, so later
                // callbacks of the same kind reuse the same instance.
                if (null == delePuGpsParam)
                {
                    delePuGpsParam = new OnPuGpsParam(procPuGpsParam);
                }
                // BeginInvoke returns at once, and the target runs later on the form's thread; the
                // object[] is matched to the delegate's parameters by position, so the order
                // session, puId, index, param must match the OnPuGpsParam signature.
                m_globalParam.mainForm.BeginInvoke(delePuGpsParam, new object[] { session, puId, index, param });
            }
        }


        /// <summary>
        /// Runs on the UI thread and receives the media array that OnGetPuStorageMedia has already
        /// fully unmarshalled.
        /// </summary>
        private void procPuStorageMedia(IntPtr session, string puId, int device, GARNEMEX_PUCFG_Storage_Media[] storageMedia)
        {
            // With no default session there is nothing to resolve against, so the result is
            // discarded and no completion is sent.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // The device is resolved by the default session's name, not by the session handle
            // passed in, so the session argument plays no part in the lookup.
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            // commandData carries the storage device number, so the completion passed to sendDone
            // identifies which device of this unit the result belongs to.
            command.commandData = device;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PU_STORAGE_MEDIA;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            // Completion is reported before the data is handed to cuToInterface, so the interface
            // call runs after the command has already been marked OK.
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetStorageMedia(pu, device, storageMedia);
        }

        /// <summary>
        /// count gives the number of GARNEMEX_PUCFG_Storage_Media entries laid back to back at
        /// storageMedia; all of them are copied before the UI-thread hop.
        /// </summary>
        private void OnGetPuStorageMedia(IntPtr session, string puId, int device, IntPtr storageMedia, int count)
        {
            // With count equal to zero the array is empty and the loop does not run, so
            // procPuStorageMedia still reports OK, with no media.
            GARNEMEX_PUCFG_Storage_Media[] param = new GARNEMEX_PUCFG_Storage_Media[count];
            IntPtr pMedia = storageMedia;
            for (int i = 0; i < count; i++)
            {
                param[i] = new GARNEMEX_PUCFG_Storage_Media();
                param[i] = (GARNEMEX_PUCFG_Storage_Media)Marshal.PtrToStructure(pMedia, typeof(GARNEMEX_PUCFG_Storage_Media));
                // The pointer advances by the marshalled struct size, so if that size were 40
                // bytes, entry 2 would be read 80 bytes past storageMedia.
                pMedia += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_Storage_Media));
            }
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == delePuStorageMedia)
                {
                    delePuStorageMedia = new OnPuStorageMedia(procPuStorageMedia);
                }
                m_globalParam.mainForm.BeginInvoke(delePuStorageMedia, new object[] { session, puId, device, param });
            }
        }



        /// <summary>
        /// Same flow as procPuStorageMedia for a single storage rule: check the default session,
        /// find the device by name, report GET_PU_STORAGE_RULE as OK, then forward the rule.
        /// </summary>
        private void procPuStorageRule(IntPtr session, string puId, int device, GARNEMEX_PUCFG_Storage_Rule storageRule)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            // The device number goes into commandData, as in the media and format handlers.
            command.commandData = device;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PU_STORAGE_RULE;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetStorageRule(pu, device, storageRule);
        }
        /// <summary>
        /// Copies one storage rule struct, then queues procPuStorageRule with session, puId, device
        /// and the copy, in that order.
        /// </summary>
        private void OnGetPuStorageRule(IntPtr session, string puId, int device, IntPtr storageRule)
        {
            GARNEMEX_PUCFG_Storage_Rule param = (GARNEMEX_PUCFG_Storage_Rule)Marshal.PtrToStructure(storageRule, typeof(GARNEMEX_PUCFG_Storage_Rule));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == delePuStorageRule)
                {
                    delePuStorageRule = new OnPuStorageRule(procPuStorageRule);
                }
                m_globalParam.mainForm.BeginInvoke(delePuStorageRule, new object[] { session, puId, device, param });
            }
        }

        /// <summary>
        /// Handles the storage format result for one device and follows the same check, report and
        /// forward order as the other storage handlers.
        /// </summary>
        private void procPuStorageFormat(IntPtr session, string puId, int device, GARNEMEX_PUCFG_Storage_Format storageFormat)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = device;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PU_STORAGE_FORMAT;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetStorageFormat(pu, device, storageFormat);
        }
        /// <summary>
        /// Copies the format struct out of native memory before queueing procPuStorageFormat on the
        /// form's thread.
        /// </summary>
        private void OnGetPuStorageFormat(IntPtr session, string puId, int device, IntPtr storageFormat)
        {
            GARNEMEX_PUCFG_Storage_Format param = (GARNEMEX_PUCFG_Storage_Format)Marshal.PtrToStructure(storageFormat, typeof(GARNEMEX_PUCFG_Storage_Format));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == delePuStorageFormat)
                {
                    delePuStorageFormat = new OnPuStorageFormat(procPuStorageFormat);
                }
                m_globalParam.mainForm.BeginInvoke(delePuStorageFormat, new object[] { session, puId, device, param });
            }
        }
        /// <summary>
        /// Applies an encoder description built off the UI thread onto the channel object held by
        /// the default session; the index parameter is not used, and the channel is located by
        /// tmpChannel.channelNo instead.
        /// </summary>
        private void procEncoderParam(string puId, int index, CuSession.Channel tmpChannel)
        {
            // Without a default session the parsed channel data is discarded.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // The lookup uses the default session handle and the channel number, so a result whose
            // channel is not known in that session is dropped at the next check.
            CuSession.Channel channel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSession.session, puId, tmpChannel.channelNo);
            if (null == channel)
            {
                return;
            }

            // 同步设备返回参数值
            channel.videoInIndex = tmpChannel.videoInIndex;
            // Only these five fields are copied from the temporary channel; every other property
            // of the stored channel keeps its current value.
            channel.audioInIndex = tmpChannel.audioInIndex;
            channel.audioOutIndex = tmpChannel.audioOutIndex;
            channel.PTZIdx = tmpChannel.PTZIdx;
            // The stored channel takes over the whole ChannelDevice object built by
            // OnGetEncoderParam, including its stream list, instead of merging it into the old
            // one.
            channel.encoderStream = tmpChannel.encoderStream;

            // No sendDone is issued for encoder results; the UI only receives the updated channel
            // through onGetChannelEncoderInfo.
            m_globalParam.cuToInterface.onGetChannelEncoderInfo(channel);
        }

        /// <summary>
        /// Walks a three-level native structure (channel, then streams, then encoder parameter
        /// sets, then per-codec option tables) into managed objects on the callback thread, so that
        /// the UI thread receives only finished managed data.
        /// </summary>
        public void OnGetEncoderParam(IntPtr hSession, string puId, int index, IntPtr encoderChannel)
        {
            GARNEMEX_PUCFG_EncoderChannel param;
            param = (GARNEMEX_PUCFG_EncoderChannel)Marshal.PtrToStructure(encoderChannel, typeof(GARNEMEX_PUCFG_EncoderChannel));

            // The Channel built here is a temporary holder; procEncoderParam later copies its
            // fields into the real channel found by channelNo.
            CuSession.Channel tmpChannel = new CuSession.Channel(null);
            // The callback's index becomes the channel number and is narrowed to short, which is
            // the value procEncoderParam uses for its lookup.
            tmpChannel.channelNo = (short)index;
            tmpChannel.videoInIndex = param.iVideoInIndex;
            tmpChannel.audioInIndex = param.iAudioInIndex;
            tmpChannel.audioOutIndex = param.iAudioOutIndex;
            tmpChannel.PTZIdx = param.iPTZIndex;
            tmpChannel.encoderStream = new CuSession.ChannelDevice();
            // DeviceCount records how many streams the device reported; deviceInfo then receives
            // one entry per stream read in the loop below.
            tmpChannel.encoderStream.DeviceCount = param.iCount;

            // pParams holds iCount stream entries laid back to back, so entry i sits at pParams +
            // i * Marshal.SizeOf(GARNEMEX_PUCFG_EncoderStreamParam). If that size were 64 bytes, the
            // third entry would start 128 bytes in. The marshalled size must equal the native
            // element size, or every entry after the first is read from the wrong offset.
            IntPtr ptrStream = param.pParams;
            for (int i = 0; i < param.iCount; i++)
            {
                GARNEMEX_PUCFG_EncoderStreamParam encoderStreamParam = (GARNEMEX_PUCFG_EncoderStreamParam)Marshal.PtrToStructure(ptrStream, typeof(GARNEMEX_PUCFG_EncoderStreamParam));
                // The stream is enabled only when bEnableTransfer is exactly 1; any other value, 2
                // for example, gives false.
                PuEncoderStreamParam tmpEncoderStreamParam = new PuEncoderStreamParam(encoderStreamParam.iStreamType, (encoderStreamParam.bEnableTransfer == 1) ? true : false);
                // The stream object is added to the list before its encoder parameter sets are
                // filled in by the inner loop.
                tmpChannel.encoderStream.deviceInfo.Add(tmpEncoderStreamParam);

                // Each stream points to its own array of iCount GARNEMEX_PUCFG_EncoderParam
                // entries, read with the same back-to-back stride as the stream array.
                IntPtr ptrEncoder = encoderStreamParam.pstParams;
                for (int j = 0; j < encoderStreamParam.iCount; ++j)
                {
                    GARNEMEX_PUCFG_EncoderParam struParam = (GARNEMEX_PUCFG_EncoderParam)Marshal.PtrToStructure(ptrEncoder, typeof(GARNEMEX_PUCFG_EncoderParam));
                    // Each encoder parameter set carries a time slice given as begin and end hour,
                    // minute and second.
                    SliceTime sliceTime = new SliceTime(struParam.stTime.cHourBegin, struParam.stTime.cMinuteBegin, struParam.stTime.cSecondBegin
                        , struParam.stTime.cHourEnd, struParam.stTime.cMinuteEnd, struParam.stTime.cSecondEnd);

                    // Only the low 8 bits of the audio codec index are kept, so a raw value of
                    // 0x0102 becomes 2.
                    PuAudioEncodecParam audioEncoder = new PuAudioEncodecParam(struParam.iAudioCodecIndex & 0xFF);
                    audioEncoder.audioEnable = (struParam.bAudioEnable == 1) ? true : false;
                    // iAudioCodecAll is a fixed-length table of codec slots; slots whose codec ID
                    // is 0 are treated as empty.
                    GARNEMEX_PUCFG_AudioEncoderParam[] audioCodecNum = struParam.iAudioCodecAll;
                    for (int audioIdx = 0; audioIdx < audioCodecNum.Length; audioIdx++)
                    {
                        if (0 == audioCodecNum[audioIdx].iCodecID)
						{
							continue;
						}

                        // audioIdx is the slot position in the native table, not the position in
                        // audioCodec, so indices stay aligned with the device's numbering even
                        // after empty slots are skipped.
                        PuAudioParam tmpAudioCodec = new PuAudioParam(audioIdx, audioCodecNum[audioIdx].iCodecID);
                        audioEncoder.audioCodec.Add(tmpAudioCodec);
                        tmpAudioCodec.channelCountIndex = audioCodecNum[audioIdx].iChannelCountIndex;
                        tmpAudioCodec.bitPerSampleIndex = audioCodecNum[audioIdx].iBitsPerSampleIndex;
                        tmpAudioCodec.samplePerSecIndex = audioCodecNum[audioIdx].iSamplesPerSecIndex;
                        tmpAudioCodec.bitRateIndex = audioCodecNum[audioIdx].iBitRateIndex;

                        // Each option table keeps only its nonzero entries, each tagged with its
                        // original slot; for example iChannelCount {1, 2, 0, 0} yields entries
                        // (index 0, data 1) and (index 1, data 2).
                        for (int i_channel = 0; i_channel < audioCodecNum[audioIdx].iChannelCount.Length; i_channel++)
                        {
                            if (0 == audioCodecNum[audioIdx].iChannelCount[i_channel])
                            {
                                continue;
                            }
                            PuAVEncoderParam tmpChannelCount = new PuAVEncoderParam();
                            tmpChannelCount.index = i_channel;
                            tmpChannelCount.data = audioCodecNum[audioIdx].iChannelCount[i_channel];
                            tmpAudioCodec.channelCount.Add(tmpChannelCount);
                        }
                        // Bits-per-sample options follow the same rule: zero slots are skipped and
                        // the original slot number is stored as index.
                        for (int i_bit = 0; i_bit < audioCodecNum[audioIdx].iBitsPerSample.Length; i_bit++)
                        {
                            if (0 == audioCodecNum[audioIdx].iBitsPerSample[i_bit])
                            {
                                continue;
                            }
                            PuAVEncoderParam tmpBit = new PuAVEncoderParam();
                            tmpBit.index = i_bit;
                            tmpBit.data = audioCodecNum[audioIdx].iBitsPerSample[i_bit];
                            tmpAudioCodec.bitPerSample.Add(tmpBit);
                        }
                        // Sample-rate options are filtered the same way, so an index refers to a
                        // slot in the native table.
                        for (int i_sample = 0; i_sample < audioCodecNum[audioIdx].iSamplesPerSec.Length; i_sample++)
                        {
                            if (0 == audioCodecNum[audioIdx].iSamplesPerSec[i_sample])
                            {
                                continue;
                            }
                            PuAVEncoderParam tmpSample = new PuAVEncoderParam();
                            tmpSample.index = i_sample;
                            tmpSample.data = audioCodecNum[audioIdx].iSamplesPerSec[i_sample];
                            tmpAudioCodec.samplePerSec.Add(tmpSample);
                        }
                        // Bit-rate options are filtered the same way, so bitRateIndex above refers
                        // to these native slot numbers.
                        for (int i_rate = 0; i_rate < audioCodecNum[audioIdx].iBitRate.Length; i_rate++)
                        {
                            if (0 == audioCodecNum[audioIdx].iBitRate[i_rate])
                            {
                                continue;
                            }
                            PuAVEncoderParam tmpRate = new PuAVEncoderParam();
                            tmpRate.index = i_rate;
                            tmpRate.data = audioCodecNum[audioIdx].iBitRate[i_rate];
                            tmpAudioCodec.bitRate.Add(tmpRate);
                        }
                    }

                    PuVideoEncodecParam videoEncoder = new PuVideoEncodecParam();
                    // As with audio, video is enabled only when bVideoEnable is exactly 1.
                    videoEncoder.videoEnable = (struParam.bVideoEnable == 1) ? true : false;
                    // The set of supported video codecs comes from iVideoCodecAll, together with
                    // the index currently selected.
                    videoEncoder.PuSetSupportEncodecType(struParam.iVideoCodecAll, struParam.iVideoCodecIndex);

                    videoEncoder.SetVideoEncodecParam(struParam.iVideoCodecIndex, struParam.iRateControl, struParam.iFramesPerSec, struParam.iKeyFrameInterval, struParam.iOverlay);

                    videoEncoder.SetVideoImageQuality(struParam.iImageQuality, struParam.iKbpsLimitMin, struParam.iKbpsLimitMax, struParam.iKbpsLimitCurrent, struParam.iKbpsCustom);

                    // The supported rate-control modes are taken from iRateControlAll, alongside
                    // the mode currently in use.
                    videoEncoder.SetVideoSupportRateControl(struParam.iRateControlAll, struParam.iRateControl);

                    GARNEMEX_ImageSize[] imageIdx = struParam.iImageSizeAll;
                    for (int i_size1 = 0; i_size1 < imageIdx.Length; i_size1++)
                    {
                        // A slot whose width plus height is 0 or less counts as empty; for
                        // example, a 0x0 entry is skipped.
                        if (imageIdx[i_size1].iWidth + imageIdx[i_size1].iHeight <= 0)
                        {
                            continue;
                        }

                        // Each kept size keeps its slot number i_size1, and every ImageRect is
                        // placed at position 0,0.
                        videoEncoder.imageRect.Add(new ImageRect(i_size1, new ImageSize(imageIdx[i_size1].iWidth, imageIdx[i_size1].iHeight), new ImagePos(0, 0)));
                    }
                    // imageIndex is a native slot number, not a list position. For sizes {352x288,
                    // 0x0, 704x576}, imageRect holds slots 0 and 2, and an imageIndex of 2 means
                    // 704x576 even though that entry sits at list position 1.
                    videoEncoder.imageIndex = struParam.iImageSizeIndex;
                    videoEncoder.stEncodeRect = struParam.stEncodeRect;

                    // One PuEncoderParam bundles the time slice with its audio and video settings,
                    // and the stream collects one of these per inner iteration.
                    PuEncoderParam tmpEncoderParam = new PuEncoderParam(sliceTime, audioEncoder, videoEncoder);
                    tmpEncoderStreamParam.encoderParamList.Add(tmpEncoderParam);

                    // Moves to the next encoder parameter set; the marshalled size must match the
                    // native element size, just as for the outer stream array.
                    ptrEncoder += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_EncoderParam));
                }
                ptrStream += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_EncoderStreamParam));
            }

            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleEncoderParam)
                {
                    deleEncoderParam = new OnEncoderParam(procEncoderParam);
                }
                // The temporary channel, not a native struct, crosses to the UI thread, so
                // procEncoderParam never touches native memory.
                m_globalParam.mainForm.BeginInvoke(deleEncoderParam, new object[] { puId, index, tmpChannel });
            }
        }

        /// <summary>
        /// Video input settings are kept per channel, so the channel is found by index in the
        /// default session and its parent unit goes into the command.
        /// </summary>
        private void procVideoIn(String puId, int index, GARNEMEX_PUCFG_VideoIn videoIn)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Channel channel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSession.session, puId, index);
            if (null == channel)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            // Unlike the unit-level handlers, commandData here is the channel object itself, and
            // pu is that channel's parent.
            command.commandData = channel;
            command.pu = channel.parent;
            command.commandType = (int)CmdSendOrderType.GET_VIDEOIN;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetVideoIn(channel, videoIn);
        }

        /// <summary>
        /// Copies the video input struct and queues procVideoIn; the session handle is not
        /// forwarded.
        /// </summary>
        public void OnGetVideoIn(IntPtr hSession, String puId, int index, IntPtr videoIn)
        {
            GARNEMEX_PUCFG_VideoIn param = (GARNEMEX_PUCFG_VideoIn)Marshal.PtrToStructure(videoIn, typeof(GARNEMEX_PUCFG_VideoIn));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleVideoIn)
                {
                    deleVideoIn = new OnVideoIn(procVideoIn);
                }
                m_globalParam.mainForm.BeginInvoke(deleVideoIn, new object[] { puId, index, param });
            }
        }

        /// <summary>
        /// Exposure settings follow the per-channel pattern: look up the channel by index, report
        /// GET_IMAGEEXPOSURE as OK, then forward the struct.
        /// </summary>
        private void procImageExposure(String puId, int index, GARNEMEX_PUCFG_ImageExposure imageExposure)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Channel channel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSession.session, puId, index);
            if (null == channel)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = channel;
            command.pu = channel.parent;
            command.commandType = (int)CmdSendOrderType.GET_IMAGEEXPOSURE;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetImageExposure(channel, imageExposure);
        }

        /// <summary>
        /// Unmarshals the exposure struct and hands it to the form's thread together with puId and
        /// index.
        /// </summary>
        public void OnGetImageExposure(IntPtr hSession, String puId, int index, IntPtr imageExposure)
        {
            GARNEMEX_PUCFG_ImageExposure param = (GARNEMEX_PUCFG_ImageExposure)Marshal.PtrToStructure(imageExposure, typeof(GARNEMEX_PUCFG_ImageExposure));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleImageExposure)
                {
                    deleImageExposure = new OnImageExposure(procImageExposure);
                }
                m_globalParam.mainForm.BeginInvoke(deleImageExposure, new object[] { puId, index, param });
            }
        }

        /// <summary>
        /// Unit-level handler; the unit is looked up by the default session handle, not by the
        /// session name.
        /// </summary>
        private void procZFYInfo(String puId, GARNEMEX_PUCFG_ZFYInfo zfyInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.session, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();

            // OnGetZFYInfo does not forward its index, so commandData is fixed at -1 for this
            // command.
            command.commandData = -1;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PUCONFIG_ZFYINFO;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);
            m_globalParam.cuToInterface.OnGetZFYInfo(pu, zfyInfo);
        }
        /// <summary>
        /// Unlike most handlers here, this one checks the pointer first, and a null pointer ends
        /// the call with nothing queued and no completion reported.
        /// </summary>
        public void OnGetZFYInfo(IntPtr session, String puId, int index, IntPtr ZFYInfo)
        {
            GARNEMEX_PUCFG_ZFYInfo param;
            param = new GARNEMEX_PUCFG_ZFYInfo();
            if (ZFYInfo != IntPtr.Zero)
            {
                param = (GARNEMEX_PUCFG_ZFYInfo)Marshal.PtrToStructure(ZFYInfo, typeof(GARNEMEX_PUCFG_ZFYInfo));
            }
            else
            {
                return;
            }
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleZFYInfo)
                {
                    deleZFYInfo = new OnZFYInfo(procZFYInfo);
                }
                // Only puId and the copied struct are passed, matching the two-parameter
                // procZFYInfo.
                m_globalParam.mainForm.BeginInvoke(deleZFYInfo, new object[] { puId, param });
            }
        }

        /// <summary>
        /// This handler resolves the unit through the session handle that came with the callback,
        /// yet it still requires a default session to exist before doing so.
        /// </summary>
        private void procAudioIn(IntPtr session, String puId, int index, GARNEMEX_PUCFG_AudioIn audioIn)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // Because the callback's own handle is used here, a unit that is only present in that
            // session can still be found, as long as the default-session check above passed.
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            // The audio input index goes into commandData, so the completion identifies which
            // input the result is for.
            command.commandData = index;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PUCONFIG_AUDIOIN;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetAudioIn(pu, index, audioIn);
        }

        /// <summary>
        /// Forwards hSession as well, because procAudioIn needs it for the unit lookup.
        /// </summary>
        public void OnGetAudioIn(IntPtr hSession, String puId, int index, IntPtr audioIn)
        {
            GARNEMEX_PUCFG_AudioIn param = (GARNEMEX_PUCFG_AudioIn)Marshal.PtrToStructure(audioIn, typeof(GARNEMEX_PUCFG_AudioIn));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleAudioIn)
                {
                    deleAudioIn = new OnAudioIn(procAudioIn);
                }
                m_globalParam.mainForm.BeginInvoke(deleAudioIn, new object[] { hSession, puId, index, param });
            }
        }

        /// <summary>
        /// Same pattern as procAudioIn: a default-session guard, a lookup through the callback's
        /// session, and the output index in commandData.
        /// </summary>
        private void procAudioOut(IntPtr session, String puId, int index, GARNEMEX_PUCFG_AudioOut audioOut)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = index;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PUCONFIG_AUDIOOUT;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetAudioOut(pu, index, audioOut);
        }

        /// <summary>
        /// Copies the audio output struct and queues procAudioOut together with the callback's
        /// session handle.
        /// </summary>
        public void OnGetAudioOut(IntPtr hSession, String puId, int index, IntPtr audioOut)
        {
            GARNEMEX_PUCFG_AudioOut param = (GARNEMEX_PUCFG_AudioOut)Marshal.PtrToStructure(audioOut, typeof(GARNEMEX_PUCFG_AudioOut));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleAudioOut)
                {
                    deleAudioOut = new OnAudioOut(procAudioOut);
                }
                m_globalParam.mainForm.BeginInvoke(deleAudioOut, new object[] { hSession, puId, index, param });
            }
        }

        /// <summary>
        /// Alarm input results are keyed by unit and input index, and the unit is found through the
        /// callback's session.
        /// </summary>
        private void procAlertIn(IntPtr session, String puId, int index, GARNEMEX_PUCFG_AlertIn alertIn)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = index;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PUCONFIG_ALERTIN;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetAlertIn(pu, index, alertIn);
        }

        /// <summary>
        /// Unmarshals the alarm input struct on the callback thread and queues procAlertIn.
        /// </summary>
        public void OnGetAlertIn(IntPtr hSession, String puId, int index, IntPtr alertIn)
        {
            GARNEMEX_PUCFG_AlertIn param = (GARNEMEX_PUCFG_AlertIn)Marshal.PtrToStructure(alertIn, typeof(GARNEMEX_PUCFG_AlertIn));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleAlertIn)
                {
                    deleAlertIn = new OnAlertIn(procAlertIn);
                }
                m_globalParam.mainForm.BeginInvoke(deleAlertIn, new object[] { hSession, puId, index, param });
            }
        }

        /// <summary>
        /// Alarm output results follow the same unit-and-index pattern as the alarm inputs.
        /// </summary>
        private void procAlertOut(IntPtr session, String puId, int index, GARNEMEX_PUCFG_AlertOut alertOut)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = index;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PUCONFIG_ALERTOUT;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetAlertOut(pu, index, alertOut);
        }

        /// <summary>
        /// Copies the alarm output struct and forwards it along with hSession, puId and index.
        /// </summary>
        public void OnGetAlertOut(IntPtr hSession, String puId, int index, IntPtr alertOut)
        {
            GARNEMEX_PUCFG_AlertOut param = (GARNEMEX_PUCFG_AlertOut)Marshal.PtrToStructure(alertOut, typeof(GARNEMEX_PUCFG_AlertOut));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleAlertOut)
                {
                    deleAlertOut = new OnAlertOut(procAlertOut);
                }
                m_globalParam.mainForm.BeginInvoke(deleAlertOut, new object[] { hSession, puId, index, param });
            }
        }

        /// <summary>
        /// Serial port results are keyed by unit and port index; the unit lookup uses the
        /// callback's session.
        /// </summary>
        private void procSerialPort(IntPtr session, String puId, int index, GARNEMEX_PUCFG_SerialPort serialPort)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = index;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PUCONFIG_SERIALPORT;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetSerialPort(pu, index, serialPort);
        }

        /// <summary>
        /// Copies the serial port struct before queueing procSerialPort on the form's thread.
        /// </summary>
        public void OnGetSerialPort(IntPtr hSession, String puId, int index, IntPtr serialPort)
        {
            GARNEMEX_PUCFG_SerialPort param = (GARNEMEX_PUCFG_SerialPort)Marshal.PtrToStructure(serialPort, typeof(GARNEMEX_PUCFG_SerialPort));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleSerialPort)
                {
                    deleSerialPort = new OnSerialPort(procSerialPort);
                }
                m_globalParam.mainForm.BeginInvoke(deleSerialPort, new object[] { hSession, puId, index, param });
            }
        }

        /// <summary>
        /// The storage schedule is per channel, so the lookup, the commandData and the pu follow
        /// the video-input pattern, and the result is reported as GET_VIDEO_STORAGE_TIME_PLAN.
        /// </summary>
        private void procStorageSchedule(String puId, int index, GARNEMEX_PUCFG_Storage_Schedule storageSchedule)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Channel channel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSession.session, puId, index);
            if (null == channel)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = channel;
            command.pu = channel.parent;
            command.commandType = (int)CmdSendOrderType.GET_VIDEO_STORAGE_TIME_PLAN;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetStorageSchedule(channel, storageSchedule);
        }

        /// <summary>
        /// Unmarshals the schedule struct; the session handle is dropped because
        /// procStorageSchedule works from the default session.
        /// </summary>
        public void OnGetStorageSchedule(IntPtr hSession, String puId, int index, IntPtr storageSchedule)
        {
            GARNEMEX_PUCFG_Storage_Schedule param = (GARNEMEX_PUCFG_Storage_Schedule)Marshal.PtrToStructure(storageSchedule, typeof(GARNEMEX_PUCFG_Storage_Schedule));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleStorageSchedule)
                {
                    deleStorageSchedule = new OnStorageSchedule(this.procStorageSchedule);
                }
                m_globalParam.mainForm.BeginInvoke(deleStorageSchedule, new object[] { puId, index, param });
            }
        }

        /// <summary>
        /// The device clock is a unit-level value, so commandData holds the unit object itself
        /// rather than an index.
        /// </summary>
        private void procGetPuDeviceTime(string puId, GARNEMEX_WallTime deviceTime)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = pu;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PU_DEVICE_TIME;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetPuDeviceTime(pu, deviceTime);
        }

        /// <summary>
        /// The callback carries no index; only puId and the copied wall-time struct reach the UI
        /// thread.
        /// </summary>
        private void onGetPuDeviceTime(IntPtr hSession, String puId, IntPtr data)
        {
            GARNEMEX_WallTime deviceTime = (GARNEMEX_WallTime)Marshal.PtrToStructure(data, typeof(GARNEMEX_WallTime));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleOnGetPuDeviceTime)
                {
                    deleOnGetPuDeviceTime = new OnGetPuDeviceTime(procGetPuDeviceTime);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetPuDeviceTime, new object[] { puId, deviceTime });
            }
        }

        /// <summary>
        /// Server settings belong to the whole unit, so commandData and pu both refer to the unit
        /// found by the default session name.
        /// </summary>
        private void procPuServerInfo(string puId, GARNEMEX_PUCFG_Servers serverInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = pu;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PU_SERVER_INFO;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetPuServerInfo(pu, serverInfo);
        }

        /// <summary>
        /// Copies the server list struct out of native memory and forwards it with puId only.
        /// </summary>
        private void OnGetPuServerInfo(IntPtr hSession, String puId, IntPtr info)
        {
            GARNEMEX_PUCFG_Servers serverInfo = (GARNEMEX_PUCFG_Servers)Marshal.PtrToStructure(info, typeof(GARNEMEX_PUCFG_Servers));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == delePuServerInfo)
                {
                    delePuServerInfo = new OnPuServerInfo(procPuServerInfo);
                }
                m_globalParam.mainForm.BeginInvoke(delePuServerInfo, new object[] { puId, serverInfo });
            }
        }

        /// <summary>
        /// Wired network settings are reported under the command type GET_WIRELESS_ETHERNET_PARAM,
        /// and commandData is the unit itself.
        /// </summary>
        private void procPuEthernet(string puId, GARNEMEX_PUCFG_Ethernet ethernet)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = pu;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_WIRELESS_ETHERNET_PARAM;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetPuEthernet(pu, ethernet);
        }

        /// <summary>
        /// Unmarshals the Ethernet struct and queues procPuEthernet on the form's thread.
        /// </summary>
        private void OnGetPuEthernet(IntPtr hSession, String puId, IntPtr ethernet)
        {
            GARNEMEX_PUCFG_Ethernet param = (GARNEMEX_PUCFG_Ethernet)Marshal.PtrToStructure(ethernet, typeof(GARNEMEX_PUCFG_Ethernet));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == delePuEthernet)
                {
                    delePuEthernet = new OnPuEthernet(procPuEthernet);
                }
                m_globalParam.mainForm.BeginInvoke(delePuEthernet, new object[] { puId, param });
            }
        }

        /// <summary>
        /// userData is passed through unchanged from the callback to onGetPuRadioNet and is not
        /// read here.
        /// </summary>
        private void procPuRadioNet(string puId, GARNEMEX_PUCFG_RadioNetwork[] radioNetList, IntPtr userData)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = pu;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_PU_RADIO_NET;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetPuRadioNet(pu, radioNetList, userData);
        }

        private void OnGetPuRadioNetwork(IntPtr hSession, String puId, IntPtr radioNet, Int32 count, IntPtr userData)
        {
            // A null pointer or a count of zero or less ends the call before any allocation, so
            // procPuRadioNet only ever receives an array with at least one entry.
            if (IntPtr.Zero == radioNet
                || count <= 0)
            {
                return;
            }

            GARNEMEX_PUCFG_RadioNetwork[] szRadioNet = new GARNEMEX_PUCFG_RadioNetwork[count];
            // Entries are contiguous. Entry i is read at radioNet + i *
            // Marshal.SizeOf(GARNEMEX_PUCFG_RadioNetwork).
            IntPtr pPhoto = radioNet;
            for (int i = 0; i < count; i++)
            {
                szRadioNet[i] = (GARNEMEX_PUCFG_RadioNetwork)Marshal.PtrToStructure(pPhoto, typeof(GARNEMEX_PUCFG_RadioNetwork));
                pPhoto += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_RadioNetwork));
            }

            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == delePuRadioNet)
                {
                    delePuRadioNet = new OnPuRadioNetList(procPuRadioNet);
                }
                // The finished managed array and the untouched userData pointer are queued
                // together with puId.
                m_globalParam.mainForm.BeginInvoke(delePuRadioNet, new object[] { puId, szRadioNet, userData });
            }
        }

        /// <summary>
        /// Wi-Fi settings are unit-level and, like the radio list, carry an opaque userData value
        /// on to the interface.
        /// </summary>
        private void procPuWifi(String puId, GARNEMEX_PUCFG_Wifi wifi, IntPtr userData)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (null == pu)
            {
                return;
            }

            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            command.commandData = pu;
            command.pu = pu;
            command.commandType = (int)CmdSendOrderType.GET_WIRELESS_WIFI_PARAM;
            command.commandOper = (int)CmdSendOperType.NETCOMMAND_RESULT_OK;
            m_globalParam.netCmdSender.sendDone(command);

            m_globalParam.cuToInterface.onGetPuWifi(pu, wifi, userData);
        }

        /// <summary>
        /// The pointer is checked before unmarshalling; a null pointer drops the result without any
        /// completion being reported.
        /// </summary>
        private void OnGetPuWifi(IntPtr hSession, String puId, IntPtr wifi, IntPtr userData)
        {
            if (IntPtr.Zero == wifi)
            {
                return;
            }

            GARNEMEX_PUCFG_Wifi param = (GARNEMEX_PUCFG_Wifi)Marshal.PtrToStructure(wifi, typeof(GARNEMEX_PUCFG_Wifi));
            if (m_globalParam.mainForm != null
                && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == delePuWifi)
                {
                    delePuWifi = new OnPuWifi(procPuWifi);
                }
                // The copied Wi-Fi struct and userData are forwarded in the order procPuWifi
                // expects: puId, wifi, userData.
                m_globalParam.mainForm.BeginInvoke(delePuWifi, new object[] { puId, param, userData });
            }
        }
    }
}
