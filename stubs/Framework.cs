// Stands in for the platform framework's services (Ixlelin.Framework), which are not here.
// Each reads the framework's own tables (stubs/framework.sql) on the screen's SQLite file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
	/// <summary>Named values of one event; a missing name reads as "".</summary>
	public class XEventData
	{
		readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public string this[string name]
		{
			get { string v; return values.TryGetValue(name, out v) ? v : ""; }
			set { values[name] = value ?? ""; }
		}
		public int Count { get { return values.Count; } }
	}

	public class XEventArgs
	{
		public int Top { get; set; } = 10;
		public XEventData Data { get; } = new XEventData();
		public string UDEF_CODE { get; set; } = "";
		public string Events { get; set; } = "";
		public string STATUS_CODE { get; set; } = "";
		public string Sender { get; set; } = "";
	}

	/// <summary>To System.Diagnostics.Trace.</summary>
	public static class ZZTrace
	{
		/// <summary>Trace reads its settings on first use; under Mono that throws while a host's own HttpContext is current.</summary>
		static ZZTrace()
		{
			HttpContext current = HttpContext.Current;
			HttpContext.Current = null;
			try { System.Diagnostics.TraceListenerCollection listeners = System.Diagnostics.Trace.Listeners; }
			finally { HttpContext.Current = current; }
		}

		public static bool IXLELIN_DEBUG_LOG { get; set; }

		public static void Debug(string file, string message)
		{
			if (IXLELIN_DEBUG_LOG) System.Diagnostics.Trace.WriteLine(file + ": " + message);
		}

		public static void Error(string file, Exception e) { Error(file, e.ToString()); }
		public static void Error(string file, string message) { System.Diagnostics.Trace.TraceError(file + ": " + message); }
	}

	/// <summary>Blank or bad input gives 0 or DateTime.MinValue; DateTime.MinValue is shown as "".</summary>
	public class XConvert
	{
		public string ZZLiveBlock { get; set; } = "";
		public StreamContext Trans { get; set; }

		public string ToString(string value) { return value ?? ""; }
		public string ToString(int value) { return value.ToString(CultureInfo.InvariantCulture); }
		public string ToString(decimal value) { return value.ToString("0.##########", CultureInfo.InvariantCulture); }
		public string ToString(DateTime value) { return value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
		public string ToDateTimeString(DateTime value) { return value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

		public int ToInt(string value)
		{
			return (int)ToDecimal(value);
		}

		public decimal ToDecimal(string value)
		{
			decimal d;
			return decimal.TryParse((value ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
		}

		public DateTime ToDateTime(string value)
		{
			DateTime d;
			return DateTime.TryParse((value ?? "").Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
		}
	}

	/// <summary>The sign-in service's stand-in: the logon sessions table ZZLIVE.</summary>
	public class XLiveManagement
	{
		static readonly XLiveManagement instance = new XLiveManagement();
		public static XLiveManagement getInstance() { return instance; }
		public string DbName { get; set; } = "";

		public VContexts this[string liveBlock]
		{
			get
			{
				return new StreamContext(DbName).Rows("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", liveBlock ?? "")
					.FirstOrDefault() ?? new VContexts();
			}
		}
	}

	/// <summary>Whether the rights table grants a right on a screen to a logon.</summary>
	public class ZZDocsPermission
	{
		public string ZZLiveBlock { get; set; } = "";
		public StreamContext Trans { get; set; }

		public bool AccessRight(string uid, string logonId, string right)
		{
			return Trans.Rows("SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", uid, logonId ?? "", right).Count > 0;
		}
	}

	/// <summary>The logon's data profile of a table: security codes that its rows must carry.</summary>
	public class ZZDataPermission
	{
		public string ZZLiveBlock { get; set; } = "";
		public StreamContext Trans { get; set; }
		public string ZZLOGON_ID { get; set; } = "";
		public string TABLE_NAME { get; set; } = "";
		public VContexts ACCESS_AUTH { get; private set; } = new VContexts();

		public void DataAccessRight() { ACCESS_AUTH = Profile(TABLE_NAME); }

		VContexts Profile(string table)
		{
			return Trans.Rows("SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT"
				+ " FROM ZZDATAPROFILE WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID ?? "", table).FirstOrDefault() ?? new VContexts();
		}

		/// <summary>ZSECURITY_CODEn and its value for each non-empty code of the profile of a table.</summary>
		internal IEnumerable<KeyValuePair<string, string>> Codes(string table)
		{
			VContexts profile = Profile(table);
			for (int i = 1; i <= 6; i++)
				if (profile.getValue("SECURITY_CODE" + i) != "") yield return new KeyValuePair<string, string>("ZSECURITY_CODE" + i, profile.getValue("SECURITY_CODE" + i));
		}

		/// <summary>Adds ZSECURITY_CODEn = value for each non-empty code of the profile of TABLE_NAME.</summary>
		public void AccessCondition(Condition condition)
		{
			foreach (KeyValuePair<string, string> code in Codes(TABLE_NAME)) condition.Equals(code.Key, code.Value);
		}

		public void UpdateCondition(Condition condition) { AccessCondition(condition); }
		public void DeleteCondition(Condition condition) { AccessCondition(condition); }
	}

	/// <summary>A setting: the logon's value, else the global one, else the default; "YES" is true.</summary>
	public class ZZSetting
	{
		public string ZZLOGON_ID { get; set; } = "";
		public StreamContext Trans { get; set; }

		public bool getBoolean(string name, string dflt)
		{
			VContexts row = Trans.Rows("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_NAME = @p0 AND LOGON_ID IN (@p1, '')"
				+ " ORDER BY LOGON_ID DESC LIMIT 1", name, ZZLOGON_ID ?? "").FirstOrDefault();
			return (row == null ? dflt : row.getValue("SETTING_VALUE")).ToUpperInvariant() == "YES";
		}
	}

	/// <summary>The screen's default for a column when the current value is empty.</summary>
	public class ZZDefault
	{
		public string UID_CODE { get; set; } = "";
		public string ZZLiveBlock { get; set; } = "";
		public StreamContext Trans { get; set; }
		public string ZZLOGON_ID { get; set; } = "";

		public T getDefault<T>(string field, T current)
		{
			object value = current;
			if (!(current == null || "".Equals(value) || 0.Equals(value) || 0m.Equals(value) || DateTime.MinValue.Equals(value))) return current;
			VContexts row = Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, field).FirstOrDefault();
			if (row == null) return current;
			XConvert convert = new XConvert();
			string text = row.getValue("DEFAULT_VALUE");
			if (typeof(T) == typeof(int)) value = convert.ToInt(text);
			else if (typeof(T) == typeof(decimal)) value = convert.ToDecimal(text);
			else if (typeof(T) == typeof(DateTime)) value = convert.ToDateTime(text);
			else value = text;
			return (T)value;
		}
	}

	/// <summary>Captions by id, under a screen or global; an unknown id shows as itself.</summary>
	public class ZZCaptions
	{
		Dictionary<string, string> captions = new Dictionary<string, string>();
		public string DbName { get; set; } = "";

		public void LoadCaption()
		{
			captions = new StreamContext(DbName).Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION")
				.ToDictionary(r => r.getValue("UID_CODE") + "|" + r.getValue("LABEL_ID"), r => r.getValue("CAPTION"));
		}

		public string Caption(string uid, string labelId)
		{
			string c;
			return captions.TryGetValue(uid + "|" + labelId, out c) ? c : Caption(labelId);
		}

		public string Caption(string labelId)
		{
			string c;
			return captions.TryGetValue("|" + labelId, out c) ? c : labelId;
		}
	}

	/// <summary>Order numbers from a counter of company, order type and class; line serials and keys from a counter under a linked value.</summary>
	public class ZZHDKeyLib
	{
		string linkValue = "";
		public StreamContext Trans { get; set; }
		public string COMP_CODE { get; set; } = "";
		public string ODTP_CODE { get; set; } = "";
		public string ODTP_CLASS_CODE { get; set; } = "";
		public string ORD_NO { get; private set; } = "";
		public string PREFIX_CODE { get; set; } = "";
		public int LAST_NO { get; private set; }
		public string DT_NO { get; private set; } = "";
		public string LNK_COLUMN_VALUE { get { return linkValue; } set { linkValue = value ?? ""; } }

		public void LNK_COLUMN(string column, string value) { LNK_COLUMN_VALUE = value; }

		int Next(string name, string key)
		{
			Trans.Execute("INSERT OR IGNORE INTO ZZCOUNTER (COUNTER_NAME, COUNTER_KEY, LAST_NO) VALUES (@p0, @p1, 0)", new object[] { name, key });
			Trans.Execute("UPDATE ZZCOUNTER SET LAST_NO = LAST_NO + 1 WHERE COUNTER_NAME = @p0 AND COUNTER_KEY = @p1", new object[] { name, key });
			return Trans.Rows("SELECT LAST_NO FROM ZZCOUNTER WHERE COUNTER_NAME = @p0 AND COUNTER_KEY = @p1", name, key)[0].getInteger("LAST_NO");
		}

		/// <summary>ORD_NO: the order type followed by the next number, eight characters at least.</summary>
		public void Process()
		{
			int no = Next("ORD_NO", COMP_CODE + "|" + ODTP_CODE + "|" + ODTP_CLASS_CODE);
			ORD_NO = ODTP_CODE + no.ToString(CultureInfo.InvariantCulture).PadLeft(Math.Max(4, 8 - ODTP_CODE.Length), '0');
		}

		/// <summary>LAST_NO: the next serial under the linked value; DT_NO: that value and the serial.</summary>
		public void getSerial(string table)
		{
			LAST_NO = Next(PREFIX_CODE + "|" + table, LNK_COLUMN_VALUE);
			DT_NO = LNK_COLUMN_VALUE + "-" + LAST_NO.ToString("000", CultureInfo.InvariantCulture);
		}
	}

	/// <summary>Whether a column is in its table's key.</summary>
	public class ZZCOLUMN
	{
		public StreamContext Trans { get; set; }
		public bool PK_COLUMN_BIT { get; private set; }

		public void getDefault(string table, string column)
		{
			PK_COLUMN_BIT = Trans.KeyColumns(table).Contains(column);
		}
	}

	/// <summary>A list query: the columns listed for its code, where clauses, a limit.</summary>
	public class ZZQLite
	{
		readonly StreamContext trans;
		readonly List<string> where = new List<string>();
		readonly List<object> values = new List<object>();
		internal string Table = "";
		public List<AttributeMapping> AttributeMappings { get; } = new List<AttributeMapping>();
		public int Restrict { get; set; }
		public int Offset { get; set; }
		public string SQLStatement { get; private set; } = "";

		internal ZZQLite(StreamContext trans, string queryCode)
		{
			this.trans = trans;
			foreach (VContexts r in trans.Rows("SELECT TABLE_NAME, COLUMN_NAME FROM ZZQUERY WHERE USQL_CODE = @p0 ORDER BY ORDINAL", queryCode))
			{
				Table = r.getValue("TABLE_NAME");
				AttributeMappings.Add(new AttributeMapping { TableName = Table, ColumnName = r.getValue("COLUMN_NAME") });
			}
		}

		/// <summary>A bare or TABLE.COLUMN name checked against the query's columns.</summary>
		string Column(string name)
		{
			AttributeMapping m = AttributeMappings.FirstOrDefault(a => a.Name == name || a.ColumnName == name);
			if (m == null) throw new ArgumentException("Unknown column " + name + " of " + Table);
			return m.ColumnName;
		}

		/// <summary>The column (under ZZLOOKUP_ANY_COLUMN, any of a ;-list) contains the text; nothing when either is empty.</summary>
		public void AddXWhereClause(string mode, string columns, string text)
		{
			if (string.IsNullOrEmpty(columns) || string.IsNullOrEmpty(text)) return;
			IEnumerable<string> list = mode == "ZZLOOKUP_ANY_COLUMN" ? columns.Split(';').Where(c => c != "") : new[] { columns };
			values.Add(Condition.Contains(text));
			where.Add("(" + string.Join(" OR ", list.Select(c => Column(c) + " LIKE @p" + (values.Count - 1) + " ESCAPE '\\'")) + ")");
		}

		internal void AddEquals(string column, string value) { AddTerm(Column(column), value); }

		/// <summary>The logon's data profile of the query's table, as AccessCondition gives it to a retrieve.</summary>
		internal void AddProfile(ZZDataPermission permission)
		{
			foreach (KeyValuePair<string, string> code in permission.Codes(Table)) AddTerm(code.Key, code.Value);
		}

		void AddTerm(string column, string value)
		{
			values.Add(value ?? "");
			where.Add(column + " = @p" + (values.Count - 1));
		}

		public void Make()
		{
			string sql = "SELECT " + string.Join(", ", AttributeMappings.Select(a => a.ColumnName)) + " FROM " + Table
				+ (where.Count == 0 ? "" : " WHERE " + string.Join(" AND ", where))
				+ " ORDER BY " + string.Join(", ", trans.KeyColumns(Table))
				+ (Restrict > 0 ? " LIMIT " + Restrict + " OFFSET " + Offset : "");
			SQLStatement = QueryRows.Prepare(sql, values);
		}
	}

	public class ZZSQLStatement
	{
		public StreamContext Trans { get; set; }
		public string UID_CODE { get; set; } = "";
		public string ZZLiveBlock { get; set; } = "";
		public int Restrict { get; set; }
		public ZZQLite oZZQLite { get; private set; }

		public void Process(string queryCode)
		{
			oZZQLite = new ZZQLite(Trans, queryCode) { Restrict = Restrict };
		}
	}

	/// <summary>The request fields of the screen's status, read in OnInit and written back by the window.</summary>
	public class XStatus
	{
		internal static readonly string[] Fields = { "ZZLiveBlock", "LOGON_LANG", "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts",
			"ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack" };
		internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

		public void OnInit(HttpContext context)
		{
			foreach (string f in Fields) Values[f] = context.Request[f] ?? "";
		}

		public string this[string name]
		{
			get { string v; return Values.TryGetValue(name, out v) ? v : ""; }
			set { Values[name] = value ?? ""; }
		}
	}

	/// <summary>The tabs of the screen, and the panel values that the page carries.</summary>
	public class dbTab
	{
		public string UID_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public WebPanels Panels { get; private set; } = new WebPanels();

		public void Create()
		{
			Panels = WebPanels.FromRequest();
			Panels.Tabs = Trans.Rows("SELECT TAB_UID, TAB_NAME FROM ZZTAB WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	public class XOption
	{
		public string UID_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
	}

	/// <summary>The screen's field dependencies (ZZDEPEND rows).</summary>
	public class XDepend
	{
		public string UID_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public List<VContexts> Depends { get; private set; } = new List<VContexts>();

		public void Process()
		{
			Depends = Trans.Rows("SELECT FIELD_NAME, DEPEND_FIELD FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
		}
	}

	/// <summary>The screen's user-defined fields (ZZCDF rows).</summary>
	public class ZZCDF
	{
		public string UID_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public List<VContexts> ZZCDFS { get; private set; } = new List<VContexts>();

		public void Process()
		{
			ZZCDFS = Trans.Rows("SELECT CDF_CODE, CDF_TP_CODE, CDF_LENGTH, DECIMAL_POINT, STATUS_CODE, LABEL_ID, CDF_NAME01, ORDINAL, COLUMN_NULLABLE"
				+ " FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	/// <summary>The basic toolbar of a screen: buttons of BTNS_CODE without a class.</summary>
	public class dbToolbar
	{
		public string BTNS_CODE { get; set; } = "";
		public string UID_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public string DATA_STATUS_CODE { get; set; } = "";
		public WebBTNS XWebBTNS { get; private set; } = new WebBTNS();

		public void Process()
		{
			XWebBTNS = WebBTNS.Load(Trans, BTNS_CODE, "", DATA_STATUS_CODE, UID_CODE) ?? new WebBTNS();
		}
	}

	/// <summary>A class of buttons of BTNS_CODE; BTNS is null when there are none.</summary>
	public class ZZBTNS
	{
		public string BTNS_CODE { get; set; } = "";
		public string UID_CODE { get; set; } = "";
		public string BTN_CLASS_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public string DATA_STATUS_CODE { get; set; } = "";
		public string VIEW_STAGEU_CODE { get; set; } = "";
		public WebBTNS BTNS { get; private set; }

		public void Process()
		{
			BTNS = WebBTNS.Load(Trans, BTNS_CODE, BTN_CLASS_CODE, DATA_STATUS_CODE, UID_CODE);
		}
	}
}
