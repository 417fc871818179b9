/*
 * Drives one data-entry screen that pairs a record form with a paged grid and a quick-search
 * lookup. OnInit must run first: it binds status data to the HTTP context, opens the shared
 * StreamContext, and builds the window's panels, lookup, form controls, custom-defined fields,
 * optional audit captions and grid. setValue copies control text into the entity and getValue
 * copies the entity back into the controls and panel values. Render builds the toolbars from the
 * entity's data status, pushes the view status and stage codes into the status data, window and
 * grid, applies any quick-search filter to the grid, and writes the window's HTML.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Each control is a field created with the instance, so setValue and getValue can touch the
	/// same objects OnInit configures; the entity in _UID08030AEntity is the only data carrier
	/// between these methods and the caller.
	/// </summary>
	public class UID08030AV
	{
		/// <summary>
		/// Source tag passed to every ZZTrace call in this class.
		/// </summary>
		private const string ZFILE_NAME = "UID08030AV";
		/// <summary>
		/// Passed to the grid panel as ZZMUKI_EDITION during OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";
		//**********************************************************************************************************************
		public List<LogisticException> Exceptions = new List<LogisticException>();
		/// <summary>
		/// Replaced in OnInit by the panels that dbTab builds, so keyed writes in getValue and
		/// Render land on that set once OnInit has run.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		/// <summary>
		/// Receives Trans in OnInit and decides whether the audit and security captions are added
		/// to the form.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		private XForm oXForm;
		/// <summary>
		/// Key/value status store bound to the HTTP context in OnInit; setValue reads IsPostBack
		/// from it and Render writes the view status and stage codes back into it.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		private WebLookup _WebLookup = new WebLookup();
		private WebOption _WebOption = new WebOption();
		/// <summary>
		/// Created in OnInit from DbName and shared by the converter, captions, panels, lookup,
		/// toolbars and grid, so it is null until OnInit runs.
		/// </summary>
		private StreamContext Trans;
		private Window oWindow = new Window();
		private WebBTNS objWebBTNS = new WebBTNS();
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		/// <summary>
		/// These captions reach the form only when the SECURITY_CODE access right is granted in
		/// OnInit, yet getValue fills their Text in every case.
		/// </summary>
		private WebCaption objPRVHDTM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objPRVHDTM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objPRVHDTM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objPRVHDTM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objPRVHDTM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objPRVHDTM_USECURITY_CODE6 = new WebCaption();
		private WebCaption objPRVHDTM_UZADD_DATE = new WebCaption();
		private WebCaption objPRVHDTM_UZADD_USER = new WebCaption();
		private WebCaption objPRVHDTM_UZCHG_DATE = new WebCaption();
		private WebCaption objPRVHDTM_UZCHG_USER = new WebCaption();
		private WebCaption objPRVHDTM_USECURITY_RIGHT = new WebCaption();
		private WebCaption objPRVHDTM_USTAGE_CODE = new WebCaption();
		/// <summary>
		/// Always added to the form, with STATUS_CODE HIDDEN.
		/// </summary>
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		/// <summary>
		/// Always added through AuthObject, outside the access-right check, and its text is fixed
		/// in OnInit.
		/// </summary>
		private WebCaption objPRVHDTM_XUID_CODE = new WebCaption();
				
		/// <summary>
		/// Collects every control built from a custom-defined field row in OnInit; the same
		/// controls are also added to the form.
		/// </summary>
		private List<AComponent> _ZZCDFElect = new List<AComponent>();
		//**********************************************************************************************************************


		private string _ATVT_CODE = "";
		/// <summary>
		/// Key for captions, panel values, permissions, toolbars and the grid; OnInit sets it again
		/// to the same value, while getValue and Render use the literal directly.
		/// </summary>
		private string UID_CODE = "UID08030A";
		private string _DbName = "";
		/// <summary>
		/// Exposed through DATA_STATUS_CODE; the toolbars in Render read the entity's
		/// DATA_STATUS_CODE, not this field.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";
		private string _LOGON_LANG = "";
		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "";
		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";
		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private string _ZZEventArgs = "";
		private string _ZZLOGON_ID = "";
		/// <summary>
		/// Gets the live block and Trans in OnInit and converts values both ways between control
		/// text and entity fields.
		/// </summary>
		private XConvert _Convert = new XConvert();
		private ZZCaptions _Captions = new ZZCaptions();
        /// <summary>
        /// Filled by setValue from the controls and read by getValue and Render; the Entity
        /// property can swap it for another instance.
        /// </summary>
        private UID08030AE _UID08030AEntity = new UID08030AE();
		/// <summary>
		/// Editable controls; each is named and laid out in OnInit and mapped to one entity field
		/// in setValue and getValue.
		/// </summary>
		private WebTextBox objPRVHDTM_PR_NO = new WebTextBox();
		private WebDigitBox objPRVHDTM_ODTP_XREV = new WebDigitBox();
		private WebTextBox objPRVHDTM_ODTP_STATUS = new WebTextBox();
		private WebTextBox objPRVHDTM_ODTP_CODE = new WebTextBox();
		/// <summary>
		/// Browser objects are attached to their textboxes in OnInit and carry the lookup code and
		/// active field used when picking a value.
		/// </summary>
		private WebBrowser objPRVHDTM_ODTP_CODEBrw = new WebBrowser();
		private WebTextBox objPRVHDTM_COMP_CODE = new WebTextBox();
		private WebBrowser objPRVHDTM_COMP_CODEBrw = new WebBrowser();
		private WebTextBox objPRVHDTM_CTR_CODE = new WebTextBox();
		private WebBrowser objPRVHDTM_CTR_CODEBrw = new WebBrowser();
		private WebTextBox objPRVHDTM_ITEM_NO = new WebTextBox();
		private WebBrowser objPRVHDTM_ITEM_NOBrw = new WebBrowser();
		private WebTextBox objVARIABLE_ASSM_NAME01 = new WebTextBox();
		private WebTextBox objVARIABLE_UOM_CODE = new WebTextBox();
		private WebTextBox objVARIABLE_ASSM_NAME02 = new WebTextBox();
		private WebFloatBox objPRVHDTM_REQ_QTY = new WebFloatBox();
		private WebDateBox objPRVHDTM_REQ_DATE = new WebDateBox();
		private WebTextBox objPRVHDTM_DEPT_CODE = new WebTextBox();
		private WebBrowser objPRVHDTM_DEPT_CODEBrw = new WebBrowser();
		private WebMemoBox objPRVHDTM_PR_ODTP_RMKS = new WebMemoBox();
		
		/// <summary>
		/// Constructor does nothing; all setup waits for OnInit because it needs the HTTP context.
		/// </summary>
		public UID08030AV()
		{
			
		}
		
		/// <summary>
		/// Copies the current control text into the entity, converting each field to its entity
		/// type through _Convert.
		/// </summary>
		public void setValue()
		{
			_UID08030AEntity.PR_NO = _Convert.ToString(objPRVHDTM_PR_NO.Text);
			// When the IsPostBack status entry is empty, a non-empty lnk_PRVHDTM_PR_NO request
			// value overrides the textbox, so a request parameter can preset the number; on later
			// requests the textbox value stays.
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_PRVHDTM_PR_NO") != "")
				{
					_UID08030AEntity.PR_NO = ZZGeneral.XRequest("lnk_PRVHDTM_PR_NO");
				}
			}
			// Numeric and date fields go through ToInt, ToDecimal and ToDateTime; what these
			// return for empty or malformed text depends on XConvert.
			_UID08030AEntity.ODTP_XREV = _Convert.ToInt(objPRVHDTM_ODTP_XREV.Text);
			_UID08030AEntity.ODTP_STATUS = _Convert.ToString(objPRVHDTM_ODTP_STATUS.Text);
			_UID08030AEntity.ODTP_CODE = _Convert.ToString(objPRVHDTM_ODTP_CODE.Text);
			_UID08030AEntity.COMP_CODE = _Convert.ToString(objPRVHDTM_COMP_CODE.Text);
			_UID08030AEntity.CTR_CODE = _Convert.ToString(objPRVHDTM_CTR_CODE.Text);
			_UID08030AEntity.ITEM_NO = _Convert.ToString(objPRVHDTM_ITEM_NO.Text);
			_UID08030AEntity.ASSM_NAME01 = _Convert.ToString(objVARIABLE_ASSM_NAME01.Text);
			_UID08030AEntity.UOM_CODE = _Convert.ToString(objVARIABLE_UOM_CODE.Text);
			_UID08030AEntity.ASSM_NAME02 = _Convert.ToString(objVARIABLE_ASSM_NAME02.Text);
			_UID08030AEntity.REQ_QTY = _Convert.ToDecimal(objPRVHDTM_REQ_QTY.Text);
			_UID08030AEntity.REQ_DATE = _Convert.ToDateTime(objPRVHDTM_REQ_DATE.Text);
			_UID08030AEntity.DEPT_CODE = _Convert.ToString(objPRVHDTM_DEPT_CODE.Text);
			_UID08030AEntity.PR_ODTP_RMKS = _Convert.ToString(objPRVHDTM_PR_ODTP_RMKS.Text);

		}

		/// <summary>
		/// Reverse of setValue: pushes entity values into the controls and also publishes PR_NO and
		/// REQ_DATE as XPR_NO and XREQ_DATE panel values under the UID08030A key.
		/// </summary>
		public void getValue()
		{
            objWebPanels["UID08030A","XPR_NO"] = _Convert.ToString(_UID08030AEntity.PR_NO);
			objWebPanels["UID08030A","XREQ_DATE"] = _Convert.ToString(_UID08030AEntity.REQ_DATE);
			objPRVHDTM_PR_NO.Text = _Convert.ToString(_UID08030AEntity.PR_NO);
			objPRVHDTM_ODTP_XREV.Text = _Convert.ToString(_UID08030AEntity.ODTP_XREV);
			objPRVHDTM_ODTP_STATUS.Text = _Convert.ToString(_UID08030AEntity.ODTP_STATUS);
			objPRVHDTM_ODTP_CODE.Text = _Convert.ToString(_UID08030AEntity.ODTP_CODE);
			objPRVHDTM_COMP_CODE.Text = _Convert.ToString(_UID08030AEntity.COMP_CODE);
			objPRVHDTM_CTR_CODE.Text = _Convert.ToString(_UID08030AEntity.CTR_CODE);
			objPRVHDTM_ITEM_NO.Text = _Convert.ToString(_UID08030AEntity.ITEM_NO);
			objVARIABLE_ASSM_NAME01.Text = _Convert.ToString(_UID08030AEntity.ASSM_NAME01);
			objVARIABLE_UOM_CODE.Text = _Convert.ToString(_UID08030AEntity.UOM_CODE);
			objVARIABLE_ASSM_NAME02.Text = _Convert.ToString(_UID08030AEntity.ASSM_NAME02);
			objPRVHDTM_REQ_QTY.Text = _Convert.ToString(_UID08030AEntity.REQ_QTY);
			objPRVHDTM_REQ_DATE.Text = _Convert.ToString(_UID08030AEntity.REQ_DATE);
			objPRVHDTM_DEPT_CODE.Text = _Convert.ToString(_UID08030AEntity.DEPT_CODE);
			objPRVHDTM_PR_ODTP_RMKS.Text = _Convert.ToString(_UID08030AEntity.PR_ODTP_RMKS);
			// Security and audit values are assigned as they are, without _Convert;
			// USECURITY_RIGHT is the only one turned to text with ToString.
			objPRVHDTM_USECURITY_CODE1.Text = _UID08030AEntity.USECURITY_CODE1;
			objPRVHDTM_USECURITY_CODE2.Text = _UID08030AEntity.USECURITY_CODE2;
			objPRVHDTM_USECURITY_CODE3.Text = _UID08030AEntity.USECURITY_CODE3;
			objPRVHDTM_USECURITY_CODE4.Text = _UID08030AEntity.USECURITY_CODE4;
			objPRVHDTM_USECURITY_CODE5.Text = _UID08030AEntity.USECURITY_CODE5;
			objPRVHDTM_USECURITY_CODE6.Text = _UID08030AEntity.USECURITY_CODE6;
			objPRVHDTM_USECURITY_RIGHT.Text = _UID08030AEntity.USECURITY_RIGHT.ToString();
			objPRVHDTM_UZADD_DATE.Text = _UID08030AEntity.UZADD_DATE;
			objPRVHDTM_UZADD_USER.Text = _UID08030AEntity.UZADD_USER;
			objPRVHDTM_UZCHG_DATE.Text = _UID08030AEntity.UZCHG_DATE;
			objPRVHDTM_UZCHG_USER.Text = _UID08030AEntity.UZCHG_USER;
		}
		/// <summary>
		/// Replacing the entity changes what setValue fills, what getValue shows, and the data
		/// status and key that Render passes to the toolbars and grid.
		/// </summary>
		public UID08030AE Entity
		{
			get { return _UID08030AEntity; }
			set { _UID08030AEntity = value; }
		}

		/// <summary>
		/// Order matters here: DbName, status data and Trans come first, captions are loaded before
		/// any Caption call, controls are added to the form before XDepend is attached, and
		/// oWindow.OnInit runs last, after the panels, lookup, form and grid are on the window.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			UID_CODE = "UID08030A";
			// DbName must be set before the StreamContext, the live manager and the captions use
			// it.
			DbName = ZZGeneral.DbName();
			// Binding the status data to the context must precede every read of _STATUS_DATA
			// below.
			_STATUS_DATA.OnInit(objHttpContext);
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID08030A";
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			// One StreamContext per screen instance, shared by every helper configured below.
			Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME,"...123456...---" + ZZLiveBlock);
                        //VLogManagement
			XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
			objXLiveManagement.DbName = DbName;
                        //VLogManagement
			ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			if (LOGON_LANG == "")
			{
				LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			// The converter needs the live block and Trans before setValue or getValue use it.
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			// A fresh caption set is given DbName and loaded at the LoadCaption call below; every
			// Caption lookup in this method comes after that load.
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;
                        //VPanelbase
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();						
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);
                        //VWindow
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			// Settings reader used only for the ZZLOOKUP_ANY_COLUMN choice below.
			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;
			_Captions.LoadCaption();
                        //VLookup
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			bool bValue = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
			// When the setting is true, an any-column entry is added ahead of the column entries
			// and the option's STATUS_CODE and VIEW_STAGEU_CODE become HIDDEN; otherwise
			// STATUS_CODE stays VIEW.
			if (bValue)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
			_WebOption.Add("PRVHDTM.PR_NO", _Captions.Caption(UID_CODE, "lbl_PR_NO"));
			_WebOption.Add("PRVHDTM.ODTP_STATUS", _Captions.Caption(UID_CODE, "lbl_ODTP_STATUS"));
			_WebOption.Add("PRVHDTM.ODTP_CODE", _Captions.Caption(UID_CODE, "lbl_ODTP_CODE"));
			_WebOption.Add("PRVHDTM.COMP_CODE", _Captions.Caption(UID_CODE, "lbl_COMP_CODE"));
			_WebOption.Add("PRVHDTM.CTR_CODE", _Captions.Caption(UID_CODE, "lbl_CTR_CODE"));
			_WebOption.Add("PRVHDTM.ITEM_NO", _Captions.Caption(UID_CODE, "lbl_ITEM_NO"));
			_WebOption.Add("PRVHDTM.DEPT_CODE", _Captions.Caption(UID_CODE, "lbl_DEPT_CODE"));
			_WebOption.Add("PRVHDTM.PR_ODTP_RMKS", _Captions.Caption(UID_CODE, "lbl_PR_ODTP_RMKS"));
			// The lookup reads QDD08030A, carries the option list, and is attached to the window;
			// its Text is the search string that Render uses.
			_WebLookup.UGET_CODE = "QDD08030A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);
                        //VWForm
                        XOption objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;
                        //VDisplay
                        XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;
                        //VCDF
			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;
			// Collects the screen's controls; Index values set their relative position, and the
			// fixed fields use steps of 1000 from 102000.
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
                        //VTextBasic
			objPRVHDTM_PR_NO.Name = "Txt_PRVHDTM_PR_NO";
			objPRVHDTM_PR_NO.OnBlurEvents = "";
			objPRVHDTM_PR_NO.Length = 8;
			objPRVHDTM_PR_NO.Height = 0;
			objPRVHDTM_PR_NO.Decimal_Point = 0;
			objPRVHDTM_PR_NO.STATUS_CODE = "";
			objPRVHDTM_PR_NO.Compulsory = false;
			objPRVHDTM_PR_NO.Caption = _Captions.Caption(UID_CODE, "lbl_PR_NO");
			objPRVHDTM_PR_NO.COLSPAN = 1;
			objPRVHDTM_PR_NO.ROWSPAN = 1;
			objPRVHDTM_PR_NO.Index = 102000;
			// NEW_LINE true starts a new row; ODTP_XREV and ODTP_STATUS set it false and so follow
			// on the same row.
			objPRVHDTM_PR_NO.NEW_LINE = true;
			objPRVHDTM_PR_NO.NEW_CELL = true;
			objPRVHDTM_PR_NO.LINE_REVEAL = false;
			oXForm.AddObject(objPRVHDTM_PR_NO);
                        //VTextBasic
			objPRVHDTM_ODTP_XREV.Name = "Txt_PRVHDTM_ODTP_XREV";
			objPRVHDTM_ODTP_XREV.OnBlurEvents = "";
			objPRVHDTM_ODTP_XREV.Length = 10;
			objPRVHDTM_ODTP_XREV.Height = 0;
			objPRVHDTM_ODTP_XREV.Decimal_Point = 0;
			objPRVHDTM_ODTP_XREV.STATUS_CODE = "";
			objPRVHDTM_ODTP_XREV.Compulsory = false;
			objPRVHDTM_ODTP_XREV.Caption = _Captions.Caption(UID_CODE, "lbl_ODTP_XREV");
			objPRVHDTM_ODTP_XREV.COLSPAN = 1;
			objPRVHDTM_ODTP_XREV.ROWSPAN = 1;
			objPRVHDTM_ODTP_XREV.Index = 103000;
			objPRVHDTM_ODTP_XREV.NEW_LINE = false;
			objPRVHDTM_ODTP_XREV.NEW_CELL = true;
			objPRVHDTM_ODTP_XREV.LINE_REVEAL = false;
			oXForm.AddObject(objPRVHDTM_ODTP_XREV);
                        //VTextBasic
			objPRVHDTM_ODTP_STATUS.Name = "Txt_PRVHDTM_ODTP_STATUS";
			objPRVHDTM_ODTP_STATUS.OnBlurEvents = "";
			objPRVHDTM_ODTP_STATUS.Length = 8;
			objPRVHDTM_ODTP_STATUS.Height = 0;
			objPRVHDTM_ODTP_STATUS.Decimal_Point = 0;
			objPRVHDTM_ODTP_STATUS.STATUS_CODE = "";
			objPRVHDTM_ODTP_STATUS.Compulsory = false;
			objPRVHDTM_ODTP_STATUS.Caption = _Captions.Caption(UID_CODE, "lbl_ODTP_STATUS");
			objPRVHDTM_ODTP_STATUS.COLSPAN = 1;
			objPRVHDTM_ODTP_STATUS.ROWSPAN = 1;
			objPRVHDTM_ODTP_STATUS.Index = 104000;
			objPRVHDTM_ODTP_STATUS.NEW_LINE = false;
			objPRVHDTM_ODTP_STATUS.NEW_CELL = true;
			objPRVHDTM_ODTP_STATUS.LINE_REVEAL = false;
			oXForm.AddObject(objPRVHDTM_ODTP_STATUS);
                        //VAcronym
			objPRVHDTM_ODTP_CODE.Name = "Txt_PRVHDTM_ODTP_CODE";
			objPRVHDTM_ODTP_CODE.OnBlurEvents = "";
			objPRVHDTM_ODTP_CODE.Length = 8;
			objPRVHDTM_ODTP_CODE.Height = 0;
			objPRVHDTM_ODTP_CODE.Decimal_Point = 0;
			objPRVHDTM_ODTP_CODE.STATUS_CODE = "ADDNEW";
			objPRVHDTM_ODTP_CODE.Compulsory = true;
			objPRVHDTM_ODTP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_ODTP_CODE");
			objPRVHDTM_ODTP_CODE.COLSPAN = 1;
			objPRVHDTM_ODTP_CODE.ROWSPAN = 1;
			objPRVHDTM_ODTP_CODE.Index = 106000;
			objPRVHDTM_ODTP_CODE.NEW_LINE = true;
			objPRVHDTM_ODTP_CODE.NEW_CELL = true;
			objPRVHDTM_ODTP_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objPRVHDTM_ODTP_CODE);
			// The browser is attached after AddObject, so its settings are made on the same object
			// the form already holds.
			objPRVHDTM_ODTP_CODE.Browser = objPRVHDTM_ODTP_CODEBrw;
			objPRVHDTM_ODTP_CODEBrw.UGET_CODE = "BXD20127A";
			objPRVHDTM_ODTP_CODEBrw.Data_Viewer = "";
			objPRVHDTM_ODTP_CODEBrw.ACTIVE_FIELD = "ZUODTPTM.ODTP_CODE";
			objPRVHDTM_ODTP_CODE.OnBlurEvents = "RefreshData('BXD20127A','XREF','Txt_PRVHDTM_ODTP_CODE');";
			objPRVHDTM_ODTP_CODE.UGET_CODE = "BXD20127A";
                        //VAcronym
			objPRVHDTM_COMP_CODE.Name = "Txt_PRVHDTM_COMP_CODE";
			objPRVHDTM_COMP_CODE.OnBlurEvents = "";
			objPRVHDTM_COMP_CODE.Length = 8;
			objPRVHDTM_COMP_CODE.Height = 0;
			objPRVHDTM_COMP_CODE.Decimal_Point = 0;
			objPRVHDTM_COMP_CODE.STATUS_CODE = "ADDNEW";
			objPRVHDTM_COMP_CODE.Compulsory = true;
			objPRVHDTM_COMP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_COMP_CODE");
			objPRVHDTM_COMP_CODE.COLSPAN = 1;
			objPRVHDTM_COMP_CODE.ROWSPAN = 1;
			objPRVHDTM_COMP_CODE.Index = 108000;
			objPRVHDTM_COMP_CODE.NEW_LINE = false;
			objPRVHDTM_COMP_CODE.NEW_CELL = true;
			objPRVHDTM_COMP_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objPRVHDTM_COMP_CODE);
			objPRVHDTM_COMP_CODE.Browser = objPRVHDTM_COMP_CODEBrw;
			objPRVHDTM_COMP_CODEBrw.UGET_CODE = "COMP_CODE";
			objPRVHDTM_COMP_CODEBrw.Data_Viewer = "";
			objPRVHDTM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";
			objPRVHDTM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','Txt_PRVHDTM_COMP_CODE');";
			objPRVHDTM_COMP_CODE.UGET_CODE = "COMP_CODE";
                        //VAcronym
			objPRVHDTM_CTR_CODE.Name = "Txt_PRVHDTM_CTR_CODE";
			objPRVHDTM_CTR_CODE.OnBlurEvents = "";
			objPRVHDTM_CTR_CODE.Length = 8;
			objPRVHDTM_CTR_CODE.Height = 0;
			objPRVHDTM_CTR_CODE.Decimal_Point = 0;
			// Unlike ODTP_CODE and COMP_CODE, which carry ADDNEW only, CTR_CODE and the fields
			// after it carry ADDNEW,UPDATE.
			objPRVHDTM_CTR_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objPRVHDTM_CTR_CODE.Compulsory = true;
			objPRVHDTM_CTR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_CTR_CODE");
			objPRVHDTM_CTR_CODE.COLSPAN = 1;
			objPRVHDTM_CTR_CODE.ROWSPAN = 1;
			objPRVHDTM_CTR_CODE.Index = 109000;
			objPRVHDTM_CTR_CODE.NEW_LINE = false;
			objPRVHDTM_CTR_CODE.NEW_CELL = true;
			objPRVHDTM_CTR_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objPRVHDTM_CTR_CODE);
			objPRVHDTM_CTR_CODE.Browser = objPRVHDTM_CTR_CODEBrw;
			objPRVHDTM_CTR_CODEBrw.UGET_CODE = "CTR_CODE";
			objPRVHDTM_CTR_CODEBrw.Data_Viewer = "";
			objPRVHDTM_CTR_CODEBrw.ACTIVE_FIELD = "CENTERM.CTR_CODE";
			objPRVHDTM_CTR_CODE.OnBlurEvents = "RefreshData('CTR_CODE','XREF','Txt_PRVHDTM_CTR_CODE');";
			objPRVHDTM_CTR_CODE.UGET_CODE = "CTR_CODE";
                        //VAcronym
			objPRVHDTM_ITEM_NO.Name = "Txt_PRVHDTM_ITEM_NO";
			objPRVHDTM_ITEM_NO.OnBlurEvents = "";
			objPRVHDTM_ITEM_NO.Length = 18;
			objPRVHDTM_ITEM_NO.Height = 0;
			objPRVHDTM_ITEM_NO.Decimal_Point = 0;
			objPRVHDTM_ITEM_NO.STATUS_CODE = "ADDNEW,UPDATE";
			objPRVHDTM_ITEM_NO.Compulsory = false;
			objPRVHDTM_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NO");
			objPRVHDTM_ITEM_NO.COLSPAN = 1;
			objPRVHDTM_ITEM_NO.ROWSPAN = 1;
			objPRVHDTM_ITEM_NO.Index = 110000;
			objPRVHDTM_ITEM_NO.NEW_LINE = true;
			objPRVHDTM_ITEM_NO.NEW_CELL = true;
			objPRVHDTM_ITEM_NO.LINE_REVEAL = false;
			oXForm.AddObject(objPRVHDTM_ITEM_NO);
			objPRVHDTM_ITEM_NO.Browser = objPRVHDTM_ITEM_NOBrw;
			objPRVHDTM_ITEM_NOBrw.UGET_CODE = "ITEM_NO";
			objPRVHDTM_ITEM_NOBrw.Data_Viewer = "";
			objPRVHDTM_ITEM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";
			objPRVHDTM_ITEM_NO.OnBlurEvents = "RefreshData('ITEM_NO','XREF','Txt_PRVHDTM_ITEM_NO');";
			objPRVHDTM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20135A','VIEW','Txt_PRVHDTM_ITEM_NO');";
			objPRVHDTM_ITEM_NO.UGET_CODE = "ITEM_NO";
                        //VTextBasic
			objVARIABLE_ASSM_NAME01.Name = "Txt_VARIABLE_ASSM_NAME01";
			objVARIABLE_ASSM_NAME01.OnBlurEvents = "";
			objVARIABLE_ASSM_NAME01.Length = 40;
			objVARIABLE_ASSM_NAME01.Height = 0;
			objVARIABLE_ASSM_NAME01.Decimal_Point = 0;
			objVARIABLE_ASSM_NAME01.STATUS_CODE = "";
			objVARIABLE_ASSM_NAME01.Compulsory = false;
			objVARIABLE_ASSM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ASSM_NAME01");
			objVARIABLE_ASSM_NAME01.COLSPAN = 4;
			objVARIABLE_ASSM_NAME01.ROWSPAN = 1;
			objVARIABLE_ASSM_NAME01.Index = 111000;
			objVARIABLE_ASSM_NAME01.NEW_LINE = false;
			objVARIABLE_ASSM_NAME01.NEW_CELL = true;
			objVARIABLE_ASSM_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ASSM_NAME01);
                        //VTextBasic
			objVARIABLE_UOM_CODE.Name = "Txt_VARIABLE_UOM_CODE";
			objVARIABLE_UOM_CODE.OnBlurEvents = "";
			objVARIABLE_UOM_CODE.Length = 6;
			objVARIABLE_UOM_CODE.Height = 0;
			objVARIABLE_UOM_CODE.Decimal_Point = 0;
			objVARIABLE_UOM_CODE.STATUS_CODE = "";
			objVARIABLE_UOM_CODE.Compulsory = false;
			objVARIABLE_UOM_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_CODE");
			objVARIABLE_UOM_CODE.COLSPAN = 1;
			objVARIABLE_UOM_CODE.ROWSPAN = 1;
			objVARIABLE_UOM_CODE.Index = 112000;
			objVARIABLE_UOM_CODE.NEW_LINE = true;
			objVARIABLE_UOM_CODE.NEW_CELL = true;
			objVARIABLE_UOM_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_UOM_CODE);
                        //VTextBasic
			objVARIABLE_ASSM_NAME02.Name = "Txt_VARIABLE_ASSM_NAME02";
			objVARIABLE_ASSM_NAME02.OnBlurEvents = "";
			objVARIABLE_ASSM_NAME02.Length = 40;
			objVARIABLE_ASSM_NAME02.Height = 0;
			objVARIABLE_ASSM_NAME02.Decimal_Point = 0;
			objVARIABLE_ASSM_NAME02.STATUS_CODE = "";
			objVARIABLE_ASSM_NAME02.Compulsory = false;
			objVARIABLE_ASSM_NAME02.Caption = _Captions.Caption(UID_CODE, "lbl_ASSM_NAME02");
			objVARIABLE_ASSM_NAME02.COLSPAN = 4;
			objVARIABLE_ASSM_NAME02.ROWSPAN = 1;
			objVARIABLE_ASSM_NAME02.Index = 113000;
			objVARIABLE_ASSM_NAME02.NEW_LINE = false;
			objVARIABLE_ASSM_NAME02.NEW_CELL = true;
			objVARIABLE_ASSM_NAME02.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ASSM_NAME02);
                        //VDigitMask
			objPRVHDTM_REQ_QTY.Name = "Txt_PRVHDTM_REQ_QTY";
			objPRVHDTM_REQ_QTY.OnBlurEvents = "";
			objPRVHDTM_REQ_QTY.Length = 18;
			objPRVHDTM_REQ_QTY.Height = 0;
			objPRVHDTM_REQ_QTY.Decimal_Point = 2;
			objPRVHDTM_REQ_QTY.STATUS_CODE = "ADDNEW,UPDATE";
			objPRVHDTM_REQ_QTY.Compulsory = false;
			objPRVHDTM_REQ_QTY.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_QTY");
			objPRVHDTM_REQ_QTY.COLSPAN = 1;
			objPRVHDTM_REQ_QTY.ROWSPAN = 1;
			objPRVHDTM_REQ_QTY.Index = 114000;
			objPRVHDTM_REQ_QTY.NEW_LINE = true;
			objPRVHDTM_REQ_QTY.NEW_CELL = true;
			objPRVHDTM_REQ_QTY.LINE_REVEAL = false;
			oXForm.AddObject(objPRVHDTM_REQ_QTY);
                        //VCalendar
			objPRVHDTM_REQ_DATE.Name = "Txt_PRVHDTM_REQ_DATE";
			objPRVHDTM_REQ_DATE.OnBlurEvents = "";
			objPRVHDTM_REQ_DATE.Length = 0;
			objPRVHDTM_REQ_DATE.Height = 0;
			objPRVHDTM_REQ_DATE.Decimal_Point = 0;
			objPRVHDTM_REQ_DATE.STATUS_CODE = "ADDNEW,UPDATE";
			objPRVHDTM_REQ_DATE.Compulsory = false;
			objPRVHDTM_REQ_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_DATE");
			objPRVHDTM_REQ_DATE.COLSPAN = 1;
			objPRVHDTM_REQ_DATE.ROWSPAN = 1;
			objPRVHDTM_REQ_DATE.Index = 115000;
			objPRVHDTM_REQ_DATE.NEW_LINE = false;
			objPRVHDTM_REQ_DATE.NEW_CELL = true;
			objPRVHDTM_REQ_DATE.LINE_REVEAL = false;
			objPRVHDTM_REQ_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objPRVHDTM_REQ_DATE);
                        //VAcronym
			objPRVHDTM_DEPT_CODE.Name = "Txt_PRVHDTM_DEPT_CODE";
			objPRVHDTM_DEPT_CODE.OnBlurEvents = "";
			objPRVHDTM_DEPT_CODE.Length = 8;
			objPRVHDTM_DEPT_CODE.Height = 0;
			objPRVHDTM_DEPT_CODE.Decimal_Point = 0;
			objPRVHDTM_DEPT_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objPRVHDTM_DEPT_CODE.Compulsory = false;
			objPRVHDTM_DEPT_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_DEPT_CODE");
			objPRVHDTM_DEPT_CODE.COLSPAN = 1;
			objPRVHDTM_DEPT_CODE.ROWSPAN = 1;
			objPRVHDTM_DEPT_CODE.Index = 116000;
			objPRVHDTM_DEPT_CODE.NEW_LINE = false;
			objPRVHDTM_DEPT_CODE.NEW_CELL = true;
			objPRVHDTM_DEPT_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objPRVHDTM_DEPT_CODE);
			// The department browser and blur script both use UGET0039A, and ACTIVE_FIELD is
			// ZNDEPTBM.DEPT_CODE.
			objPRVHDTM_DEPT_CODE.Browser = objPRVHDTM_DEPT_CODEBrw;
			objPRVHDTM_DEPT_CODEBrw.UGET_CODE = "UGET0039A";
			objPRVHDTM_DEPT_CODEBrw.Data_Viewer = "";
			objPRVHDTM_DEPT_CODEBrw.ACTIVE_FIELD = "ZNDEPTBM.DEPT_CODE";
			objPRVHDTM_DEPT_CODE.OnBlurEvents = "RefreshData('UGET0039A','XREF','Txt_PRVHDTM_DEPT_CODE');";
			objPRVHDTM_DEPT_CODE.UGET_CODE = "UGET0039A";
                        //VMemoEditor
			objPRVHDTM_PR_ODTP_RMKS.Name = "Txt_PRVHDTM_PR_ODTP_RMKS";
			objPRVHDTM_PR_ODTP_RMKS.OnBlurEvents = "";
			objPRVHDTM_PR_ODTP_RMKS.Length = 60;
			objPRVHDTM_PR_ODTP_RMKS.Height = 0;
			objPRVHDTM_PR_ODTP_RMKS.Decimal_Point = 0;
			objPRVHDTM_PR_ODTP_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
			objPRVHDTM_PR_ODTP_RMKS.Compulsory = false;
			objPRVHDTM_PR_ODTP_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_PR_ODTP_RMKS");
			objPRVHDTM_PR_ODTP_RMKS.COLSPAN = 8;
			objPRVHDTM_PR_ODTP_RMKS.ROWSPAN = 1;
			objPRVHDTM_PR_ODTP_RMKS.Index = 117000;
			objPRVHDTM_PR_ODTP_RMKS.NEW_LINE = true;
			objPRVHDTM_PR_ODTP_RMKS.NEW_CELL = true;
			objPRVHDTM_PR_ODTP_RMKS.LINE_REVEAL = false;
			oXForm.AddObject(objPRVHDTM_PR_ODTP_RMKS);
		
                    //VCDF
		 	objZZCDF.Process();
			// One control is built for each custom-defined field row that Process returned; with
			// no rows, the form keeps only the fixed controls.
			foreach(VContexts objVContexts in objZZCDF.ZZCDFS)
			{
                            // SELECT CASE
				AComponent objVCDF_GROUP;
				// CDF_TP_CODE picks the control type: D gives a date box, L a check box, N a float
				// box, and any other value, including empty, a textbox.
				if (objVContexts.getValue("CDF_TP_CODE") == "D")
				{
					objVCDF_GROUP = new WebDateBox();
				}
				else if (objVContexts.getValue("CDF_TP_CODE") =="L")
				{
					objVCDF_GROUP = new WebCheckBox();
				}
				else if (objVContexts.getValue("CDF_TP_CODE") =="N")
				{
					objVCDF_GROUP = new WebFloatBox();
				}
				else
				{
					objVCDF_GROUP = new WebTextBox();
				}
				// Name is Txt_CDF_ plus CDF_CODE, so a row with CDF_CODE X1 becomes Txt_CDF_X1.
				objVCDF_GROUP.Name = "Txt_CDF_"+objVContexts.getValue("CDF_CODE");
				objVCDF_GROUP.Length = objVContexts.getInteger("CDF_LENGTH");
				// Custom fields use Height 1, while the fixed controls use 0.
				objVCDF_GROUP.Height = 1;
				objVCDF_GROUP.Decimal_Point = objVContexts.getInteger("DECIMAL_POINT");
				objVCDF_GROUP.STATUS_CODE = objVContexts.getValue("STATUS_CODE"); //ADDNEW,UPDATE
				// Compulsory is the inverse of COLUMN_NULLABLE: a non-nullable column gives a
				// required control.
				objVCDF_GROUP.Compulsory = ! objVContexts.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is looked up in the screen captions; otherwise CDF_NAME01
				// is used as the caption text.
				if ( objVContexts.getValue("LABEL_ID") != "")
				{
					objVCDF_GROUP.Caption = _Captions.Caption(UID_CODE,objVContexts.getValue("LABEL_ID"));
				}
				else
				{
					objVCDF_GROUP.Caption = objVContexts.getValue("CDF_NAME01");
				}
				objVCDF_GROUP.COLSPAN = 1;
				objVCDF_GROUP.ROWSPAN = 1;
				// The position comes from the row's ORDINAL, so where a custom field lands among
				// the 102000-style fixed indexes depends on the data.
				objVCDF_GROUP.Index = objVContexts.getInteger("ORDINAL");
				objVCDF_GROUP.NEW_LINE = true;
				objVCDF_GROUP.NEW_CELL = true;
				objVCDF_GROUP.LINE_REVEAL = false;
				_ZZCDFElect.Add(objVCDF_GROUP);
				oXForm.AddObject(objVCDF_GROUP);
			}
		
                    //Security Information
		if (_DocsPermission.AccessRight(UID_CODE,ZZLOGON_ID,"SECURITY_CODE"))
		{
                    //VCaption
			objPRVHDTM_USECURITY_CODE1.NEW_LINE = true;
			objPRVHDTM_USECURITY_CODE1.Name = "Txt_PRVHDTM_USECURITY_CODE1";
			objPRVHDTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE1");
			oXForm.AuthObject(objPRVHDTM_USECURITY_CODE1);
                    //VCaption
			objPRVHDTM_USECURITY_CODE2.Name = "Txt_PRVHDTM_USECURITY_CODE2";
			objPRVHDTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE2");
			oXForm.AuthObject(objPRVHDTM_USECURITY_CODE2);
                    //VCaption
			objPRVHDTM_USECURITY_CODE3.NEW_LINE = true;
			objPRVHDTM_USECURITY_CODE3.Name = "Txt_PRVHDTM_USECURITY_CODE3";
			objPRVHDTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE3");
			oXForm.AuthObject(objPRVHDTM_USECURITY_CODE3);
                    //VCaption
			objPRVHDTM_USECURITY_CODE4.Name = "Txt_PRVHDTM_USECURITY_CODE4";
			objPRVHDTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE4");
			oXForm.AuthObject(objPRVHDTM_USECURITY_CODE4);
                    //VCaption
			objPRVHDTM_USECURITY_CODE5.NEW_LINE = true;
			objPRVHDTM_USECURITY_CODE5.Name = "Txt_PRVHDTM_USECURITY_CODE5";
			objPRVHDTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE5");
			oXForm.AuthObject(objPRVHDTM_USECURITY_CODE5);
                    //VCaption
			objPRVHDTM_USECURITY_CODE6.Name = "Txt_PRVHDTM_USECURITY_CODE6";
			objPRVHDTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE6");
			oXForm.AuthObject(objPRVHDTM_USECURITY_CODE6);
                    //VCaption
			objPRVHDTM_USECURITY_RIGHT.NEW_LINE = true;
			objPRVHDTM_USECURITY_RIGHT.Name = "Txt_PRVHDTM_USECURITY_RIGHT";
			objPRVHDTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_RIGHT");
			oXForm.AuthObject(objPRVHDTM_USECURITY_RIGHT);
                    //VCaption
			objPRVHDTM_USTAGE_CODE.NEW_LINE = false;
			objPRVHDTM_USTAGE_CODE.Name = "Txt_PRVHDTM_USTAGE_CODE";
			objPRVHDTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_USTAGE_CODE");
			oXForm.AuthObject(objPRVHDTM_USTAGE_CODE);
                    //VCaption
			objPRVHDTM_UZADD_DATE.NEW_LINE = true;
			objPRVHDTM_UZADD_DATE.Name = "Txt_PRVHDTM_UZADD_DATE";
			objPRVHDTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_DATE");
			oXForm.AuthObject(objPRVHDTM_UZADD_DATE);
                    //VCaption
			objPRVHDTM_UZADD_USER.Name = "Txt_PRVHDTM_UZADD_USER";
			objPRVHDTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_USER");
			oXForm.AuthObject(objPRVHDTM_UZADD_USER);
                    //VCaption
			objPRVHDTM_UZCHG_DATE.NEW_LINE = true;
			objPRVHDTM_UZCHG_DATE.Name = "Txt_PRVHDTM_UZCHG_DATE";
			objPRVHDTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_DATE");
			oXForm.AuthObject(objPRVHDTM_UZCHG_DATE);
                    //VCaption
			objPRVHDTM_UZCHG_USER.Name = "Txt_PRVHDTM_UZCHG_USER";
			objPRVHDTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_USER");
			oXForm.AuthObject(objPRVHDTM_UZCHG_USER);
		}
                    //VHideBox
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
                    //VCaption
			objPRVHDTM_XUID_CODE.NEW_LINE = true;
			objPRVHDTM_XUID_CODE.Name = "Txt_PRVHDTM_XUID_CODE";
			objPRVHDTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_XUID_CODE");
			// The text is fixed to this screen's UID and is not changed by getValue.
			objPRVHDTM_XUID_CODE.Text = "UID08030A";
			oXForm.AuthObject(objPRVHDTM_XUID_CODE);
		
                    // Dependencies are processed and attached after all controls, then the
                    // finished form goes onto the window.
                    objXDepend.Process();
                    oXForm.AddXDepend(objXDepend.Depends);
		oWindow.AddWebForm(oXForm);
                    //VWXFORM
		_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
		_WebCellsPanel.Name = "Wxf";
		_WebCellsPanel.UID_CODE = UID_CODE;
		_WebCellsPanel.USQL_CODE = "QID08030A";
		_WebCellsPanel.STATUS_CODE = "VIEW";
		_WebCellsPanel.IsRender = true;
		_WebCellsPanel.DbName = DbName;
		_WebCellsPanel.PageSize = 15;
		// The panel's own OnInit runs before WxfLook_Up is set and before the panel is added to
		// the window.
		_WebCellsPanel.OnInit(objHttpContext);
		_WebCellsPanel.WxfLook_Up = true;
		// USQL_CODE was set to QID08030A just above, so this test passes and the grid is added.
		if (_WebCellsPanel.USQL_CODE != "")
		{
			oWindow.AddWxfPanel(_WebCellsPanel);
		}
		
		// Window setup runs last, after the panels, lookup, form and grid have been added.
		oWindow.DbName = DbName;
		oWindow.OnInit(objHttpContext);
			
			
		}

		/// <summary>
		/// Needs OnInit to have run, since it uses Trans, the window and the grid built there; the
		/// entity should hold the current record, because its data status and key feed the toolbars
		/// and grid.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter)
		{
			// Publishes the grid's view status and the current stage code as panel values before
			// rendering.
			objWebPanels.setValue("UID08030A","view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID08030A","stage"] = ZZVIEW_STAGEU_CODE;
			
                //VWBTNS
			dbToolbar objdbToolbar = new dbToolbar();
			objdbToolbar.BTNS_CODE = "BASIC;";
			objdbToolbar.UID_CODE = UID_CODE;
			objdbToolbar.Trans = Trans;
			objdbToolbar.DATA_STATUS_CODE = _UID08030AEntity.DATA_STATUS_CODE;
			objdbToolbar.Process();
			objWebBTNS = objdbToolbar.XWebBTNS;
			ZZBTNS objFUN = new ZZBTNS();
			objFUN.BTNS_CODE = "UID08030A_FUNS;Basic_VFS";
			objFUN.UID_CODE = UID_CODE;
			objFUN.BTN_CLASS_CODE = "FUNS";
			objFUN.Trans = Trans;
			objFUN.DATA_STATUS_CODE = _UID08030AEntity.DATA_STATUS_CODE;
			objFUN.Process();

			// Function and print button sets are added only when Process produced buttons, in the
			// order function then print, followed by the basic toolbar.
			if (objFUN.BTNS != null)
			{
				oWindow.AddToolBar(objFUN.BTNS);
			}
			ZZBTNS objPRINT = new ZZBTNS();
			objPRINT.BTNS_CODE = "ADVANCE;UID08030A";
			objPRINT.UID_CODE = UID_CODE;
			objPRINT.BTN_CLASS_CODE = "PRINT";
			objPRINT.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objPRINT.Trans = Trans;
			objPRINT.DATA_STATUS_CODE = _UID08030AEntity.DATA_STATUS_CODE;
			objPRINT.Process();
			if (objPRINT.BTNS != null)
			{
				oWindow.AddToolBar(objPRINT.BTNS);
			}
			
		
			oWindow.AddToolBar(objWebBTNS);
                    //VWGroup
			
				objPRVHDTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			
			// Writing the view codes back to status data carries them into the window's status,
			// which is assigned below.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
                //VWindow
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE; 
                    //VWXForm
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// The entity's PK_DATA tells the grid which record is current.
			_WebCellsPanel.Pointer_Value = _UID08030AEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "")
			{
				// A filter is applied only when both a column choice and search text are present.
				// An option containing a semicolon is passed as a column list under
				// ZZLOOKUP_ANY_COLUMN, the exact value ZZLOOKUP_ANY_COLUMN is expanded to every
				// searchable column, and any other value filters one column; for example option
				// PRVHDTM.ITEM_NO with text A1 calls AddXWhereClause with an empty key,
				// PRVHDTM.ITEM_NO and A1.
				if (_WebOption.Text != "" && _WebLookup.Text !="")
				{
					// Built as a semicolon-prefixed list, ;PRVHDTM.PR_NO through
					// ;PRVHDTM.PR_ODTP_RMKS, covering the same eight columns offered in OnInit;
					// the two lists must change together.
					string ZZOptions = "";
					ZZOptions += ";PRVHDTM.PR_NO";
					ZZOptions += ";PRVHDTM.ODTP_STATUS";
					ZZOptions += ";PRVHDTM.ODTP_CODE";
					ZZOptions += ";PRVHDTM.COMP_CODE";
					ZZOptions += ";PRVHDTM.CTR_CODE";
					ZZOptions += ";PRVHDTM.ITEM_NO";
					ZZOptions += ";PRVHDTM.DEPT_CODE";
					ZZOptions += ";PRVHDTM.PR_ODTP_RMKS";
					ZZTrace.Error(ZFILE_NAME,"lookup_xxxxxx" + _WebOption.Text);
					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					}
					else if (_WebOption.Text =="ZZLOOKUP_ANY_COLUMN")
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", ZZOptions, _WebLookup.Text);
					}
					else
					{
						_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
					}
				}
			}
			// The grid is processed only after any where clause has been added, so the filter
			// applies to this render.
			_WebCellsPanel.Process();
			// The window receives the status data, Trans and exception list before it renders,
			// with an empty template.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID08030A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
			
			
		}
	#region Components Method
		/// <summary>
		/// Search text of the quick lookup; the caller sets it before Render for it to filter the
		/// grid.
		/// </summary>
		public string ZZLookup
		{
			get { return _WebLookup.Text; }
			set { _WebLookup.Text = value; }
		}
		
		/// <summary>
		/// Chosen quick-search column or column list; Render treats a value with a semicolon, the
		/// exact ZZLOOKUP_ANY_COLUMN, and any other value differently.
		/// </summary>
		public string ZZWebOption
		{
			get { return _WebOption.Text; }
			set { _WebOption.Text = value; }
		}
	#endregion
		/// <summary>
		/// Setting this after OnInit replaces the panel set that getValue and Render write into;
		/// the window keeps the set it was given in OnInit.
		/// </summary>
		public WebPanels ZZPanels
		{
			get { return objWebPanels; }
			set { objWebPanels = value; }
		}

		/// <summary>
		/// OnInit overwrites this with ZZGeneral.DbName(), so a value set beforehand does not
		/// survive OnInit.
		/// </summary>
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}
		
		/// <summary>
		/// Key into the live manager for the logon id and language; OnInit loads it from status
		/// data.
		/// </summary>
		public string ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}
		
		/// <summary>
		/// Filled from the live block in OnInit and used there for the security access check.
		/// </summary>
		public string ZZLOGON_ID
		{
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}
			
		public string ZZEventOpts
		{
			get { return _ZZEventOpts; }
			set { _ZZEventOpts = value; }
		}
		
		public string ZZVIEW_STATUS_CODE
		{
			get { return _ZZVIEW_STATUS_CODE; }
			set { _ZZVIEW_STATUS_CODE = value; }
		}
		
		public string ZZVIEW_STAGEU_CODE
		{
			get { return _ZZVIEW_STAGEU_CODE; }
			set { _ZZVIEW_STAGEU_CODE = value; }
		}
		
		public string ZZEventStatus
		{
			get { return _ZZEventStatus; }
			set { _ZZEventStatus = value; }
		}
		
		public string ZZEventStage
		{
			get { return _ZZEventStage; }
			set { _ZZEventStage = value; }
		}
		
		/// <summary>
		/// Loaded from status data in OnInit and passed to the grid in Render.
		/// </summary>
		public string ZZEventArgs
		{
			get { return _ZZEventArgs; }
			set { _ZZEventArgs = value; }
		}
		
		public string LOGON_LANG
		{
			get { return _LOGON_LANG; }
			set { _LOGON_LANG = value; }
		}
		
		public string ATVT_CODE
		{
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		}

		/// <summary>
		/// Separate from the entity's DATA_STATUS_CODE, which is the value the toolbars use.
		/// </summary>
		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
	}
}
