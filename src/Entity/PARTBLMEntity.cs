/*
 * Maps four text columns of table PARTBLM to properties: ITEM_NO, ITEM_NAME01, ITEM_NAME02 and
 * UOM_CODE. Each backing field starts empty, so a fresh entity holds no null until a caller
 * assigns one.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// PARTBLM - Item master
	/// </summary>
	public class PARTBLMEntity : EntityObject
	{
		/// <summary>
		/// Same column name and type as the ITEM_NO carried by the requisition entities and by
		/// XExplosion's input.
		/// </summary>
		private string _ITEM_NO = "";
		[AttributeMapping(TableName="PARTBLM", ColumnName="ITEM_NO")]
		public string ITEM_NO
		{
			get { return _ITEM_NO; }
			set { _ITEM_NO = value; }
		}

		private string _ITEM_NAME01 = "";
		[AttributeMapping(TableName="PARTBLM", ColumnName="ITEM_NAME01")]
		public string ITEM_NAME01
		{
			get { return _ITEM_NAME01; }
			set { _ITEM_NAME01 = value; }
		}

		private string _ITEM_NAME02 = "";
		[AttributeMapping(TableName="PARTBLM", ColumnName="ITEM_NAME02")]
		public string ITEM_NAME02
		{
			get { return _ITEM_NAME02; }
			set { _ITEM_NAME02 = value; }
		}

		private string _UOM_CODE = "";
		[AttributeMapping(TableName="PARTBLM", ColumnName="UOM_CODE")]
		public string UOM_CODE
		{
			get { return _UOM_CODE; }
			set { _UOM_CODE = value; }
		}

		public PARTBLMEntity()
		{
		}
	}
}
