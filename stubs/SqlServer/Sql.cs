// Stands in for Microsoft SQL Server's T-SQL front end, for the SQL Server stand-in (SqlServer.exe): splits T-SQL
// into statements (BEGIN/END blocks, IF/ELSE, DECLARE, SET, SELECT @v = ..., RETURN, transactions) and rewrites the
// rest into SQLite's dialect (dbo. prefixes, TOP n, IDENTITY, SCOPE_IDENTITY(), GETDATE(), ISNULL, CONVERT, alias = expr,
// + next to a string literal).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServer
{
	internal sealed class Tok
	{
		public readonly string Text;
		/// <summary>w word, i quoted identifier, s string literal, n number, o operator.</summary>
		public readonly char Kind;
		public Tok(string text, char kind) { Text = text; Kind = kind; }
		public string Up => Kind == 'w' ? Text.ToUpperInvariant() : null;
		public bool Is(string word) => Kind == 'w' && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
		public bool IsVar => Kind == 'w' && Text.Length > 1 && Text[0] == '@' && Text[1] != '@';
		/// <summary>Name without quotes, for object and column names.</summary>
		public string Bare => Kind == 'i' ? Text.Substring(1, Text.Length - 2) : Text;
		public override string ToString() => Text;
	}

	/// <summary>A statement: Kind SQL, BLOCK, IF, DECLARE, SET, OPTION, SELECT=, RETURN, TRAN, EXEC or NOOP.</summary>
	internal sealed class Stmt
	{
		public string Kind;
		public List<Tok> T;
		public List<Stmt> Body;
		public Stmt Then, Else;
		public Stmt(string kind, List<Tok> t = null) { Kind = kind; T = t; }
	}

	/// <summary>A declared variable or parameter: @name type [= default] [OUTPUT].</summary>
	internal sealed class Decl
	{
		public string Name;
		public TdsType Type;
		public bool Output;
		public List<Tok> Default;
	}

	internal sealed class Proc
	{
		public string Name;
		public List<Decl> Params;
		public List<Stmt> Body;
	}

	internal static class Sql
	{
		public static List<Tok> Lex(string s)
		{
			var list = new List<Tok>();
			int i = 0, n = s.Length;
			while (i < n)
			{
				char c = s[i];
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
				if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
				if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { c = s[++i]; }
				int start = i;
				if (c == '\'')
				{
					for (i++; i < n; i++)
					{
						if (s[i] != '\'') continue;
						if (i + 1 < n && s[i + 1] == '\'') i++; else break;
					}
					i = Math.Min(i + 1, n);
					list.Add(new Tok(s.Substring(start, i - start), 's'));
				}
				else if (c == '[' || c == '"')
				{
					int e = s.IndexOf(c == '[' ? ']' : '"', i + 1);
					i = e < 0 ? n : e + 1;
					list.Add(new Tok(s.Substring(start, i - start), 'i'));
				}
				else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
				{
					while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
					list.Add(new Tok(s.Substring(start, i - start), 'w'));
				}
				else if (char.IsDigit(c) || c == '.' && i + 1 < n && char.IsDigit(s[i + 1]))
				{
					while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
					list.Add(new Tok(s.Substring(start, i - start), 'n'));
				}
				else
				{
					string two = i + 1 < n ? s.Substring(i, 2) : "";
					bool isTwo = two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||" || two == "==" || two == "!<" || two == "!>";
					i += isTwo ? 2 : 1;
					list.Add(new Tok(isTwo ? two : c.ToString(), 'o'));
				}
			}
			return list;
		}

		public static List<Stmt> Parse(List<Tok> t)
		{
			int i = 0;
			return ParseBlock(t, ref i, false);
		}

		static List<Stmt> ParseBlock(List<Tok> t, ref int i, bool untilEnd)
		{
			var list = new List<Stmt>();
			while (true)
			{
				while (i < t.Count && t[i].Text == ";") i++;
				if (i >= t.Count)
				{
					if (untilEnd) throw new SqlError(102, "Incorrect syntax: END expected.");
					return list;
				}
				if (untilEnd && t[i].Is("END")) { i++; return list; }
				list.Add(ParseOne(t, ref i));
			}
		}

		static Stmt ParseOne(List<Tok> t, ref int i)
		{
			string u = t[i].Up;
			if (u == "BEGIN" && !(i + 1 < t.Count && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION"))))
			{
				i++;
				return new Stmt("BLOCK") { Body = ParseBlock(t, ref i, true) };
			}
			if (u == "IF" || u == "WHILE")
			{
				// WHILE raises error 156 here, whereas SQL Server runs WHILE loops; IF/ELSE is the
				// only control flow this stub carries out.
				if (u == "WHILE") throw new SqlError(156, "WHILE is not supported by the stand-in.");
				int s = ++i, depth = 0;
				bool dummy = false;
				for (; i < t.Count; i++)
				{
					if (t[i].Text == "(") depth++;
					else if (t[i].Text == ")") depth--;
					else if (depth == 0 && i > s && (t[i].Is("BEGIN") || NewStatement("IF", "", t[i].Up, ref dummy))) break;
				}
				var st = new Stmt("IF", t.GetRange(s, i - s));
				if (i >= t.Count) throw new SqlError(102, "Incorrect syntax near IF.");
				st.Then = ParseOne(t, ref i);
				int j = i;
				while (j < t.Count && t[j].Text == ";") j++;
				if (j < t.Count && t[j].Is("ELSE"))
				{
					i = j + 1;
					st.Else = ParseOne(t, ref i);
				}
				return st;
			}
			int start = i;
			i = StatementEnd(t, i);
			return Classify(t.GetRange(start, i - start));
		}

		/// <summary>Where the statement starting at s ends: ';', END/ELSE of the block, or the keyword of the next statement.</summary>
		static int StatementEnd(List<Tok> t, int s)
		{
			string kw = t[s].Up;
			int depth = 0, cases = 0;
			bool body = false;
			for (int i = s + 1; i < t.Count; i++)
			{
				Tok k = t[i];
				if (k.Text == "(") depth++;
				else if (k.Text == ")") depth--;
				if (depth > 0) continue;
				if (k.Text == ";") return i;
				string u = k.Up;
				if (u == null) continue;
				if (u == "CASE") cases++;
				else if (u == "END") { if (cases > 0) cases--; else return i; }
				else if (cases > 0) continue;
				else if (u == "ELSE") return i;
				else if (NewStatement(kw, t[i - 1].Up ?? t[i - 1].Text, u, ref body)) return i;
			}
			return t.Count;
		}

		static bool NewStatement(string kw, string prev, string u, ref bool body)
		{
			bool ddl = kw == "CREATE" || kw == "ALTER" || kw == "DROP";
			switch (u)
			{
				case "SELECT":
					if (prev == "UNION" || prev == "ALL" || prev == "EXCEPT" || prev == "INTERSECT" || prev == "AS") return false;
					if ((kw == "INSERT" || kw == "WITH" || ddl) && !body) { body = true; return false; }
					return true;
				case "VALUES":
					body |= kw == "INSERT";
					return false;
				case "INSERT": case "DECLARE": case "RETURN": case "EXEC": case "EXECUTE": case "PRINT": case "BEGIN":
				case "COMMIT": case "ROLLBACK": case "IF": case "WHILE":
					return !ddl;
				case "CREATE": return true;
				case "ALTER": case "DROP": return kw != "ALTER";
				case "DELETE": case "UPDATE": return prev != "ON" && !ddl;
				case "SET": return kw != "UPDATE" && prev != "DELETE" && prev != "UPDATE" && !ddl;
				default: return false;
			}
		}

		static Stmt Classify(List<Tok> t)
		{
			string u = t[0].Up;
			switch (u)
			{
				case "DECLARE": return new Stmt("DECLARE", t.Skip(1).ToList());
				case "SET":
					if (t.Count > 2 && t[1].IsVar && t[2].Text == "=") return new Stmt("SET", t.Skip(3).ToList()) { Then = new Stmt(t[1].Text) };
					return new Stmt("OPTION", t);
				case "RETURN": return new Stmt("RETURN", t.Skip(1).ToList());
				case "BEGIN": case "COMMIT": case "ROLLBACK": return new Stmt("TRAN", t);
				// SAVE TRANSACTION and PRINT do nothing in this stub, unlike SQL Server, which
				// sets a savepoint or sends the PRINT text to the client as an informational
				// message.
				case "SAVE": case "PRINT": return new Stmt("NOOP");
				case "EXEC": case "EXECUTE": return new Stmt("EXEC", t.Skip(1).ToList());
				case "SELECT":
					if (t.Count > 2 && t[1].IsVar && t[2].Text == "=") return new Stmt("SELECT=", t);
					break;
			}
			return new Stmt("SQL", t);
		}

		/// <summary>Splits at the commas outside parentheses.</summary>
		public static List<List<Tok>> SplitCommas(List<Tok> t)
		{
			var parts = new List<List<Tok>> { new List<Tok>() };
			int depth = 0;
			foreach (Tok k in t)
			{
				if (k.Text == "(") depth++;
				else if (k.Text == ")") depth--;
				if (depth == 0 && k.Text == ",") parts.Add(new List<Tok>());
				else parts[parts.Count - 1].Add(k);
			}
			if (parts[parts.Count - 1].Count == 0) parts.RemoveAt(parts.Count - 1);
			return parts;
		}

		/// <summary>"@a int = 1 OUTPUT, @b nvarchar(50)" (procedure parameters, DECLARE, sp_executesql's @params).</summary>
		public static List<Decl> ParseDecls(List<Tok> t)
		{
			var list = new List<Decl>();
			foreach (List<Tok> item in SplitCommas(t))
			{
				var d = new Decl { Name = item[0].Text };
				int i = 1;
				if (i < item.Count && item[i].Is("AS")) i++;
				int s = i;
				if (i < item.Count) i++;
				if (i < item.Count && item[i].Text == "(") { while (i < item.Count && item[i].Text != ")") i++; i++; }
				// A declaration with no type gets sql_variant here, which FromName turns into
				// nvarchar, whereas SQL Server rejects a parameter or variable declared without a
				// type.
				d.Type = TdsType.FromName(string.Concat(item.Skip(s).Take(i - s).Select(k => k.Text))) ?? TdsType.FromName("sql_variant");
				for (; i < item.Count; i++)
				{
					if (item[i].Text == "=")
					{
						int e = i + 1;
						while (e < item.Count && !item[e].Is("OUTPUT") && !item[e].Is("OUT") && !item[e].Is("READONLY")) e++;
						d.Default = item.GetRange(i + 1, e - i - 1);
						i = e - 1;
					}
					else if (item[i].Is("OUTPUT") || item[i].Is("OUT")) d.Output = true;
				}
				list.Add(d);
			}
			return list;
		}

		/// <summary>CREATE|ALTER PROC[EDURE] [schema.]name [(] params [)] AS body.</summary>
		public static Proc ParseProc(List<Tok> t)
		{
			int i = 2;
			string name = t[i].Bare;
			while (i + 2 < t.Count && t[i + 1].Text == ".") { i += 2; name = t[i].Bare; }
			i++;
			int s = i;
			while (i < t.Count && !t[i].Is("AS")) i++;
			List<Tok> ps = t.GetRange(s, i - s);
			if (ps.Count > 0 && ps[0].Text == "(") ps = ps.GetRange(1, ps.Count - 2);
			return new Proc { Name = name, Params = ParseDecls(ps), Body = Parse(t.Skip(i + 1).ToList()) };
		}

		/// <summary>
		/// GETDATE, SYSDATETIME and CURRENT_TIMESTAMP all become this local-time text with
		/// millisecond precision, while SQL Server returns datetime for GETDATE and
		/// CURRENT_TIMESTAMP and datetime2 with 100 ns precision for SYSDATETIME.
		/// </summary>
		static readonly Tok Now = new Tok("(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))", 'w');

		/// <summary>The statement in SQLite's dialect; the variables it names are added to vars (lower case).</summary>
		public static string ToSqlite(List<Tok> src, ICollection<string> vars)
		{
			var t = new List<Tok>(src);
			for (int i = 0; i < t.Count; i++)
			{
				string u = t[i].Up;
				bool call = i + 1 < t.Count && t[i + 1].Text == "(";
				bool emptyCall = call && i + 2 < t.Count && t[i + 2].Text == ")";
				if ((u == "DBO" || t[i].Text.Equals("[dbo]", StringComparison.OrdinalIgnoreCase)) && i + 1 < t.Count && t[i + 1].Text == ".") { t.RemoveRange(i--, 2); }
				else if (u == "CLUSTERED" || u == "NONCLUSTERED") t.RemoveAt(i--);
				else if (u == "IDENTITY" && call)
				{
					t.RemoveRange(i, Close(t, i + 1) - i + 1);
					if (i > 0 && t[i - 1].Kind == 'w') t[i - 1] = new Tok("INTEGER", 'w');
					i--;
				}
				else if (t[i].Text == "(" && i + 2 < t.Count && t[i + 1].Is("MAX") && t[i + 2].Text == ")") t.RemoveRange(i--, 3);
				else if (u == "WITH" && call && i + 2 < t.Count && t[i + 2].Is("NOLOCK")) t.RemoveRange(i--, 4);
				else if (emptyCall && (u == "GETDATE" || u == "SYSDATETIME" || u == "CURRENT_TIMESTAMP")) { t[i] = Now; t.RemoveRange(i + 1, 2); }
				else if (emptyCall && u == "SCOPE_IDENTITY" || u == "@@IDENTITY")
				{
					t[i] = new Tok("last_insert_rowid()", 'w');
					if (u != "@@IDENTITY") t.RemoveRange(i + 1, 2);
				}
				else if (u == "ISNULL" && call) t[i] = new Tok("IFNULL", 'w');
				else if (u == "CONVERT" && call)
				{
					int e = Close(t, i + 1);
					List<List<Tok>> args = SplitCommas(t.GetRange(i + 2, e - i - 2));
					var cast = new List<Tok> { new Tok("CAST", 'w'), new Tok("(", 'o') };
					cast.AddRange(args[1]);
					cast.Add(new Tok("AS", 'w'));
					cast.AddRange(args[0]);
					cast.Add(new Tok(")", 'o'));
					t.RemoveRange(i, e - i + 1);
					t.InsertRange(i--, cast);
				}
				else if (t[i].Text == "+" && i > 0 && i + 1 < t.Count && (t[i - 1].Kind == 's' || t[i + 1].Kind == 's')) t[i] = new Tok("||", 'o');
				else if (u == "LEN" && call) t[i] = new Tok("LENGTH", 'w');
				else if (u == "TOP")
				{
					List<Tok> n = call ? t.GetRange(i + 2, Close(t, i + 1) - i - 2) : t.GetRange(i + 1, 1);
					t.RemoveRange(i, call ? n.Count + 3 : 2);
					int e = i, depth = 0;
					for (; e < t.Count; e++)
					{
						if (t[e].Text == "(") depth++;
						else if (t[e].Text == ")" && --depth < 0) break;
					}
					t.Insert(e, new Tok("LIMIT", 'w'));
					t.InsertRange(e + 1, n);
					i--;
				}
				else if (u == "SELECT") AliasAssignments(t, i);
			}
			var sb = new StringBuilder();
			foreach (Tok k in t)
			{
				if (sb.Length > 0) sb.Append(' ');
				if (k.IsVar)
				{
					string v = k.Text.ToLowerInvariant();
					if (!vars.Contains(v)) vars.Add(v);
					sb.Append(v);
				}
				else sb.Append(k.Text);
			}
			return sb.ToString();
		}

		static int Close(List<Tok> t, int open)
		{
			int depth = 0;
			for (int i = open; i < t.Count; i++)
			{
				if (t[i].Text == "(") depth++;
				else if (t[i].Text == ")" && --depth == 0) return i;
			}
			return t.Count - 1;
		}

		static readonly string[] ListEnd = { "FROM", "WHERE", "INTO", "UNION", "ORDER", "GROUP", "HAVING", "EXCEPT", "INTERSECT" };

		/// <summary>"SELECT a, Status = CASE ... END FROM" becomes "SELECT a, CASE ... END AS Status FROM".</summary>
		static void AliasAssignments(List<Tok> t, int select)
		{
			int i = select + 1, depth = 0, item = i;
			for (; i <= t.Count; i++)
			{
				bool end = i == t.Count || depth == 0 && (t[i].Text == ")" || t[i].Up != null && ListEnd.Contains(t[i].Up));
				if (i < t.Count && !end)
				{
					if (t[i].Text == "(") depth++;
					else if (t[i].Text == ")") depth--;
				}
				if (end || depth == 0 && t[i].Text == ",")
				{
					if (i - item > 2 && (t[item].Kind == 'w' || t[item].Kind == 'i') && !t[item].IsVar && t[item + 1].Text == "=")
					{
						Tok alias = t[item];
						t.RemoveRange(item, 2);
						i -= 2;
						t.Insert(i, new Tok("AS", 'w'));
						t.Insert(i + 1, alias);
						i += 2;
					}
					item = i + 1;
					if (end) return;
				}
			}
		}
	}

	/// <summary>An error for the client (ERROR token): SQL Server's number and the message.</summary>
	internal sealed class SqlError : Exception
	{
		public readonly int Number;
		public SqlError(int number, string message) : base(message) { Number = number; }
	}
}
