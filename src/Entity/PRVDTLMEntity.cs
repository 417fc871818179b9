/*
 * Maps the columns of table PRVDTLM onto one entity: PR_NO, PR_DT and SERIAL_NO, the item with
 * REQ_QTY and REQ_DATE, remarks, the ZADD and ZCHG date-and-user pairs, and six security codes
 * with ZSECURITY_RIGHT. Every property is a plain get/set over a private field. Its
 * AttributeMapping spells out table and column, so renaming a property alone does not change the
 * column it maps to. Strings start empty, numbers at 0 and dates at DateTime.MinValue.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// PRVDTLM - Purchase requisition detail line
	/// </summary>
	public class PRVDTLMEntity : EntityObject
	{
		/// <summary>
		/// PRVHDTMEntity has a PR_NO under the same column name. This class holds no reference to a
		/// header and checks nothing against one.
		/// </summary>
		private string _PR_NO = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="PR_NO")]
		public string PR_NO
		{
			get { return _PR_NO; }
			set { _PR_NO = value; }
		}

		/// <summary>
		/// PR_DT is held as text, unlike REQ_DATE and the audit dates. It keeps exactly the string
		/// set and compares as text, not as a date.
		/// </summary>
		private string _PR_DT = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="PR_DT")]
		public string PR_DT
		{
			get { return _PR_DT; }
			set { _PR_DT = value; }
		}

		/// <summary>
		/// SERIAL_NO starts at 0, so a line whose number was never assigned reads 0 rather than
		/// failing.
		/// </summary>
		private int _SERIAL_NO = 0;
		[AttributeMapping(TableName="PRVDTLM", ColumnName="SERIAL_NO")]
		public int SERIAL_NO
		{
			get { return _SERIAL_NO; }
			set { _SERIAL_NO = value; }
		}

		private string _ITEM_NO = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ITEM_NO")]
		public string ITEM_NO
		{
			get { return _ITEM_NO; }
			set { _ITEM_NO = value; }
		}

		/// <summary>
		/// Decimal keeps the quantity exact in base ten, so values like 0.1 are not rounded as a
		/// double would round them.
		/// </summary>
		private decimal _REQ_QTY = 0;
		[AttributeMapping(TableName="PRVDTLM", ColumnName="REQ_QTY")]
		public decimal REQ_QTY
		{
			get { return _REQ_QTY; }
			set { _REQ_QTY = value; }
		}

		/// <summary>
		/// No initializer, so an unset REQ_DATE reads as DateTime.MinValue; a DateTime can never be
		/// null.
		/// </summary>
		private DateTime _REQ_DATE;
		[AttributeMapping(TableName="PRVDTLM", ColumnName="REQ_DATE")]
		public DateTime REQ_DATE
		{
			get { return _REQ_DATE; }
			set { _REQ_DATE = value; }
		}

		private string _PR_RMKS = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="PR_RMKS")]
		public string PR_RMKS
		{
			get { return _PR_RMKS; }
			set { _PR_RMKS = value; }
		}

		/// <summary>
		/// ZADD_DATE and ZCHG_DATE start at DateTime.MinValue, and ZADD_USER and ZCHG_USER start
		/// empty. This class fills none of them itself.
		/// </summary>
		private DateTime _ZADD_DATE;
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZADD_DATE")]
		public DateTime ZADD_DATE
		{
			get { return _ZADD_DATE; }
			set { _ZADD_DATE = value; }
		}

		private string _ZADD_USER = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZADD_USER")]
		public string ZADD_USER
		{
			get { return _ZADD_USER; }
			set { _ZADD_USER = value; }
		}

		private DateTime _ZCHG_DATE;
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZCHG_DATE")]
		public DateTime ZCHG_DATE
		{
			get { return _ZCHG_DATE; }
			set { _ZCHG_DATE = value; }
		}

		private string _ZCHG_USER = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZCHG_USER")]
		public string ZCHG_USER
		{
			get { return _ZCHG_USER; }
			set { _ZCHG_USER = value; }
		}

		/// <summary>
		/// The six security codes start empty and ZSECURITY_RIGHT at 0. The class gives them no
		/// meaning and checks no value set into them.
		/// </summary>
		private string _ZSECURITY_CODE1 = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1
		{
			get { return _ZSECURITY_CODE1; }
			set { _ZSECURITY_CODE1 = value; }
		}

		private string _ZSECURITY_CODE2 = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2
		{
			get { return _ZSECURITY_CODE2; }
			set { _ZSECURITY_CODE2 = value; }
		}

		private string _ZSECURITY_CODE3 = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3
		{
			get { return _ZSECURITY_CODE3; }
			set { _ZSECURITY_CODE3 = value; }
		}

		private string _ZSECURITY_CODE4 = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4
		{
			get { return _ZSECURITY_CODE4; }
			set { _ZSECURITY_CODE4 = value; }
		}

		private string _ZSECURITY_CODE5 = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5
		{
			get { return _ZSECURITY_CODE5; }
			set { _ZSECURITY_CODE5 = value; }
		}

		private string _ZSECURITY_CODE6 = "";
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6
		{
			get { return _ZSECURITY_CODE6; }
			set { _ZSECURITY_CODE6 = value; }
		}

		private int _ZSECURITY_RIGHT = 0;
		[AttributeMapping(TableName="PRVDTLM", ColumnName="ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT
		{
			get { return _ZSECURITY_RIGHT; }
			set { _ZSECURITY_RIGHT = value; }
		}

		public PRVDTLMEntity()
		{
		}
	}
}
