/*
 * Maps the columns of table PRVHDTM onto one entity. These are PR_NO; ODTP_XREV, ODTP_STATUS and
 * ODTP_CODE; the company, CTR_CODE and department codes; the item with REQ_QTY and REQ_DATE;
 * remarks; the ZADD and ZCHG date-and-user pairs; and the security codes and right. Strings start
 * empty, numbers at 0 and dates at DateTime.MinValue, so a new header holds no null until a caller
 * assigns one. Every property is a plain get/set whose AttributeMapping names table PRVHDTM. The
 * column string, not the property name, decides the mapped column.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// PRVHDTM - Purchase requisition header
	/// </summary>
	public class PRVHDTMEntity : EntityObject
	{
		/// <summary>
		/// PRVDTLMEntity has a PR_NO under the same column name. This class keeps no list of lines
		/// and checks nothing against them.
		/// </summary>
		private string _PR_NO = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="PR_NO")]
		public string PR_NO
		{
			get { return _PR_NO; }
			set { _PR_NO = value; }
		}

		/// <summary>
		/// ODTP_XREV starts at 0, and nothing in this class changes it when other properties are
		/// set.
		/// </summary>
		private int _ODTP_XREV = 0;
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ODTP_XREV")]
		public int ODTP_XREV
		{
			get { return _ODTP_XREV; }
			set { _ODTP_XREV = value; }
		}

		/// <summary>
		/// ODTP_STATUS accepts any string; no set of allowed values is checked here.
		/// </summary>
		private string _ODTP_STATUS = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ODTP_STATUS")]
		public string ODTP_STATUS
		{
			get { return _ODTP_STATUS; }
			set { _ODTP_STATUS = value; }
		}

		/// <summary>
		/// ODTP_CODE, COMP_CODE, CTR_CODE and DEPT_CODE share column names with the single mapped
		/// column of ZUODTPTMEntity, ZNCOMPTMEntity, CENTERMEntity and ZNDEPTBMEntity. No value is
		/// checked against those tables here.
		/// </summary>
		private string _ODTP_CODE = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ODTP_CODE")]
		public string ODTP_CODE
		{
			get { return _ODTP_CODE; }
			set { _ODTP_CODE = value; }
		}

		private string _COMP_CODE = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="COMP_CODE")]
		public string COMP_CODE
		{
			get { return _COMP_CODE; }
			set { _COMP_CODE = value; }
		}

		private string _CTR_CODE = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="CTR_CODE")]
		public string CTR_CODE
		{
			get { return _CTR_CODE; }
			set { _CTR_CODE = value; }
		}

		/// <summary>
		/// ITEM_NO and REQ_QTY have the same names and types as XExplosion's inputs.
		/// </summary>
		private string _ITEM_NO = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ITEM_NO")]
		public string ITEM_NO
		{
			get { return _ITEM_NO; }
			set { _ITEM_NO = value; }
		}

		private decimal _REQ_QTY = 0;
		[AttributeMapping(TableName="PRVHDTM", ColumnName="REQ_QTY")]
		public decimal REQ_QTY
		{
			get { return _REQ_QTY; }
			set { _REQ_QTY = value; }
		}

		/// <summary>
		/// No initializer, so an unset REQ_DATE reads as DateTime.MinValue rather than null.
		/// </summary>
		private DateTime _REQ_DATE;
		[AttributeMapping(TableName="PRVHDTM", ColumnName="REQ_DATE")]
		public DateTime REQ_DATE
		{
			get { return _REQ_DATE; }
			set { _REQ_DATE = value; }
		}

		private string _DEPT_CODE = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="DEPT_CODE")]
		public string DEPT_CODE
		{
			get { return _DEPT_CODE; }
			set { _DEPT_CODE = value; }
		}

		private string _PR_ODTP_RMKS = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="PR_ODTP_RMKS")]
		public string PR_ODTP_RMKS
		{
			get { return _PR_ODTP_RMKS; }
			set { _PR_ODTP_RMKS = value; }
		}

		/// <summary>
		/// The ZADD and ZCHG dates start at DateTime.MinValue and their users empty. This class
		/// never fills them itself.
		/// </summary>
		private DateTime _ZADD_DATE;
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZADD_DATE")]
		public DateTime ZADD_DATE
		{
			get { return _ZADD_DATE; }
			set { _ZADD_DATE = value; }
		}

		private string _ZADD_USER = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZADD_USER")]
		public string ZADD_USER
		{
			get { return _ZADD_USER; }
			set { _ZADD_USER = value; }
		}

		private DateTime _ZCHG_DATE;
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZCHG_DATE")]
		public DateTime ZCHG_DATE
		{
			get { return _ZCHG_DATE; }
			set { _ZCHG_DATE = value; }
		}

		private string _ZCHG_USER = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZCHG_USER")]
		public string ZCHG_USER
		{
			get { return _ZCHG_USER; }
			set { _ZCHG_USER = value; }
		}

		/// <summary>
		/// The six security codes start empty and ZSECURITY_RIGHT at 0. The class gives them no
		/// meaning and checks no value.
		/// </summary>
		private string _ZSECURITY_CODE1 = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1
		{
			get { return _ZSECURITY_CODE1; }
			set { _ZSECURITY_CODE1 = value; }
		}

		private string _ZSECURITY_CODE2 = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2
		{
			get { return _ZSECURITY_CODE2; }
			set { _ZSECURITY_CODE2 = value; }
		}

		private string _ZSECURITY_CODE3 = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3
		{
			get { return _ZSECURITY_CODE3; }
			set { _ZSECURITY_CODE3 = value; }
		}

		private string _ZSECURITY_CODE4 = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4
		{
			get { return _ZSECURITY_CODE4; }
			set { _ZSECURITY_CODE4 = value; }
		}

		private string _ZSECURITY_CODE5 = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5
		{
			get { return _ZSECURITY_CODE5; }
			set { _ZSECURITY_CODE5 = value; }
		}

		private string _ZSECURITY_CODE6 = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6
		{
			get { return _ZSECURITY_CODE6; }
			set { _ZSECURITY_CODE6 = value; }
		}

		private int _ZSECURITY_RIGHT = 0;
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT
		{
			get { return _ZSECURITY_RIGHT; }
			set { _ZSECURITY_RIGHT = value; }
		}

		public PRVHDTMEntity()
		{
		}
	}
}
