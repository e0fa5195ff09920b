// Stand-in for Microsoft SQL Server (see README): the packet layer of TDS 7.4 — a request read whole
// from its packets, a response cut into packets of the negotiated size.
using System.Text;

namespace SqlServerStandIn;

/// <summary>A client message: its packet type, the status of its first packet, its payload.</summary>
sealed class TdsMessage
{
    public const byte SqlBatch = 1, Rpc = 3, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
    public const byte ResetConnection = 0x08, ResetConnectionSkipTran = 0x10;

    public byte Type;
    public byte Status;
    public byte[] Data;

    /// <summary>Reads the next message; null when the client has gone.</summary>
    public static TdsMessage Read(Stream stream)
    {
        var data = new MemoryStream();
        var header = new byte[8];
        TdsMessage m = null;
        try
        {
            while (true)
            {
                stream.ReadExactly(header);
                var payload = new byte[((header[2] << 8) | header[3]) - 8];
                stream.ReadExactly(payload);
                m ??= new TdsMessage { Type = header[0], Status = header[1] };
                data.Write(payload);
                if ((header[1] & 1) != 0) break;
            }
        }
        catch (Exception e) when (e is IOException or EndOfStreamException or ObjectDisposedException)
        {
            return null;
        }
        m.Data = data.ToArray();
        return m;
    }
}

/// <summary>Reading helpers for the little-endian fields of a request.</summary>
static class TdsRead
{
    /// <summary>B_VARCHAR: a byte count of UTF-16 characters, then the characters.</summary>
    public static string BVarChar(BinaryReader r) => Utf16(r, r.ReadByte());

    public static string Utf16(BinaryReader r, int chars) => Encoding.Unicode.GetString(r.ReadBytes(chars * 2));

    /// <summary>Skips the ALL_HEADERS block that starts a batch, an RPC and a transaction-manager request.</summary>
    public static void SkipAllHeaders(BinaryReader r)
    {
        long start = r.BaseStream.Position;
        uint total = r.ReadUInt32();
        if (total < 4 || total > r.BaseStream.Length - start) r.BaseStream.Position = start;   // no headers (older clients)
        else r.BaseStream.Position = start + total;
    }

    public static bool AtEnd(BinaryReader r) => r.BaseStream.Position >= r.BaseStream.Length;
}

/// <summary>A response being written: tokens go to a buffer that leaves as full packets while it grows
/// (Spill) and as the last packet with the end-of-message bit (Send).</summary>
sealed class TdsWriter
{
    readonly Stream stream;
    readonly MemoryStream buffer = new MemoryStream();
    public readonly BinaryWriter W;
    public int PacketSize = 4096;
    public ushort Spid;
    byte packetId = 1;

    public TdsWriter(Stream stream)
    {
        this.stream = stream;
        W = new BinaryWriter(buffer, Encoding.Unicode);
    }

    public void BVarChar(string s)
    {
        s ??= "";
        if (s.Length > 255) s = s.Substring(0, 255);
        W.Write((byte)s.Length);
        W.Write(Encoding.Unicode.GetBytes(s));
    }

    public void UsVarChar(string s)
    {
        s ??= "";
        if (s.Length > 32767) s = s.Substring(0, 32767);
        W.Write((ushort)s.Length);
        W.Write(Encoding.Unicode.GetBytes(s));
    }

    /// <summary>Writes a token and a place for its 2-byte length; EndToken fills the length in.</summary>
    public long BeginToken(byte token)
    {
        W.Write(token);
        W.Write((ushort)0);
        return buffer.Position;
    }

    public void EndToken(long start)
    {
        long end = buffer.Position;
        buffer.Position = start - 2;
        W.Write((ushort)(end - start));
        buffer.Position = end;
    }

    /// <summary>Sends the full packets the buffer holds, keeping the rest (never called inside a token).</summary>
    public void Spill() => Emit(false);

    /// <summary>Ends the response: sends what is left as its last packet.</summary>
    public void Send() => Emit(true);

    void Emit(bool end)
    {
        W.Flush();
        byte[] data = buffer.GetBuffer();
        int length = (int)buffer.Length, offset = 0, max = PacketSize - 8;
        while (length - offset > max || end)
        {
            int n = Math.Min(max, length - offset);
            bool last = end && offset + n == length;
            var packet = new byte[n + 8];
            packet[0] = 4;   // tabular result
            packet[1] = (byte)(last ? 1 : 0);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[4] = (byte)(Spid >> 8);
            packet[5] = (byte)Spid;
            packet[6] = packetId++;
            Buffer.BlockCopy(data, offset, packet, 8, n);
            stream.Write(packet);
            offset += n;
            if (last) break;
        }
        if (offset == 0) return;
        int rest = length - offset;
        Buffer.BlockCopy(data, offset, data, 0, rest);
        buffer.SetLength(rest);
        buffer.Position = rest;
    }
}
