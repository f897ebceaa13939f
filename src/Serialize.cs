/*
 * Converts objects to and from protobuf bytes with protobuf-net. Serializing returns exactly the
 * bytes written. Both deserialize methods drop the final byte of the input before parsing, and
 * return default(T) for null input.
 */
using ProtoBuf;
using System.IO;

public static class Serialize
{

    public static byte[] GetProtocolBuffer<T>(T data)
    {
        byte[] buffer = null;

        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize<T>(ms, data);

            // Writing leaves the position at the end, so the stream is rewound before the written
            // bytes are copied out.
            ms.Position = 0;

            int length = (int)ms.Length;

            buffer = new byte[length];

            ms.Read(buffer, 0, length);
        }

        return buffer;
    }

    public static T Gamelogic_Deserialize<T>(byte[] msg)
    {
        T data = default(T);

        if (msg != null)
        {
            using (MemoryStream ms = new MemoryStream(msg))
            {
                // Truncating the stream hides the last byte from the parser, so a 10-byte message
                // is parsed as 9. An empty array gives a length of -1, which throws.
                ms.SetLength(ms.Length - 1);

                data = Serializer.Deserialize<T>(ms);
            }
        }
        return data;
    }

    public static T Gamelogic_DeserializeImmed<T>(byte[] msg)
    {
        T data = default(T);

        if (msg != null)
        {
            System.Collections.Generic.List<byte> list = new System.Collections.Generic.List<byte>();
            list.AddRange(msg);
            // This is the same one-byte trim, done by copying through a list.
            list.RemoveAt(msg.Length - 1);
            msg = list.ToArray();
            using (MemoryStream ms = new MemoryStream(msg))
            {
                data = Serializer.Deserialize<T>(ms);
            }
        }
        return data;
    }


}
