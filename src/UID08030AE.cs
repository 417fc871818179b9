/*
 * Carries one purchase requisition header record between the data layer and the panel. Properties
 * tagged with AttributeMapping name a column in PRVHDTM, or in VARIABLE for three of them. The
 * untagged ones hold per-request state such as the outcome status, the exception list, security
 * codes and audit stamps. The action class reads DATA_STATUS_CODE and Exceptions on each returned
 * instance to decide whether that instance replaces the entity shown in the view.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// UID08030AE - PRVHDTM purchase requisition header
	/// </summary>
	public class UID08030AE : EntityObject
	{
		/// <summary>
		/// PR_NO is the record key: the PICKUP and ACTIVETAB paths of the action class set only
		/// this property before retrieving, and PK_DATA is built from it.
		/// </summary>
		private string _PR_NO = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="PR_NO")]
		public string PR_NO
		{
			get { return _PR_NO; }
			set { _PR_NO = value; }
		}
		
		private int _ODTP_XREV = 0;
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ODTP_XREV")]
		public int ODTP_XREV
		{
			get { return _ODTP_XREV; }
			set { _ODTP_XREV = value; }
		}
		
		private string _ODTP_STATUS = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ODTP_STATUS")]
		public string ODTP_STATUS
		{
			get { return _ODTP_STATUS; }
			set { _ODTP_STATUS = value; }
		}
		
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
		
		private string _ITEM_NO = "";
		[AttributeMapping(TableName="PRVHDTM", ColumnName="ITEM_NO")]
		public string ITEM_NO
		{
			get { return _ITEM_NO; }
			set { _ITEM_NO = value; }
		}

		private string _ASSM_NAME01 = "";
		/// <summary>
		/// These three map to table VARIABLE rather than PRVHDTM, and none of them is among the
		/// columns the any-column lookup in the action class searches.
		/// </summary>
		[AttributeMapping(TableName="VARIABLE", ColumnName="ASSM_NAME01")]
		public string ASSM_NAME01
		{
			get { return _ASSM_NAME01; }
			set { _ASSM_NAME01 = value; }
		}
		
		private string _UOM_CODE = "";
		[AttributeMapping(TableName="VARIABLE", ColumnName="UOM_CODE")]
		public string UOM_CODE
		{
			get { return _UOM_CODE; }
			set { _UOM_CODE = value; }
		}
		
		private string _ASSM_NAME02 = "";
		[AttributeMapping(TableName="VARIABLE", ColumnName="ASSM_NAME02")]
		public string ASSM_NAME02
		{
			get { return _ASSM_NAME02; }
			set { _ASSM_NAME02 = value; }
		}
		
		private decimal _REQ_QTY = 0;
		[AttributeMapping(TableName="PRVHDTM", ColumnName="REQ_QTY")]
		public decimal REQ_QTY
		{
			get { return _REQ_QTY; }
			set { _REQ_QTY = value; }
		}
		
		/// <summary>
		/// Has no initializer, so it stays DateTime.MinValue until the data layer or a caller sets
		/// it.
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
		/// Starts empty. The action class treats an empty list as success, committing and showing
		/// this instance, and hands the list to the view in every case.
		/// </summary>
		public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();
		
		private string _DATA_ATVT_CODE = "";
		public string DATA_ATVT_CODE
		{
			get { return _DATA_ATVT_CODE; }
			set { _DATA_ATVT_CODE = value; }
		}
		
		/// <summary>
		/// Starts as "Unproven". The action class copies a retrieved instance into the view only
		/// when this reads exactly "Verified", so an instance whose status is never changed is not
		/// shown.
		/// </summary>
		private string _DATA_STATUS_CODE = "Unproven";
		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
		
		private string _ATVT_CODE = "";
		public string ATVT_CODE
		{
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		}
		
		private string _P_DATA = "";
		public string P_DATA
		{
			get { return _P_DATA; }
			set { _P_DATA = value; }
		}
		
		private Wxf _Wxf = new Wxf();
		public Wxf Wxf
		{
			get { return _Wxf; }
			set { _Wxf = value; }
		}

		/// <summary>
		/// Computed on each read and never stored: PR_NO "PR001" gives
		/// Base64Encoder("PR_NO=PR001"), the same name=value form that the PICKUP path splits on
		/// '=' to read PR_NO back.
		/// </summary>
		public string PK_DATA
		{
			get { return Ixlelin.Framework.Util.ZZGeneral.Base64Encoder("PR_NO=" + PR_NO); }
		}
		
		/// <summary>
		/// None of the six security codes or the fields below carries an AttributeMapping, so this
		/// class does not tie them to any column.
		/// </summary>
		private string _USECURITY_CODE1 = "";
		public string USECURITY_CODE1
		{
			get { return _USECURITY_CODE1; }
			set { _USECURITY_CODE1 = value; }
		}

		private string _USECURITY_CODE2 = "";
		public string USECURITY_CODE2
		{
			get { return _USECURITY_CODE2; }
			set { _USECURITY_CODE2 = value; }
		}

		private string _USECURITY_CODE3 = "";
		public string USECURITY_CODE3
		{
			get { return _USECURITY_CODE3; }
			set { _USECURITY_CODE3 = value; }
		}

		private string _USECURITY_CODE4 = "";
		public string USECURITY_CODE4
		{
			get { return _USECURITY_CODE4; }
			set { _USECURITY_CODE4 = value; }
		}

		private string _USECURITY_CODE5 = "";
		public string USECURITY_CODE5
		{
			get { return _USECURITY_CODE5; }
			set { _USECURITY_CODE5 = value; }
		}

		private string _USECURITY_CODE6 = "";
		public string USECURITY_CODE6
		{
			get { return _USECURITY_CODE6; }
			set { _USECURITY_CODE6 = value; }
		}

		/// <summary>
		/// Starts at 50, while the other numeric fields here start at 0.
		/// </summary>
		private int _USECURITY_RIGHT = 50;
		public int USECURITY_RIGHT
		{
			get { return _USECURITY_RIGHT; }
			set { _USECURITY_RIGHT = value; }
		}

		/// <summary>
		/// The add and change audit stamps are kept as strings rather than DateTime, and they start
		/// empty.
		/// </summary>
		private string _UZADD_DATE = "";
		public string UZADD_DATE
		{
			get { return _UZADD_DATE; }
			set { _UZADD_DATE = value; }
		}

		private string _UZADD_USER = "";
		public string UZADD_USER
		{
			get { return _UZADD_USER; }
			set { _UZADD_USER = value; }
		}

		private string _UZCHG_DATE = "";
		public string UZCHG_DATE
		{
			get { return _UZCHG_DATE; }
			set { _UZCHG_DATE = value; }
		}

		private string _UZCHG_USER = "";
		public string UZCHG_USER
		{
			get { return _UZCHG_USER; }
			set { _UZCHG_USER = value; }
		}

		/// <summary>
		/// Does nothing; every field gets its starting value from its initializer.
		/// </summary>
		public UID08030AE()
		{
		}
	}
}
