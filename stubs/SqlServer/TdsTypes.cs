// Stand-in for Microsoft SQL Server (see README): TDS 7.4 data types — the TYPE_INFO and values of RPC
// parameters as the client sends them, and the column types and values of results as SQL Server sends them.
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

static class TdsTypes
{
    /// <summary>The server collation, Chinese_PRC_CI_AS (LCID 0x0804, case-, kana- and width-insensitive): the
    /// client encodes varchar parameters in its code page (936).</summary>
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

    static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);

    static TdsTypes()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    // ---------------------------------------------------------------- parameters (RPC requests)

    /// <summary>Reads one RPC parameter: name, status flags, TYPE_INFO, value.</summary>
    public static SqlParam ReadParam(BinaryReader r)
    {
        var p = new SqlParam { Name = TdsRead.BVarChar(r) };
        p.IsOutput = (r.ReadByte() & 1) != 0;
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:   // INTN BITN FLTN MONEYN DATETIMN
            {
                int max = r.ReadByte(), n = r.ReadByte();
                p.Type = TypeOfFixed(type, max);
                p.Value = n == 0 ? DBNull.Value : Fixed(r, type, n);
                break;
            }
            case 0x30: case 0x34: case 0x38: case 0x7F: case 0x32: case 0x3B: case 0x3E: case 0x3A: case 0x3D: case 0x7A: case 0x3C:
            {   // INT1 INT2 INT4 INT8 BIT FLT4 FLT8 DATETIM4 DATETIME MONEY4 MONEY: no length, never null
                int n = type switch { 0x30 or 0x32 => 1, 0x34 => 2, 0x7F or 0x3E or 0x3D or 0x3C => 8, _ => 4 };
                byte nullable = type switch { 0x32 => 0x68, 0x3B or 0x3E => 0x6D, 0x3A or 0x3D => 0x6F, 0x7A or 0x3C => 0x6E, _ => 0x26 };
                p.Type = TypeOfFixed(nullable, n);
                p.Value = Fixed(r, nullable, n);
                break;
            }
            case 0x6A: case 0x6C: case 0x37: case 0x3F:   // DECIMALN NUMERICN DECIMAL NUMERIC
            {
                r.ReadByte();
                r.ReadByte();   // precision
                byte scale = r.ReadByte();
                int n = r.ReadByte();
                p.Type = SqlType.Decimal;
                p.Value = n == 0 ? DBNull.Value : ReadDecimal(r, n, scale);
                break;
            }
            case 0x28:   // DATEN
            {
                int n = r.ReadByte();
                // A date parameter becomes SqlType.DateTime here. SQL Server keeps date, time,
                // datetime2 and datetimeoffset as distinct types.
                p.Type = SqlType.DateTime;
                p.Value = n == 0 ? DBNull.Value : DateTime.MinValue.AddDays(ReadUInt24(r));
                break;
            }
            case 0x29: case 0x2A: case 0x2B:   // TIMEN DATETIME2N DATETIMEOFFSETN
            {
                byte scale = r.ReadByte();
                int n = r.ReadByte();
                p.Type = SqlType.DateTime;
                p.Value = n == 0 ? DBNull.Value : ReadTime(r, type, n, scale);
                break;
            }
            case 0x24:   // GUIDTYPE
            {
                r.ReadByte();
                int n = r.ReadByte();
                p.Type = SqlType.UniqueIdentifier;
                p.Value = n == 0 ? DBNull.Value : new Guid(r.ReadBytes(16));
                break;
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:   // NVARCHAR NCHAR BIGVARCHR BIGCHAR BIGVARBIN BIGBINARY
            {
                ushort max = r.ReadUInt16();
                bool binary = type == 0xA5 || type == 0xAD;
                byte[] collation = binary ? null : r.ReadBytes(5);
                Encoding encoding = binary ? null : type == 0xE7 || type == 0xEF ? Encoding.Unicode : CollationEncoding(collation);
                byte[] bytes = max == 0xFFFF ? ReadPlp(r) : ReadShortLen(r);
                p.Type = binary ? SqlType.VarBinary : max == 0xFFFF ? SqlType.NText : SqlType.NVarChar;
                p.Value = bytes == null ? DBNull.Value : binary ? bytes : encoding.GetString(bytes);
                break;
            }
            case 0x63: case 0x23: case 0x22:   // NTEXT TEXT IMAGE
            {
                r.ReadInt32();
                byte[] collation = type == 0x22 ? null : r.ReadBytes(5);
                Encoding encoding = type == 0x63 ? Encoding.Unicode : type == 0x23 ? CollationEncoding(collation) : null;
                int n = r.ReadInt32();
                byte[] bytes = n == -1 ? null : r.ReadBytes(n);
                p.Type = type == 0x22 ? SqlType.VarBinary : SqlType.NText;
                p.Value = bytes == null ? DBNull.Value : encoding == null ? bytes : encoding.GetString(bytes);
                break;
            }
            case 0xF1:   // XML
            {
                if (r.ReadByte() != 0)
                {
                    TdsRead.BVarChar(r);
                    TdsRead.BVarChar(r);
                    TdsRead.Utf16(r, r.ReadUInt16());
                }
                byte[] bytes = ReadPlp(r);
                p.Type = SqlType.NText;
                p.Value = bytes == null ? DBNull.Value : Encoding.Unicode.GetString(bytes).TrimStart('\uFEFF');
                break;
            }
            default:
                throw new SqlError("The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Parameter "
                    + p.Name + ": data type 0x" + type.ToString("X2") + " is unknown.", 8009);
        }
        return p;
    }

    static SqlType TypeOfFixed(byte type, int n) => type switch
    {
        0x68 => SqlType.Bit,
        0x6D => n == 4 ? SqlType.Real : SqlType.Float,
        0x6E => SqlType.Money,
        0x6F => SqlType.DateTime,
        _ => n == 1 ? SqlType.TinyInt : n == 2 ? SqlType.SmallInt : n == 8 ? SqlType.BigInt : SqlType.Int
    };

    /// <summary>A value of INTN, BITN, FLTN, MONEYN or DATETIMN of n bytes.</summary>
    static object Fixed(BinaryReader r, byte type, int n)
    {
        switch (type)
        {
            case 0x68: return r.ReadByte() != 0;
            case 0x6D: return n == 4 ? r.ReadSingle() : r.ReadDouble();
            case 0x6E: return n == 4 ? r.ReadInt32() / 10000m : (((long)r.ReadInt32() << 32) | r.ReadUInt32()) / 10000m;
            case 0x6F:
                if (n == 4) return Epoch1900.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16());
                int days = r.ReadInt32();
                uint ticks = r.ReadUInt32();   // 1/300 s
                return Epoch1900.AddDays(days).AddMilliseconds((int)(ticks / 0.3 + 0.5));
            default:
                return n == 1 ? r.ReadByte() : n == 2 ? r.ReadInt16() : n == 4 ? r.ReadInt32() : (object)r.ReadInt64();
        }
    }

    static decimal ReadDecimal(BinaryReader r, int n, byte scale)
    {
        bool positive = r.ReadByte() == 1;
        var magnitude = new byte[16];
        r.Read(magnitude, 0, n - 1);
        // A magnitude over 96 bits is refused here with error 8115, because decimal holds no more.
        // SQL Server's numeric holds up to 38 digits and accepts it.
        if (BitConverter.ToInt32(magnitude, 12) != 0) throw new SqlError("Arithmetic overflow error converting numeric to data type numeric.", 8115);
        return new decimal(BitConverter.ToInt32(magnitude, 0), BitConverter.ToInt32(magnitude, 4), BitConverter.ToInt32(magnitude, 8), !positive, scale);
    }

    static int ReadUInt24(BinaryReader r) => r.ReadByte() | (r.ReadByte() << 8) | (r.ReadByte() << 16);

    /// <summary>TIME, DATETIME2, DATETIMEOFFSET: time in 10^-scale s units, days since 0001-01-01, offset in minutes.</summary>
    static DateTime ReadTime(BinaryReader r, byte type, int n, byte scale)
    {
        int timeBytes = n - (type == 0x29 ? 0 : type == 0x2A ? 3 : 5);
        long units = 0;
        for (int i = 0; i < timeBytes; i++) units |= (long)r.ReadByte() << (8 * i);
        long ticks = units * (long)Math.Pow(10, 7 - scale);
        // A time value comes back as a DateTime on 1900-01-01 here. SQL Server's time type carries
        // no date at all.
        if (type == 0x29) return Epoch1900.AddTicks(ticks);
        DateTime d = DateTime.MinValue.AddDays(ReadUInt24(r)).AddTicks(ticks);
        return type == 0x2B ? d.AddMinutes(r.ReadInt16()) : d;
    }

    static byte[] ReadShortLen(BinaryReader r)
    {
        ushort n = r.ReadUInt16();
        return n == 0xFFFF ? null : r.ReadBytes(n);
    }

    /// <summary>A partially length-prefixed value: total length (or null), then chunks up to a zero-length one.</summary>
    static byte[] ReadPlp(BinaryReader r)
    {
        if (r.ReadUInt64() == ulong.MaxValue) return null;
        var data = new MemoryStream();
        for (uint n; (n = r.ReadUInt32()) != 0;) data.Write(r.ReadBytes((int)n));
        return data.ToArray();
    }

    /// <summary>The code page of a collation's locale (varchar data).</summary>
    static Encoding CollationEncoding(byte[] collation)
    {
        int lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
        int codePage = lcid == 0x0804 ? 936 : 1252;
        try
        {
            if (lcid != 0x0804) codePage = CultureInfo.GetCultureInfo(lcid).TextInfo.ANSICodePage;
        }
        catch (CultureNotFoundException) { }
        return Encoding.GetEncoding(codePage);
    }

    // ---------------------------------------------------------------- results

    /// <summary>Whether a column goes as a (max) type: ntext always, nvarchar and varbinary when a value needs it.</summary>
    public static bool IsMax(ResultColumn c, List<object[]> rows, int i)
    {
        // SQL Server announces a (max) type from the column's declared type. Here the length of
        // the values in the rows decides it.
        if (c.Type == SqlType.NText) return true;
        if (c.Type == SqlType.NVarChar) return rows.Exists(row => row[i] is string s && s.Length > 4000);
        if (c.Type == SqlType.VarBinary) return rows.Exists(row => row[i] is byte[] b && b.Length > 8000);
        return false;
    }

    static byte DecimalLength(byte precision) => (byte)(precision <= 9 ? 5 : precision <= 19 ? 9 : precision <= 28 ? 13 : 17);

    static byte IntLength(SqlType t) => (byte)(t == SqlType.BigInt ? 8 : t == SqlType.SmallInt ? 2 : t == SqlType.TinyInt ? 1 : 4);

    /// <summary>TYPE_INFO of a column or return value.</summary>
    public static void WriteTypeInfo(BinaryWriter w, SqlType type, byte precision, byte scale, bool max)
    {
        switch (type)
        {
            case SqlType.Int: case SqlType.BigInt: case SqlType.SmallInt: case SqlType.TinyInt:
                w.Write((byte)0x26); w.Write(IntLength(type)); break;
            case SqlType.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
            case SqlType.Decimal:
                precision = precision == 0 ? (byte)38 : precision;
                w.Write((byte)0x6A); w.Write(DecimalLength(precision)); w.Write(precision); w.Write(scale); break;
            case SqlType.Money: w.Write((byte)0x6E); w.Write((byte)8); break;
            case SqlType.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
            case SqlType.Real: w.Write((byte)0x6D); w.Write((byte)4); break;
            case SqlType.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
            case SqlType.UniqueIdentifier: w.Write((byte)0x24); w.Write((byte)16); break;
            case SqlType.VarBinary: w.Write((byte)0xA5); w.Write((ushort)(max ? 0xFFFF : 8000)); break;
            default:   // NVarChar, NText
                w.Write((byte)0xE7); w.Write((ushort)(max ? 0xFFFF : 8000)); w.Write(Collation); break;
        }
    }

    /// <summary>A value in the form its TYPE_INFO announces; throws (before writing) when it does not convert.</summary>
    public static void WriteValue(BinaryWriter w, SqlType type, byte precision, byte scale, bool max, object v)
    {
        IFormatProvider inv = CultureInfo.InvariantCulture;
        if (v == null || v is DBNull)
        {
            if (max) w.Write(ulong.MaxValue);
            else if (type == SqlType.NVarChar || type == SqlType.NText || type == SqlType.VarBinary) w.Write((ushort)0xFFFF);
            else w.Write((byte)0);
            return;
        }
        switch (type)
        {
            case SqlType.Int: w.Write((byte)4); w.Write(Convert.ToInt32(v, inv)); break;
            case SqlType.BigInt: w.Write((byte)8); w.Write(Convert.ToInt64(v, inv)); break;
            case SqlType.SmallInt: w.Write((byte)2); w.Write(Convert.ToInt16(v, inv)); break;
            case SqlType.TinyInt: w.Write((byte)1); w.Write(Convert.ToByte(v, inv)); break;
            case SqlType.Bit: w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v, inv) ? 1 : 0)); break;
            case SqlType.Decimal:
            {
                precision = precision == 0 ? (byte)38 : precision;
                byte n = DecimalLength(precision);
                BigInteger m = Scaled(Convert.ToDecimal(v, inv), scale);
                byte[] bytes = BigInteger.Abs(m).ToByteArray(isUnsigned: true);
                if (bytes.Length > n - 1) throw new SqlError("Arithmetic overflow error converting numeric to data type numeric.", 8115);
                w.Write(n);
                w.Write((byte)(m.Sign < 0 ? 0 : 1));
                w.Write(bytes);
                for (int i = bytes.Length; i < n - 1; i++) w.Write((byte)0);
                break;
            }
            case SqlType.Money:
            {
                long m = (long)Math.Round(Convert.ToDecimal(v, inv) * 10000m, MidpointRounding.AwayFromZero);
                w.Write((byte)8); w.Write((int)(m >> 32)); w.Write((uint)m);
                break;
            }
            case SqlType.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v, inv)); break;
            case SqlType.Real: w.Write((byte)4); w.Write(Convert.ToSingle(v, inv)); break;
            case SqlType.DateTime:
            {
                DateTime d = Convert.ToDateTime(v, inv);
                int days = (d.Date - Epoch1900).Days;
                long ticks = (long)(d.TimeOfDay.Ticks / (double)TimeSpan.TicksPerMillisecond * 0.3 + 0.5);
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                break;
            }
            case SqlType.UniqueIdentifier:
                w.Write((byte)16); w.Write((v as Guid? ?? Guid.Parse(Convert.ToString(v, inv))).ToByteArray()); break;
            default:
            {
                byte[] bytes = type == SqlType.VarBinary ? v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, inv))
                    : Encoding.Unicode.GetBytes(v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.fff", inv) : Convert.ToString(v, inv));
                if (max)
                {
                    w.Write((ulong)bytes.Length);
                    if (bytes.Length > 0) { w.Write(bytes.Length); w.Write(bytes); }
                    w.Write(0);
                }
                else
                {
                    if (bytes.Length > 8000) throw new SqlError("String or binary data would be truncated.", 8152);
                    w.Write((ushort)bytes.Length); w.Write(bytes);
                }
                break;
            }
        }
    }

    /// <summary>The decimal as an integer count of 10^-scale units, rounded half away from zero.</summary>
    static BigInteger Scaled(decimal d, byte scale)
    {
        int[] bits = decimal.GetBits(d);
        int from = (bits[3] >> 16) & 0xFF;
        BigInteger m = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
        if (scale >= from) m *= BigInteger.Pow(10, scale - from);
        else
        {
            BigInteger div = BigInteger.Pow(10, from - scale);
            BigInteger q = BigInteger.DivRem(m, div, out BigInteger rem);
            m = rem * 2 >= div ? q + 1 : q;
        }
        return bits[3] < 0 ? -m : m;
    }
}
