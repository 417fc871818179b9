/*
 * Server-side business logic for the UID08030B screen: it reads, navigates, verifies, defaults,
 * inserts, updates and deletes PRVDTLM rows keyed by PR_DT, and looks up each row's ITEM_NO in
 * PARTBLM for its names and unit. Initialize must run first, because it copies the platform's
 * ZZLiveBlock, Trans and logon id into the helper objects that every other method uses. The
 * helpers and the working fields objRetrieveEntity, objCondition and objEntityContainer are shared
 * and overwritten by each lookup, and the permission helper's TABLE_NAME switches between PRVDTLM
 * and PARTBLM as lookups run. No method throws for a business error; each adds a LogisticException
 * to the entity's Exceptions and returns the same entity, so callers check Exceptions.Count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.Entity;
using Ixlelin.UserDefine;

namespace Ixlelin.UserPanel
{
/// <summary>
/// Each public operation takes the screen entity, changes it in place and returns that same
/// instance; Search puts its result grid in Wxf, and the other operations fill the entity's fields,
/// audit values and DATA_STATUS_CODE.
/// </summary>
public class UID08030BM : BLogic
{
	/// <summary>
	/// Used as the tag on every ZZTrace.Debug call in this class.
	/// </summary>
	private const string ZFILE_NAME = "UID08030BM";
	private const string IXLELIN_EDITION = "MIN";
	/// <summary>
	/// Scratch state for PARTBLM and PRVDTLM lookups; each method builds it anew before use, so
	/// nothing carries over between calls.
	/// </summary>
	private CriteriaRetrieve objRetrieveEntity;
	private List<EntityObject> objEntityContainer; 
	private Condition objCondition;
	/// <summary>
	/// Supplies field defaults for Default; the UID code set in the constructor selects which
	/// screen's defaults apply.
	/// </summary>
	private ZZDefault objDefault = new ZZDefault();
	
	/// <summary>
	/// Adds row-level permission conditions to queries and holds ACCESS_AUTH, which AddNew copies
	/// into the security codes; its TABLE_NAME decides which table the conditions are built for.
	/// </summary>
	private ZZDataPermission _DataPermission = new ZZDataPermission();
	/// <summary>
	/// Checks per-function rights (ACCESS, ADDNEW, UPDATE, DELETE) for this screen and logon id at
	/// the start of each operation.
	/// </summary>
	private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
	/// <summary>
	/// Reads settings; Retrieves uses it for the ZZOrderByAsc sort direction.
	/// </summary>
	private ZZSetting _Setting = new ZZSetting();
	/// <summary>
	/// Turns the stored ZADD_DATE/ZCHG_DATE values into the display strings placed in the
	/// U-prefixed fields.
	/// </summary>
	private XConvert _Convert = new XConvert();

	public UID08030BM()
	{
		objDefault.UID_CODE = "UID08030B";
	}

	/// <summary>
	/// 業務邏輯初始化(underly Ixlelin Platform 之應用程式必需有的property初始化)
	/// </summary>
	public void Initialize()
	{
		// Call only after the platform has set ZZLiveBlock, Trans and ZZLOGON_ID; the helpers keep
		// their own copies, so values set afterwards do not reach them.
		objDefault.ZZLiveBlock = this.ZZLiveBlock;
		objDefault.Trans = this.Trans;
		objDefault.ZZLOGON_ID = this.ZZLOGON_ID;

		_Convert.ZZLiveBlock = this.ZZLiveBlock;
		_Convert.Trans = this.Trans;
		
		_DataPermission.ZZLiveBlock = this.ZZLiveBlock;
		_DataPermission.Trans = this.Trans;
		_DataPermission.TABLE_NAME = "PRVDTLM";
		_DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
		// Permission data is built for PRVDTLM here; AddNew sets PRVDTLM again and rebuilds it
		// before copying security codes.
		_DataPermission.DataAccessRight();

		_DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
		_DocsPermission.Trans = this.Trans;
		
		_Setting.ZZLOGON_ID = this.ZZLOGON_ID;		
		_Setting.Trans = this.Trans;
	}

	/// <summary>
	/// 驗證Entity資料
	/// </summary>
	/// <param name="_Entity"></param>
	/// <returns></returns>
	public UID08030BE Verify(UID08030BE _Entity)
	{
		// Trim throws if PR_DT is null, so callers must pass at least an empty string.
		_Entity.PR_DT = _Entity.PR_DT.Trim();
		
		// Missing-field checks do not stop early; every failure is collected, so an entity lacking
		// both PR_NO and REQ_QTY comes back with two DataMiss entries.
		if(Util.IsNullOrEmpty(_Entity.PR_NO)) {
			_Entity.Exceptions.Add(new LogisticException("PR_NO", "DataMiss", ""));
		}
		if(Util.IsNullOrEmpty(_Entity.ITEM_NO)) {
			_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", ""));
		}
		if(Util.IsNullOrEmpty(_Entity.REQ_QTY)) {
			_Entity.Exceptions.Add(new LogisticException("REQ_QTY", "DataMiss", ""));
		}
		if(Util.IsNullOrEmpty(_Entity.REQ_DATE)) {
			_Entity.Exceptions.Add(new LogisticException("REQ_DATE", "DataMiss", ""));
		}

		// Looks the item up in PARTBLM (one row, limited by data permission); no row or an
		// unverified row gives DataNotFd with the item number as detail, otherwise ITEM_NO is
		// replaced by the stored value.
		if (!Util.IsNullOrEmpty(_Entity.ITEM_NO)) {
			objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
			objRetrieveEntity.Top = 1;
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
			_DataPermission.TABLE_NAME = "PARTBLM";
			_DataPermission.AccessCondition(objCondition);

			objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
			if (objEntityContainer.Count == 0) {
				_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
			}
			else {
				PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
				if (oPARTBLMEntity.Verified == true) {
					_Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;
				}
				else {
					_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
				}
			}
		}

		if (!Util.IsNullOrEmpty(_Entity.ITEM_NO)) {
			objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
			objRetrieveEntity.Top = 1;
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
			_DataPermission.TABLE_NAME = "PARTBLM";
			_DataPermission.AccessCondition(objCondition);

			objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
			if (objEntityContainer.Count == 0) {
				_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
			}
			else {
				PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
				if (oPARTBLMEntity.Verified == true) {
					_Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;
				}
				else {
					_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
				}
			}
		}

		// Returns the same instance that was passed in; callers decide success by
		// Exceptions.Count.
		return _Entity;
	}
  
	/// <summary>
	/// 驗證Entity陣列資料
	/// </summary>
	/// <param name="_Entitys"></param>
	/// <returns></returns>
	public List<UID08030BE> Verify(List<UID08030BE> _Entitys)
	{
		// The output list is new, but its elements are the same entities that were passed in, each
		// changed in place.
		List<UID08030BE> _Outputs = new List<UID08030BE>();
		foreach(UID08030BE _Entity in _Entitys) {
			_Outputs.Add(Verify(_Entity));
		}
		return _Outputs;
	}

	/// <summary>
	/// 預設Entity資料
	/// </summary>
	/// <param name="_Entity"></param>
	/// <returns></returns>
	public UID08030BE Default(UID08030BE _Entity)
	{
		// Each field's current value goes to objDefault.getDefault together with its field name,
		// and the value it returns is written back into the entity.
		_Entity.PR_DT = objDefault.getDefault("PR_DT", _Entity.PR_DT);
		_Entity.SERIAL_NO = objDefault.getDefault("SERIAL_NO", _Entity.SERIAL_NO);
		_Entity.ITEM_NO = objDefault.getDefault("ITEM_NO", _Entity.ITEM_NO);
		_Entity.ITEM_NAME01 = objDefault.getDefault("ITEM_NAME01", _Entity.ITEM_NAME01);

		_Entity.UOM_CODE = objDefault.getDefault("UOM_CODE", _Entity.UOM_CODE);
		_Entity.ITEM_NAME02 = objDefault.getDefault("ITEM_NAME02", _Entity.ITEM_NAME02);
		_Entity.REQ_QTY = objDefault.getDefault("REQ_QTY", _Entity.REQ_QTY);
		_Entity.REQ_DATE = objDefault.getDefault("REQ_DATE", _Entity.REQ_DATE);
		_Entity.PR_RMKS = objDefault.getDefault("PR_RMKS", _Entity.PR_RMKS);

		return _Entity;
	}

	/// <summary>
	/// 預設Entity陣列資料
	/// </summary>
	/// <param name="_Entitys"></param>
	/// <returns></returns>
	public List<UID08030BE> Default(List<UID08030BE> _Entitys)
	{
		List<UID08030BE> _Outputs = new List<UID08030BE>();
		foreach(UID08030BE _Entity in _Entitys) {
			_Outputs.Add(Default(_Entity));
		}
		return _Outputs;
	}

	/// <summary>
	/// 後續查詢(依畫面查詢條件SQL指令)
	/// </summary>
	/// <param name="objEventArgs"></param>
	/// <param name="_Entity"></param>
	/// <returns></returns>
	public UID08030BE Search(XEventArgs objEventArgs, UID08030BE _Entity)
	{
		// Without ACCESS right the method returns at once, with NotAccessRight and no Wxf.
		if(!_DocsPermission.AccessRight("UID08030B", this.ZZLOGON_ID, "ACCESS")) {
			_Entity.Exceptions.Add(new LogisticException("UID08030B", "NotAccessRight", ""));
			return _Entity;
		}

		//--- 啟動ZZSQLStatement ---
		ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
		oZZSQLStatement.Trans = this.Trans;
		oZZSQLStatement.UID_CODE = "UID08030B";
		oZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock;

		//--- 查詢筆數(多一筆載入下一筆鍵使用)
		oZZSQLStatement.Restrict = objEventArgs.Top + 1;

		//--- 查詢模式
		oZZSQLStatement.Process("QID08030B");
		
		//--- ZZQLite & 加入查詢條件
		ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
		// Up to three field/value pairs from the event data become WHERE clauses; Make must run
		// after all clauses are added, before SQLStatement is read below.
		oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
		oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
		oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
		oZZQLite.Make();

		// Top uses the same +1 limit as Restrict, so the reader and the generated statement agree
		// on the row count.
		QueryRows queryRows = new QueryRows(Trans);
		queryRows.CommandText = oZZQLite.SQLStatement;
		queryRows.Top = objEventArgs.Top + 1;
		queryRows.Open();

		// Wxf columns are declared in AttributeMappings order, and the row loop below reads
		// queryRows by position in that same order, so mapping order has to match the column order
		// of the statement.
		Wxf objWxf = new Wxf();
		objWxf.XDeclareStart();
		foreach(AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings) {
			objWxf.XDeclare(objAttributeMapping);
		}
		objWxf.XDeclareFinal();
		//--- 在此啟動ZZCOLUMN解釋
		ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
		objZZCOLUMN.Trans = this.Trans;

		string P_DATA;
		object vData;
		int xColumn;
		// After each row's body, the for-loop step stores the row's key string in PK_DATA, commits
		// the row with Update, and then advances the reader.
		for(;!queryRows.EOF;objWxf.PK_DATA = P_DATA, objWxf.Update(), queryRows.MoveNext()) {
			P_DATA = "";
			objWxf.AddNew();
			xColumn = 0;
			foreach(AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings) {
				vData = queryRows[xColumn];
				objWxf[objAttributeMapping.Name] = vData;
				//--- 標示主鍵欄,存入P_DATA
				objZZCOLUMN.getDefault(objAttributeMapping.TableName, objAttributeMapping.ColumnName);
				// Only primary-key columns are added to the key string: each is Base64 of
				// "column=value", joined with "|", so keys COL1=5 and COL2=A give
				// Base64("COL1=5")|Base64("COL2=A").
				if(objZZCOLUMN.PK_COLUMN_BIT) {
					if(P_DATA != "") P_DATA = P_DATA + "|";
					P_DATA = P_DATA + ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + vData);
				}
				xColumn++;
			}
		}
		// The reader is closed once every row has been copied; the grid then goes back to the
		// caller on the entity.
		queryRows.Close();
		_Entity.Wxf = objWxf;
		return _Entity;
	}

	/// <summary>
	/// 讀取多筆並顯示第一筆(依畫面條件值SQL指令)(FIRST; PREV; NEXT; LAST)
	/// </summary>
	/// <param name="objEventArgs"></param>
	/// <param name="_Entity"></param>
	/// <returns></returns>
	public UID08030BE Retrieves(XEventArgs objEventArgs, UID08030BE _Entity)
	{
		// Without ACCESS right it returns at once, leaving the entity's fields unchanged.
		if(!_DocsPermission.AccessRight("UID08030B", this.ZZLOGON_ID, "ACCESS")) {
			_Entity.Exceptions.Add(new LogisticException("UID08030B", "NotAccessRight", ""));
			return _Entity;
		}
		List<UID08030BE> _Entitys = new List<UID08030BE>(); 

		CriteriaRetrieve _CriteriaRetrieve = new CriteriaRetrieve(typeof(PRVDTLMEntity));
		_CriteriaRetrieve.Top = objEventArgs.Top; 
		objCondition = _CriteriaRetrieve.NewCondition();

		// Sets the direction of the PR_DT ordering; every branch below orders by PR_DT, using this
		// value or its reverse.
		bool OrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");

		// UDEF_CODE picks the navigation mode; only the first row returned is used, so each mode
		// builds a condition and order that place the wanted row first.
		switch(objEventArgs.UDEF_CODE) {
		case "FIRST":
			// 1.第一筆
			_CriteriaRetrieve.OrderBy("PR_DT", OrderByAsc);
			break;
		case "LAST":
			// 最後一筆
			_CriteriaRetrieve.OrderBy("PR_DT", !OrderByAsc);
			break;
		case "NEXT":
			// 2.下一筆
			if(_Entity.P_DATA == "") {
				if(OrderByAsc) objCondition.GreaterThan("PR_DT", _Entity.PR_DT);	// NEXT(up) 
				else objCondition.LessThan("PR_DT", _Entity.PR_DT); // NEXT(dn)
			}
			else {		// F3切換後之NEXT(up)
				if(OrderByAsc) objCondition.GreaterThan("PR_DT", _Entity.P_DATA);
				else objCondition.LessThan("PR_DT", _Entity.P_DATA);
			}
			_CriteriaRetrieve.OrderBy("PR_DT", OrderByAsc);
			break;
		case "PREV":
			// 3.上一筆
			if(OrderByAsc) {	// PREV(up)
				objCondition.LessThan("PR_DT", _Entity.PR_DT); 
				_CriteriaRetrieve.OrderBy("PR_DT", !OrderByAsc); 
			}
			else {		// PREV(dn)
				objCondition.GreaterThan("PR_DT", _Entity.PR_DT); 
				_CriteriaRetrieve.OrderBy("PR_DT", !OrderByAsc);
			}
			break;
		case "CANCEL":
			// 4.取消
			_CriteriaRetrieve.OrderBy("PR_DT", OrderByAsc);
			break;
		case "LOOKUP":
			ZZTrace.Debug(ZFILE_NAME,"...LOOKUP_COLUMN_NAME...["+objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
			ZZTrace.Debug(ZFILE_NAME,"...LOOKUP_DATA...["+objEventArgs.Data["LOOKUP_DATA"]);
			string LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
			string LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
			// The column list is split on semicolons and each item becomes an Expression matched
			// against LOOKUP_DATA, inside a nested condition when the event data holds more than
			// one entry, otherwise on the main condition.
			LOOKUP_COLUMN_NAME = LOOKUP_COLUMN_NAME + ";";
			string[] items = LOOKUP_COLUMN_NAME.Split(';');
			for(int i=0;i<items.Length;i++) {
				string item = items[i];
				if(objEventArgs.Data.Count > 1) {
					Condition or = objCondition.NewCondition();
					or.Expression(item, LOOKUP_DATA);
				}
				else {
					objCondition.Expression(item, LOOKUP_DATA);
				}
			}

			_CriteriaRetrieve.OrderBy("PR_DT", OrderByAsc);
			break;
		case "ACTIVETAB": 
			// B.頁籤啟動檢查(ACTIVETAB)
			if(_Entity.PR_DT != "")
				objCondition.Equals("PR_DT", _Entity.PR_DT); 
			_CriteriaRetrieve.OrderBy("PR_DT", OrderByAsc);
			break;
		default: 
			// Codes not listed above behave like ACTIVETAB: exact PR_DT match when it is given,
			// otherwise the first row in order.
			if(_Entity.PR_DT != "")
				objCondition.Equals("PR_DT", _Entity.PR_DT); 
			_CriteriaRetrieve.OrderBy("PR_DT", OrderByAsc);
			break;
		}
		// Permission conditions are added to the same condition after the mode-specific filters.
		_DataPermission.AccessCondition(objCondition);
		
		// A non-empty PR_NO keeps navigation within that PR_NO.
		if(!Util.IsNullOrEmpty(_Entity.PR_NO)) {
			objCondition.Equals("PR_NO", _Entity.PR_NO);
		}

		List<PRVDTLMEntity> objEntitys;
		objEntitys = Trans.RetrieveEntitys<PRVDTLMEntity>(_CriteriaRetrieve); 
		ZZTrace.Debug(ZFILE_NAME,"...123456...["+objEntitys.Count);
		// Empty results: NEXT gives DataEOF, PREV gives DataBOF, and FIRST or LAST give DataBlank,
		// each returning early; LOOKUP and ACTIVETAB return the entity unchanged; CANCEL marks it
		// Verified; other codes leave it as it is.
		if(objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT") {		// 最後一筆
			_Entity.Exceptions.Add(new LogisticException("PR_DT", "DataEOF", "DataEOF")); 
			return _Entity;
		}
		else if(objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV") {	// 第一筆
			_Entity.Exceptions.Add(new LogisticException("PR_DT", "DataBOF", "DataBOF")); 
			return _Entity;
		}
		else if(objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST")) {
			_Entity.Exceptions.Add(new LogisticException("PR_DT", "DataBlank", "DataBlank")); 
			return _Entity;
		}
		else if(objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP") {
		}
		else if(objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB") {	
		}
		else if(objEntitys.Count == 0) {
			// 取消要保留原狀態
			if(objEventArgs.UDEF_CODE == "CANCEL") { 
				//取消不可為新增狀態.但因為查出值來維持更新態,因此一定要設為Verified狀態.
				_Entity.DATA_STATUS_CODE = "Verified";
			}
		}
		else {
			// Only the first row is copied, even when Top allows more.
			PRVDTLMEntity _Entity_s = objEntitys[0];
			ZZTrace.IXLELIN_DEBUG_LOG = true;
			_Entity.PR_NO = _Entity_s.PR_NO;
			_Entity.PR_DT = _Entity_s.PR_DT;
			_Entity.SERIAL_NO = _Entity_s.SERIAL_NO;
			_Entity.ITEM_NO = _Entity_s.ITEM_NO;
			_Entity.REQ_QTY = _Entity_s.REQ_QTY;
			_Entity.REQ_DATE = _Entity_s.REQ_DATE;
			_Entity.PR_RMKS = _Entity_s.PR_RMKS;

			// The U-prefixed fields are display copies of the stored audit and security columns.
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(_Entity_s.ZADD_DATE);
			_Entity.UZADD_USER = _Entity_s.ZADD_USER;
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(_Entity_s.ZCHG_DATE);
			_Entity.UZCHG_USER = _Entity_s.ZCHG_USER;

			_Entity.USECURITY_CODE1 = _Entity_s.ZSECURITY_CODE1;             
			_Entity.USECURITY_CODE2 = _Entity_s.ZSECURITY_CODE2;             
			_Entity.USECURITY_CODE3 = _Entity_s.ZSECURITY_CODE3;             
			_Entity.USECURITY_CODE4 = _Entity_s.ZSECURITY_CODE4;             
			_Entity.USECURITY_CODE5 = _Entity_s.ZSECURITY_CODE5;             
			_Entity.USECURITY_CODE6 = _Entity_s.ZSECURITY_CODE6; 
			
			ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);

			// Names and unit come from PARTBLM only when the item is found and verified; otherwise
			// they keep whatever the entity already held.
			if (!Util.IsNullOrEmpty(_Entity.ITEM_NO)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				_DataPermission.TABLE_NAME = "PARTBLM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
					if (oPARTBLMEntity.Verified == true)
					{
						// J010:預將名稱單位顯示在畫面
						_Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;
						_Entity.ITEM_NAME01 = oPARTBLMEntity.ITEM_NAME01;
						_Entity.ITEM_NAME02 = oPARTBLMEntity.ITEM_NAME02;
						_Entity.UOM_CODE = oPARTBLMEntity.UOM_CODE;
					}
					else
					{
					}
				}
				else
				{
				}
			}
			
			// Marks the entity as loaded from storage, so later actions treat it as an existing
			// row.
			_Entity.DATA_STATUS_CODE = "Verified";
		}

		return _Entity;
	}

	/// <summary>
	/// 新增資料
	/// </summary>
	/// <param name="_Entity"></param>
	/// <returns></returns>
	public UID08030BE AddNew(UID08030BE _Entity)
	{
		// Without ADDNEW right nothing is checked or written.
		if(!_DocsPermission.AccessRight("UID08030B", this.ZZLOGON_ID, "ADDNEW")) {
			_Entity.Exceptions.Add(new LogisticException("UID08030B", "NotAddnewRight", ""));
			return _Entity;
		}


		_Entity.ATVT_CODE = "ADDNEW";
		// J005:Verify
		_Entity = Verify(_Entity);
		if (_Entity.Exceptions.Count > 0) {
			return _Entity;
		}

		PRVDTLMEntity PRVDTLMEntity_n = new PRVDTLMEntity();
		// The key library, linked to this PR_NO, issues the new key: DT_NO replaces any PR_DT the
		// caller sent, and LAST_NO becomes SERIAL_NO.
		ZZHDKeyLib objZZHDKeyLib = new ZZHDKeyLib();
		// 啟動交易關鍵項目查庫             
		objZZHDKeyLib.Trans = Trans;
		objZZHDKeyLib.LNK_COLUMN("PR_NO", _Entity.PR_NO);
		objZZHDKeyLib.LNK_COLUMN_VALUE = _Entity.PR_NO;   
		objZZHDKeyLib.PREFIX_CODE = "UID08030B";
		objZZHDKeyLib.getSerial("PRVDTLM");
		int iSeqNo = objZZHDKeyLib.LAST_NO;
		_Entity.PR_DT = objZZHDKeyLib.DT_NO;

		// Loads by the generated PR_DT; if a verified row already exists, DataExist is reported
		// and nothing is saved.
		PRVDTLMEntity_n.PR_DT = _Entity.PR_DT;
		Trans.RetrieveEntity(PRVDTLMEntity_n);
		if(PRVDTLMEntity_n.Verified) {
			_Entity.Exceptions.Add(new LogisticException("PR_DT", "DataExist", _Entity.PR_DT));
			return _Entity;
		}

		PRVDTLMEntity_n.ZADD_DATE = DateTime.Now;
		PRVDTLMEntity_n.ZADD_USER = this.ZZLOGON_ID;
		// TABLE_NAME goes back to PRVDTLM, which Verify may have set to PARTBLM, before
		// DataAccessRight fills the ACCESS_AUTH values copied below.
		_DataPermission.TABLE_NAME = "PRVDTLM";
		_DataPermission.DataAccessRight();
		PRVDTLMEntity_n.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
		PRVDTLMEntity_n.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
		PRVDTLMEntity_n.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
		PRVDTLMEntity_n.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
		PRVDTLMEntity_n.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
		PRVDTLMEntity_n.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
		PRVDTLMEntity_n.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger  ("SECURITY_RIGHT");

		// ZCHG values are echoed as the new entity holds them; only the creation fields were set
		// above.
		_Entity.UZADD_DATE = _Convert.ToDateTimeString(PRVDTLMEntity_n.ZADD_DATE);
		_Entity.UZADD_USER = PRVDTLMEntity_n.ZADD_USER;
		_Entity.UZCHG_DATE = _Convert.ToDateTimeString(PRVDTLMEntity_n.ZCHG_DATE);
		_Entity.UZCHG_USER = PRVDTLMEntity_n.ZCHG_USER;

		_Entity.USECURITY_CODE1 = PRVDTLMEntity_n.ZSECURITY_CODE1;
		_Entity.USECURITY_CODE2 = PRVDTLMEntity_n.ZSECURITY_CODE2;
		_Entity.USECURITY_CODE3 = PRVDTLMEntity_n.ZSECURITY_CODE3;
		_Entity.USECURITY_CODE4 = PRVDTLMEntity_n.ZSECURITY_CODE4;
		_Entity.USECURITY_CODE5 = PRVDTLMEntity_n.ZSECURITY_CODE5;
		_Entity.USECURITY_CODE6 = PRVDTLMEntity_n.ZSECURITY_CODE6;

		PRVDTLMEntity_n.PR_NO = _Entity.PR_NO;
		PRVDTLMEntity_n.PR_DT = _Entity.PR_DT;
		PRVDTLMEntity_n.ITEM_NO = _Entity.ITEM_NO;
		PRVDTLMEntity_n.REQ_QTY = _Entity.REQ_QTY;
		PRVDTLMEntity_n.REQ_DATE = _Entity.REQ_DATE;
		PRVDTLMEntity_n.PR_RMKS = _Entity.PR_RMKS;
		// The same serial is stored on the row and echoed to the caller.
		PRVDTLMEntity_n.SERIAL_NO = iSeqNo;
		_Entity.SERIAL_NO = iSeqNo;

		// The row is saved before the PARTBLM lookup, so that lookup only fills display fields on
		// the returned entity.
		Trans.SaveChanges(PRVDTLMEntity_n);

		//PARTBLM
		ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);

		if (!Util.IsNullOrEmpty(_Entity.ITEM_NO)) {
			objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
			objRetrieveEntity.Top = 1;
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
			_DataPermission.TABLE_NAME = "PARTBLM";
			_DataPermission.AccessCondition(objCondition);

			objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
			ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
			if (objEntityContainer.Count > 0) {
				PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
				if (oPARTBLMEntity.Verified == true) {
					// J010:預將名稱單位顯示在畫面
					_Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;
					_Entity.ITEM_NAME01 = oPARTBLMEntity.ITEM_NAME01;
					_Entity.ITEM_NAME02 = oPARTBLMEntity.ITEM_NAME02;
					_Entity.UOM_CODE = oPARTBLMEntity.UOM_CODE;
				}
				else {
				}
			}
			else {
			}
		}

		// Marks the entity as stored, so the screen treats later actions on it as changes to an
		// existing row.
		_Entity.DATA_STATUS_CODE = "Verified";
		return _Entity;
	}

	/// <summary>
	/// 修改資料
	/// </summary>
	/// <param name="_Entity"></param>
	/// <returns></returns>
	public UID08030BE Update(UID08030BE _Entity)
	{
		// Without UPDATE right the method returns before any checks.
		if(!_DocsPermission.AccessRight("UID08030B", this.ZZLOGON_ID, "UPDATE")) {
			_Entity.Exceptions.Add(new LogisticException("UID08030B", "NotUpdateRight", ""));
			return _Entity;
		}

		_Entity.ATVT_CODE = "UPDATE";

		// J005:Verify
		if (_Entity.PR_DT == "") {
			_Entity.Exceptions.Add(new LogisticException("PR_DT", "DataMiss", "")); 
		}

		_Entity = Verify(_Entity);
		if (_Entity.Exceptions.Count > 0) {
			return _Entity;
		}
		// The row is found by PR_DT under UpdateCondition, so a row outside the user's update
		// scope is treated like a missing row and gives DataNotFd.
		objRetrieveEntity = new CriteriaRetrieve(typeof(PRVDTLMEntity));
		objCondition = objRetrieveEntity.NewCondition();
		objCondition.Equals("PR_DT", _Entity.PR_DT); //輸入之KEY值
		_DataPermission.TABLE_NAME = "PRVDTLM";
		_DataPermission.UpdateCondition(objCondition);

		EntityObject oEntity;
		

		oEntity = Trans.RetrieveEntity(objRetrieveEntity);
		if(oEntity != null) {
			PRVDTLMEntity oPRVDTLMEntity = (PRVDTLMEntity)oEntity;
			if(oPRVDTLMEntity.Verified == true) {
				// Only the change stamp is refreshed here; the creation stamp keeps its stored
				// value.
				oPRVDTLMEntity.ZCHG_DATE = DateTime.Now;
				oPRVDTLMEntity.ZCHG_USER = this.ZZLOGON_ID;

				// Only the fields below are taken from the input; SERIAL_NO, the creation fields and
				// the security codes keep their stored values.
				oPRVDTLMEntity.PR_NO = _Entity.PR_NO;
				oPRVDTLMEntity.PR_DT = _Entity.PR_DT;
				oPRVDTLMEntity.ITEM_NO = _Entity.ITEM_NO;
				oPRVDTLMEntity.REQ_QTY = _Entity.REQ_QTY;
				oPRVDTLMEntity.REQ_DATE = _Entity.REQ_DATE;
				oPRVDTLMEntity.PR_RMKS = _Entity.PR_RMKS;

				// Saved before the PARTBLM lookup, which only affects what is shown.
				Trans.SaveChanges(oPRVDTLMEntity);

				//PARTBLM
				ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);

				if (!Util.IsNullOrEmpty(_Entity.ITEM_NO)) {
					objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
					objRetrieveEntity.Top = 1;
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
					_DataPermission.TABLE_NAME = "PARTBLM";
					_DataPermission.AccessCondition(objCondition);

					objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
					ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
					if (objEntityContainer.Count > 0) {
						PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
						if (oPARTBLMEntity.Verified == true) {
							// J010:預將名稱單位顯示在畫面
							_Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;
							_Entity.ITEM_NAME01 = oPARTBLMEntity.ITEM_NAME01;
							_Entity.ITEM_NAME02 = oPARTBLMEntity.ITEM_NAME02;
							_Entity.UOM_CODE = oPARTBLMEntity.UOM_CODE;
						}
						else {
						}
					}
					else {
					}
				}

				// Stored audit and security values are echoed back for display after the save.
				_Entity.UZADD_DATE = _Convert.ToDateTimeString(oPRVDTLMEntity.ZADD_DATE);
				_Entity.UZADD_USER = oPRVDTLMEntity.ZADD_USER;
				_Entity.UZCHG_DATE = _Convert.ToDateTimeString(oPRVDTLMEntity.ZCHG_DATE);
				_Entity.UZCHG_USER = oPRVDTLMEntity.ZCHG_USER;

				_Entity.USECURITY_CODE1 = oPRVDTLMEntity.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2 = oPRVDTLMEntity.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3 = oPRVDTLMEntity.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4 = oPRVDTLMEntity.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5 = oPRVDTLMEntity.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6 = oPRVDTLMEntity.ZSECURITY_CODE6;
				_Entity.DATA_STATUS_CODE = "Verified";
			}//if(oPRVDTLMEntity.Verified == true)
			else {
				// A row that is returned but not verified is reported as not found, the same as no
				// row at all.
				_Entity.Exceptions.Add(new LogisticException("PR_DT", "DataNotFd", ""));
			}
		}//if(oEntity != null)
		else {
			_Entity.Exceptions.Add(new LogisticException("PR_DT", "DataNotFd", ""));
		}
		return _Entity;
	}

	/// <summary>
	/// 刪除資料
	/// </summary>
	/// <param name="_Entity"></param>
	/// <returns></returns>
	public UID08030BE Delete(UID08030BE _Entity)
	{
		// Without DELETE right nothing is looked up.
		if(!_DocsPermission.AccessRight("UID08030B", this.ZZLOGON_ID, "DELETE")) {
			_Entity.Exceptions.Add(new LogisticException("UID08030B", "NotDeleteRight", ""));
			return _Entity;
		}
	
		_Entity.ATVT_CODE = "DELETE";

		// J005:Verify
		if (_Entity.PR_DT == "") {
			_Entity.Exceptions.Add(new LogisticException("PR_DT", "DataMiss", "")); 
			return _Entity;
		}

		objRetrieveEntity = new CriteriaRetrieve(typeof(PRVDTLMEntity));
		objCondition = objRetrieveEntity.NewCondition();
		objCondition.Equals("PR_DT", _Entity.PR_DT); //輸入之KEY值
		// DeleteCondition limits the lookup to rows the user may delete, so others come back as
		// DataNotFd.
		_DataPermission.DeleteCondition(objCondition);

		EntityObject oEntity;

		oEntity = Trans.RetrieveEntity(objRetrieveEntity);
		if(oEntity != null) {
			if (oEntity.Verified == true) {
				// On success the entity comes back with no error; its fields and DATA_STATUS_CODE
				// are not changed.
				Trans.DeleteEntity(oEntity);
			}
			else {
				_Entity.Exceptions.Add(new LogisticException("PR_DT", "DataNotFd", ""));
				return _Entity;
			}
		}//if(oEntity != null)
		else {
			_Entity.Exceptions.Add(new LogisticException("PR_DT", "DataNotFd", ""));
		}
		return _Entity;
	}

	/// <summary>
	/// 客戶自訂之功能
	/// </summary>
	/// <param name="cMethod"></param>
	/// <param name="_Entity"></param>
	/// <returns></returns>
	public UID08030BE UserDefine(XEventArgs cMethod, UID08030BE _Entity)
	{
		// Returns the entity unchanged; whatever the caller placed in cMethod is not read.
		return _Entity;
	}
}}
