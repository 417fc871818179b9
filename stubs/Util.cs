// Stands in for the platform framework's utilities (Ixlelin.Framework.Util), which are not here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;

namespace Ixlelin.Framework.Util
{
	public static class ZZGeneral
	{
		public static string Base64Encoder(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
		}

		/// <summary>A value of the current request, "" when it is missing.</summary>
		public static string XRequest(string name)
		{
			HttpContext context = HttpContext.Current;
			return context == null ? "" : context.Request[name] ?? "";
		}

		/// <summary>The SQLite file: the environment variable IXLELIN_DB, else ixlelin.db.</summary>
		public static string DbName()
		{
			string name = Environment.GetEnvironmentVariable("IXLELIN_DB");
			return string.IsNullOrEmpty(name) ? "ixlelin.db" : name;
		}
	}

	public static class Util
	{
		public static bool IsNullOrEmpty(string value) { return string.IsNullOrEmpty(value); }
		public static bool IsNullOrEmpty(decimal value) { return value == 0; }
		public static bool IsNullOrEmpty(DateTime value) { return value == DateTime.MinValue; }
	}

	/// <summary>Splits "name=value" pairs, each optionally Base64-encoded, joined by Separator.</summary>
	public class Spliter
	{
		readonly string text;
		readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public Spliter(string text) { this.text = text ?? ""; }
		public char Separator { get; set; } = '|';
		public char Separatorb { get; set; } = '=';
		public bool DecodeBase64 { get; set; }

		public void Split()
		{
			values.Clear();
			foreach (string item in text.Split(Separator))
			{
				string pair = item;
				if (DecodeBase64)
				{
					try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(item.Trim())); }
					catch (FormatException) { continue; }
				}
				int at = pair.IndexOf(Separatorb);
				if (at > 0) values[pair.Substring(0, at)] = pair.Substring(at + 1);
			}
		}

		public string this[string name]
		{
			get { string v; return values.TryGetValue(name, out v) ? v : ""; }
		}
	}

	/// <summary>Named values with typed getters; a missing name reads as "", 0 or false.</summary>
	public class VContexts
	{
		readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public string this[string name]
		{
			get { return getValue(name); }
			set { values[name] = value ?? ""; }
		}

		public string getValue(string name)
		{
			string v;
			return values.TryGetValue(name, out v) ? v : "";
		}

		public int getInteger(string name)
		{
			decimal d = getDecimal(name);
			return (int)d;
		}

		public decimal getDecimal(string name)
		{
			decimal d;
			return decimal.TryParse(getValue(name), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
		}

		public bool getBoolean(string name)
		{
			string v = getValue(name).ToUpperInvariant();
			return v == "YES" || v == "Y" || v == "TRUE" || v == "1";
		}

		/// <summary>The values as one URL-encoded text, the form in which a page carries them.</summary>
		public override string ToString()
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) parts.Add(HttpUtility.UrlEncode(kv.Key) + "=" + HttpUtility.UrlEncode(kv.Value));
			return string.Join("&", parts);
		}

		public static VContexts Parse(string text)
		{
			VContexts v = new VContexts();
			System.Collections.Specialized.NameValueCollection q = HttpUtility.ParseQueryString(text ?? "");
			foreach (string k in q.AllKeys) if (k != null) v[k] = q[k];
			return v;
		}

		/// <summary>One row of a query: column name to value.</summary>
		internal static VContexts Of(string[] names, object[] row)
		{
			VContexts v = new VContexts();
			for (int i = 0; i < names.Length; i++) v[names[i]] = Convert.ToString(row[i], CultureInfo.InvariantCulture);
			return v;
		}
	}
}
