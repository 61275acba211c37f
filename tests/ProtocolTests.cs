/*
 * Checks the conversions between engine vectors and the Serializable protobuf messages. It also
 * checks that a Packet wrapping a SeatConfiguration in an Any comes back from its bytes intact.
 */
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Serializable;
using Xunit;

public class ProtocolTests {
    [Fact]
    public void VectorsCrossTheWireUnchanged() {
        var v2 = new UnityEngine.Vector2(1.5f, -2);
        Assert.Equal(new Serializable.Vector2 { X = 1.5f, Y = -2 }, v2.ToProtobufVector());
        Assert.Equal(v2, v2.ToProtobufVector().ToUnityVector());
        var v3 = new UnityEngine.Vector3(1, -2, 3.25f);
        Assert.Equal(new Serializable.Vector3 { X = 1, Y = -2, Z = 3.25f }, v3.ToProtobufVector());
        Assert.Equal(v3, v3.ToProtobufVector().ToUnityVector());
        var q = new Serializable.Quaternion { W = 2, X = 3, Y = 4, Z = 5 };
        // Unity's constructor takes w last, so W = 2 from the message must arrive as the fourth
        // argument.
        Assert.Equal(new UnityEngine.Quaternion(3, 4, 5, 2), q.ToUnityQuaternion());
    }

    [Fact]
    public void PacketComesBackFromItsBytes() {
        var seats = new SeatConfiguration { Seats = { new Serializable.Seat { Owner = 1, GUID = "a" }, new Serializable.Seat { Owner = 2, GUID = "b" } } };
        var packet = new Packet { OpCode = Packet.Types.OpCode.SeatConfiguration, Data = Any.Pack(seats) };
        // Protobuf messages compare by field values, so Equal checks content, and Unpack recovers
        // the typed SeatConfiguration from the Any.
        var parsed = Packet.Parser.ParseFrom(packet.ToByteArray());
        Assert.Equal(packet, parsed);
        Assert.Equal(seats, parsed.Data.Unpack<SeatConfiguration>());
        Assert.Same(Packet.Descriptor, SerializableReflection.Descriptor.MessageTypes[0]);
    }
}
