using ProtoBuf;
using System;

namespace GARNEMEX.PUConfig
{
    /// <summary>
    /// Wire contract of the RS485 port of an alarm input (AlertIn.st485). No field is read by the
    /// client; unknown fields are kept through the extension object.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"SerialPort")]
    public class SerialPort : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wire contract of the RS232 port of an alarm input (AlertIn.stRS232); kept like SerialPort.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"RS232")]
    public class RS232 : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
