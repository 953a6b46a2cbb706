/*
 * Declares the read-only contracts that plug-ins navigate: a session leads to a device manager,
 * and a device leads to managers for channels, alarm inputs, GPS units and serial ports. Each
 * manager resolves one entry through a Get that returns a bool and hands the entry back through an
 * out parameter. Devices are keyed by a string ID and everything below them by an int ID. Several
 * interfaces declare no members at all.
 */
using System;
using ManagedLayer;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Event;

namespace spPlugInterrelate_Entity
{
    /// <summary>The interfaces of the plug-in entity model: session → devices → channels.</summary>
    public interface IBVCUSession
    {
        /// <summary>
        /// In GARNEMEXSession this is looked up on every read and is IntPtr.Zero when no default
        /// session exists.
        /// </summary>
        IntPtr Handle { get; }
        IBVCUPuManage PuManage { get; }
        ResultValue GARNEMEX_Dialog_Open(GARNEMEXPlugInformation plugInfo, Layer_LCMT_GARNEMEX_Dialog_Open param, out Layer_LCMT_GARNEMEX_HDialog hDialog);
    }

    public interface IBVCUPuManage
    {
        /// <summary>
        /// In GARNEMEXPuManage a miss gives false with pu null, and a repeated ID yields the device
        /// added first.
        /// </summary>
        bool Get(string puID, out IBVCUPu pu);
    }

    public interface IBVCUPu
    {
        string ID { get; }
        IBVCUSession Parent { get; }
        GARNEMEXOnLineStatus OnlineStatus { get; }
        GARNEMEXPuListenerManage EventListener { get; }
        IBVCUChannelManage ChannelManage { get; }
        IBVCUAlertInManage AlertInManage { get; }
        IBVCUGpsManage GPSManage { get; }
        IBVCUTspManage TspManage { get; }
    }

    public interface IBVCUChannelManage
    {
        IBVCUAudioVideoManage AudioVideoManage { get; }
        /// <summary>
        /// Separate from IBVCUPu.GPSManage. GARNEMEXChannelManage creates a distinct instance for
        /// each, so a GPS entry is reached only through the manager that holds it.
        /// </summary>
        IBVCUGpsManage GpsManage { get; }
    }

    public interface IBVCUAudioVideoManage
    {
        bool Get(int channelID, out IBVCUAudioVideo audioVideo);
    }

    public interface IBVCUGpsManage
    {
        bool Get(int gpsID, out IBVCUGps gps);
    }

    public interface IBVCUAlertInManage
    {
        bool Get(int alertInID, out IBVCUAlertIn alertIn);
    }

    public interface IBVCUTspManage
    {
        bool Get(int tspID, out IBVCUTsp tsp);
    }

    public interface IBVCUAudioVideo
    {
        IntPtr Handle { get; }
    }

    public interface IBVCUGps
    {
    }

    public interface IBVCUTsp
    {
        IntPtr Handle { get; }
        int ID { get; }
    }

    public interface IBVCUAlertIn
    {
        IntPtr Handle { get; }
        GARNEMEXAlertInType AlertInType { get; }
        GARNEMEXAlertInListenerInManage EventListener { get; }
    }

    public interface IBVCUUserGroup
    {
    }

    public interface IBVCUUserInfo
    {
    }

    /// <summary>The command layer the plug-ins call (GARNEMEXSendCmdFacade).</summary>
    public interface IBVCUSendCmdFacade
    {
    }
}
