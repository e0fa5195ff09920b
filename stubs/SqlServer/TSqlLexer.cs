// Stand-in for Microsoft SQL Server (see README): splits T-SQL text into tokens (comments dropped) and
// writes tokens back as SQL text for SQLite.
using System.Text;

namespace SqlServerStandIn;

enum Tok { Word, Name, Str, Num, Var, Global, Sym }

/// <summary>One token: Word (keyword or bare identifier), Name ([x] or "x", Text without the quotes), Str ('..' or
/// N'..', Text unescaped), Num, Var (@x), Global (@@x), Sym (operator or punctuation).</summary>
sealed class Token
{
    public Tok Kind;
    public string Text;
    public Token(Tok kind, string text) { Kind = kind; Text = text; }

    /// <summary>True for a bare word equal (ignoring case) to one of the given keywords.</summary>
    public bool Is(params string[] words)
    {
        if (Kind != Tok.Word) return false;
        foreach (string w in words) if (string.Equals(Text, w, StringComparison.OrdinalIgnoreCase)) return true;
        return false;
    }

    public bool IsSym(string s) { return Kind == Tok.Sym && Text == s; }

    /// <summary>A word or a quoted name: something that can name a table, column or alias.</summary>
    public bool IsIdent { get { return Kind == Tok.Word || Kind == Tok.Name; } }

    public override string ToString() { return TSqlLexer.Write(this); }
}

static class TSqlLexer
{
    public static List<Token> Tokenize(string sql)
    {
        var list = new List<Token>();
        int i = 0, n = sql.Length;
        while (i < n)
        {
            char c = sql[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && sql[i + 1] == '*')
            {
                int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? n : end + 2;
                continue;
            }
            if (c == '\'' || (c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'')
            {
                if (c != '\'') i++;
                var sb = new StringBuilder();
                i++;
                while (true)
                {
                    if (i >= n) throw new SqlError("Unclosed quotation mark after the character string '" + sb + "'.", 105, 15);
                    if (sql[i] == '\'')
                    {
                        if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                        i++;
                        break;
                    }
                    sb.Append(sql[i++]);
                }
                list.Add(new Token(Tok.Str, sb.ToString()));
                continue;
            }
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                var sb = new StringBuilder();
                i++;
                while (i < n)
                {
                    if (sql[i] == close)
                    {
                        if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                        break;
                    }
                    sb.Append(sql[i++]);
                }
                // An unclosed [ or " name takes the rest of the text and gives no error in this
                // stub, unlike SQL Server, which reports an unclosed quotation mark.
                i++;
                list.Add(new Token(Tok.Name, sb.ToString()));
                continue;
            }
            if (char.IsDigit(c) || c == '.' && i + 1 < n && char.IsDigit(sql[i + 1]))
            {
                int start = i;
                if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    i += 2;
                    while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    // a 0x constant is binary in SQL Server, a blob literal in SQLite
                    string hex = sql.Substring(start + 2, i - start - 2);
                    list.Add(new Token(Tok.Num, "X'" + (hex.Length % 2 == 1 ? "0" : "") + hex + "'"));
                    continue;
                }
                else
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || (sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2])))
                    {
                        i += 2;
                        while (i < n && char.IsDigit(sql[i])) i++;
                    }
                }
                list.Add(new Token(Tok.Num, sql.Substring(start, i - start)));
                continue;
            }
            if (c == '@')
            {
                int start = i;
                bool global = i + 1 < n && sql[i + 1] == '@';
                i += global ? 2 : 1;
                while (i < n && IsWordChar(sql[i])) i++;
                list.Add(new Token(global ? Tok.Global : Tok.Var, sql.Substring(start, i - start)));
                continue;
            }
            if (IsWordChar(c))
            {
                int start = i;
                while (i < n && IsWordChar(sql[i])) i++;
                list.Add(new Token(Tok.Word, sql.Substring(start, i - start)));
                continue;
            }
            string two = i + 1 < n ? sql.Substring(i, 2) : null;
            if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||")
            {
                list.Add(new Token(Tok.Sym, two));
                i += 2;
                continue;
            }
            list.Add(new Token(Tok.Sym, c.ToString()));
            i++;
        }
        return list;
    }

    static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$'; }

    public static string Write(Token t)
    {
        switch (t.Kind)
        {
            case Tok.Str: return "'" + t.Text.Replace("'", "''") + "'";
            case Tok.Name: return t.Text.IndexOf(']') < 0 ? "[" + t.Text + "]" : "\"" + t.Text.Replace("\"", "\"\"") + "\"";
            default: return t.Text;
        }
    }

    public static string Write(IEnumerable<Token> tokens)
    {
        var sb = new StringBuilder();
        Token prev = null;
        foreach (Token t in tokens)
        {
            bool tight = prev == null || prev.IsSym("(") || prev.IsSym(".") || t.IsSym(")") || t.IsSym(".") || t.IsSym(",")
                || t.IsSym("(") && prev.Kind == Tok.Word;
            if (!tight) sb.Append(' ');
            sb.Append(Write(t));
            prev = t;
        }
        return sb.ToString();
    }
}
