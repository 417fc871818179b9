/*
 * Gives each test its own SQLite file built from the project's SQL scripts and seeded with a U1
 * logon, reference codes, items and rights on both screens. It also provides helpers that run SQL,
 * read rows and render a screen as one request. Tests run one at a time because Page sets the
 * static HttpContext.Current and the constructor sets a process-wide environment variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework.Business;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
	/// <summary>A fresh database from the SQL files, a logon with rights, and requests made as the host makes them.</summary>
	public abstract class Screen : IDisposable
	{
		/// <summary>
		/// Each instance gets a new file name. xUnit builds a new instance for every test, so each
		/// test starts from a freshly built database, and Dispose deletes it.
		/// </summary>
		protected readonly string Db = Path.Combine(Path.GetTempPath(), "ixlelin-test-" + Guid.NewGuid().ToString("N") + ".db");

		protected Screen()
		{
			// Walks up from the output folder to the first directory holding db/tables.sql, which
			// serves as the root for the SQL files.
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "db", "tables.sql"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
			Environment.SetEnvironmentVariable("IXLELIN_DB", Db);
			// The stub framework schema, the tables and the settings run as one batch, in that
			// order.
			Sql(string.Join("\n", new[] { "stubs/framework.sql", "db/tables.sql", "db/settings.sql" }.Select(f => File.ReadAllText(Path.Combine(root, f)))));
			Sql("INSERT INTO ZZLIVE VALUES ('LB1', 'U1', 'en');"
				+ "INSERT INTO ZUODTPTM VALUES ('PR'); INSERT INTO ZNCOMPTM VALUES ('C1'); INSERT INTO CENTERM VALUES ('CC1'); INSERT INTO ZNDEPTBM VALUES ('D1');"
				+ "INSERT INTO PARTBLM VALUES ('IT1', 'Item one', 'One', 'PCS'), ('IT2', 'Item two', 'Two', 'KG'), ('IT3', 'Item three', 'Three', 'M');");
			// U1 gets ACCESS, ADDNEW, UPDATE and DELETE on both screens; tests remove rights with
			// Revoke or add others with Grant.
			foreach (string uid in new[] { "UID08030A", "UID08030B" }) Grant(uid, "ACCESS", "ADDNEW", "UPDATE", "DELETE");
		}

		public void Dispose() { File.Delete(Db); }

		protected void Grant(string uid, params string[] rights)
		{
			foreach (string r in rights) Sql("INSERT INTO ZZDOCSRIGHT VALUES ('" + uid + "', 'U1', '" + r + "')");
		}

		/// <summary>
		/// Deletes the right for every logon on that screen, not only U1.
		/// </summary>
		protected void Revoke(string uid, string right) { Sql("DELETE FROM ZZDOCSRIGHT WHERE UID_CODE = '" + uid + "' AND RIGHT_CODE = '" + right + "'"); }

		/// <summary>
		/// Each call opens and closes its own connection, so no connection stays open between
		/// steps.
		/// </summary>
		protected void Sql(string sql)
		{
			using (SqliteConnection c = new SqliteConnection("Data Source=" + Db + ";Version=3;"))
			{
				c.Open();
				using (SqliteCommand cmd = c.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
			}
		}

		protected List<object[]> Rows(string sql)
		{
			List<object[]> rows = new List<object[]>();
			using (SqliteConnection c = new SqliteConnection("Data Source=" + Db + ";Version=3;"))
			{
				c.Open();
				using (SqliteCommand cmd = c.CreateCommand())
				{
					cmd.CommandText = sql;
					using (SqliteDataReader r = cmd.ExecuteReader())
						while (r.Read()) { object[] row = new object[r.FieldCount]; r.GetValues(row); rows.Add(row); }
				}
			}
			return rows;
		}

		/// <summary>
		/// Returns the first column of the first row, or null when the query returns nothing.
		/// </summary>
		protected object Scalar(string sql) { return Rows(sql).Select(r => r[0]).FirstOrDefault(); }

		/// <summary>One request to a screen, as the host makes it: OnInit, Process, Render.</summary>
		protected string Page(BaseAction screen, string uid, params string[] fields)
		{
			// Every request carries ZZLiveBlock=LB1, the live block seeded for U1, followed by
			// each field split at its first '=' and URL-encoded. With no fields, the query ends in
			// a bare '&'.
			string query = "ZZLiveBlock=LB1&" + string.Join("&", fields.Select(f =>
			{
				int at = f.IndexOf('=');
				return HttpUtility.UrlEncode(f.Substring(0, at)) + "=" + HttpUtility.UrlEncode(f.Substring(at + 1));
			}));
			StringWriter page = new StringWriter();
			// The response writes into the same StringWriter the render uses, so the returned
			// string holds everything the screen output.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/" + uid, query), new HttpResponse(page));
			screen.OnInit(HttpContext.Current);
			screen.Process();
			screen.Render(new HtmlTextWriter(page));
			return page.ToString();
		}
	}
}
