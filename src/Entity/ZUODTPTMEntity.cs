/*
 * Carries one string value that its attribute maps to column ODTP_CODE of table ZUODTPTM; it
 * starts as "" and the setter stores null unchanged.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// ZUODTPTM - Order type master
	/// </summary>
	public class ZUODTPTMEntity : EntityObject
	{
		private string _ODTP_CODE = "";
		[AttributeMapping(TableName="ZUODTPTM", ColumnName="ODTP_CODE")]
		public string ODTP_CODE
		{
			get { return _ODTP_CODE; }
			set { _ODTP_CODE = value; }
		}

		public ZUODTPTMEntity()
		{
		}
	}
}
