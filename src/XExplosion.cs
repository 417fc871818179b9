/*
 * Expands an item into all its components at every depth. It reads BOMTBLM rows per assembly in
 * COMP_SEQ order and recurses depth-first on each component's own ITEM_NO. Process resets Purchase
 * and opens one StreamContext shared by every recursive read. It records the root before exploding
 * it and closes the context even when a read throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserDefine
{
	/// <summary>
	/// BOMTBLM - one component of an assembly's bill of materials
	/// </summary>
	public class BOMTBLMEntity : EntityObject
	{
		private string _ASSM_NO = "";
		[AttributeMapping(TableName="BOMTBLM", ColumnName="ASSM_NO")]
		public string ASSM_NO
		{
			get { return _ASSM_NO; }
			set { _ASSM_NO = value; }
		}

		private int _COMP_SEQ = 0;
		[AttributeMapping(TableName="BOMTBLM", ColumnName="COMP_SEQ")]
		public int COMP_SEQ
		{
			get { return _COMP_SEQ; }
			set { _COMP_SEQ = value; }
		}

		private string _ITEM_NO = "";
		[AttributeMapping(TableName="BOMTBLM", ColumnName="ITEM_NO")]
		public string ITEM_NO
		{
			get { return _ITEM_NO; }
			set { _ITEM_NO = value; }
		}

		private decimal _QTY_PER = 0;
		[AttributeMapping(TableName="BOMTBLM", ColumnName="QTY_PER")]
		public decimal QTY_PER
		{
			get { return _QTY_PER; }
			set { _QTY_PER = value; }
		}

		private decimal _WASTAGE_RATE = 0;
		[AttributeMapping(TableName="BOMTBLM", ColumnName="WASTAGE_RATE")]
		public decimal WASTAGE_RATE
		{
			get { return _WASTAGE_RATE; }
			set { _WASTAGE_RATE = value; }
		}
	}

	/// <summary>
	/// Explodes ITEM_NO's bill of materials for REQ_QTY into Purchase: the item itself as INDENT_SERIAL "0.", then
	/// every component at every level in order ("1.", "1.1.", "2." …) with REQ_QTY_WASTAGE = the parent's
	/// requirement × quantity per × (1 + wastage % / 100).
	/// </summary>
	public class XExplosion
	{
		private decimal _REQ_QTY = 0;
		public decimal REQ_QTY
		{
			get { return _REQ_QTY; }
			set { _REQ_QTY = value; }
		}

		private string _ITEM_NO = "";
		public string ITEM_NO
		{
			get { return _ITEM_NO; }
			set { _ITEM_NO = value; }
		}

		/// <summary>
		/// No setter, and Process swaps in a new list. A reference taken before a run does not see
		/// that run's rows.
		/// </summary>
		private List<VContexts> _Purchase = new List<VContexts>();
		public List<VContexts> Purchase
		{
			get { return _Purchase; }
		}

		public void Process()
		{
			_Purchase = new List<VContexts>();
			StreamContext Trans = new StreamContext(ZZGeneral.DbName());
			try
			{
				Add("0.", ITEM_NO, REQ_QTY);
				Explode(Trans, ITEM_NO, REQ_QTY, "");
			}
			finally
			{
				Trans.Close();
			}
		}

		private void Explode(StreamContext Trans, string cAssm_No, decimal dReq_Qty, string cIndent)
		{
			CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(BOMTBLMEntity));
			objRetrieveEntity.NewCondition().Equals("ASSM_NO", cAssm_No);
			objRetrieveEntity.OrderBy("COMP_SEQ", true);
			int iCntx = 0;
			foreach (BOMTBLMEntity objComponent in Trans.RetrieveEntitys<BOMTBLMEntity>(objRetrieveEntity))
			{
				iCntx++;
				// The serial extends the parent's own, so the third component under "2.1." becomes
				// "2.1.3.".
				string cSerial = cIndent + iCntx + ".";
				// Example: parent needs 10, QTY_PER 2, WASTAGE_RATE 5 gives 10 × 2 × 1.05 = 21.00.
				// That 21.00 then scales the component's own components, so wastage compounds
				// level by level.
				decimal dQty = dReq_Qty * objComponent.QTY_PER * (1 + objComponent.WASTAGE_RATE / 100);
				Add(cSerial, objComponent.ITEM_NO, dQty);
				// Add comes before the recursive call, so each component's row precedes its own
				// components in Purchase.
				Explode(Trans, objComponent.ITEM_NO, dQty, cSerial);
			}
		}

		private void Add(string cSerial, string cItem_No, decimal dQty)
		{
			VContexts objMaterial = new VContexts();
			objMaterial["INDENT_SERIAL"] = cSerial;
			objMaterial["ITEM_NO"] = cItem_No;
			// The invariant culture always writes a dot and keeps the decimal's scale, e.g.
			// "21.00", whatever the server's culture.
			objMaterial["REQ_QTY_WASTAGE"] = dQty.ToString(CultureInfo.InvariantCulture);
			_Purchase.Add(objMaterial);
		}
	}
}
