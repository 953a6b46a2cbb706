/*
 * Declares protobuf-net enum contracts for the managed layer: custom method codes, display modes,
 * dialog and storage event codes, media-direction bits, stream pathways, codec IDs, media types,
 * and pixel and sample format placeholders. Each member carries a ProtoEnum attribute whose Name
 * and Value match the C# member, so the serializer writes the listed number and maps it back by
 * that number. Changing a Value changes what goes on the wire; reordering members does not.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ManagedLayer
{
    /// <summary>
    /// Codes run 0 through 11 with no gaps: the first five carry a BVFileTransfer prefix and the
    /// other seven a GARNEMEX prefix. Because 0 is a real method, an unset field of this type reads
    /// as LCMT_BVFileTransferSetGlobalParam.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"LayerCustomMethodType")]
    public enum LayerCustomMethodType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_BVFileTransferSetGlobalParam", Value = 0)]
        LCMT_BVFileTransferSetGlobalParam = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_BVFileTransferOpen", Value = 1)]
        LCMT_BVFileTransferOpen = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_BVFileTransferGetInfo", Value = 2)]
        LCMT_BVFileTransferGetInfo = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_BVFileTransferClose", Value = 3)]
        LCMT_BVFileTransferClose = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_BVFileTransferEvent", Value = 4)]
        LCMT_BVFileTransferEvent = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_GARNEMEX_Dialog_Open", Value = 5)]
        LCMT_GARNEMEX_Dialog_Open = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_GARNEMEX_Dialog_Close", Value = 6)]
        LCMT_GARNEMEX_Dialog_Close = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_GARNEMEX_Dialog_Update", Value = 7)]
        LCMT_GARNEMEX_Dialog_Update = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_GARNEMEX_GetDialogInfo", Value = 8)]
        LCMT_GARNEMEX_GetDialogInfo = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_GARNEMEX_Dialog_OnEvent", Value = 9)]
        LCMT_GARNEMEX_Dialog_OnEvent = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_GARNEMEX_Dialog_Control", Value = 10)]
        LCMT_GARNEMEX_Dialog_Control = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"LCMT_GARNEMEX_Dialog_Snapshot", Value = 11)]
        LCMT_GARNEMEX_Dialog_Snapshot = 11
    }

    /// <summary>
    /// FILL has the value 0, so it is also what default(Layer_GARNEMEX_DISPLAY_MODE_Type) and an
    /// unset field yield.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Layer_GARNEMEX_DISPLAY_MODE_Type")]
    public enum Layer_GARNEMEX_DISPLAY_MODE_Type //视频显示模式
    {
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_DISPLAY_MODE_FILL", Value = 0)]
        GARNEMEX_DISPLAY_MODE_FILL = 0,        /* 默认，默认充满窗口 */
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_DISPLAY_MODE_AUTO_ZOOM", Value = 1)]
        GARNEMEX_DISPLAY_MODE_AUTO_ZOOM = 1,    /* 按视频分辨率等比显示，并居中 */
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_DISPLAY_MODE_ZOOM", Value = 2)]
        GARNEMEX_DISPLAY_MODE_ZOOM = 2,        /*窗口放大显示，bTile设置为FALSE有效*/
    }

    /// <summary>
    /// Values start at 1 and no member is 0, so the default of this type is not a named member.
    /// Codes 1 to 3 carry DIALOG names and 4 to 7 carry STORAGE names.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Layer_GARNEMEX_EVENT_DIALOG_Type")]
    public enum Layer_GARNEMEX_EVENT_DIALOG_Type
    {
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_EVENT_DIALOG_OPEN", Value = 1)]
        GARNEMEX_EVENT_DIALOG_OPEN = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_EVENT_DIALOG_UPDATE", Value = 2)]
        GARNEMEX_EVENT_DIALOG_UPDATE = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_EVENT_DIALOG_CLOSE", Value = 3)]
        GARNEMEX_EVENT_DIALOG_CLOSE = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_EVENT_STORAGE_FILE_REQUIRENAME", Value = 4)]
        GARNEMEX_EVENT_STORAGE_FILE_REQUIRENAME = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_EVENT_STORAGE_FILE_OPEN", Value = 5)]
        GARNEMEX_EVENT_STORAGE_FILE_OPEN = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_EVENT_STORAGE_FILE_CLOSE", Value = 6)]
        GARNEMEX_EVENT_STORAGE_FILE_CLOSE = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_EVENT_STORAGE_ERROR", Value = 7)]
        GARNEMEX_EVENT_STORAGE_ERROR = 7
    }

    /// <summary>
    /// Each value is a single bit except TALKONLY, which is 12 = AUDIOSEND (4) | AUDIORECV (8).
    /// Other combinations, such as VIDEOSEND | VIDEORECV = 3, have no named member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Layer_GARNEMEX_MEDIADIR_Type")]
    public enum Layer_GARNEMEX_MEDIADIR_Type //媒体方向
    {
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_MEDIADIR_VIDEOSEND", Value = 1)]
        GARNEMEX_MEDIADIR_VIDEOSEND = 1,        /* BIT0，视频发送*/
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_MEDIADIR_VIDEORECV", Value = 2)]
        GARNEMEX_MEDIADIR_VIDEORECV = 2,        /* BIT1，视频接收*/
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_MEDIADIR_AUDIOSEND", Value = 4)]
        GARNEMEX_MEDIADIR_AUDIOSEND = 4,        /* BIT2，音频发送*/
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_MEDIADIR_AUDIORECV", Value = 8)]
        GARNEMEX_MEDIADIR_AUDIORECV = 8,        /* BIT3，音频接收*/
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_MEDIADIR_TALKONLY", Value = 12)]
        GARNEMEX_MEDIADIR_TALKONLY = 12,    /* 音频双向*/
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_MEDIADIR_DATASEND", Value = 16)]
        GARNEMEX_MEDIADIR_DATASEND = 16,    /* BIT4，数据发送*/
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_MEDIADIR_DATARECV", Value = 32)]
        GARNEMEX_MEDIADIR_DATARECV = 32        /* BIT5，数据接收*/
    }

    /// <summary>
    /// AUTO is 0, so it is the value an unset field of this type takes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Layer_GARNEMEX_STREAM_PATHWAY_Type")]
    public enum Layer_GARNEMEX_STREAM_PATHWAY_Type //流传输方式
    {
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_STREAM_PATHWAY_AUTO", Value = 0)]
        GARNEMEX_STREAM_PATHWAY_AUTO = 0,//自动选择
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_STREAM_PATHWAY_VTDU", Value = 1)]
        GARNEMEX_STREAM_PATHWAY_VTDU = 1,//流媒体转发
        [global::ProtoBuf.ProtoEnum(Name = @"GARNEMEX_STREAM_PATHWAY_P2P", Value = 2)]
        GARNEMEX_STREAM_PATHWAY_P2P = 2 //P2P模式
    }

    /// <summary>
    /// Members are not listed in ascending order (G711A follows AAC), and only the numbers matter.
    /// The named values fall into bands: video codecs lie between FIRST_VIDEO (1) and FIRST_AUDIO
    /// (65536), audio codecs lie from FIRST_AUDIO up to below FIRST_SUBTITLE (94208), and TEXT lies
    /// above it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Layer_SAVCodec_ID")]
    public enum Layer_SAVCodec_ID // 媒体体编码器id
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_NONE", Value = 0)]
        SAVCODEC_ID_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_FIRST_VIDEO", Value = 1)]
        SAVCODEC_ID_FIRST_VIDEO = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_MJPEG", Value = 8)]
        SAVCODEC_ID_MJPEG = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_H264", Value = 28)]
        SAVCODEC_ID_H264 = 28,
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_HEVC", Value = 174)]
        SAVCODEC_ID_HEVC = 174,//H265
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_FIRST_AUDIO", Value = 65536)]
        SAVCODEC_ID_FIRST_AUDIO = 65536,
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_G726", Value = 69643)]
        SAVCODEC_ID_G726 = 69643,
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_AAC", Value = 86018)]
        SAVCODEC_ID_AAC = 86018,
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_G711A", Value = 65543)]
        SAVCODEC_ID_G711A = 65543,
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_MP3", Value = 86017)]
        SAVCODEC_ID_MP3 = 86017,
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_FIRST_SUBTITLE", Value = 94208)]
        SAVCODEC_ID_FIRST_SUBTITLE = 94208,
        [global::ProtoBuf.ProtoEnum(Name = @"SAVCODEC_ID_TEXT", Value = 94210)]
        SAVCODEC_ID_TEXT = 94210
    }

    /// <summary>
    /// UNKNOWN is -1, and NB, at 5, equals the number of members from VIDEO (0) through ATTACHMENT
    /// (4). A negative enum value goes on the protobuf wire as a ten-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Layer_SAV_MediaType")]
    public enum Layer_SAV_MediaType // 媒体帧类别定义
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SAV_MEDIATYPE_UNKNOWN", Value = -1)]
        SAV_MEDIATYPE_UNKNOWN = -1,
        [global::ProtoBuf.ProtoEnum(Name = @"SAV_MEDIATYPE_VIDEO", Value = 0)]
        SAV_MEDIATYPE_VIDEO = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"SAV_MEDIATYPE_AUDIO", Value = 1)]
        SAV_MEDIATYPE_AUDIO = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"SAV_MEDIATYPE_DATA", Value = 2)]
        SAV_MEDIATYPE_DATA = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"SAV_MEDIATYPE_SUBTITLE", Value = 3)]
        SAV_MEDIATYPE_SUBTITLE = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"SAV_MEDIATYPE_ATTACHMENT", Value = 4)]
        SAV_MEDIATYPE_ATTACHMENT = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"SAV_MEDIATYPE_NB", Value = 5)]
        SAV_MEDIATYPE_NB = 5
    }

    /// <summary>
    /// Only the -1 NONE member is declared, so any other pixel format number has no named member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Layer_SAV_PixelFormat")]
    public enum Layer_SAV_PixelFormat // 视频像素格式
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SAV_PIX_FMT_NONE", Value = -1)]
        SAV_PIX_FMT_NONE = -1
    }

    /// <summary>
    /// As with the pixel format, only NONE at -1 is declared.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Layer_SAV_SampleFormat")]
    public enum Layer_SAV_SampleFormat // 音频采样格式
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SAV_SAMPLE_FMT_NONE", Value = -1)]
        SAV_SAMPLE_FMT_NONE = -1
    }
}
