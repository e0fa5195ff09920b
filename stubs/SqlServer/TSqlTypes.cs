// Stand-in for Microsoft SQL Server (see README): SQL Server types of result columns, from the declared
// column types kept in the SQLite schema, and the conversion of SQLite values to them; datetime text.
using System.Globalization;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

static class TSqlTypes
{
    /// <summary>The SQL Server type of a column declared as e.g. "int", "decimal(10,2)", "nvarchar(50)", "datetime".</summary>
    public static ResultColumn FromDeclared(string declared)
    {
        string d = declared.Trim().ToLowerInvariant();
        int paren = d.IndexOf('(');
        string name = (paren < 0 ? d : d.Substring(0, paren)).Trim();
        var c = new ResultColumn();
        switch (name)
        {
            case "int": case "integer": c.Type = SqlType.Int; break;
            case "bigint": c.Type = SqlType.BigInt; break;
            case "smallint": c.Type = SqlType.SmallInt; break;
            case "tinyint": c.Type = SqlType.TinyInt; break;
            case "bit": c.Type = SqlType.Bit; break;
            case "decimal": case "numeric":
                c.Type = SqlType.Decimal;
                c.Precision = 18; c.Scale = 0;
                if (paren > 0)
                {
                    string[] ps = d.Substring(paren + 1).TrimEnd(')', ' ').Split(',');
                    if (byte.TryParse(ps[0].Trim(), out byte p)) c.Precision = p;
                    if (ps.Length > 1 && byte.TryParse(ps[1].Trim(), out byte s)) c.Scale = s;
                }
                break;
            // smallmoney is reported as money with precision 19 in this stub, while SQL Server
            // keeps smallmoney a separate four-byte type.
            case "money": case "smallmoney": c.Type = SqlType.Money; c.Precision = 19; c.Scale = 4; break;
            case "float": case "double": c.Type = SqlType.Float; break;
            case "real": c.Type = SqlType.Real; break;
            // date, smalldatetime and datetime2 all come back as datetime in this stub, whereas
            // SQL Server reports each as its own type.
            case "datetime": case "smalldatetime": case "date": case "datetime2": c.Type = SqlType.DateTime; break;
            case "text": case "ntext": c.Type = SqlType.NText; break;
            case "binary": case "varbinary": case "image": case "blob": c.Type = SqlType.VarBinary; break;
            case "uniqueidentifier": c.Type = SqlType.UniqueIdentifier; break;
            default: c.Type = SqlType.NVarChar; break;
        }
        return c;
    }

    /// <summary>The type of a computed column without a declared type, from the values SQLite gave it.</summary>
    public static ResultColumn FromValues(List<object[]> rows, int i)
    {
        bool anyInt = false, anyReal = false, anyText = false, big = false;
        foreach (object[] r in rows)
        {
            switch (r[i])
            {
                case long l: anyInt = true; if (l > int.MaxValue || l < int.MinValue) big = true; break;
                case double: anyReal = true; break;
                case string: anyText = true; break;
                case byte[]: return new ResultColumn { Type = SqlType.VarBinary };
            }
        }
        if (anyText) return new ResultColumn { Type = SqlType.NVarChar };
        if (anyReal)
        {
            // Fractions here come from decimal columns (the schema has no float): a decimal with the digits used.
            byte scale = 2;
            foreach (object[] r in rows)
                if (r[i] is double d)
                {
                    string text = Math.Round(d, 6).ToString("0.######", CultureInfo.InvariantCulture);
                    int dot = text.IndexOf('.');
                    if (dot >= 0) scale = (byte)Math.Max(scale, text.Length - dot - 1);
                }
            return new ResultColumn { Type = SqlType.Decimal, Precision = 38, Scale = scale };
        }
        if (anyInt && big) return new ResultColumn { Type = SqlType.BigInt };
        return new ResultColumn { Type = SqlType.Int };
    }

    /// <summary>Converts a SQLite value (long, double, string, byte[], DBNull) to the CLR value of the column's type.</summary>
    public static object Convert(object v, ResultColumn c)
    {
        if (v is DBNull || v == null) return DBNull.Value;
        try
        {
            switch (c.Type)
            {
                // A string with a fraction such as "1.5" becomes 1 in this stub, while SQL Server
                // refuses that string with a conversion error.
                case SqlType.Int: return (int)System.Convert.ToDouble(v is string s0 ? s0.Trim() : v, CultureInfo.InvariantCulture);
                case SqlType.BigInt: return System.Convert.ToInt64(v, CultureInfo.InvariantCulture);
                case SqlType.SmallInt: return System.Convert.ToInt16(v, CultureInfo.InvariantCulture);
                case SqlType.TinyInt: return System.Convert.ToByte(v, CultureInfo.InvariantCulture);
                case SqlType.Bit:
                    if (v is string sb) return sb.Trim() == "1" || sb.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
                    return System.Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0;
                case SqlType.Decimal:
                case SqlType.Money:
                    decimal m = System.Convert.ToDecimal(v is string sd ? sd.Trim() : v, CultureInfo.InvariantCulture);
                    return Math.Round(m, c.Scale, MidpointRounding.AwayFromZero) + new decimal(0, 0, 0, false, c.Scale);
                case SqlType.Float: return System.Convert.ToDouble(v, CultureInfo.InvariantCulture);
                case SqlType.Real: return System.Convert.ToSingle(v, CultureInfo.InvariantCulture);
                case SqlType.DateTime:
                    // Text that is not a date gives NULL in this stub, where SQL Server raises a
                    // conversion error instead.
                    DateTime? d = TSqlDates.Parse(System.Convert.ToString(v, CultureInfo.InvariantCulture));
                    return d.HasValue ? d.Value : DBNull.Value;
                case SqlType.VarBinary: return v is byte[] ? v : System.Text.Encoding.UTF8.GetBytes(System.Convert.ToString(v, CultureInfo.InvariantCulture));
                case SqlType.UniqueIdentifier: return Guid.Parse(System.Convert.ToString(v, CultureInfo.InvariantCulture));
                default:
                    if (v is double dbl) return dbl.ToString("0.############", CultureInfo.InvariantCulture);
                    return v is byte[] bytes ? System.Text.Encoding.UTF8.GetString(bytes) : System.Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
        {
            throw new SqlError("Conversion failed when converting the value '" + v + "' to data type " + c.Type.ToString().ToLowerInvariant() + ".", 245);
        }
    }
}

/// <summary>Datetime values are kept as text "yyyy-MM-dd HH:mm:ss[.fff]", which compares and sorts as SQL Server's
/// datetime does; the forms the site writes (its culture's DateTime.ToString(), 'yyyy-M-d H:m:s', 'yyyy-MM-dd') are
/// brought to it on the way in.</summary>
static class TSqlDates
{
    static readonly Regex YearFirst = new Regex(
        @"^\s*(\d{4})[-/.](\d{1,2})[-/.](\d{1,2})(?:(?:\s+|T)(?:(上午|下午|AM|PM)\s*)?(\d{1,2}):(\d{1,2})(?::(\d{1,2})(?:\.(\d{1,7}))?)?(?:\s*(AM|PM|上午|下午))?)?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    static readonly Regex MonthFirst = new Regex(
        @"^\s*(\d{1,2})/(\d{1,2})/(\d{4})(?:\s+(\d{1,2}):(\d{1,2})(?::(\d{1,2})(?:\.(\d{1,7}))?)?(?:\s*(AM|PM))?)?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

    public static string Format(DateTime d)
    {
        return d.Millisecond == 0
            ? d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
            : d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }

    /// <summary>Reads a datetime written in one of the forms above; null when the text is no date.</summary>
    public static DateTime? Parse(string s)
    {
        if (s == null) return null;
        int y, mo, d, h = 0, mi = 0, sec = 0; string frac = null, ampm = null;
        Match m = YearFirst.Match(s);
        if (m.Success)
        {
            y = int.Parse(m.Groups[1].Value); mo = int.Parse(m.Groups[2].Value); d = int.Parse(m.Groups[3].Value);
            if (m.Groups[5].Success)
            {
                h = int.Parse(m.Groups[5].Value); mi = int.Parse(m.Groups[6].Value);
                if (m.Groups[7].Success) sec = int.Parse(m.Groups[7].Value);
                if (m.Groups[8].Success) frac = m.Groups[8].Value;
                ampm = m.Groups[4].Success ? m.Groups[4].Value : m.Groups[9].Success ? m.Groups[9].Value : null;
            }
        }
        else if ((m = MonthFirst.Match(s)).Success)
        {
            mo = int.Parse(m.Groups[1].Value); d = int.Parse(m.Groups[2].Value); y = int.Parse(m.Groups[3].Value);
            if (m.Groups[4].Success)
            {
                h = int.Parse(m.Groups[4].Value); mi = int.Parse(m.Groups[5].Value);
                if (m.Groups[6].Success) sec = int.Parse(m.Groups[6].Value);
                if (m.Groups[7].Success) frac = m.Groups[7].Value;
                if (m.Groups[8].Success) ampm = m.Groups[8].Value;
            }
        }
        else return null;
        if (ampm != null)
        {
            bool pm = ampm.Equals("PM", StringComparison.OrdinalIgnoreCase) || ampm == "下午";
            if (pm && h < 12) h += 12;
            if (!pm && h == 12) h = 0;
        }
        if (mo < 1 || mo > 12 || d < 1 || d > DateTime.DaysInMonth(y, mo) || h > 23 || mi > 59 || sec > 59) return null;
        var result = new DateTime(y, mo, d, h, mi, sec);
        if (frac != null) result = result.AddTicks(long.Parse(frac.PadRight(7, '0')));
        return result;
    }

    /// <summary>The canonical text of a string that is a datetime in one of the known forms, else the string itself.</summary>
    public static string NormaliseIfDate(string s)
    {
        if (s.Length < 8 || s.Length > 40 || !char.IsDigit(s[0]) && !char.IsWhiteSpace(s[0])) return s;
        DateTime? d = Parse(s);
        return d.HasValue ? Format(d.Value) : s;
    }
}
