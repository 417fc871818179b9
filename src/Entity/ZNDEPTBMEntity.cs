/*
 * Carries one string value that its attribute maps to column DEPT_CODE of table ZNDEPTBM; it
 * starts as "" and the setter stores null unchanged.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// ZNDEPTBM - Department master
	/// </summary>
	public class ZNDEPTBMEntity : EntityObject
	{
		private string _DEPT_CODE = "";
		[AttributeMapping(TableName="ZNDEPTBM", ColumnName="DEPT_CODE")]
		public string DEPT_CODE
		{
			get { return _DEPT_CODE; }
			set { _DEPT_CODE = value; }
		}

		public ZNDEPTBMEntity()
		{
		}
	}
}
