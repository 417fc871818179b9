/*
 * Maintains one record of the PRVHDTM table, keyed by PR_NO, for the form coded UID08030A. The
 * UID08030AM class handles permission checks, validation against lookup tables, defaulting, list
 * search, record navigation, add, update and delete. It also has an explosion routine that turns
 * the header's item into detail lines. The host must assign Trans, ZZLiveBlock and ZZLOGON_ID and
 * call Initialize first, because Initialize passes them to the helper objects the other methods
 * use. Every method reports problems by adding LogisticException entries to the entity's
 * Exceptions list and returns the same entity, so callers check Exceptions.Count to see whether it
 * worked.
 */
namespace Ixlelin.UserPanel {
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq ;

using Dot.StreamObject;

using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

using Ixlelin.Entity;
using Ixlelin.UserDefine;

public class UID08030AM : BLogic {

    /// <summary>
    /// Tag passed to ZZTrace.Debug so this class's trace lines can be told apart.
    /// </summary>
    const string ZFILE_NAME = "UID08030AM";
    const string IXLELIN_EDITION = "MIN";

    #region 變數宣告

    /// <summary>
    /// Together with objEntityContainer and objCondition, this is scratch state shared by every
    /// method, and each lookup overwrites it. AddNew and Update call Verify, which replaces all
    /// three, so never keep a reference to them across such a call.
    /// </summary>
    CriteriaRetrieve objRetrieveEntity ;
    List<EntityObject> objEntityContainer ;

    Condition objCondition ;

    #endregion

    #region 公用物件宣告

    /// <summary>
    /// Supplies default field values in Default. Its UID_CODE is set in the constructor and its
    /// context in Initialize.
    /// </summary>
    private ZZDefault objDefault = new ZZDefault();
    /// <summary>
    /// Adds row-level permission filters to query conditions. Its TABLE_NAME is mutable shared
    /// state: each call uses whatever table was last assigned, so every block here sets TABLE_NAME
    /// right before calling it.
    /// </summary>
    private ZZDataPermission _DataPermission = new ZZDataPermission();
    /// <summary>
    /// Answers the form-level ACCESS, ADDNEW, UPDATE and DELETE checks at the top of the public
    /// methods.
    /// </summary>
    private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
    /// <summary>
    /// Reads user settings; Retrieves uses it for the ZZOrderByAsc sort direction.
    /// </summary>
    private ZZSetting _Setting = new ZZSetting();
    /// <summary>
    /// Turns stored audit dates into the display strings put on the entity.
    /// </summary>
    private XConvert _Convert = new XConvert();

    #endregion
  
    /// <summary>
    /// 初始化建構子
    /// </summary>
    public UID08030AM() {
                // Ties default-value lookups to form UID08030A, the same code used in the
                // permission checks below.
                objDefault.UID_CODE = "UID08030A";
      
    }

    #region 系統進初始化方法

    /// <summary>
    /// Must run after the base class has Trans, ZZLiveBlock and ZZLOGON_ID and before any other
    /// method. Without it the helpers have no transaction or user context.
    /// </summary>
    public void Initialize() {

      objDefault.ZZLiveBlock = ZZLiveBlock;
      objDefault.Trans = Trans ;
      objDefault.ZZLOGON_ID = ZZLOGON_ID ;

      _Convert.ZZLiveBlock = ZZLiveBlock;
      _Convert.Trans = Trans;

      _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
      _DataPermission.Trans = this.Trans;
      // Sets the permission table to the header table before DataAccessRight, so the rights loaded
      // here are those of PRVHDTM.
      _DataPermission.TABLE_NAME = "PRVHDTM";
      _DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
      _DataPermission.DataAccessRight();

      _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
      _DocsPermission.Trans = this.Trans;
      
      _Setting.ZZLOGON_ID = ZZLOGON_ID ;
      _Setting.Trans = Trans ;

    }

    #endregion

    #region 查核方法

    /// <summary>
    /// Checks the header fields one by one and collects every failure rather than stopping at the
    /// first. ODTP_CODE, COMP_CODE and CTR_CODE are required. ITEM_NO and DEPT_CODE are checked
    /// only when given. Each code given is looked up in its master table, and on success it is
    /// replaced by the stored value.
    /// </summary>
    public UID08030AE Verify(UID08030AE _Entity) {
 // PR_NO must be non-null here, since Trim is called on it directly. Update and Delete later match
 // the trimmed value.
 _Entity.PR_NO = _Entity.PR_NO.Trim() ;

// An empty required code gets a DataMiss entry, and its lookup below is skipped.
if (Util.IsNullOrEmpty(_Entity.ODTP_CODE))
    _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", "")); 

if (Util.IsNullOrEmpty(_Entity.COMP_CODE))
    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataMiss", "")); 

if (Util.IsNullOrEmpty(_Entity.CTR_CODE))
    _Entity.Exceptions.Add(new LogisticException("CTR_CODE", "DataMiss", "")); 





        // Each lookup follows the same steps: fetch at most one row by the code, let the
        // permission object add its filter for that table, then check the result. A row hidden by
        // data permission is therefore reported as DataNotFd, the same as a missing one.
        if (!Util.IsNullOrEmpty( _Entity.ODTP_CODE)) {
            objRetrieveEntity = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
            objRetrieveEntity.Top = 1 ;
            objCondition = objRetrieveEntity.NewCondition() ;
            objCondition.Equals("ODTP_CODE",  _Entity.ODTP_CODE);

            // TABLE_NAME has to change before AccessCondition, or the filter of the previously
            // named table would be applied to this query.
            _DataPermission.TABLE_NAME = "ZUODTPTM";
            _DataPermission.AccessCondition(objCondition);

            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

            // No row means DataNotFd. A row that comes back but is not Verified is reported the
            // same way in the else branch.
            if (objEntityContainer.Count == 0) {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd",  _Entity.ODTP_CODE));
            } else {
                ZUODTPTMEntity objEntity = (ZUODTPTMEntity) objEntityContainer[0];
                if (objEntity.Verified) {
                    _Entity.ODTP_CODE = objEntity.ODTP_CODE;
                } else {
                    _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd",  _Entity.ODTP_CODE));
                }
            }
        }

        // Same lookup pattern, for the company code against ZNCOMPTM.
        if (!Util.IsNullOrEmpty( _Entity.COMP_CODE)) {
            objRetrieveEntity = new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
            objRetrieveEntity.Top = 1 ;
            objCondition = objRetrieveEntity.NewCondition() ;
            objCondition.Equals("COMP_CODE",  _Entity.COMP_CODE);

            _DataPermission.TABLE_NAME = "ZNCOMPTM";
            _DataPermission.AccessCondition(objCondition);

            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

            if (objEntityContainer.Count == 0) {
                _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd",  _Entity.COMP_CODE));
            } else {
                ZNCOMPTMEntity objEntity = (ZNCOMPTMEntity) objEntityContainer[0];
                if (objEntity.Verified) {
                    _Entity.COMP_CODE = objEntity.COMP_CODE;
                } else {
                    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd",  _Entity.COMP_CODE));
                }
            }
        }

        // Same lookup pattern, for the center code against CENTERM.
        if (!Util.IsNullOrEmpty( _Entity.CTR_CODE)) {
            objRetrieveEntity = new CriteriaRetrieve(typeof(CENTERMEntity));
            objRetrieveEntity.Top = 1 ;
            objCondition = objRetrieveEntity.NewCondition() ;
            objCondition.Equals("CTR_CODE",  _Entity.CTR_CODE);

            _DataPermission.TABLE_NAME = "CENTERM";
            _DataPermission.AccessCondition(objCondition);

            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

            if (objEntityContainer.Count == 0) {
                _Entity.Exceptions.Add(new LogisticException("CTR_CODE", "DataNotFd",  _Entity.CTR_CODE));
            } else {
                CENTERMEntity objEntity = (CENTERMEntity) objEntityContainer[0];
                if (objEntity.Verified) {
                    _Entity.CTR_CODE = objEntity.CTR_CODE;
                } else {
                    _Entity.Exceptions.Add(new LogisticException("CTR_CODE", "DataNotFd",  _Entity.CTR_CODE));
                }
            }
        }

        // ITEM_NO is optional; when given, it must exist in PARTBLM.
        if (!Util.IsNullOrEmpty( _Entity.ITEM_NO)) {
            objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
            objRetrieveEntity.Top = 1 ;
            objCondition = objRetrieveEntity.NewCondition() ;
            objCondition.Equals("ITEM_NO",  _Entity.ITEM_NO);

            _DataPermission.TABLE_NAME = "PARTBLM";
            _DataPermission.AccessCondition(objCondition);

            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

            if (objEntityContainer.Count == 0) {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd",  _Entity.ITEM_NO));
            } else {
                PARTBLMEntity objEntity = (PARTBLMEntity) objEntityContainer[0];
                if (objEntity.Verified) {
                    _Entity.ITEM_NO = objEntity.ITEM_NO;
                } else {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd",  _Entity.ITEM_NO));
                }
            }
        }

        // Runs the PARTBLM lookup a second time, using the ITEM_NO written back by the block
        // above.
        if (!Util.IsNullOrEmpty( _Entity.ITEM_NO)) {
            objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
            objRetrieveEntity.Top = 1 ;
            objCondition = objRetrieveEntity.NewCondition() ;
            objCondition.Equals("ITEM_NO",  _Entity.ITEM_NO);

            _DataPermission.TABLE_NAME = "PARTBLM";
            _DataPermission.AccessCondition(objCondition);

            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

            if (objEntityContainer.Count == 0) {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd",  _Entity.ITEM_NO));
            } else {
                PARTBLMEntity objEntity = (PARTBLMEntity) objEntityContainer[0];
                if (objEntity.Verified) {
                    _Entity.ITEM_NO = objEntity.ITEM_NO;
                } else {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd",  _Entity.ITEM_NO));
                }
            }
        }

        // The optional department code is checked against ZNDEPTBM.
        if (!Util.IsNullOrEmpty( _Entity.DEPT_CODE)) {
            objRetrieveEntity = new CriteriaRetrieve(typeof(ZNDEPTBMEntity));
            objRetrieveEntity.Top = 1 ;
            objCondition = objRetrieveEntity.NewCondition() ;
            objCondition.Equals("DEPT_CODE",  _Entity.DEPT_CODE);

            _DataPermission.TABLE_NAME = "ZNDEPTBM";
            _DataPermission.AccessCondition(objCondition);

            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

            if (objEntityContainer.Count == 0) {
                _Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataNotFd",  _Entity.DEPT_CODE));
            } else {
                ZNDEPTBMEntity objEntity = (ZNDEPTBMEntity) objEntityContainer[0];
                if (objEntity.Verified) {
                    _Entity.DEPT_CODE = objEntity.DEPT_CODE;
                } else {
                    _Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataNotFd",  _Entity.DEPT_CODE));
                }
            }
        }
        // The caller's instance is changed in place and returned, so callers may ignore the return
        // value or use it.
        return _Entity ;
    }

    /// <summary>
    /// Validates each entity in order. The new list holds the same instances, changed in place, and
    /// an empty input gives an empty list.
    /// </summary>
    public List<UID08030AE> Verify(List<UID08030AE> _Entitys) {
        List<UID08030AE> _Entitys1 = new List<UID08030AE>() ;

        foreach (UID08030AE _Entity in _Entitys ) {
            _Entitys1.Add(Verify(_Entity)) ;
        }
        return _Entitys1 ;
    }

    #endregion

    #region 預設資料填寫方法

    /// <summary>
    /// Passes each field through objDefault.getDefault together with its current value, so the
    /// default rules decide whether an existing value is kept or replaced. No database check is
    /// done here; Verify does that.
    /// </summary>
    public UID08030AE Default(UID08030AE _Entity) {
        
        _Entity.PR_NO = objDefault.getDefault("PR_NO",_Entity.PR_NO);
        _Entity.ODTP_XREV = objDefault.getDefault("ODTP_XREV",_Entity.ODTP_XREV);
        _Entity.ODTP_STATUS = objDefault.getDefault("ODTP_STATUS",_Entity.ODTP_STATUS);
        _Entity.ODTP_CODE = objDefault.getDefault("ODTP_CODE",_Entity.ODTP_CODE);
        _Entity.COMP_CODE = objDefault.getDefault("COMP_CODE",_Entity.COMP_CODE);
        _Entity.CTR_CODE = objDefault.getDefault("CTR_CODE",_Entity.CTR_CODE);
        _Entity.ITEM_NO = objDefault.getDefault("ITEM_NO",_Entity.ITEM_NO);
        _Entity.ASSM_NAME01 = objDefault.getDefault("ASSM_NAME01",_Entity.ASSM_NAME01);
        _Entity.UOM_CODE = objDefault.getDefault("UOM_CODE",_Entity.UOM_CODE);
        _Entity.ASSM_NAME02 = objDefault.getDefault("ASSM_NAME02",_Entity.ASSM_NAME02);
        _Entity.REQ_QTY = objDefault.getDefault("REQ_QTY",_Entity.REQ_QTY);
        _Entity.REQ_DATE = objDefault.getDefault("REQ_DATE",_Entity.REQ_DATE);
        _Entity.DEPT_CODE = objDefault.getDefault("DEPT_CODE",_Entity.DEPT_CODE);
        _Entity.PR_ODTP_RMKS = objDefault.getDefault("PR_ODTP_RMKS",_Entity.PR_ODTP_RMKS);
        return _Entity ;

    }

    /// <summary>
    /// Applies Default to each entity, returning a new list of the same instances.
    /// </summary>
    public List<UID08030AE> Default(List<UID08030AE> _Entitys) {
        List<UID08030AE> _Entitys1 = new List<UID08030AE>();
        foreach (UID08030AE _Entity in _Entitys) {
            _Entitys1.Add(Default(_Entity));
        }
        return _Entitys1;
    }

    #endregion
    
    #region 搜尋方法

    /// <summary>
    /// Runs the form's list query QID08030A and loads the rows into a Wxf grid. For each row it
    /// also builds a PK_DATA string that identifies the row's primary key.
    /// </summary>
    public UID08030AE Search(XEventArgs objEventArgs, UID08030AE _Entity) {
        // Without ACCESS right the entity comes back with a NotAccessRight entry and no grid.
        if (!_DocsPermission.AccessRight("UID08030A", ZZLOGON_ID, "ACCESS" )) {
            _Entity.Exceptions.Add(new LogisticException("UID08030A", "NotAccessRight","")); 
            return _Entity ;
        }

        ZZSQLStatement objSQL = new ZZSQLStatement(); 

        objSQL.Trans = this.Trans ;
        objSQL.UID_CODE = "UID08030A"; 
        objSQL.ZZLiveBlock = this.ZZLiveBlock ;

        // One row more than the page size is requested, so the caller can tell that more rows
        // exist beyond the page shown.
        objSQL.Restrict = objEventArgs.Top + 1;   //比顯示的數量多1

        // Process loads the statement for QID08030A into objSQL.oZZQLite, which must happen before
        // the where clauses are added to it.
        objSQL.Process("QID08030A");

        ZZQLite objSps = objSQL.oZZQLite;

        // Up to three filter pairs come from the event data, keys T1/V1 through T3/V3. Make then
        // builds the final SQL text, and it must run last.
        objSps.AddXWhereClause("",   objEventArgs.Data["T1"], objEventArgs.Data["V1"]) ;
        objSps.AddXWhereClause("",   objEventArgs.Data["T2"], objEventArgs.Data["V2"]) ;
        objSps.AddXWhereClause("",   objEventArgs.Data["T3"], objEventArgs.Data["V3"]) ;
        objSps.Make();

        #region 兜回傳物件

        // The cursor is limited to the same Top + 1 rows as the statement.
        QueryRows objRows = new QueryRows(Trans) ;

        objRows.CommandText = objSps.SQLStatement;

        objRows.Top = objEventArgs.Top + 1;
        objRows.Open();   //開啟 cursor

        // The grid's columns are declared from the query's attribute mappings, between
        // XDeclareStart and XDeclareFinal, before any row is added.
        Wxf objWxf = new Wxf() ;

        objWxf.XDeclareStart();

        foreach (AttributeMapping objAtrr in objSps.AttributeMappings) {
            objWxf.XDeclare(objAtrr);
        }

        objWxf.XDeclareFinal();

        // Reads column metadata for each table and column so that primary-key columns can be
        // picked out while rows are copied.
        ZZCOLUMN objColumn = new ZZCOLUMN();
        objColumn.Trans = this.Trans ;
        
        string sPK_DATA ;

        #region 先將整批要回傳的內容先讀到陣列裏查核PK 

        // Every row of the cursor, up to the Top + 1 limit, is copied into the grid.
        while (!objRows.EOF) {
           sPK_DATA = "";
            objWxf.AddNew();

            int iCntx = 0;
            object tempObj ;
            //讀出單筆記錄 

            foreach (AttributeMapping objAtrr in objSps.AttributeMappings) {
                 // Values are read by position, so the cursor's column order must match the order
                 // of AttributeMappings.
                 tempObj = objRows[iCntx];

                objWxf[objAtrr.Name] = tempObj;

                objColumn.getDefault(objAtrr.TableName, objAtrr.ColumnName);

                // Each primary-key column adds Base64("COLUMN=value"), joined with "|". For
                // example, a single key PR_NO with value 42 gives the Base64 of "PR_NO=42" and no
                // separator.
                if (objColumn.PK_COLUMN_BIT) {
                    if (sPK_DATA != "") sPK_DATA += "|";
                    sPK_DATA += ZZGeneral.Base64Encoder(objAtrr.ColumnName + "=" + tempObj);  
                }
                iCntx++;
            }
            objWxf.PK_DATA = sPK_DATA;
            objWxf.Update() ;
            
           objRows.MoveNext();
        }
        // The cursor is closed only after all rows are read; an exception inside the loop would
        // skip this line.
        objRows.Close();
        #endregion

        _Entity.Wxf = objWxf;

        #endregion
        return _Entity ;
    }

    #endregion

    #region 檢索方法

    /// <summary>
    /// Loads one header record for form navigation. UDEF_CODE picks how PR_NO is filtered and
    /// sorted, the first matching row is copied onto the entity, and an empty result is reported
    /// according to the navigation code.
    /// </summary>
    public UID08030AE Retrieves(XEventArgs objEventArgs, UID08030AE _Entity) {
        if (!_DocsPermission.AccessRight("UID08030A", ZZLOGON_ID, "ACCESS" )) {
            _Entity.Exceptions.Add(new LogisticException("UID08030A", "NotAccessRight","")); 
            return _Entity ;
        }

        List<UID08030AE> _Entitys = new List<UID08030AE>() ;

        objRetrieveEntity = new CriteriaRetrieve(typeof(PRVHDTMEntity));

        // Uses the caller's Top, but only eData[0] is used further down.
        objRetrieveEntity.Top = objEventArgs.Top ;

        objCondition = objRetrieveEntity.NewCondition();

        // Sort direction comes from the ZZOrderByAsc setting, read with "YES" as its default. Each
        // case below flips comparisons and order so that navigation still moves the right way.
        bool bOrderAsc = _Setting.getBoolean("ZZOrderByAsc","YES");

        string sColumnName ;
        string sContent ;
        string sLookupColumn ;
        Condition childCondition ;
        
        List<PRVHDTMEntity> eData;
        PRVHDTMEntity objData ;

        switch(objEventArgs.UDEF_CODE) {
  
                // FIRST sorts in the configured direction, so the first row is the first record.
                case "FIRST" :
                   objRetrieveEntity.OrderBy("PR_NO", bOrderAsc);
                   break;

                // LAST reverses the order, so the first row returned is the last record.
                case "LAST" :
                    objRetrieveEntity.OrderBy("PR_NO", !bOrderAsc); 
                   break;

                // NEXT starts after P_DATA when it is set, otherwise after the current PR_NO,
                // keeping the configured order so the nearest following record comes first.
                case "NEXT" :
                    if (_Entity.P_DATA == "") {
                        if (bOrderAsc) {                            
                            objCondition.GreaterThan("PR_NO",_Entity.PR_NO) ; 
                        } else {
                            objCondition.LessThan("PR_NO",_Entity.PR_NO) ; 
                        }
                    } else {
                        if (bOrderAsc) {                            
                            objCondition.GreaterThan("PR_NO",_Entity.P_DATA) ; 
                        } else {
                            objCondition.LessThan("PR_NO",_Entity.P_DATA) ; 
                        }
                    }    
                    objRetrieveEntity.OrderBy("PR_NO", bOrderAsc); 
                     break;

                // PREV filters to keys before the current one and reverses the order so that the
                // nearest one comes first. For example, ascending from PR003 with PR001 and PR002
                // present: PR_NO < PR003, sorted descending, gives PR002.
                case "PREV" :
                    if (bOrderAsc) {                            
                        objCondition.LessThan("PR_NO",_Entity.PR_NO) ;
                    } else {
                        objCondition.GreaterThan("PR_NO",_Entity.PR_NO) ;
                    }
                    objRetrieveEntity.OrderBy("PR_NO", !bOrderAsc); 
                    break;

                // CANCEL adds no filter and sorts in the configured order.
                case "CANCEL" :
                   objRetrieveEntity.OrderBy("PR_NO", bOrderAsc);
                     break;

                // LOOKUP matches LOOKUP_DATA against one or more columns given in
                // LOOKUP_COLUMN_NAME, separated by ";".
                case "LOOKUP" :
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

                    sColumnName = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    sContent = objEventArgs.Data["LOOKUP_DATA"];

                    // A trailing ";" is added before splitting, so "A;B" becomes "A;B;" and splits
                    // into three parts: "A", "B" and an empty last element. The loop visits all
                    // three.
                    sColumnName += ";" ;
                    string[] sColumnNames = sColumnName.Split(';') ;

                    int i ;
                    for (i = 0 ; i < sColumnNames.Length ; i++ ) {
                        sLookupColumn = sColumnNames[i];
                        // With more than one entry in the event data, each column expression goes
                        // into its own child condition. Otherwise the expressions are added
                        // directly to the main condition.
                        if (objEventArgs.Data.Count > 1) {
                            childCondition = objCondition.NewCondition();
                            childCondition.Expression(sLookupColumn, sContent);
                        } else {
                            objCondition.Expression(sLookupColumn, sContent);
                        }
                    }
                    objRetrieveEntity.OrderBy("PR_NO", bOrderAsc); 
                   break;

                // ACTIVETAB, like the default case, filters on the exact PR_NO only when one is
                // given. With an empty PR_NO it takes the first record in sort order.
                case "ACTIVETAB" :
                    if (_Entity.PR_NO != "") {
                        objCondition.Equals("PR_NO",_Entity.PR_NO) ;                                           
                    }
                    objRetrieveEntity.OrderBy("PR_NO", bOrderAsc); 
                    break;

                default : 
                    if (_Entity.PR_NO != "") {
                        objCondition.Equals("PR_NO",_Entity.PR_NO) ;                            
                    }
                    objRetrieveEntity.OrderBy("PR_NO", bOrderAsc); 
                    break;
    }

         // The data-permission filter is added to whatever the switch built. It uses the
         // TABLE_NAME last assigned to _DataPermission: Initialize sets it to PRVHDTM, and the
         // lookups in Verify and below change it.
         _DataPermission.AccessCondition(objCondition);
         eData = Trans.RetrieveEntitys<PRVHDTMEntity>(objRetrieveEntity);

        ZZTrace.Debug(ZFILE_NAME, "...123456..." + "[" + eData.Count);

        // What an empty result returns depends on the code: NEXT gives DataEOF, PREV gives
        // DataBOF, FIRST and LAST give DataBlank. LOOKUP and ACTIVETAB return the entity unchanged
        // with no entry, and the remaining codes mark it Verified only for CANCEL.
        if (eData.Count == 0 && objEventArgs.UDEF_CODE == "NEXT" ) {
              _Entity.Exceptions.Add(new LogisticException("PR_NO","DataEOF","DataEOF"));
            return _Entity ;
        } else if (eData.Count == 0 && objEventArgs.UDEF_CODE == "PREV" ) {
              _Entity.Exceptions.Add(new LogisticException("PR_NO", "DataBOF", "DataBOF"));
            return _Entity ;
        }else if (eData.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST") ) {
              _Entity.Exceptions.Add(new LogisticException("PR_NO", "DataBlank", "DataBlank"));
            return _Entity ;
        } else if (eData.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP" ) {
        } else if (eData.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB" ) {
        } else if (eData.Count == 0) {
            if (objEventArgs.UDEF_CODE == "CANCEL") {
                _Entity.DATA_STATUS_CODE = "Verified";
            }
        } else {
            // Only the first row is used, so the ordering chosen above decides which record is
            // returned.
            objData  = eData[0];

            // Turns on the trace flag before the ITEM_NO trace call below.
            ZZTrace.IXLELIN_DEBUG_LOG = true ;

            _Entity.PR_NO = objData.PR_NO;
            _Entity.ODTP_XREV = objData.ODTP_XREV;
            _Entity.ODTP_STATUS = objData.ODTP_STATUS;
            _Entity.ODTP_CODE = objData.ODTP_CODE;
            _Entity.COMP_CODE = objData.COMP_CODE;
            _Entity.CTR_CODE = objData.CTR_CODE;
            _Entity.ITEM_NO = objData.ITEM_NO;
            _Entity.REQ_QTY = objData.REQ_QTY;
            _Entity.REQ_DATE = objData.REQ_DATE;
            _Entity.DEPT_CODE = objData.DEPT_CODE;
            _Entity.PR_ODTP_RMKS = objData.PR_ODTP_RMKS;
            // Audit dates are turned into display strings; the users, security codes and stored
            // fields are copied as they are.
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objData.ZADD_DATE);
            _Entity.UZADD_USER = objData.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objData.ZCHG_DATE);
            _Entity.UZCHG_USER = objData.ZCHG_USER;
            _Entity.USECURITY_CODE1 = objData.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objData.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objData.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objData.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objData.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objData.ZSECURITY_CODE6;

                            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
                // When an item is set, the item's names and unit are filled in from PARTBLM. A
                // missing or unverified item leaves these fields as they were, with no exception.
                if (!Util.IsNullOrEmpty(_Entity.ITEM_NO)) {
                    objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                    objRetrieveEntity.Top = 1 ;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

                    _DataPermission.TABLE_NAME = "PARTBLM";
                    _DataPermission.AccessCondition(objCondition);
                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                        ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
                    if (objEntityContainer.Count > 0) {
                        PARTBLMEntity objEntity1 = (PARTBLMEntity)objEntityContainer[0];
                        if (objEntity1.Verified) {
                            _Entity.ITEM_NO = objEntity1.ITEM_NO;
                            _Entity.ASSM_NAME01 = objEntity1.ITEM_NAME01;
                            _Entity.ASSM_NAME02 = objEntity1.ITEM_NAME02;
                            _Entity.UOM_CODE = objEntity1.UOM_CODE;
                        }
                    }
                }

            // Set only when a record was found and copied.
            _Entity.DATA_STATUS_CODE = "Verified";
        }

        return _Entity ;
    }

    #endregion

    #region 新增方法

    /// <summary>
    /// Creates a header: checks the ADDNEW right, runs Verify, gets a new PR_NO from the key
    /// generator, and stops if that key already exists. It then stamps audit and security data,
    /// saves with status Draft and fills in the item details for display.
    /// </summary>
    public UID08030AE AddNew(UID08030AE _Entity) {
        if (!_DocsPermission.AccessRight("UID08030A", ZZLOGON_ID, "ADDNEW" )) {
            _Entity.Exceptions.Add(new LogisticException("UID08030A", "NotAddnewRight","")); 
            return _Entity ;
        } 

        // Set before Verify, which receives the entity with this code already in place.
        _Entity.ATVT_CODE = "ADDNEW";
        _Entity = Verify(_Entity);
        // Any validation failure stops here, before a key is generated.
        if (_Entity.Exceptions.Count > 0) return _Entity;

        PRVHDTMEntity objEntity = new PRVHDTMEntity();


        // The new number comes from the company, order type and the fixed class "PR". Any PR_NO
        // the caller supplied is replaced.
        ZZHDKeyLib objZZHDKeyLib = new ZZHDKeyLib();
        objZZHDKeyLib.Trans = Trans;
        objZZHDKeyLib.COMP_CODE = _Entity.COMP_CODE;
        objZZHDKeyLib.ODTP_CODE = _Entity.ODTP_CODE;
        objZZHDKeyLib.ODTP_CLASS_CODE = "PR"; 
        objZZHDKeyLib.Process();

        _Entity.PR_NO = objZZHDKeyLib.ORD_NO;

        // Fetching by the new key: a Verified result means the number is already taken, so nothing
        // is saved and DataExist is returned.
        objEntity.PR_NO = _Entity.PR_NO;
        Trans.RetrieveEntity(objEntity);

        if (objEntity.Verified) {
            //		判斷是否已存在
            _Entity.Exceptions.Add(new LogisticException("PR_NO", "DataExist", _Entity.PR_NO));
            return _Entity ;
        }

        objEntity.ZADD_DATE = DateTime.Now;
        objEntity.ZADD_USER = ZZLOGON_ID;

        // TABLE_NAME is reset to PRVHDTM because Verify left it on a lookup table. Without this,
        // the rights loaded below would belong to that table.
        _DataPermission.TABLE_NAME = "PRVHDTM";
        _DataPermission.DataAccessRight();

        // The new row gets the user's six security codes and security right from the header
        // table's access rights.
        objEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
        objEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
        objEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
        objEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
        objEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
        objEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
        objEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

        // The audit and security values are copied back to the entity before saving, so the caller
        // sees what was stamped.
        _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
        _Entity.UZADD_USER = objEntity.ZADD_USER;
        _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
        _Entity.UZCHG_USER = objEntity.ZCHG_USER;
        _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
        _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
        _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
        _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
        _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
        _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;

        // Only stored columns are copied. ASSM_NAME01, ASSM_NAME02 and UOM_CODE are not part of
        // the header row.
        objEntity.PR_NO = _Entity.PR_NO;
        objEntity.ODTP_XREV = _Entity.ODTP_XREV;
        objEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
        objEntity.ODTP_CODE = _Entity.ODTP_CODE;
        objEntity.COMP_CODE = _Entity.COMP_CODE;
        objEntity.CTR_CODE = _Entity.CTR_CODE;
        objEntity.ITEM_NO = _Entity.ITEM_NO;
        objEntity.REQ_QTY = _Entity.REQ_QTY;
        objEntity.REQ_DATE = _Entity.REQ_DATE;
        objEntity.DEPT_CODE = _Entity.DEPT_CODE;
        objEntity.PR_ODTP_RMKS = _Entity.PR_ODTP_RMKS;

        // New headers always start as Draft, replacing the ODTP_STATUS copied two lines above.
        _Entity.ODTP_STATUS = "Draft";
        objEntity.ODTP_STATUS = _Entity.ODTP_STATUS;

        // The item lookup runs after saving and changes only the returned entity, not the saved
        // row.
        Trans.SaveChanges(objEntity);
            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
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
                    PARTBLMEntity objEntity1 = (PARTBLMEntity)objEntityContainer[0];
                    if (objEntity1.Verified)
                    {
                        _Entity.ITEM_NO = objEntity1.ITEM_NO;
                        _Entity.ASSM_NAME01 = objEntity1.ITEM_NAME01;
                        _Entity.ASSM_NAME02 = objEntity1.ITEM_NAME02;
                        _Entity.UOM_CODE = objEntity1.UOM_CODE;
                    }
                }
            }



        // Reached only after a successful save.
        _Entity.DATA_STATUS_CODE = "Verified";

        return _Entity ;
    }

    #endregion

    #region 更新方法

    /// <summary>
    /// Rewrites an existing header. It checks the UPDATE right and runs Verify, then loads the row
    /// through the permission object's update filter, copies the editable fields onto it, saves,
    /// and returns the refreshed audit and item data.
    /// </summary>
    public UID08030AE Update(UID08030AE _Entity) {
        if (!_DocsPermission.AccessRight("UID08030A", ZZLOGON_ID, "UPDATE" )) {
            _Entity.Exceptions.Add(new LogisticException("UID08030A", "NotUpdateRight","")); 
            return _Entity ;
        } 

        _Entity.ATVT_CODE = "UPDATE";
        // An empty PR_NO is recorded, but Verify still runs so that all problems are reported
        // together before the early return.
        if (_Entity.PR_NO == "") _Entity.Exceptions.Add(new LogisticException("PR_NO", "DataMiss", "")); 
        _Entity = Verify(_Entity);
        if (_Entity.Exceptions.Count > 0) return _Entity;


            // UpdateCondition is applied with TABLE_NAME reset to PRVHDTM. A row the user may not
            // update is therefore not found and is reported as DataNotFd.
            objRetrieveEntity = new CriteriaRetrieve(typeof(PRVHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition() ;
            objCondition.Equals("PR_NO", _Entity.PR_NO);
            _DataPermission.TABLE_NAME = "PRVHDTM";
            _DataPermission.UpdateCondition(objCondition);

        // Both a null result and an unverified row lead to DataNotFd below.
        EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity) ;

        if (objEntity != null) {
            PRVHDTMEntity objData = (PRVHDTMEntity) objEntity;
            if (objEntity.Verified) {

                // Only the change stamp is set. The creation stamp and security codes of the
                // stored row are kept.
                objData.ZCHG_DATE = DateTime.Now;
                objData.ZCHG_USER = ZZLOGON_ID;

                objData.PR_NO = _Entity.PR_NO;
                objData.ODTP_XREV = _Entity.ODTP_XREV;
                objData.ODTP_STATUS = _Entity.ODTP_STATUS;
                objData.ODTP_CODE = _Entity.ODTP_CODE;
                objData.COMP_CODE = _Entity.COMP_CODE;
                objData.CTR_CODE = _Entity.CTR_CODE;
                objData.ITEM_NO = _Entity.ITEM_NO;
                objData.REQ_QTY = _Entity.REQ_QTY;
                objData.REQ_DATE = _Entity.REQ_DATE;
                objData.DEPT_CODE = _Entity.DEPT_CODE;
                objData.PR_ODTP_RMKS = _Entity.PR_ODTP_RMKS;

                    // The item lookup after saving only fills the display fields on the entity.
                    Trans.SaveChanges(objData);
                    ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
                    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
                    {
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
                            PARTBLMEntity objEntity1 = (PARTBLMEntity)objEntityContainer[0];
                            if (objEntity1.Verified)
                            {
                                _Entity.ITEM_NO = objEntity1.ITEM_NO;
                                _Entity.ASSM_NAME01 = objEntity1.ITEM_NAME01;
                                _Entity.ASSM_NAME02 = objEntity1.ITEM_NAME02;
                                _Entity.UOM_CODE = objEntity1.UOM_CODE;
                            }
                        }
                    }

                // Audit and security values are read from the saved row, so the caller sees the
                // new change stamp.
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(objData.ZADD_DATE);
                _Entity.UZADD_USER = objData.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objData.ZCHG_DATE);
                _Entity.UZCHG_USER = objData.ZCHG_USER;
                _Entity.USECURITY_CODE1 = objData.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objData.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objData.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objData.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objData.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objData.ZSECURITY_CODE6;

                _Entity.DATA_STATUS_CODE = "Verified";


            } else {
                // A PR_NO the update filter excludes cannot be told apart from one that does not
                // exist.
                _Entity.Exceptions.Add(new LogisticException("PR_NO", "DataNotFd", ""));
            }   
        } else {
            _Entity.Exceptions.Add(new LogisticException("PR_NO", "DataNotFd", ""));
        }

        return _Entity ;
    }

    #endregion

    #region 刪除方法

    /// <summary>
    /// Deletes a header and then every PRVDTLM detail row with the same PR_NO. It checks the DELETE
    /// right and requires PR_NO.
    /// </summary>
    public UID08030AE Delete(UID08030AE _Entity) {
        if (!_DocsPermission.AccessRight("UID08030A", ZZLOGON_ID, "DELETE" )) {
            _Entity.Exceptions.Add(new LogisticException("UID08030A", "NotDeleteRight","")); 
            return _Entity;
        }

        _Entity.ATVT_CODE = "DELETE";
        // Returns at once without PR_NO; no validation is done on delete.
        if (_Entity.PR_NO == "") {
            _Entity.Exceptions.Add(new LogisticException("PR_NO", "DataMiss", ""));
            return _Entity;
        }



        objRetrieveEntity = new CriteriaRetrieve(typeof(PRVHDTMEntity));
        objCondition = objRetrieveEntity.NewCondition() ;
        objCondition.Equals("PR_NO", _Entity.PR_NO);
            // The delete filter is added to the header lookup, so a row the user may not delete is
            // reported as DataNotFd. It uses the TABLE_NAME the permission object last held.
            _DataPermission.DeleteCondition(objCondition);

        EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity) ;

        if (objEntity != null) {
            if (objEntity.Verified) {
                // The header is deleted first. The detail rows are then fetched by PR_NO and
                // deleted one by one.
                Trans.DeleteEntity(objEntity);

                //此時處理 related-file delete

                CriteriaRetrieve childRetrieveEntity1 = new CriteriaRetrieve(typeof(PRVDTLMEntity));
                // The detail query uses only the PR_NO equality, so every detail row of this
                // header is removed.
                objCondition = childRetrieveEntity1.NewCondition();
                objCondition.Equals("PR_NO", _Entity.PR_NO);
                List<EntityObject> childEntityContainer1 = Trans.RetrieveEntitys(childRetrieveEntity1);

                        for (int i = 0; i < childEntityContainer1.Count; i++) {
                            Trans.DeleteEntity(childEntityContainer1[i]);
                        }

                //end related-file delete

            } else {
                // Both branches report DataNotFd with an empty value; this one returns early and
                // the null branch falls through to the same return.
                _Entity.Exceptions.Add(new LogisticException("PR_NO", "DataNotFd", ""));
                return _Entity;
            }   
        } else {
            _Entity.Exceptions.Add(new LogisticException("PR_NO", "DataNotFd", ""));
        }

        return _Entity ;
    }

    #endregion

    #region 個人需求方法

    /// <summary>
    /// 物料展開時值回傳
    /// </summary>
    /// <param name="_Entity"></param>
    /// <returns></returns>
    public UID08030AE UserDefine(XEventArgs cMethod, UID08030AE _Entity) {

        // Expands the header item at the required quantity through XExplosion. Each resulting row
        // whose INDENT_SERIAL is not "0." is saved as a detail line through the detail form's own
        // AddNew.
        XExplosion objExplosion = new XExplosion();

        objExplosion.REQ_QTY = _Entity.REQ_QTY;
        objExplosion.ITEM_NO = _Entity.ITEM_NO;

        objExplosion.Process();
        int pCntx = 0;

        foreach (VContexts objMaterials in objExplosion.Purchase) {
		    // Rows with INDENT_SERIAL "0." are skipped; all other rows become detail lines.
		    if (objMaterials.getValue("INDENT_SERIAL") != "0.") {
                // A new detail handler is made for each row and set up like this class: context
                // first, then Initialize, before AddNew.
                UID08030BM objUID08030B = new UID08030BM();
                UID08030BE objUID08030BE = new UID08030BE();
            
                objUID08030B.Trans = this.Trans;
                objUID08030B.ZZLiveBlock = ZZLiveBlock;
                objUID08030B.ZZLOGON_ID = ZZLOGON_ID;
                objUID08030B.Initialize();
                
                objUID08030BE.PR_NO = _Entity.PR_NO;
                objUID08030BE.PR_DT = "";            
                // SERIAL_NO is passed as 0 and PR_DT as empty; the required date comes from the
                // header and the quantity from REQ_QTY_WASTAGE.
                objUID08030BE.SERIAL_NO = 0;
                objUID08030BE.ITEM_NO = objMaterials.getValue("ITEM_NO");                        
                objUID08030BE.REQ_DATE = _Entity.REQ_DATE;
                objUID08030BE.REQ_QTY = objMaterials.getDecimal("REQ_QTY_WASTAGE");
                    
                // Failures from each detail AddNew are added to the header entity's Exceptions,
                // and the loop goes on with the next row.
                _Entity.Exceptions.AddRange(objUID08030B.AddNew(objUID08030BE).Exceptions);
                pCntx ++ ;
            }
        }

        // Commits when at least one detail AddNew was attempted, whether or not any of them
        // reported exceptions. With no qualifying rows, nothing is committed here.
        if (pCntx > 0) {
            Trans.Commit();
        }

        return _Entity;      
    }



    #endregion

}
}
