using ManagedLayer;
using SpProtoBuf;
using Xunit;

namespace SelraRix.Tests
{
    public class ProtobufPathTests
    {
        // The protobuf path hands the SDK a LayerRequest serialized by Help and reads the reply back the same way.
        [Fact]
        public void RequestSurvivesTheWireAndEmptyBytesGiveNoMessage()
        {
            var request = new LayerRequest { session32 = 7, method = 1, submethod = 6144, UserData = 42 };
            byte[] wire = Help.SerializeToArray(request);
            var back = Help.ParseFromArray<LayerRequest>(wire);
            Assert.Equal(7, back.session32);
            Assert.Equal(6144, back.submethod);
            Assert.Equal(42, back.UserData);
            Assert.Null(Help.ParseFromArray<LayerRequest>(new byte[0]));
        }
    }
}
