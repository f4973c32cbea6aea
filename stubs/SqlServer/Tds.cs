// Stands in for Microsoft SQL Server: the TDS 7.4 data types, token reader and token writer that the
// SQL Server stand-in (SqlServer.exe) uses to talk to System.Data.SqlClient.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
	/// <summary>A TDS type (TYPE_INFO) with its value encoding; built from a declared SQL type name or read off the wire.</summary>
	internal sealed class TdsType
	{
		public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, MoneyN = 0x6E, DateTimeN = 0x6F, DecimalN = 0x6A, NumericN = 0x6C,
			GuidN = 0x24, DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A, BigVarBin = 0xA5, BigBinary = 0xAD, BigVarChar = 0xA7,
			BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF, NText = 0x63, Text = 0x23, Image = 0x22;
		/// <summary>
		/// All character types are described with this one fixed collation, while SQL Server sends
		/// the collation declared for each column or parameter.
		/// </summary>
		internal static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		static readonly CultureInfo C = CultureInfo.InvariantCulture;
		static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

		public byte Code;
		/// <summary>Length in bytes on the wire (0xFFFF: a max type sent as PLP).</summary>
		public int Size;
		public byte Precision, Scale;
		/// <summary>Declared name (lower case) and length in characters/bytes (-1 max, 0 none), for DeriveParameters.</summary>
		public string Name = "";
		public int Length;

		public TdsType(byte code, int size, string name = "") { Code = code; Size = size; Name = name; }

		bool IsChar => Code == NVarChar || Code == NChar || Code == BigVarChar || Code == BigChar || Code == NText || Code == Text;
		bool IsUnicode => Code == NVarChar || Code == NChar || Code == NText;
		bool IsBinary => Code == BigVarBin || Code == BigBinary || Code == Image;
		bool IsLong => Code == NText || Code == Text || Code == Image;
		public bool Plp => Size == 0xFFFF && (IsChar || IsBinary) && !IsLong;

		/// <summary>The TDS type of a declared SQL type ("int", "nvarchar(255)", "decimal(18,2)"); null when none is declared.</summary>
		public static TdsType FromName(string declared)
		{
			if (string.IsNullOrWhiteSpace(declared)) return null;
			Match m = Regex.Match(declared.Trim().ToLowerInvariant(), @"^\[?([a-z0-9_ ]+?)\]?\s*(?:\(\s*(max|\d+)\s*(?:,\s*(\d+)\s*)?\))?$");
			string n = m.Success ? m.Groups[1].Value : declared.Trim().ToLowerInvariant();
			int a = !m.Groups[2].Success ? 0 : m.Groups[2].Value == "max" ? -1 : int.Parse(m.Groups[2].Value, C);
			int b = m.Groups[3].Success ? int.Parse(m.Groups[3].Value, C) : 0;
			TdsType t;
			switch (n)
			{
				case "int": case "integer": t = new TdsType(IntN, 4); break;
				case "smallint": t = new TdsType(IntN, 2); break;
				case "tinyint": t = new TdsType(IntN, 1); break;
				case "bigint": t = new TdsType(IntN, 8); break;
				case "bit": case "boolean": t = new TdsType(BitN, 1); break;
				// real is sent as an 8-byte float here, whereas SQL Server's real is a 4-byte
				// float.
				case "float": case "double": case "real": t = new TdsType(FltN, 8); break;
				case "decimal": case "numeric": t = new TdsType(DecimalN, 17) { Precision = (byte)(a > 0 ? a : 18), Scale = (byte)b }; break;
				// smallmoney goes out as 8-byte money here; SQL Server sends smallmoney in 4
				// bytes.
				case "money": case "smallmoney": t = new TdsType(MoneyN, 8); break;
				// smalldatetime goes out as 8-byte datetime here; SQL Server sends smalldatetime
				// in 4 bytes with minute precision.
				case "datetime": case "smalldatetime": t = new TdsType(DateTimeN, 8); break;
				case "datetime2": t = new TdsType(DateTime2N, 8) { Scale = 7 }; break;
				case "date": t = new TdsType(DateN, 3); break;
				case "uniqueidentifier": t = new TdsType(GuidN, 16); break;
				// timestamp and rowversion become varbinary(8000) here, unlike SQL Server, where
				// they are 8-byte binary values.
				case "varbinary": case "binary": case "image": case "blob": case "timestamp": case "rowversion": t = new TdsType(BigVarBin, 8000); break;
				// Every other name, time, datetimeoffset, xml and sql_variant among them, becomes
				// nvarchar(8000) here, whereas SQL Server keeps those types and rejects a type
				// name it does not know.
				default: t = new TdsType(NVarChar, 8000); break;
			}
			t.Name = n;
			t.Length = a;
			return t;
		}

		/// <summary>Reads a TYPE_INFO (RPC parameter).</summary>
		public static TdsType Read(TdsReader r)
		{
			byte code = r.Byte();
			var t = new TdsType(code, 0);
			switch (code)
			{
				case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case GuidN: t.Size = r.Byte(); break;
				case DecimalN: case NumericN: t.Size = r.Byte(); t.Precision = r.Byte(); t.Scale = r.Byte(); t.Code = DecimalN; break;
				case DateN: t.Size = 3; break;
				case TimeN: case DateTime2N: t.Scale = r.Byte(); break;
				case BigVarChar: case BigChar: case NVarChar: case NChar: t.Size = r.UShort(); r.Bytes(5); break;
				case BigVarBin: case BigBinary: t.Size = r.UShort(); break;
				case NText: case Text: t.Size = r.Int(); r.Bytes(5); break;
				case Image: t.Size = r.Int(); break;
				// Parameters of types outside this list, such as datetimeoffset or table-valued
				// parameters, throw here, whereas SQL Server accepts them.
				default: throw new NotSupportedException("TDS type 0x" + code.ToString("X2") + " is not supported by the stand-in");
			}
			return t;
		}

		public void WriteInfo(TdsWriter w)
		{
			w.Write(Code);
			switch (Code)
			{
				case DecimalN: case NumericN: w.Write((byte)17); w.Write(Precision); w.Write(Scale); break;
				case DateN: break;
				case TimeN: case DateTime2N: w.Write(Scale); break;
				case BigVarChar: case BigChar: case NVarChar: case NChar: w.Write((ushort)Size); w.Write(Collation); break;
				case BigVarBin: case BigBinary: w.Write((ushort)Size); break;
				case NText: case Text: w.Write(Size); w.Write(Collation); break;
				case Image: w.Write(Size); break;
				default: w.Write((byte)Size); break;
			}
		}

		/// <summary>Reads a value of this type (RPC parameter); DBNull for NULL.</summary>
		public object ReadValue(TdsReader r)
		{
			if (IsChar || IsBinary)
			{
				byte[] data;
				if (IsLong)
				{
					int len = r.Int();
					if (len == -1) return DBNull.Value;
					data = r.Bytes(len);
				}
				else if (Plp)
				{
					ulong total = r.ULong();
					if (total == ulong.MaxValue) return DBNull.Value;
					var ms = new MemoryStream();
					for (int chunk = r.Int(); chunk > 0; chunk = r.Int()) ms.Write(r.Bytes(chunk), 0, chunk);
					data = ms.ToArray();
				}
				else
				{
					int len = r.UShort();
					if (len == 0xFFFF) return DBNull.Value;
					data = r.Bytes(len);
				}
				return IsBinary ? (object)data : (IsUnicode ? Encoding.Unicode : Latin1).GetString(data);
			}
			int n = r.Byte();
			if (n == 0) return DBNull.Value;
			byte[] b = r.Bytes(n);
			switch (Code)
			{
				case IntN: return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
				case BitN: return b[0] != 0;
				case FltN: return n == 4 ? BitConverter.ToSingle(b, 0) : (object)BitConverter.ToDouble(b, 0);
				case MoneyN: return (n == 4 ? BitConverter.ToInt32(b, 0) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
				case DecimalN:
					var bits = new int[3];
					for (int i = 0; i < 3 && 1 + i * 4 < n; i++) bits[i] = BitConverter.ToInt32(b, 1 + i * 4);
					return new decimal(bits[0], bits[1], bits[2], b[0] == 0, Scale);
				case DateTimeN:
					return n == 4 ? Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
						: Base1900.AddDays(BitConverter.ToInt32(b, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * 100000m / 3));
				case GuidN: return new Guid(b);
				case DateN: return DateTime.MinValue.AddDays(b[0] | b[1] << 8 | b[2] << 16);
				case TimeN: case DateTime2N:
					int tl = Code == TimeN ? n : n - 3;
					long time = 0;
					for (int i = tl - 1; i >= 0; i--) time = time << 8 | b[i];
					for (int i = Scale; i < 7; i++) time *= 10;
					if (Code == TimeN) return new TimeSpan(time);
					return DateTime.MinValue.AddDays(b[tl] | b[tl + 1] << 8 | b[tl + 2] << 16).AddTicks(time);
			}
			throw new NotSupportedException("TDS type 0x" + Code.ToString("X2"));
		}

		/// <summary>The value as this type's CLR value (DBNull for NULL).</summary>
		public object Coerce(object v)
		{
			if (v == null || v is DBNull) return DBNull.Value;
			switch (Code)
			{
				case IntN:
					if (v is string s && s.Contains(".")) v = decimal.Parse(s, C);
					return Size == 1 ? Convert.ToByte(v, C) : Size == 2 ? Convert.ToInt16(v, C) : Size == 4 ? Convert.ToInt32(v, C) : (object)Convert.ToInt64(v, C);
				case BitN: return v is string str ? str == "1" || str.Equals("true", StringComparison.OrdinalIgnoreCase) : Convert.ToBoolean(v, C);
				case FltN: return Size == 4 ? Convert.ToSingle(v, C) : (object)Convert.ToDouble(v, C);
				case MoneyN: case DecimalN: case NumericN: return Convert.ToDecimal(v, C);
				case DateTimeN: case DateN: case DateTime2N: return v is string ds ? DateTime.Parse(ds, C) : Convert.ToDateTime(v, C);
				case TimeN: return v is TimeSpan ? v : TimeSpan.Parse(Convert.ToString(v, C), C);
				case GuidN: return v is Guid ? v : v is byte[] gb ? new Guid(gb) : (object)new Guid(Convert.ToString(v, C));
			}
			if (IsBinary) return v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, C));
			return v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.fff", C) : v is bool bo ? (bo ? "1" : "0")
				: v is byte[] by ? Encoding.UTF8.GetString(by) : Convert.ToString(v, C);
		}

		public void WriteValue(TdsWriter w, object v)
		{
			v = Coerce(v);
			bool isNull = v is DBNull;
			if (IsChar || IsBinary)
			{
				byte[] data = isNull ? null : IsBinary ? (byte[])v : (IsUnicode ? Encoding.Unicode : Latin1).GetBytes((string)v);
				if (Plp)
				{
					if (isNull) { w.Write(ulong.MaxValue); return; }
					w.Write((ulong)data.Length);
					if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
					w.Write(0);
				}
				else if (IsLong)
				{
					if (isNull) { w.Write((byte)0); return; }
					w.Write((byte)16); w.Write(new byte[16]); w.Write(new byte[8]); w.Write(data.Length); w.Write(data);
				}
				else
				{
					if (isNull) { w.Write((ushort)0xFFFF); return; }
					if (data.Length > Size) Array.Resize(ref data, Size);
					w.Write((ushort)data.Length); w.Write(data);
				}
				return;
			}
			if (isNull) { w.Write((byte)0); return; }
			switch (Code)
			{
				case IntN:
					w.Write((byte)Size);
					if (Size == 1) w.Write((byte)v); else if (Size == 2) w.Write((short)v); else if (Size == 4) w.Write((int)v); else w.Write((long)v);
					break;
				case BitN: w.Write((byte)1); w.Write((bool)v ? (byte)1 : (byte)0); break;
				case FltN: w.Write((byte)Size); if (Size == 4) w.Write((float)v); else w.Write((double)v); break;
				case MoneyN:
					long money = (long)Math.Round((decimal)v * 10000m);
					w.Write((byte)8); w.Write((int)(money >> 32)); w.Write((uint)money);
					break;
				case DecimalN: case NumericN:
					decimal dec = (decimal)v;
					int[] bits = decimal.GetBits(decimal.Truncate(Math.Round(Math.Abs(dec), Scale, MidpointRounding.AwayFromZero) * Pow10(Scale)));
					w.Write((byte)17); w.Write(dec < 0 ? (byte)0 : (byte)1); w.Write(bits[0]); w.Write(bits[1]); w.Write(bits[2]); w.Write(0);
					break;
				case DateTimeN:
					DateTime dt = (DateTime)v;
					long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 3 / 100000m);
					int days = (dt.Date - Base1900).Days;
					if (ticks >= 25920000) { ticks = 0; days++; }
					w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
					break;
				case GuidN: w.Write((byte)16); w.Write(((Guid)v).ToByteArray()); break;
				case DateN: w.Write((byte)3); WriteDays(w, (DateTime)v); break;
				case TimeN: case DateTime2N:
					long t = Code == TimeN ? ((TimeSpan)v).Ticks : ((DateTime)v).TimeOfDay.Ticks;
					for (int i = Scale; i < 7; i++) t /= 10;
					int tl = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
					w.Write((byte)(Code == TimeN ? tl : tl + 3));
					for (int i = 0; i < tl; i++) w.Write((byte)(t >> (8 * i)));
					if (Code == DateTime2N) WriteDays(w, (DateTime)v);
					break;
			}
		}

		static void WriteDays(TdsWriter w, DateTime d)
		{
			int days = (d.Date - DateTime.MinValue).Days;
			w.Write((byte)days); w.Write((byte)(days >> 8)); w.Write((byte)(days >> 16));
		}

		static decimal Pow10(int n)
		{
			decimal p = 1;
			for (int i = 0; i < n; i++) p *= 10;
			return p;
		}

		static Encoding Latin1
		{
			get
			{
				try { return Encoding.GetEncoding(1252); }
				catch (Exception) { return Encoding.GetEncoding(28591); }
			}
		}

		/// <summary>System.Data.SqlDbType of the declared name (DeriveParameters' MANAGED_DATA_TYPE).</summary>
		public short SqlDbType
		{
			get
			{
				switch (Name)
				{
					case "int": case "integer": return 8;
					case "smallint": return 16;
					case "tinyint": return 20;
					case "bigint": return 0;
					case "bit": return 2;
					case "float": return 6;
					case "real": return 13;
					case "decimal": case "numeric": return 5;
					case "money": return 9;
					case "smallmoney": return 17;
					case "datetime": return 4;
					case "smalldatetime": return 15;
					case "datetime2": return 33;
					case "date": return 31;
					case "uniqueidentifier": return 14;
					case "varchar": return 22;
					case "nchar": return 10;
					case "char": return 3;
					case "ntext": return 11;
					case "text": return 18;
					// image maps to 21, which is SqlDbType.VarBinary, while System.Data's
					// SqlDbType.Image is 7, so an image parameter is reported as varbinary.
					case "varbinary": case "image": return 21;
					case "binary": return 1;
					default: return 12;
				}
			}
		}
	}

	/// <summary>Reads the little-endian fields of a client message.</summary>
	internal sealed class TdsReader
	{
		readonly byte[] _b;
		public int Pos;
		public TdsReader(byte[] b) { _b = b; }
		public bool End => Pos >= _b.Length;
		public byte Peek => _b[Pos];
		public byte Byte() => _b[Pos++];
		public ushort UShort() { Pos += 2; return BitConverter.ToUInt16(_b, Pos - 2); }
		public int Int() { Pos += 4; return BitConverter.ToInt32(_b, Pos - 4); }
		public ulong ULong() { Pos += 8; return BitConverter.ToUInt64(_b, Pos - 8); }
		public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(_b, Pos, r, 0, n); Pos += n; return r; }
		public string Chars(int n) => Encoding.Unicode.GetString(Bytes(2 * n));
		public string BVarChar() => Chars(Byte());
		/// <summary>Skips ALL_HEADERS (TDS 7.2+) at the start of a batch, RPC or transaction request.</summary>
		public void SkipAllHeaders() { int total = BitConverter.ToInt32(_b, Pos); Pos += total; }
	}

	/// <summary>Writes the token stream of one server response.</summary>
	internal sealed class TdsWriter : BinaryWriter
	{
		public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
		long _lastDone = -1;

		public TdsWriter() : base(new MemoryStream(), Encoding.Unicode) { }

		public byte[] ToArray() => ((MemoryStream)BaseStream).ToArray();

		public void BVarChar(string s) { s = s ?? ""; Write((byte)s.Length); Write(Encoding.Unicode.GetBytes(s)); }
		public void UsVarChar(string s) { s = s ?? ""; Write((ushort)s.Length); Write(Encoding.Unicode.GetBytes(s)); }

		/// <summary>A token with a USHORT length before its body.</summary>
		public void Token(byte token, Action<TdsWriter> body)
		{
			var inner = new TdsWriter();
			body(inner);
			byte[] b = inner.ToArray();
			Write(token); Write((ushort)b.Length); Write(b);
		}

		public void DoneToken(byte token, ushort status, ushort curCmd, long count)
		{
			Write(token);
			_lastDone = BaseStream.Position;
			Write(status); Write(curCmd); Write(count < 0 ? 0L : count);
		}

		/// <summary>Ends a response: the last DONE loses its DONE_MORE bit (or a DONE is added).</summary>
		public void Finish()
		{
			if (_lastDone < 0 || _lastDone + 12 != BaseStream.Position) { DoneToken(Done, 0, 0, 0); return; }
			BaseStream.Position = _lastDone;
			ushort status = (ushort)(BitConverter.ToUInt16(ToArray(), (int)_lastDone) & ~1);
			Write(status);
			BaseStream.Position = BaseStream.Length;
		}

		public void EnvChange(byte type, string newValue, string oldValue) =>
			Token(0xE3, w => { w.Write(type); w.BVarChar(newValue); w.BVarChar(oldValue); });

		public void EnvChange(byte type, byte[] newValue, byte[] oldValue) =>
			Token(0xE3, w => { w.Write(type); w.Write((byte)newValue.Length); w.Write(newValue); w.Write((byte)oldValue.Length); w.Write(oldValue); });

		public void Error(int number, string message, byte severity = 16) =>
			Token(0xAA, w => { w.Write(number); w.Write((byte)1); w.Write(severity); w.UsVarChar(message); w.BVarChar("SqlServer"); w.BVarChar(""); w.Write(1); });

		public void Result(ResultSet rs)
		{
			Write((byte)0x81);
			Write((ushort)rs.Columns.Count);
			foreach (Column c in rs.Columns)
			{
				Write(0); Write((ushort)0x0009);
				c.Type.WriteInfo(this);
				BVarChar(c.Name);
			}
			foreach (object[] row in rs.Rows)
			{
				Write((byte)0xD1);
				for (int i = 0; i < row.Length; i++) rs.Columns[i].Type.WriteValue(this, row[i]);
			}
		}

		public void ReturnValue(ushort ordinal, string name, TdsType type, object value)
		{
			Write((byte)0xAC); Write(ordinal); BVarChar(name); Write((byte)1); Write(0); Write((ushort)0);
			type.WriteInfo(this);
			type.WriteValue(this, value);
		}
	}

	internal sealed class Column
	{
		public string Name;
		public TdsType Type;
	}

	internal sealed class ResultSet
	{
		public readonly List<Column> Columns = new List<Column>();
		public readonly List<object[]> Rows = new List<object[]>();
	}
}
