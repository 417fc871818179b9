/*
 * Holds one detail record as plain get/set properties: the ones marked with AttributeMapping are
 * tied to columns of table PRVDTLM or VARIABLE, while the status, Wxf, security and stamp
 * properties have no mapping. UID08030BUI sends an instance to its UID08030BM manager and gets one
 * back. It reads DATA_STATUS_CODE and the Exceptions list on that returned instance to decide
 * whether the view shows it. PK_DATA builds a key text from PR_DT alone.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Data.OleDb;

using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
    public class  UID08030BE: EntityObject 
        {
#region "References"

		/// <summary>
		/// String fields start as empty strings, not null, so concatenation and == comparisons on a
		/// new instance work without null checks.
		/// </summary>
		private string _PR_NO = "";
		private string _PR_DT = "";
		/// <summary>
		/// SERIAL_NO and REQ_QTY start at zero, so an unassigned value looks the same as a real
		/// zero.
		/// </summary>
		private int _SERIAL_NO = 0;
		private string _ITEM_NO = "";
		private string _ITEM_NAME01 = "";
		private string _UOM_CODE = "";
		private string _ITEM_NAME02 = "";
		private decimal _REQ_QTY = 0;
		/// <summary>
		/// No initializer, so a new instance holds default(DateTime), 0001-01-01 00:00:00, until
		/// REQ_DATE is set.
		/// </summary>
		private DateTime _REQ_DATE;
		private string _PR_RMKS = "";


		/// <summary>
		/// Created empty. The controller treats Count == 0 as success and only then commits and
		/// copies the entity into the view, so any entry added here stops both.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();


						//-- Statuses
		private string _DATA_ATVT_CODE = "";
		/// <summary>
		/// Starts as "Unproven". OnRetrieve in the controller adopts a retrieved entity only when
		/// this reads "Verified", so an instance the manager leaves unchanged here is not shown by
		/// that path.
		/// </summary>
		private string _DATA_STATUS_CODE = "Unproven";
		private string _ATVT_CODE = "";
		private string _P_DATA = "";
		

		//-- Wxf
		private Wxf _Wxf = new Wxf();

		
		//-- USecurity
		private string _USECURITY_CODE1 = "";
		private string _USECURITY_CODE2 = "";
		private string _USECURITY_CODE3 = "";
		private string _USECURITY_CODE4 = "";
		private string _USECURITY_CODE5 = "";
		private string _USECURITY_CODE6 = "";
		
		/// <summary>
		/// Defaults to 50, not 0.
		/// </summary>
		private int _USECURITY_RIGHT = 50;

		//-- Uzstamps 
		private string _UZADD_DATE = "";
		private string _UZADD_USER = "";
		private string _UZCHG_DATE = "";
		private string _UZCHG_USER = "";
#endregion

#region "Functions"

			[AttributeMapping(TableName="PRVDTLM", ColumnName="PR_NO")]
		public String PR_NO
		{
			get { return _PR_NO; }
			set { _PR_NO = value; }
		}
			[AttributeMapping(TableName="PRVDTLM", ColumnName="PR_DT")]
		public String PR_DT
		{
			get { return _PR_DT; }
			set { _PR_DT = value; }
		}
			[AttributeMapping(TableName="PRVDTLM", ColumnName="SERIAL_NO")]
		public int SERIAL_NO
		{
			get { return _SERIAL_NO; }
			set { _SERIAL_NO = value; }
		}
			[AttributeMapping(TableName="PRVDTLM", ColumnName="ITEM_NO")]
		public String ITEM_NO
		{
			get { return _ITEM_NO; }
			set { _ITEM_NO = value; }
		}
			/// <summary>
			/// ITEM_NAME01, UOM_CODE and ITEM_NAME02 are the only properties mapped to table
			/// VARIABLE; every other mapped property uses PRVDTLM.
			/// </summary>
			[AttributeMapping(TableName="VARIABLE", ColumnName="ITEM_NAME01")]
		public String ITEM_NAME01
		{
			get { return _ITEM_NAME01; }
			set { _ITEM_NAME01 = value; }
		}
			[AttributeMapping(TableName="VARIABLE", ColumnName="UOM_CODE")]
		public String UOM_CODE
		{
			get { return _UOM_CODE; }
			set { _UOM_CODE = value; }
		}
			[AttributeMapping(TableName="VARIABLE", ColumnName="ITEM_NAME02")]
		public String ITEM_NAME02
		{
			get { return _ITEM_NAME02; }
			set { _ITEM_NAME02 = value; }
		}
			[AttributeMapping(TableName="PRVDTLM", ColumnName="REQ_QTY")]
		public decimal REQ_QTY
		{
			get { return _REQ_QTY; }
			set { _REQ_QTY = value; }
		}
			[AttributeMapping(TableName="PRVDTLM", ColumnName="REQ_DATE")]
		public DateTime REQ_DATE
		{
			get { return _REQ_DATE; }
			set { _REQ_DATE = value; }
		}
			[AttributeMapping(TableName="PRVDTLM", ColumnName="PR_RMKS")]
		public String PR_RMKS
		{
			get { return _PR_RMKS; }
			set { _PR_RMKS = value; }
		}

		//-- Status Codes
		public String DATA_STATUS_CODE
		{
			// From here on, no property carries AttributeMapping.
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
		public String DATA_ATVT_CODE
		{
			get { return _DATA_ATVT_CODE; }
			set { _DATA_ATVT_CODE = value; }
		}
		public String ATVT_CODE
		{
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		}
		public String P_DATA
		{
			get { return _P_DATA; }
			set { _P_DATA = value; }
		}


		//-Wxf
		public Wxf Wxf
		{
			get { return _Wxf; }
			set { _Wxf = value; }
		}

		//Primary Key
		public String PK_DATA
		{
			get 
			{ 
				// Only PR_DT goes into the key; PR_NO and SERIAL_NO do not. The text passed on is
				// "PR_DT=" plus the value, so PR_DT "X" gives "PR_DT=X". That is the same
				// name=value form that OnRetrieve's PICKUP branch splits on '=' after base64
				// decoding.
				return ZZGeneral.Base64Encoder("PR_DT=" + PR_DT); 
			}
		}

		
		//-- USecurity Codes
		public String USECURITY_CODE1
		{
			get { return _USECURITY_CODE1; }
			set { _USECURITY_CODE1 = value; }
		}
		public String USECURITY_CODE2
		{
			get { return _USECURITY_CODE2; }
			set { _USECURITY_CODE2 = value; }
		}
		public String USECURITY_CODE3
		{
			get { return _USECURITY_CODE3; }
			set { _USECURITY_CODE3 = value; }
		}
		public String USECURITY_CODE4
		{
			get { return _USECURITY_CODE4; }
			set { _USECURITY_CODE4 = value; }
		}
		public String USECURITY_CODE5
		{
			get { return _USECURITY_CODE5; }
			set { _USECURITY_CODE5 = value; }
		}
		public String USECURITY_CODE6
		{
			get { return _USECURITY_CODE6; }
			set { _USECURITY_CODE6 = value; }
		}
		public int USECURITY_RIGHT
		{
			get { return _USECURITY_RIGHT; }
			set { _USECURITY_RIGHT = value; }
		}

		
		//-- Uzstamps Codes
		public String UZADD_DATE
		{
			get { return _UZADD_DATE; }
			set { _UZADD_DATE = value; }
		}
		public String UZADD_USER
		{
			get { return _UZADD_USER; }
			set { _UZADD_USER = value; }
		}
		public String UZCHG_DATE
		{
			get { return _UZCHG_DATE; }
			set { _UZCHG_DATE = value; }
		}
		public String UZCHG_USER
		{
			get { return _UZCHG_USER; }
			set { _UZCHG_USER = value; }
		}
#endregion

            
        }
}
