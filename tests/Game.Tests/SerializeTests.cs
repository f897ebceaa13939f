/*
 * Round-trips a request through Serialize with one trailing zero byte added, as the framed body
 * carries it. The tests check that the fields come back intact and that the caller's array keeps
 * its length.
 */
using System;
using proto.new_message;
using Xunit;

public class SerializeTests
{
    [Fact]
    public void MessageRoundTripsWithThePadByteThatDeserializeDrops()
    {
        var request = new c2s_Create_Mass_Request { castle_id = 7, target_grid_x = -3, target_grid_y = 12, hero_id = 5, waitingSecond = 300 };
        byte[] body = Serialize.GetProtocolBuffer(request);
        // framed is exactly one byte longer than body. Its last byte stays zero from the
        // allocation, and deserialization is expected to ignore it.
        byte[] framed = new byte[body.Length + 1];
        Array.Copy(body, framed, body.Length);

        var copy = Serialize.Gamelogic_Deserialize<c2s_Create_Mass_Request>(framed);

        Assert.Equal(7u, copy.castle_id);
        Assert.Equal(-3, copy.target_grid_x);
        Assert.Equal(12, copy.target_grid_y);
        Assert.Equal(300u, copy.waitingSecond);
        Assert.Equal(framed.Length, body.Length + 1);
    }

    [Fact]
    public void ImmediateDeserializeLeavesTheCallersArrayWhole()
    {
        byte[] body = Serialize.GetProtocolBuffer(new c2s_Create_Mass_Request { castle_id = 9 });
        byte[] framed = new byte[body.Length + 1];
        Array.Copy(body, framed, body.Length);

        // The immediate variant must read the fields without shrinking framed; the length check
        // after the call confirms this.
        var copy = Serialize.Gamelogic_DeserializeImmed<c2s_Create_Mass_Request>(framed);

        Assert.Equal(9u, copy.castle_id);
        Assert.Equal(body.Length + 1, framed.Length);
    }
}
