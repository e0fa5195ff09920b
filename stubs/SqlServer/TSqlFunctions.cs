// Stand-in for Microsoft SQL Server (see README): the T-SQL built-in functions SQLite lacks, registered on
// each connection (getdate() in local time, year/month/day, datepart/dateadd/datediff, len, patindex,
// charindex, left/right, newid(), @@IDENTITY and the conversions of convert()/cast()).
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

static class TSqlFunctions
{
    public static void Register(SqliteConnection c, Session session)
    {
        c.CreateFunction("getdate", () => TSqlDates.Format(DateTime.Now), false);
        c.CreateFunction("getutcdate", () => TSqlDates.Format(DateTime.UtcNow), false);
        c.CreateFunction("year", (object x) => Part("year", x), true);
        c.CreateFunction("month", (object x) => Part("month", x), true);
        c.CreateFunction("day", (object x) => Part("day", x), true);
        c.CreateFunction("datepart", (string part, object x) => Part(part, x), true);
        c.CreateFunction("dateadd", (string part, object n, object x) => DateAdd(part, n, x), true);
        c.CreateFunction("datediff", (string part, object a, object b) => DateDiff(part, a, b), true);
        c.CreateFunction("len", (object x) => IsNull(x) ? null : (object)(long)Text(x).TrimEnd(' ').Length, true);
        c.CreateFunction("patindex", (object p, object s) => IsNull(p) || IsNull(s) ? null : (object)PatIndex(Text(p), Text(s)), true);
        c.CreateFunction("charindex", (object f, object s) => CharIndex(f, s, null), true);
        c.CreateFunction("charindex", (object f, object s, object start) => CharIndex(f, s, start), true);
        c.CreateFunction("left", (object s, object n) => IsNull(s) || IsNull(n) ? null : Left(Text(s), Convert.ToInt32(n)), true);
        c.CreateFunction("right", (object s, object n) => IsNull(s) || IsNull(n) ? null : Right(Text(s), Convert.ToInt32(n)), true);
        c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
        c.CreateFunction("tsql_identity", () => session.LastIdentity, false);
        c.CreateFunction("tsql_trancount", () => session.InTransaction ? 1L : 0L, false);
        c.CreateFunction("db_name", () => session.Database, false);
        c.CreateFunction("object_id", (string name) => session.ObjectId(name), false);
        c.CreateFunction("tsql_convert", (string type, object x) => ConvertTo(type, x, 0), true);
        c.CreateFunction("tsql_convert", (string type, object x, object style) => ConvertTo(type, x, IsNull(style) ? 0 : Convert.ToInt32(style)), true);
    }

    static bool IsNull(object x) { return x == null || x is DBNull; }

    static string Text(object x)
    {
        return x is double d ? d.ToString("0.############", CultureInfo.InvariantCulture) : Convert.ToString(x, CultureInfo.InvariantCulture);
    }

    static DateTime? Date(object x)
    {
        if (IsNull(x)) return null;
        if (x is long || x is double) return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(x));
        DateTime? d = TSqlDates.Parse(Text(x));
        if (d == null) throw new SqliteException("Conversion failed when converting date and/or time from character string.", 1);
        return d;
    }

    static string Unit(string part)
    {
        switch (part.Trim().Trim('\'').ToLowerInvariant())
        {
            case "year": case "yy": case "yyyy": return "year";
            case "quarter": case "qq": case "q": return "quarter";
            case "month": case "mm": case "m": return "month";
            case "dayofyear": case "dy": case "y": return "dayofyear";
            case "day": case "dd": case "d": return "day";
            case "week": case "wk": case "ww": return "week";
            case "weekday": case "dw": return "weekday";
            case "hour": case "hh": return "hour";
            case "minute": case "mi": case "n": return "minute";
            case "second": case "ss": case "s": return "second";
            case "millisecond": case "ms": return "millisecond";
            default: throw new SqliteException("'" + part + "' is not a recognized datepart option.", 1);
        }
    }

    static object Part(string part, object x)
    {
        DateTime? v = Date(x);
        if (v == null) return null;
        DateTime d = v.Value;
        switch (Unit(part))
        {
            case "year": return (long)d.Year;
            case "quarter": return (long)((d.Month - 1) / 3 + 1);
            case "month": return (long)d.Month;
            case "dayofyear": return (long)d.DayOfYear;
            case "day": return (long)d.Day;
            case "week": return (long)((d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1);
            // Sunday is always 1 here, while SQL Server numbers weekdays by the SET DATEFIRST
            // setting.
            case "weekday": return (long)d.DayOfWeek + 1;
            case "hour": return (long)d.Hour;
            case "minute": return (long)d.Minute;
            case "second": return (long)d.Second;
            default: return (long)d.Millisecond;
        }
    }

    static object DateAdd(string part, object n, object x)
    {
        DateTime? v = Date(x);
        if (v == null || IsNull(n)) return null;
        int k = Convert.ToInt32(n, CultureInfo.InvariantCulture);
        DateTime d = v.Value;
        switch (Unit(part))
        {
            case "year": d = d.AddYears(k); break;
            case "quarter": d = d.AddMonths(3 * k); break;
            case "month": d = d.AddMonths(k); break;
            case "week": d = d.AddDays(7 * k); break;
            case "hour": d = d.AddHours(k); break;
            case "minute": d = d.AddMinutes(k); break;
            case "second": d = d.AddSeconds(k); break;
            case "millisecond": d = d.AddMilliseconds(k); break;
            default: d = d.AddDays(k); break;
        }
        return TSqlDates.Format(d);
    }

    /// <summary>datediff counts the boundaries crossed between the two dates, as SQL Server does.</summary>
    static object DateDiff(string part, object a, object b)
    {
        DateTime? va = Date(a), vb = Date(b);
        if (va == null || vb == null) return null;
        DateTime x = va.Value, y = vb.Value;
        switch (Unit(part))
        {
            case "year": return (long)(y.Year - x.Year);
            case "quarter": return (long)((y.Year - x.Year) * 4 + (y.Month - 1) / 3 - (x.Month - 1) / 3);
            case "month": return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
            case "week": return (long)((y.Date.AddDays(-(int)y.DayOfWeek) - x.Date.AddDays(-(int)x.DayOfWeek)).TotalDays / 7);
            case "hour": return (long)Math.Floor((Trunc(y, TimeSpan.TicksPerHour) - Trunc(x, TimeSpan.TicksPerHour)).TotalHours);
            case "minute": return (long)Math.Floor((Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)).TotalMinutes);
            case "second": return (long)Math.Floor((Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)).TotalSeconds);
            case "millisecond": return (long)(y - x).TotalMilliseconds;
            default: return (long)(y.Date - x.Date).TotalDays;
        }
    }

    static DateTime Trunc(DateTime d, long ticks) { return new DateTime(d.Ticks - d.Ticks % ticks); }

    /// <summary>patindex: 1-based start of the first match of a LIKE pattern, 0 when none.</summary>
    static long PatIndex(string pattern, string s)
    {
        bool floating = pattern.StartsWith('%');
        var rx = new Regex("^" + LikeToRegex(floating ? pattern.TrimStart('%') : pattern) + "$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        for (int i = 0; i <= (floating ? s.Length - 1 : 0); i++)
            if (rx.IsMatch(s.Substring(i))) return i + 1;
        return 0;
    }

    static string LikeToRegex(string p)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < p.Length; i++)
        {
            char ch = p[i];
            if (ch == '%') sb.Append(".*");
            else if (ch == '_') sb.Append('.');
            else if (ch == '[')
            {
                int close = p.IndexOf(']', i + 1);
                if (close < 0) { sb.Append(@"\["); continue; }
                string set = p.Substring(i + 1, close - i - 1);
                sb.Append('[').Append(set.StartsWith('^') ? "^" + Regex.Escape(set.Substring(1)).Replace(@"\-", "-") : Regex.Escape(set).Replace(@"\-", "-")).Append(']');
                i = close;
            }
            else sb.Append(Regex.Escape(ch.ToString()));
        }
        return sb.ToString();
    }

    static object CharIndex(object f, object s, object start)
    {
        if (IsNull(f) || IsNull(s)) return null;
        int from = IsNull(start) ? 0 : Math.Max(0, Convert.ToInt32(start) - 1);
        string str = Text(s);
        if (from > str.Length) return 0L;
        return (long)(str.IndexOf(Text(f), from, StringComparison.OrdinalIgnoreCase) + 1);
    }

    /// <summary>
    /// A negative length gives null in this stub, unlike SQL Server, which raises an invalid length
    /// error.
    /// </summary>
    static string Left(string s, int n) { return n < 0 ? null : s.Substring(0, Math.Min(n, s.Length)); }

    static string Right(string s, int n) { return n < 0 ? null : s.Substring(Math.Max(0, s.Length - n)); }

    /// <summary>convert(type, x[, style]) and cast(x as type): to text (with style 120/23/20/121 for dates),
    /// to the integer and decimal types, and to datetime (canonical text).</summary>
    static object ConvertTo(string type, object x, int style)
    {
        if (IsNull(x)) return null;
        ResultColumn target = TSqlTypes.FromDeclared(type);
        int length = -1;
        Match m = Regex.Match(type, @"\(\s*(\d+)\s*\)");
        if (m.Success) length = int.Parse(m.Groups[1].Value);
        switch (target.Type)
        {
            case SqlType.NVarChar:
            case SqlType.NText:
                string s;
                DateTime? d = x is string xs ? TSqlDates.Parse(xs) : null;
                if (d.HasValue && x is string xs2 && xs2 == TSqlDates.Format(d.Value))
                    s = FormatDate(d.Value, style);
                else s = Text(x);
                if (length < 0 && Regex.IsMatch(type.Trim(), @"^n?(var)?char$", RegexOptions.IgnoreCase)) length = 30;
                return length >= 0 && s.Length > length ? s.Substring(0, length) : s;
            case SqlType.DateTime:
                DateTime? v = Date(x);
                return TSqlDates.Format(v.Value);
            case SqlType.Decimal:
            case SqlType.Money:
            case SqlType.Float:
            case SqlType.Real:
                return Convert.ToDouble(x is string ds ? ds.Trim() : x, CultureInfo.InvariantCulture);
            case SqlType.Bit:
                // Only numeric text converts to bit here, while SQL Server also takes 'TRUE' and
                // 'FALSE'.
                return Convert.ToDouble(x is string bs ? bs.Trim() : x, CultureInfo.InvariantCulture) != 0 ? 1L : 0L;
            case SqlType.Int:
            case SqlType.BigInt:
            case SqlType.SmallInt:
            case SqlType.TinyInt:
                if (x is string i)
                {
                    if (!long.TryParse(i.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long l))
                        throw new SqliteException("Conversion failed when converting the varchar value '" + i + "' to data type int.", 1);
                    return l;
                }
                return (long)Math.Truncate(Convert.ToDouble(x, CultureInfo.InvariantCulture));
            default:
                return x;
        }
    }

    static string FormatDate(DateTime d, int style)
    {
        switch (style)
        {
            case 23: return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            case 108: return d.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            case 111: return d.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            case 112: return d.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            case 120: case 20: return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            case 121: case 21: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            // Styles not listed, including SQL Server ones such as 101 or 103, fall back to this
            // layout. SQL Server formats those by their own pattern and pads the day and hour to
            // two characters.
            default: return d.ToString("MMM d yyyy h:mmtt", CultureInfo.InvariantCulture);
        }
    }
}
