// Stands in for the platform framework's data layer (Dot.StreamObject), which is not here:
// entities mapped by AttributeMapping, read and written on one SQLite file through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		public string TableName { get; set; } = "";
		public string ColumnName { get; set; } = "";
		public string Name { get { return TableName + "." + ColumnName; } }
	}

	public class EntityObject
	{
		public bool Verified { get; internal set; }
	}

	public class LogisticException : Exception
	{
		public LogisticException(string name, string logistic, string refx) : base(name + " " + logistic + " " + refx)
		{
			Name = name; Logistic = logistic; Refx = refx;
		}
		public string Name { get; private set; }
		public string Logistic { get; private set; }
		public string Refx { get; private set; }
	}

	/// <summary>Table, columns and properties of an entity type, read from its AttributeMapping attributes.</summary>
	internal class EntityMap
	{
		static readonly Dictionary<Type, EntityMap> maps = new Dictionary<Type, EntityMap>();
		public string Table;
		public readonly List<KeyValuePair<string, PropertyInfo>> Columns = new List<KeyValuePair<string, PropertyInfo>>();

		public static EntityMap Of(Type type)
		{
			lock (maps)
			{
				EntityMap map;
				if (maps.TryGetValue(type, out map)) return map;
				map = new EntityMap();
				foreach (PropertyInfo p in type.GetProperties())
				{
					AttributeMapping a = (AttributeMapping)p.GetCustomAttribute(typeof(AttributeMapping));
					if (a == null) continue;
					if (map.Table == null) map.Table = a.TableName;
					if (a.TableName == map.Table) map.Columns.Add(new KeyValuePair<string, PropertyInfo>(a.ColumnName, p));
				}
				return maps[type] = map;
			}
		}

		/// <summary>A bare or TABLE.COLUMN name checked against the mapped columns; anything else is refused.</summary>
		public string Column(string name)
		{
			string bare = name.Contains(".") ? name.Substring(name.IndexOf('.') + 1) : name;
			if ((name.Contains(".") && name.Substring(0, name.IndexOf('.')) != Table) || !Columns.Any(c => c.Key == bare))
				throw new ArgumentException("Unknown column " + name + " of " + Table);
			return bare;
		}
	}

	public class CriteriaRetrieve
	{
		internal readonly Type Type;
		internal readonly EntityMap Map;
		internal readonly List<Condition> Conditions = new List<Condition>();
		internal readonly List<string> Orders = new List<string>();
		public int Top { get; set; }

		public CriteriaRetrieve(Type type)
		{
			Type = type;
			Map = EntityMap.Of(type);
		}

		public Condition NewCondition()
		{
			Condition c = new Condition(Map);
			Conditions.Add(c);
			return c;
		}

		public void OrderBy(string column, bool ascending)
		{
			Orders.Add(Map.Column(column) + (ascending ? " ASC" : " DESC"));
		}
	}

	/// <summary>Terms that all must hold, and children of which any may hold.</summary>
	public class Condition
	{
		readonly EntityMap map;
		readonly List<KeyValuePair<string, object>> terms = new List<KeyValuePair<string, object>>();
		readonly List<Condition> children = new List<Condition>();

		internal Condition(EntityMap map) { this.map = map; }

		public void Equals(string column, string value) { Add(column, " = ", value); }
		public void GreaterThan(string column, string value) { Add(column, " > ", value); }
		public void LessThan(string column, string value) { Add(column, " < ", value); }

		/// <summary>The column contains the text; an empty column name adds nothing.</summary>
		public void Expression(string column, string text)
		{
			if (string.IsNullOrEmpty(column)) return;
			terms.Add(new KeyValuePair<string, object>(map.Column(column) + " LIKE {0} ESCAPE '\\'", Contains(text)));
		}

		/// <summary>The LIKE pattern (escaped with \) of a text contained anywhere.</summary>
		internal static string Contains(string text)
		{
			return "%" + (text ?? "").Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
		}

		public Condition NewCondition()
		{
			Condition c = new Condition(map);
			children.Add(c);
			return c;
		}

		void Add(string column, string op, string value)
		{
			terms.Add(new KeyValuePair<string, object>(map.Column(column) + op + "{0}", value ?? ""));
		}

		internal string Sql(List<object> values)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, object> t in terms)
			{
				values.Add(t.Value);
				parts.Add(string.Format(t.Key, "@p" + (values.Count - 1)));
			}
			List<string> any = children.Select(c => c.Sql(values)).Where(s => s != "").ToList();
			if (any.Count > 0) parts.Add("(" + string.Join(" OR ", any) + ")");
			return string.Join(" AND ", parts.Select(p => "(" + p + ")"));
		}
	}

	/// <summary>One SQLite connection; Writeable opens a transaction kept until Commit, RollBack or Close.</summary>
	public class StreamContext
	{
		static readonly Dictionary<string, string[]> keys = new Dictionary<string, string[]>();
		readonly string dbName;
		SqliteConnection connection;
		SqliteTransaction transaction;

		public StreamContext(string dbName)
		{
			this.dbName = dbName;
		}

		public bool Writeable
		{
			get { return transaction != null; }
			set
			{
				if (value && transaction == null) transaction = Open().BeginTransaction();
			}
		}

		public void Commit()
		{
			transaction.Commit();
			transaction = connection.BeginTransaction();
		}

		public void RollBack()
		{
			transaction.Rollback();
			transaction = connection.BeginTransaction();
		}

		public void Close()
		{
			if (transaction != null) transaction.Rollback();
			transaction = null;
			if (connection != null) connection.Dispose();
			connection = null;
		}

		SqliteConnection Open()
		{
			if (connection == null)
			{
				connection = new SqliteConnection("Data Source=" + dbName + ";Version=3;Default Timeout=10;");
				connection.Open();
			}
			return connection;
		}

		T Run<T>(string sql, IList<object> values, Func<SqliteCommand, T> action)
		{
			try
			{
				using (SqliteCommand cmd = Open().CreateCommand())
				{
					cmd.CommandText = sql;
					cmd.Transaction = transaction;
					for (int i = 0; i < values.Count; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i, ToDb(values[i])));
					return action(cmd);
				}
			}
			finally
			{
				if (transaction == null) Close();
			}
		}

		/// <summary>Rows of a SELECT whose values are named @p0, @p1 … in order.</summary>
		internal List<object[]> Query(string sql, IList<object> values)
		{
			return Run(sql, values, cmd =>
			{
				List<object[]> rows = new List<object[]>();
				using (SqliteDataReader r = cmd.ExecuteReader())
					while (r.Read())
					{
						object[] row = new object[r.FieldCount];
						r.GetValues(row);
						rows.Add(row);
					}
				return rows;
			});
		}

		/// <summary>Rows of a SELECT as named values.</summary>
		internal List<Ixlelin.Framework.Util.VContexts> Rows(string sql, params object[] values)
		{
			return Run(sql, values, cmd =>
			{
				List<Ixlelin.Framework.Util.VContexts> rows = new List<Ixlelin.Framework.Util.VContexts>();
				using (SqliteDataReader r = cmd.ExecuteReader())
				{
					string[] names = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToArray();
					while (r.Read())
					{
						object[] row = new object[r.FieldCount];
						r.GetValues(row);
						rows.Add(Ixlelin.Framework.Util.VContexts.Of(names, row));
					}
				}
				return rows;
			});
		}

		internal int Execute(string sql, IList<object> values)
		{
			return Run(sql, values, cmd => cmd.ExecuteNonQuery());
		}

		/// <summary>The key columns of a table, from its schema.</summary>
		internal string[] KeyColumns(string table)
		{
			lock (keys)
			{
				string[] k;
				if (keys.TryGetValue(dbName + "|" + table, out k)) return k;
				k = Query("PRAGMA table_info(\"" + table.Replace("\"", "") + "\")", new object[0])
					.Where(r => Convert.ToInt32(r[5]) > 0).OrderBy(r => Convert.ToInt32(r[5])).Select(r => r[1].ToString()).ToArray();
				return keys[dbName + "|" + table] = k;
			}
		}

		internal static object ToDb(object value)
		{
			if (value is DateTime) return (DateTime)value == DateTime.MinValue ? (object)DBNull.Value : ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			if (value is decimal) return ((decimal)value).ToString(CultureInfo.InvariantCulture);
			return value ?? DBNull.Value;
		}

		internal static object FromDb(object value, Type type)
		{
			bool empty = value == null || value is DBNull || (value is string && (string)value == "" && type != typeof(string));
			if (type == typeof(string)) return empty ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
			if (type == typeof(DateTime)) return empty ? DateTime.MinValue : value is DateTime ? value : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
			if (empty) return Activator.CreateInstance(type);
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		static string Select(EntityMap map)
		{
			return "SELECT " + string.Join(", ", map.Columns.Select(c => c.Key)) + " FROM " + map.Table;
		}

		static EntityObject Load(Type type, EntityMap map, object[] row)
		{
			EntityObject e = (EntityObject)Activator.CreateInstance(type);
			Fill(e, map, row);
			return e;
		}

		static void Fill(EntityObject e, EntityMap map, object[] row)
		{
			for (int i = 0; i < map.Columns.Count; i++)
				map.Columns[i].Value.SetValue(e, FromDb(row[i], map.Columns[i].Value.PropertyType));
			e.Verified = true;
		}

		string KeyWhere(EntityObject entity, EntityMap map, List<object> values)
		{
			return string.Join(" AND ", KeyColumns(map.Table).Select(k =>
			{
				values.Add(map.Columns.First(c => c.Key == k).Value.GetValue(entity));
				return k + " = @p" + (values.Count - 1);
			}));
		}

		/// <summary>Loads the row that the entity's key names into it; Verified tells whether it was there.</summary>
		public void RetrieveEntity(EntityObject entity)
		{
			EntityMap map = EntityMap.Of(entity.GetType());
			List<object> values = new List<object>();
			string where = KeyWhere(entity, map, values);
			List<object[]> rows = Query(Select(map) + " WHERE " + where, values);
			if (rows.Count > 0) Fill(entity, map, rows[0]);
			else entity.Verified = false;
		}

		public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
		{
			criteria.Top = 1;
			return RetrieveEntitys(criteria).FirstOrDefault();
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria)
		{
			List<object> values = new List<object>();
			string where = string.Join(" AND ", criteria.Conditions.Select(c => c.Sql(values)).Where(s => s != ""));
			string sql = Select(criteria.Map) + (where == "" ? "" : " WHERE " + where)
				+ (criteria.Orders.Count == 0 ? "" : " ORDER BY " + string.Join(", ", criteria.Orders))
				+ (criteria.Top > 0 ? " LIMIT " + criteria.Top : "");
			return Query(sql, values).Select(r => Load(criteria.Type, criteria.Map, r)).ToList();
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
		{
			return RetrieveEntitys(criteria).Cast<T>().ToList();
		}

		/// <summary>Inserts an entity that is not Verified, updates one that is.</summary>
		public void SaveChanges(EntityObject entity)
		{
			EntityMap map = EntityMap.Of(entity.GetType());
			List<object> values = map.Columns.Select(c => c.Value.GetValue(entity)).ToList();
			if (entity.Verified)
			{
				string set = string.Join(", ", map.Columns.Select((c, i) => c.Key + " = @p" + i));
				Execute("UPDATE " + map.Table + " SET " + set + " WHERE " + KeyWhere(entity, map, values), values);
			}
			else
			{
				Execute("INSERT INTO " + map.Table + " (" + string.Join(", ", map.Columns.Select(c => c.Key)) + ") VALUES ("
					+ string.Join(", ", map.Columns.Select((c, i) => "@p" + i)) + ")", values);
				entity.Verified = true;
			}
		}

		public void DeleteEntity(EntityObject entity)
		{
			EntityMap map = EntityMap.Of(entity.GetType());
			List<object> values = new List<object>();
			Execute("DELETE FROM " + map.Table + " WHERE " + KeyWhere(entity, map, values), values);
		}
	}
}

namespace Dot.StreamObject
{
	/// <summary>The rows of a query: named columns, each row with its PK_DATA.</summary>
	public class Wxf
	{
		public readonly List<AttributeMapping> Columns = new List<AttributeMapping>();
		public readonly List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
		Dictionary<string, object> row;

		public void XDeclareStart() { Columns.Clear(); Rows.Clear(); }
		public void XDeclare(AttributeMapping column) { Columns.Add(column); }
		public void XDeclareFinal() { }
		public void AddNew() { row = new Dictionary<string, object>(); }
		public object this[string name] { set { row[name] = value; } }
		public string PK_DATA { set { row["PK_DATA"] = value; } }
		public void Update() { Rows.Add(row); }
	}

	/// <summary>A forward cursor over a SELECT; values that the statement's builder registered go in as parameters.</summary>
	public class QueryRows
	{
		static readonly Dictionary<string, IList<object>> prepared = new Dictionary<string, IList<object>>();
		static int serial;
		readonly StreamContext trans;
		List<object[]> rows = new List<object[]>();
		int position;

		public QueryRows(StreamContext trans) { this.trans = trans; }
		public string CommandText { get; set; } = "";
		public int Top { get; set; }

		/// <summary>Marks a statement with a serial of its own and keeps its values until it is opened.</summary>
		internal static string Prepare(string sql, IList<object> values)
		{
			lock (prepared)
			{
				sql += " /* " + (++serial) + " */";
				prepared[sql] = values;
				return sql;
			}
		}

		public void Open()
		{
			IList<object> values;
			lock (prepared)
			{
				if (prepared.TryGetValue(CommandText, out values)) prepared.Remove(CommandText);
				else values = new object[0];
			}
			rows = trans.Query(CommandText, values);
			if (Top > 0 && rows.Count > Top) rows.RemoveRange(Top, rows.Count - Top);
			position = 0;
		}

		public bool EOF { get { return position >= rows.Count; } }
		public object this[int column] { get { return rows[position][column]; } }
		public void MoveNext() { position++; }
		public void Close() { rows = new List<object[]>(); }
	}
}
