// Stand-in for Microsoft SQL Server (see README): one client connection speaking TDS 7.4 — PRELOGIN
// (no encryption), LOGIN7, SQL batches, RPC requests (sp_executesql, procedures by name), transaction-manager
// requests and ATTENTION — in front of the engine's ISession.
using System.Text;

namespace SqlServerStandIn;

sealed class TdsConnection
{
    const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    const ushort CmdSelect = 0xC1, CmdDml = 0xC3;
    const byte EnvDatabase = 1, EnvLanguage = 2, EnvPacketSize = 4, EnvCollation = 7,
        EnvBeginTran = 8, EnvCommitTran = 9, EnvRollbackTran = 10, EnvResetAck = 18;

    static int lastSpid = 50;

    readonly Stream stream;
    readonly string dataFolder, user, password;
    readonly TdsWriter w;
    ISession session;
    string loginDatabase;
    bool inTransaction;
    long transactionId;

    public TdsConnection(Stream stream, string dataFolder, string user, string password)
    {
        this.stream = stream;
        this.dataFolder = dataFolder;
        this.user = user;
        this.password = password;
        w = new TdsWriter(stream) { Spid = (ushort)Interlocked.Increment(ref lastSpid) };
    }

    /// <summary>Serves the connection until the client closes it (or its login is refused).</summary>
    public void Run()
    {
        try
        {
            TdsMessage m = TdsMessage.Read(stream);
            if (m != null && m.Type == TdsMessage.PreLogin)
            {
                PreLogin();
                m = TdsMessage.Read(stream);
            }
            if (m == null || m.Type != TdsMessage.Login7 || !Login(m.Data)) return;
            while ((m = TdsMessage.Read(stream)) != null)
            {
                var r = new BinaryReader(new MemoryStream(m.Data), Encoding.Unicode);
                try
                {
                    if ((m.Status & TdsMessage.ResetConnection) != 0) Reset((m.Status & TdsMessage.ResetConnectionSkipTran) != 0);
                    switch (m.Type)
                    {
                        case TdsMessage.SqlBatch: Batch(r); break;
                        case TdsMessage.Rpc: Rpc(r, m.Data); break;
                        case TdsMessage.TransactionManager: TransactionManager(r); break;
                        case TdsMessage.Attention: WriteDone(Done, DoneAttention, 0, 0); break;
                        default: throw new SqlError("The incoming tabular data stream (TDS) protocol stream is incorrect: packet type " + m.Type + ".", 4002);
                    }
                }
                catch (Exception e) when (e is not IOException)
                {
                    WriteError(e, "");
                    WriteDone(Done, DoneError, 0, 0);
                }
                w.Send();
            }
        }
        catch (Exception e)
        {
            if (e is not IOException) Console.Error.WriteLine(e);
        }
        finally
        {
            try { session?.Dispose(); }
            catch (Exception e) { Console.Error.WriteLine(e); }
            stream.Dispose();
        }
    }

    /// <summary>PRELOGIN answer: version 12.0.2000, encryption not supported (so no TLS), no instance, no MARS.</summary>
    void PreLogin()
    {
        byte[] options =
        {
            0, 0, 26, 0, 6,   // VERSION at 26, 6 bytes
            1, 0, 32, 0, 1,   // ENCRYPTION at 32
            2, 0, 33, 0, 1,   // INSTOPT at 33
            3, 0, 34, 0, 0,   // THREADID: none
            4, 0, 34, 0, 1,   // MARS at 34
            0xFF,
            12, 0, 0x07, 0xD0, 0, 0,
            2,                // ENCRYPT_NOT_SUP
            0,
            0
        };
        w.W.Write(options);
        w.Send();
    }

    /// <summary>LOGIN7: checks user and password (the password bytes come nibble-swapped and XORed with 0xA5),
    /// opens the session on the requested database and acknowledges, or refuses with error 18456.</summary>
    bool Login(byte[] d)
    {
        int packetSize = BitConverter.ToInt32(d, 8);
        string Text(int at) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);
        byte[] pw = new byte[BitConverter.ToUInt16(d, 46) * 2];
        Array.Copy(d, BitConverter.ToUInt16(d, 44), pw, 0, pw.Length);
        for (int i = 0; i < pw.Length; i++)
        {
            int b = pw[i] ^ 0xA5;
            pw[i] = (byte)((b << 4) | (b >> 4));
        }
        string userName = Text(40);
        if (!string.Equals(userName, user, StringComparison.OrdinalIgnoreCase) || Encoding.Unicode.GetString(pw) != password)
            return Refuse(18456, 14, "Login failed for user '" + userName + "'.");
        string database = Text(68);
        try
        {
            session = new Session(dataFolder, database);
        }
        catch (Exception e)
        {
            return Refuse(4060, 11, "Cannot open database \"" + database + "\" requested by the login. " + e.Message);
        }
        loginDatabase = session.Database;
        EnvChange(EnvDatabase, loginDatabase, "master");
        long t = w.BeginToken(0xE3);
        w.W.Write(EnvCollation);
        w.W.Write((byte)TdsTypes.Collation.Length);
        w.W.Write(TdsTypes.Collation);
        w.W.Write((byte)0);
        w.EndToken(t);
        EnvChange(EnvLanguage, "us_english", "");
        t = w.BeginToken(0xAD);   // LOGINACK
        w.W.Write((byte)1);       // T-SQL
        w.W.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });   // TDS 7.4
        w.BVarChar("Microsoft SQL Server");
        w.W.Write(new byte[] { 12, 0, 0x07, 0xD0 });
        w.EndToken(t);
        packetSize = packetSize == 0 ? 4096 : Math.Clamp(packetSize, 512, 32767);
        EnvChange(EnvPacketSize, packetSize.ToString(), "4096");
        WriteDone(Done, 0, 0, 0);
        w.Send();
        w.PacketSize = packetSize;
        return true;
    }

    bool Refuse(int number, byte cls, string message)
    {
        WriteError(number, cls, message, "");
        WriteDone(Done, DoneError, 0, 0);
        w.Send();
        return false;
    }

    /// <summary>A pooled connection handed out again (RESETCONNECTION bit): open transaction rolled back unless the
    /// client keeps it, database back to the login's.</summary>
    void Reset(bool keepTransaction)
    {
        if (!keepTransaction && session.InTransaction) session.Rollback();
        inTransaction = session.InTransaction;
        if (!string.Equals(session.Database, loginDatabase, StringComparison.OrdinalIgnoreCase)) session.Use(loginDatabase);
        long t = w.BeginToken(0xE3);
        w.W.Write(EnvResetAck);
        w.W.Write((short)0);
        w.EndToken(t);
    }

    void Batch(BinaryReader r)
    {
        TdsRead.SkipAllHeaders(r);
        string sql = TdsRead.Utf16(r, (int)(r.BaseStream.Length - r.BaseStream.Position) / 2);
        Results(() => session.Execute(sql, new List<SqlParam>()), Done, "");
    }

    /// <summary>RPC: one or more calls (sp_executesql by id or name, sp_reset_connection, procedures by name),
    /// each answered with its results, RETURNSTATUS, RETURNVALUE for output parameters and DONEPROC.</summary>
    void Rpc(BinaryReader r, byte[] data)
    {
        TdsRead.SkipAllHeaders(r);
        while (!TdsRead.AtEnd(r))
        {
            ushort nameLength = r.ReadUInt16();
            string name = nameLength == 0xFFFF ? ProcNames[Math.Min((int)r.ReadUInt16(), 16)] : TdsRead.Utf16(r, nameLength);
            r.ReadUInt16();   // option flags
            var ps = new List<SqlParam>();
            while (!TdsRead.AtEnd(r) && data[r.BaseStream.Position] < 0xFE) ps.Add(TdsTypes.ReadParam(r));
            bool more = !TdsRead.AtEnd(r);
            if (more) r.ReadByte();   // batch separator
            Call(name, ps, more);
        }
    }

    static readonly string[] ProcNames = { "", "sp_cursor", "sp_cursoropen", "sp_cursorprepare", "sp_cursorexecute", "sp_cursorprepexec",
        "sp_cursorunprepare", "sp_cursorfetch", "sp_cursoroption", "sp_cursorclose", "sp_executesql", "sp_prepare", "sp_execute",
        "sp_prepexec", "sp_prepexecrpc", "sp_unprepare", "" };

    void Call(string name, List<SqlParam> ps, bool more)
    {
        string bare = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']');
        List<SqlParam> values = ps;
        Func<IEnumerable<StatementResult>> run;
        if (bare.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            string sql = ps.Count > 0 ? Convert.ToString(ps[0].Value) : "";
            values = ps.Skip(2).ToList();
            run = () => session.Execute(sql, values);
        }
        else if (bare.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase))
        {
            Reset(false);
            run = Enumerable.Empty<StatementResult>;
        }
        else run = () => session.ExecuteProcedure(name, ps);
        bool ok = Results(run, DoneInProc, bare);
        if (ok)
        {
            w.W.Write((byte)0x79);   // RETURNSTATUS
            // The return status is always 0 in this stub, while SQL Server sends the value the
            // procedure returned.
            w.W.Write(0);
            foreach (SqlParam p in values)
                if (p.IsOutput) ReturnValue(ps.IndexOf(p), p);
        }
        WriteDone(DoneProc, (ushort)((more ? DoneMore : 0) | (ok ? 0 : DoneError)), 0, 0);
    }

    void ReturnValue(int ordinal, SqlParam p)
    {
        bool max = p.Type == SqlType.NText || p.Value is string s && s.Length > 4000 || p.Value is byte[] b && b.Length > 8000;
        byte scale = p.Value is decimal m ? (byte)((decimal.GetBits(m)[3] >> 16) & 0xFF) : (byte)0;
        w.W.Write((byte)0xAC);
        w.W.Write((ushort)ordinal);
        w.BVarChar(p.Name);
        w.W.Write((byte)1);    // output parameter
        w.W.Write(0);          // user type
        w.W.Write((ushort)1);  // nullable
        // Output parameters are always described with precision 38 in this stub, whereas SQL
        // Server describes them with the caller's declared precision.
        TdsTypes.WriteTypeInfo(w.W, p.Type, 38, scale, max);
        TdsTypes.WriteValue(w.W, p.Type, 38, scale, max, p.Value);
    }

    /// <summary>Transaction-manager request (what SqlTransaction sends): begin, commit, rollback, save, DTC address.</summary>
    void TransactionManager(BinaryReader r)
    {
        TdsRead.SkipAllHeaders(r);
        ushort request = r.ReadUInt16();
        ushort status = 0;
        try
        {
            switch (request)
            {
                case 0:   // TM_GET_DTC_ADDRESS: no DTC here, an empty address
                    WriteResult(new StatementResult
                    {
                        Columns = new List<ResultColumn> { new ResultColumn { Name = "", Type = SqlType.VarBinary } },
                        Rows = new List<object[]> { new object[] { new byte[0] } }
                    });
                    break;
                case 5: session.Begin(); break;
                case 7: session.Commit(); break;
                case 8: session.Rollback(); break;
                // A save request is acknowledged without making a savepoint, so unlike SQL Server
                // there is nothing for a later rollback to return to.
                case 9: break;   // TM_SAVE_XACT
                default: throw new SqlError("Transaction manager request " + request + " is not supported.", 8509);
            }
            SyncTransaction(request == 8);
        }
        catch (Exception e) when (e is not IOException)
        {
            WriteError(e, "");
            SyncTransaction(true);
            status = DoneError;
        }
        WriteDone(Done, status, 0, 0);
    }

    /// <summary>Writes each statement's result set and its DONE (batch) or DONEINPROC (RPC); an exception becomes
    /// an ERROR token and ends them. In a batch the last DONE is the final one. Returns whether all ran.</summary>
    bool Results(Func<IEnumerable<StatementResult>> run, byte token, string proc)
    {
        StatementResult pending = null;
        bool ok = true;
        try
        {
            foreach (StatementResult result in run())
            {
                if (pending != null) WriteDone(token, pending, DoneMore);
                pending = null;
                WriteResult(result);
                pending = result;
                SyncTransaction(false);
                w.Spill();
            }
        }
        catch (Exception e) when (e is not IOException)
        {
            if (pending != null) WriteDone(token, pending, DoneMore);
            pending = null;
            WriteError(e, proc);
            SyncTransaction(true);
            ok = false;
        }
        if (token == Done)
        {
            if (pending != null) WriteDone(token, pending, 0);
            else WriteDone(Done, (ushort)(ok ? 0 : DoneError), 0, 0);
        }
        else if (pending != null) WriteDone(token, pending, DoneMore);
        return ok;
    }

    /// <summary>COLMETADATA and ROW tokens; each row is converted whole before it is written.</summary>
    void WriteResult(StatementResult result)
    {
        if (result.Columns == null || result.Columns.Count == 0) return;
        List<ResultColumn> cols = result.Columns;
        List<object[]> rows = result.Rows ?? new List<object[]>();
        var max = new bool[cols.Count];
        w.W.Write((byte)0x81);
        w.W.Write((ushort)cols.Count);
        for (int i = 0; i < cols.Count; i++)
        {
            max[i] = TdsTypes.IsMax(cols[i], rows, i);
            w.W.Write(0);            // user type
            w.W.Write((ushort)1);    // nullable
            TdsTypes.WriteTypeInfo(w.W, cols[i].Type, cols[i].Precision, cols[i].Scale, max[i]);
            w.BVarChar(cols[i].Name);
        }
        var row = new MemoryStream();
        var rw = new BinaryWriter(row);
        foreach (object[] values in rows)
        {
            row.SetLength(0);
            rw.Write((byte)0xD1);
            for (int i = 0; i < cols.Count; i++)
                TdsTypes.WriteValue(rw, cols[i].Type, cols[i].Precision, cols[i].Scale, max[i], i < values.Length ? values[i] : null);
            w.W.Write(row.GetBuffer(), 0, (int)row.Length);
            w.Spill();
        }
    }

    /// <summary>ENVCHANGE for a transaction the statements began or ended (SqlTransaction needs its descriptor).</summary>
    void SyncTransaction(bool rolledBack)
    {
        bool now = session.InTransaction;
        if (now == inTransaction) return;
        inTransaction = now;
        long t = w.BeginToken(0xE3);
        if (now)
        {
            w.W.Write(EnvBeginTran);
            w.W.Write((byte)8);
            w.W.Write(++transactionId);
            w.W.Write((byte)0);
        }
        else
        {
            w.W.Write(rolledBack ? EnvRollbackTran : EnvCommitTran);
            w.W.Write((byte)0);
            w.W.Write((byte)8);
            w.W.Write(transactionId);
        }
        w.EndToken(t);
    }

    void EnvChange(byte type, string newValue, string oldValue)
    {
        long t = w.BeginToken(0xE3);
        w.W.Write(type);
        w.BVarChar(newValue);
        w.BVarChar(oldValue);
        w.EndToken(t);
    }

    void WriteDone(byte token, StatementResult result, ushort status)
    {
        if (result.Columns != null) WriteDone(token, (ushort)(status | DoneCount), CmdSelect, result.Rows?.Count ?? 0);
        else if (result.RowsAffected >= 0) WriteDone(token, (ushort)(status | DoneCount), CmdDml, result.RowsAffected);
        else WriteDone(token, status, CmdDml, 0);
    }

    void WriteDone(byte token, ushort status, ushort command, long count)
    {
        w.W.Write(token);
        w.W.Write(status);
        w.W.Write(command);
        w.W.Write(count);
    }

    void WriteError(Exception e, string proc)
    {
        if (e is SqlError se) WriteError(se.Number, se.Class, se.Message, proc);
        else
        {
            Console.Error.WriteLine(e);
            WriteError(50000, 16, e.Message, proc);
        }
    }

    void WriteError(int number, byte cls, string message, string proc)
    {
        long t = w.BeginToken(0xAA);
        w.W.Write(number);
        // State and line are always 1 in this stub, while SQL Server reports the error's own state
        // and the line of the failing statement.
        w.W.Write((byte)1);   // state
        w.W.Write(cls);
        w.UsVarChar(message);
        w.BVarChar(Environment.MachineName);
        w.BVarChar(proc);
        w.W.Write(1);         // line
        w.EndToken(t);
    }
}
