/*
 * Maps the single CTR_CODE column of table CENTERM to a string property that starts empty, not
 * null.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// CENTERM - Cost centre master
	/// </summary>
	public class CENTERMEntity : EntityObject
	{
		private string _CTR_CODE = "";
		[AttributeMapping(TableName="CENTERM", ColumnName="CTR_CODE")]
		public string CTR_CODE
		{
			get { return _CTR_CODE; }
			set { _CTR_CODE = value; }
		}

		public CENTERMEntity()
		{
		}
	}
}
