// Stands in for Microsoft SQL Server's query processor, for the SQL Server stand-in (SqlServer.exe): runs T-SQL
// batches, sp_executesql, the stored procedures that the start scripts create, the DeriveParameters query and
// transactions on a SQLite database (Mono.Data.Sqlite), and answers with TDS result sets, row counts and errors.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
	/// <summary>What all sessions share: the database file and the stored procedures.</summary>
	internal sealed class Engine
	{
		public readonly string File;
		readonly Dictionary<string, Proc> _procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);

		public Engine(string file)
		{
			File = file;
			using (SqliteConnection c = Open())
			using (var cmd = new SqliteCommand("PRAGMA journal_mode=WAL", c)) cmd.ExecuteNonQuery();
		}

		public SqliteConnection Open()
		{
			var c = new SqliteConnection("Data Source=" + File + ";Version=3;");
			c.Open();
			using (var cmd = new SqliteCommand("PRAGMA foreign_keys=ON; PRAGMA busy_timeout=10000;", c)) cmd.ExecuteNonQuery();
			return c;
		}

		/// <summary>
		/// Procedures live only in this in-memory table and not in the database file, so they have
		/// to be created again at every start, whereas SQL Server stores them in the database.
		/// </summary>
		public void Register(Proc p) { lock (_procs) _procs[p.Name] = p; }

		public Proc Find(string name)
		{
			lock (_procs) return _procs.TryGetValue(name, out Proc p) ? p : null;
		}

		/// <summary>Runs a script: batches separated by GO; objects that already exist are left as they are.</summary>
		public void RunScript(string text)
		{
			using (var ex = new Executor(this))
			{
				foreach (string batch in Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				{
					List<Tok> t = Sql.Lex(batch);
					if (t.Count == 0) continue;
					// Creating a procedure that already exists replaces it here, whereas SQL
					// Server fails with error 2714 unless ALTER is used.
					if (Executor.IsCreateProc(t)) { Register(Sql.ParseProc(t)); continue; }
					foreach (Stmt s in Sql.Parse(t))
					{
						// SQL Server raises error 2714 for an object that already exists, but here
						// such a statement is skipped and the script goes on.
						try { ex.Run(new List<Stmt> { s }, new Executor.Ctx()); }
						catch (SqlError e) when (e.Message.Contains("already exists")) { }
						catch (SqlError e) { throw new InvalidOperationException("schema: " + e.Message + " in: " + string.Join(" ", s.T ?? new List<Tok>()), e); }
					}
				}
			}
		}
	}

	/// <summary>One session's SQLite connection, its transaction and the statements it runs.</summary>
	internal sealed class Executor : IDisposable
	{
		internal sealed class Ctx
		{
			public readonly Dictionary<string, Decl> Vars = new Dictionary<string, Decl>();
			public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
			public bool InProc;
			public int Status;
		}

		static readonly CultureInfo C = CultureInfo.InvariantCulture;
		readonly Engine _engine;
		readonly SqliteConnection _conn;
		TdsWriter W = new TdsWriter();
		bool _nocount;
		long _tran, _tranCount;

		public Executor(Engine engine)
		{
			_engine = engine;
			_conn = engine.Open();
		}

		public void Dispose()
		{
			Reset();
			_conn.Dispose();
		}

		/// <summary>Connection reset (pooled connection reused): an open transaction is rolled back.</summary>
		public void Reset()
		{
			if (_tran != 0) { Exec("ROLLBACK"); _tran = 0; }
			_nocount = false;
		}

		internal static bool IsCreateProc(List<Tok> t) =>
			t.Count > 2 && (t[0].Is("CREATE") || t[0].Is("ALTER")) && (t[1].Is("PROC") || t[1].Is("PROCEDURE"));

		public void Batch(string text, TdsWriter w)
		{
			W = w;
			try
			{
				List<Tok> t = Sql.Lex(text);
				if (IsCreateProc(t)) _engine.Register(Sql.ParseProc(t));
				else Run(Sql.Parse(t), new Ctx());
			}
			catch (Exception e) { Fail(e, TdsWriter.Done); }
			w.Finish();
		}

		void Fail(Exception e, byte doneToken)
		{
			var se = e as SqlError ?? new SqlError(50000, e.Message);
			W.Error(se.Number, se.Message);
			W.DoneToken(doneToken, 0x02, 0, 0);
		}

		/// <summary>RPC request: sp_executesql, the DeriveParameters query or a stored procedure of the scripts.</summary>
		public void Rpc(byte[] data, TdsWriter w)
		{
			W = w;
			var r = new TdsReader(data);
			r.SkipAllHeaders();
			while (!r.End)
			{
				string name;
				int len = r.UShort();
				name = len == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "sp_unknown") : r.Chars(len);
				r.UShort();
				var names = new List<string>();
				var types = new List<TdsType>();
				var values = new List<object>();
				var output = new List<bool>();
				var given = new List<bool>();
				while (!r.End && r.Peek != 0x80 && r.Peek != 0xFF && r.Peek != 0xFE)
				{
					names.Add(r.BVarChar());
					byte status = r.Byte();
					output.Add((status & 1) != 0);
					given.Add((status & 2) == 0);
					TdsType type = TdsType.Read(r);
					types.Add(type);
					values.Add(type.ReadValue(r));
				}
				if (!r.End) r.Byte();
				var ctx = new Ctx { InProc = true };
				try
				{
					string proc = name.Split('.').Last().Trim('[', ']');
					if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
					{
						List<Decl> decls = values.Count > 1 && values[1] is string p ? Sql.ParseDecls(Sql.Lex(p)) : new List<Decl>();
						for (int i = 2; i < names.Count; i++)
						{
							Decl d = decls.FirstOrDefault(x => x.Name.Equals(names[i], StringComparison.OrdinalIgnoreCase)) ?? new Decl { Name = names[i], Type = types[i] };
							Set(ctx, d, values[i]);
						}
						Run(Sql.Parse(Sql.Lex((string)values[0])), ctx);
					}
					else if (proc.StartsWith("sp_procedure_params", StringComparison.OrdinalIgnoreCase))
					{
						ProcedureParams(Convert.ToString(values[0], C));
					}
					else
					{
						Proc p = _engine.Find(proc) ?? throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
						ctx = Call(p, names, values, given);
					}
					w.Write((byte)0x79);
					w.Write(ctx.Status);
					for (int i = 0; i < names.Count; i++)
					{
						if (!output[i]) continue;
						ctx.Values.TryGetValue(names[i].ToLowerInvariant(), out object v);
						w.ReturnValue((ushort)i, names[i], types[i], v);
					}
					w.DoneToken(TdsWriter.DoneProc, (ushort)(r.End ? 0 : 1), 0xE0, 0);
				}
				catch (Exception e) { Fail(e, TdsWriter.DoneProc); }
			}
		}

		/// <summary>Runs a stored procedure with the arguments by name (or by position when unnamed).</summary>
		Ctx Call(Proc p, List<string> names, List<object> values, List<bool> given)
		{
			var ctx = new Ctx { InProc = true };
			bool nocount = _nocount;
			try
			{
				// Arguments that match no parameter are ignored here, whereas SQL Server rejects
				// them with error 8144 or 8145.
				for (int i = 0; i < p.Params.Count; i++)
				{
					Decl d = p.Params[i];
					int k = names.FindIndex(x => x.Equals(d.Name, StringComparison.OrdinalIgnoreCase));
					if (k < 0 && i < names.Count && names[i] == "") k = i;
					if (k >= 0 && (given[k] || d.Default == null)) Set(ctx, d, values[k]);
					else if (d.Default != null) Set(ctx, d, Eval(d.Default, ctx));
					else throw new SqlError(201, "Procedure or function '" + p.Name + "' expects parameter '" + d.Name + "', which was not supplied.");
				}
				Run(p.Body, ctx);
			}
			finally { _nocount = nocount; }
			return ctx;
		}

		/// <summary>EXEC [@status =] name [@param =] value|@variable [OUTPUT], ... inside a batch or procedure.</summary>
		void ExecStatement(List<Tok> t, Ctx outer)
		{
			string status = t.Count > 1 && t[0].IsVar && t[1].Text == "=" ? t[0].Text : null;
			int i = status == null ? 0 : 2;
			string name = t[i].Bare;
			while (i + 2 < t.Count && t[i + 1].Text == ".") { i += 2; name = t[i].Bare; }
			Proc p = _engine.Find(name) ?? throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
			var names = new List<string>();
			var values = new List<object>();
			var outputs = new List<string>();
			foreach (List<Tok> arg in Sql.SplitCommas(t.Skip(i + 1).ToList()))
			{
				bool named = arg.Count > 2 && arg[0].IsVar && arg[1].Text == "=";
				List<Tok> expr = arg.Skip(named ? 2 : 0).ToList();
				bool output = expr.Count > 1 && (expr[expr.Count - 1].Is("OUTPUT") || expr[expr.Count - 1].Is("OUT"));
				if (output) expr.RemoveAt(expr.Count - 1);
				names.Add(named ? arg[0].Text : "");
				values.Add(Eval(expr, outer));
				outputs.Add(output ? expr[0].Text : null);
			}
			Ctx ctx = Call(p, names, values, names.Select(x => true).ToList());
			for (int k = 0; k < names.Count; k++)
			{
				string param = names[k] != "" ? names[k] : k < p.Params.Count ? p.Params[k].Name : null;
				if (outputs[k] != null && param != null) Set(outer, Var(outer, outputs[k]), ctx.Values[param.ToLowerInvariant()]);
			}
			if (status != null) Set(outer, Var(outer, status), ctx.Status);
		}

		/// <summary>Transaction manager request: begin (5), commit (7), rollback (8).</summary>
		public void TransactionRequest(byte[] data, TdsWriter w)
		{
			W = w;
			var r = new TdsReader(data);
			r.SkipAllHeaders();
			int type = r.UShort();
			// A save request (9) or any other request type does nothing here, whereas SQL Server
			// sets a savepoint on save.
			try { Tran(type == 5 ? "BEGIN" : type == 7 ? "COMMIT" : type == 8 ? "ROLLBACK" : "SAVE"); }
			catch (Exception e) { Fail(e, TdsWriter.Done); }
			w.Finish();
		}

		void Tran(string kind)
		{
			if (kind == "BEGIN")
			{
				// A nested BEGIN is ignored here, so a single COMMIT or ROLLBACK ends the
				// transaction, whereas SQL Server counts nesting in @@TRANCOUNT and commits only
				// at the outermost COMMIT.
				if (_tran != 0) return;
				Exec("BEGIN");
				_tran = ++_tranCount + (long)Environment.TickCount * 1000;
				W.EnvChange(8, BitConverter.GetBytes(_tran), new byte[0]);
			}
			else if (kind == "COMMIT" || kind == "ROLLBACK")
			{
				if (_tran == 0) throw new SqlError(kind == "COMMIT" ? 3902 : 3903, "The " + kind + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
				long old = _tran;
				_tran = 0;
				Exec(kind);
				W.EnvChange(kind == "COMMIT" ? (byte)9 : (byte)10, new byte[0], BitConverter.GetBytes(old));
			}
		}

		void Set(Ctx ctx, Decl d, object value)
		{
			string key = d.Name.ToLowerInvariant();
			ctx.Vars[key] = d;
			ctx.Values[key] = d.Type.Coerce(value);
		}

		/// <summary>Runs statements; true when RETURN ended them.</summary>
		public bool Run(List<Stmt> list, Ctx ctx)
		{
			foreach (Stmt s in list)
			{
				switch (s.Kind)
				{
					case "BLOCK":
						if (Run(s.Body, ctx)) return true;
						break;
					case "IF":
						var cond = new List<Tok> { new Tok("CASE", 'w'), new Tok("WHEN", 'w') };
						cond.AddRange(s.T);
						cond.AddRange(Sql.Lex("THEN 1 ELSE 0 END"));
						Stmt branch = Convert.ToInt64(Eval(cond, ctx), C) == 1 ? s.Then : s.Else;
						if (branch != null && Run(new List<Stmt> { branch }, ctx)) return true;
						break;
					case "DECLARE":
						foreach (Decl d in Sql.ParseDecls(s.T)) Set(ctx, d, d.Default == null ? DBNull.Value : Eval(d.Default, ctx));
						break;
					case "SET":
						Set(ctx, Var(ctx, s.Then.Kind), Eval(s.T, ctx));
						break;
					case "OPTION":
						if (s.T.Count > 2 && s.T[1].Is("NOCOUNT")) _nocount = s.T[2].Is("ON");
						break;
					case "SELECT=":
						SelectAssign(s.T, ctx);
						break;
					case "RETURN":
						ctx.Status = s.T.Count > 0 ? Convert.ToInt32(Eval(s.T, ctx), C) : 0;
						return true;
					case "TRAN":
						Tran(s.T[0].Up);
						break;
					case "EXEC":
						ExecStatement(s.T, ctx);
						break;
					case "NOOP":
						break;
					default:
						Query(s.T, ctx, true);
						break;
				}
			}
			return false;
		}

		Decl Var(Ctx ctx, string name)
		{
			if (ctx.Vars.TryGetValue(name.ToLowerInvariant(), out Decl d)) return d;
			throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
		}

		object Eval(List<Tok> expr, Ctx ctx)
		{
			var t = new List<Tok> { new Tok("SELECT", 'w') };
			t.AddRange(expr);
			ResultSet rs = Query(t, ctx, false);
			return rs.Rows.Count > 0 ? rs.Rows[0][0] ?? DBNull.Value : DBNull.Value;
		}

		/// <summary>SELECT @a = x, @b = y FROM ...: the last row's values go into the variables.</summary>
		void SelectAssign(List<Tok> t, Ctx ctx)
		{
			var targets = new List<string>();
			var q = new List<Tok> { t[0] };
			int from = -1, depth = 0;
			for (int i = 1; i < t.Count && from < 0; i++)
			{
				if (t[i].Text == "(") depth++;
				else if (t[i].Text == ")") depth--;
				else if (depth == 0 && t[i].Is("FROM")) from = i;
			}
			List<Tok> list = t.GetRange(1, (from < 0 ? t.Count : from) - 1);
			foreach (List<Tok> item in Sql.SplitCommas(list))
			{
				if (q.Count > 1) q.Add(new Tok(",", 'o'));
				targets.Add(item[0].Text);
				q.AddRange(item.Skip(2));
			}
			if (from >= 0) q.AddRange(t.Skip(from));
			ResultSet rs = Query(q, ctx, false);
			if (rs.Rows.Count > 0)
			{
				for (int i = 0; i < targets.Count; i++) Set(ctx, Var(ctx, targets[i]), rs.Rows[rs.Rows.Count - 1][i]);
			}
			Done(ctx, 0xC1, rs.Rows.Count);
		}

		void Done(Ctx ctx, ushort curCmd, long count) =>
			W.DoneToken(ctx.InProc ? TdsWriter.DoneInProc : TdsWriter.Done, (ushort)(count >= 0 && !_nocount ? 0x11 : 0x01), curCmd, count);

		/// <summary>Runs one statement on SQLite; its result set (or row count) goes to the client when emit.</summary>
		ResultSet Query(List<Tok> t, Ctx ctx, bool emit)
		{
			if (IsCreateProc(t)) { _engine.Register(Sql.ParseProc(t)); return new ResultSet(); }
			var used = new List<string>();
			string sql = Sql.ToSqlite(t, used);
			using (var cmd = new SqliteCommand(sql, _conn))
			{
				foreach (string v in used)
				{
					Var(ctx, v);
					cmd.Parameters.Add(new SqliteParameter(v, ToSqlite(ctx.Values[v])));
				}
				var rs = new ResultSet();
				try
				{
					using (SqliteDataReader r = cmd.ExecuteReader())
					{
						if (r.FieldCount == 0)
						{
							if (emit)
							{
								string u = t[0].Up;
								Done(ctx, (ushort)(u == "INSERT" ? 0xC3 : u == "DELETE" ? 0xC4 : u == "UPDATE" ? 0xC5 : 0), u == "INSERT" || u == "DELETE" || u == "UPDATE" ? r.RecordsAffected : -1);
							}
							return rs;
						}
						var declared = new string[r.FieldCount];
						for (int i = 0; i < r.FieldCount; i++)
						{
							rs.Columns.Add(new Column { Name = r.GetName(i) });
							declared[i] = r.GetDataTypeName(i);
						}
						while (r.Read())
						{
							var row = new object[r.FieldCount];
							for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
							rs.Rows.Add(row);
						}
						for (int i = 0; i < rs.Columns.Count; i++) rs.Columns[i].Type = ColumnType(declared[i], rs.Rows.Select(x => x[i]).Where(x => x != null).ToList());
					}
				}
				catch (SqliteException e) { throw Translate(e, cmd); }
				if (emit)
				{
					W.Result(rs);
					Done(ctx, 0xC1, rs.Rows.Count);
				}
				return rs;
			}
		}

		/// <summary>Declared column type, else the type of the values (SQLite gives expressions none).</summary>
		static TdsType ColumnType(string declared, List<object> values)
		{
			string name = declared;
			if (string.IsNullOrEmpty(name) || name.Equals("NULL", StringComparison.OrdinalIgnoreCase))
			{
				object v = values.FirstOrDefault();
				// SQL Server types an expression column from the expression itself, but here the
				// type comes from the first non-null value, and a column with no such value is
				// reported as int.
				name = v is string ? "nvarchar" : v is double || v is float ? "float" : v is byte[] ? "varbinary" : v is DateTime ? "datetime"
					: v is decimal ? "decimal(38,10)" : v is bool ? "bit" : "int";
			}
			TdsType t = TdsType.FromName(name);
			if (t.Code == TdsType.IntN && t.Size == 4 && values.Any(v => !(v is bool) && (Convert.ToDecimal(v, C) > int.MaxValue || Convert.ToDecimal(v, C) < int.MinValue))) t.Size = 8;
			if (t.Code == TdsType.NVarChar && values.Any(v => Convert.ToString(v, C).Length > 4000)) t.Size = 0xFFFF;
			if (t.Code == TdsType.BigVarBin && values.Any(v => v is byte[] b && b.Length > 8000)) t.Size = 0xFFFF;
			return t;
		}

		static object ToSqlite(object v) =>
			v == null ? DBNull.Value : v is bool b ? (b ? 1L : 0L) : v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.fff", C)
			: v is decimal m ? (object)(double)m : v is Guid || v is TimeSpan ? Convert.ToString(v, C) : v;

		/// <summary>SQLite's error text, with the name of the failing unique index or foreign key appended.</summary>
		SqlError Translate(SqliteException e, SqliteCommand cmd)
		{
			string text = e.Message.Split('\n').Last(x => x.Trim().Length > 0).Trim();
			Match m = Regex.Match(text, @"UNIQUE constraint failed: ([^.\s]+)\.(.+)$");
			if (m.Success)
			{
				string[] cols = Regex.Split(m.Groups[2].Value, @",\s*[^.\s]+\.");
				// SQL Server reports a PRIMARY KEY or UNIQUE constraint violation as 2627 and a
				// unique index violation as 2601, but this stub uses 2601 for both and keeps
				// SQLite's message text.
				return new SqlError(2601, text + " (" + UniqueName(m.Groups[1].Value, cols) + ")");
			}
			if (text.Contains("FOREIGN KEY constraint failed"))
			{
				return new SqlError(547, text + " (" + ForeignKeyNames(cmd) + ")");
			}
			return new SqlError(text.Contains("already exists") ? 2714 : text.Contains("syntax error") ? 102 : 50000, text);
		}

		string UniqueName(string table, string[] cols)
		{
			foreach (object[] index in Rows("PRAGMA index_list(" + Quote(table) + ")"))
			{
				if (Convert.ToInt64(index[2], C) == 0) continue;
				string name = Convert.ToString(index[1], C);
				var indexCols = Rows("PRAGMA index_info(" + Quote(name) + ")").Select(x => Convert.ToString(x[2], C)).ToArray();
				if (!indexCols.SequenceEqual(cols, StringComparer.OrdinalIgnoreCase)) continue;
				if (!name.StartsWith("sqlite_autoindex", StringComparison.Ordinal)) return name;
			}
			string sql = TableSql(table);
			foreach (Match m in Regex.Matches(sql, @"CONSTRAINT\s+\[?(\w+)\]?\s+(?:PRIMARY\s+KEY|UNIQUE)\s*\(([^)]*)\)", RegexOptions.IgnoreCase))
			{
				string[] c = m.Groups[2].Value.Split(',').Select(x => Regex.Replace(x, @"[\[\]]|\s+(ASC|DESC)\b", "", RegexOptions.IgnoreCase).Trim()).ToArray();
				if (c.SequenceEqual(cols, StringComparer.OrdinalIgnoreCase)) return m.Groups[1].Value;
			}
			return "PK_" + table;
		}

		/// <summary>Runs the failing statement again with deferred foreign keys to learn which constraints it breaks, then undoes it.</summary>
		string ForeignKeyNames(SqliteCommand cmd)
		{
			var names = new List<string>();
			Exec("SAVEPOINT fkprobe");
			try
			{
				Exec("PRAGMA defer_foreign_keys=ON");
				cmd.ExecuteNonQuery();
				foreach (object[] v in Rows("PRAGMA foreign_key_check"))
				{
					string table = Convert.ToString(v[0], C);
					object[] fk = Rows("PRAGMA foreign_key_list(" + Quote(table) + ")").First(x => Convert.ToInt64(x[0], C) == Convert.ToInt64(v[3], C));
					string from = Convert.ToString(fk[3], C);
					Match m = Regex.Match(TableSql(table), @"CONSTRAINT\s+\[?(\w+)\]?\s+FOREIGN\s+KEY\s*\(\s*\[?" + Regex.Escape(from) + @"\b", RegexOptions.IgnoreCase);
					string name = m.Success ? m.Groups[1].Value : "FK_" + table + "_" + from;
					if (!names.Contains(name)) names.Add(name);
				}
			}
			finally
			{
				Exec("ROLLBACK TO fkprobe");
				Exec("RELEASE fkprobe");
				Exec("PRAGMA defer_foreign_keys=OFF");
			}
			return string.Join(", ", names);
		}

		string TableSql(string table) =>
			Rows("SELECT sql FROM sqlite_master WHERE name = '" + table.Replace("'", "''") + "'").Select(x => Convert.ToString(x[0], C)).FirstOrDefault() ?? "";

		static string Quote(string name) => "'" + name.Replace("'", "''") + "'";

		List<object[]> Rows(string sql)
		{
			var rows = new List<object[]>();
			using (var cmd = new SqliteCommand(sql, _conn))
			using (SqliteDataReader r = cmd.ExecuteReader())
			{
				while (r.Read())
				{
					var row = new object[r.FieldCount];
					r.GetValues(row);
					rows.Add(row);
				}
			}
			return rows;
		}

		void Exec(string sql)
		{
			using (var cmd = new SqliteCommand(sql, _conn)) cmd.ExecuteNonQuery();
		}

		/// <summary>The DeriveParameters query (sp_procedure_params_100_managed): one row per parameter, @RETURN_VALUE first.</summary>
		void ProcedureParams(string name)
		{
			Proc p = _engine.Find(name.Split('.').Last().Trim('[', ']'));
			var rs = new ResultSet();
			string[] cols = { "PARAMETER_NAME:nvarchar", "PARAMETER_TYPE:smallint", "MANAGED_DATA_TYPE:smallint", "CHARACTER_MAXIMUM_LENGTH:int",
				"NUMERIC_PRECISION:smallint", "NUMERIC_SCALE:smallint", "TYPE_CATALOG_NAME:nvarchar", "TYPE_SCHEMA_NAME:nvarchar", "TYPE_NAME:nvarchar",
				"XML_CATALOGNAME:nvarchar", "XML_SCHEMANAME:nvarchar", "XML_SCHEMACOLLECTIONNAME:nvarchar", "SS_DATETIME_PRECISION:int" };
			foreach (string c in cols) rs.Columns.Add(new Column { Name = c.Split(':')[0], Type = TdsType.FromName(c.Split(':')[1]) });
			if (p != null)
			{
				rs.Rows.Add(new object[] { "@RETURN_VALUE", (short)4, (short)8, null, (short)10, (short)0, null, null, "int", null, null, null, null });
				foreach (Decl d in p.Params)
				{
					TdsType t = d.Type;
					bool chars = t.Code == TdsType.NVarChar || t.Code == TdsType.BigVarBin;
					rs.Rows.Add(new object[] { d.Name, (short)(d.Output ? 2 : 1), t.SqlDbType, chars ? (object)(t.Length < 0 ? 0 : t.Length == 0 ? 1 : t.Length) : null,
						(short)t.Precision, (short)t.Scale, null, null, t.Name, null, null, null, t.Code == TdsType.DateTime2N ? (object)7 : null });
				}
			}
			var ctx = new Ctx { InProc = true };
			W.Result(rs);
			Done(ctx, 0xC1, rs.Rows.Count);
		}
	}
}
