/*
 * Builds, fills and renders one web screen for a single detail line keyed by PR_NO, together with
 * a paged grid of lines filtered by the same PR_NO. OnInit has to run first, because it reads the
 * request status, creates the shared StreamContext and passes it to every helper, and lays out the
 * form fields, the custom-defined fields, the permission-gated audit captions, the lookup and the
 * grid. setValue copies control text into the entity, and getValue copies the entity back into the
 * controls and into panel values. Render builds the toolbars from the entity's status, adds the
 * PR_NO filter and any lookup filter to the grid, queries it and writes the window.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using System.Web.UI;
using Ixlelin.Framework.Util;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;

namespace Ixlelin.UserPanel {
	public class UID08030BV {
		/// <summary>
		/// Used as the source name for every ZZTrace call in this class.
		/// </summary>
		private const string ZFILE_NAME = "UID08030BV";
		/// <summary>
		/// Passed to the grid panel as ZZMUKI_EDITION during OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Created in OnInit, which adds every field to it and then hands it to oWindow, so it
		/// stays null until OnInit runs.
		/// </summary>
		private XForm oXForm;
		/// <summary>
		/// Created once in OnInit from DbName and given to the converter, permission check, tab,
		/// window, lookup, depend, CDF, toolbars and grid, so all of them work on the same stream
		/// context.
		/// </summary>
		private StreamContext Trans;
		/// <summary>
		/// The instance created here is replaced in OnInit by the panels that dbTab builds;
		/// getValue and Render write their keyed values into the replacement.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Per-request status values keyed by name: OnInit fills it from the HTTP context and reads
		/// it, Render writes the view codes back into it, and the window receives it as
		/// WindowsStatus.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		private WebLookup _WebLookup = new WebLookup();
		private WebOption _WebOption = new WebOption();
		private Window oWindow = new Window();
		private WebBTNS objWebBTNS = new WebBTNS();
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		/// <summary>
		/// The security, audit and stage captions are added to the form only when the permission
		/// check in OnInit passes, while getValue assigns their text in every case.
		/// </summary>
		private WebCaption objPRVDTLM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objPRVDTLM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objPRVDTLM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objPRVDTLM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objPRVDTLM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objPRVDTLM_USECURITY_CODE6 = new WebCaption();
		private WebCaption objPRVDTLM_UZADD_DATE = new WebCaption();
		private WebCaption objPRVDTLM_UZADD_USER = new WebCaption();
		private WebCaption objPRVDTLM_UZCHG_DATE = new WebCaption();
		private WebCaption objPRVDTLM_UZCHG_USER = new WebCaption();
		private WebCaption objPRVDTLM_USECURITY_RIGHT = new WebCaption();
		private WebCaption objPRVDTLM_USTAGE_CODE = new WebCaption();
		/// <summary>
		/// Always added to the form as hidden, with Index 102002, which sorts it just after PR_NO
		/// (102000).
		/// </summary>
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		private WebCaption objPRVDTLM_XUID_CODE = new WebCaption();
		/// <summary>
		/// Collects every custom-defined field built in the CDF loop of OnInit, in the order the
		/// CDF records come back.
		/// </summary>
		private List<AComponent> _ZZCDFElect = new List<AComponent>();

		/// <summary>
		/// Handed to oWindow in Render, so entries a caller adds before Render reach the window.
		/// </summary>
		public  List<LogisticException> Exceptions = new List<LogisticException>();
		private string _ATVT_CODE = "";
		/// <summary>
		/// _DATA_STATUS_CODE starts as "NONE" and is reached only through the DATA_STATUS_CODE
		/// property, while the toolbars in Render read the entity's DATA_STATUS_CODE.
		/// </summary>
		private string UID_CODE = "UID08030B", _DbName = "", _DATA_STATUS_CODE = "NONE";
		private string _LOGON_LANG = "", _ZZLiveBlock = "", _ZZEventOpts = "", _ZZVIEW_STATUS_CODE = "", _ZZVIEW_STAGEU_CODE = "";
		private string _ZZEventStatus = "", _ZZEventStage = "", _ZZEventArgs = "", _ZZLOGON_ID = "";
		/// <summary>
		/// Does all text-to-type conversions in setValue and getValue, and receives ZZLiveBlock and
		/// Trans in OnInit, so conversions belong after OnInit.
		/// </summary>
		private XConvert _Convert = new XConvert();
		private ZZCaptions _Captions = new ZZCaptions();


		/// <summary>
		/// The one detail line this screen edits; callers swap it through the Entity property
		/// between setValue and getValue, and Render reads its DATA_STATUS_CODE and PK_DATA.
		/// </summary>
		private UID08030BE _UID08030BEntity = new UID08030BE();
		private WebTextBox objPRVDTLM_PR_NO = new WebTextBox();
		private WebTextBox objPRVDTLM_PR_DT = new WebTextBox();
		private WebDigitBox objPRVDTLM_SERIAL_NO = new WebDigitBox();
		private WebTextBox objPRVDTLM_ITEM_NO = new WebTextBox();
		private WebBrowser objPRVDTLM_ITEM_NOBrw = new WebBrowser();
		private WebTextBox objVARIABLE_ITEM_NAME01 = new WebTextBox();
		private WebTextBox objVARIABLE_UOM_CODE = new WebTextBox();
		private WebTextBox objVARIABLE_ITEM_NAME02 = new WebTextBox();
		private WebFloatBox objPRVDTLM_REQ_QTY = new WebFloatBox();
		private WebDateBox objPRVDTLM_REQ_DATE = new WebDateBox();
		private WebMemoBox objPRVDTLM_PR_RMKS = new WebMemoBox();

		public UID08030BV() {
		}

		/// <summary>
		/// Copies the editable controls into the entity through _Convert, which parses SERIAL_NO as
		/// int, REQ_QTY as decimal, REQ_DATE as DateTime and keeps the rest as strings; security
		/// and audit values are not read back here, because they only flow from entity to captions
		/// in getValue.
		/// </summary>
		public void setValue() {
			//[Entity]
			_UID08030BEntity.PR_NO = _Convert.ToString(objPRVDTLM_PR_NO.Text);
			_UID08030BEntity.PR_DT = _Convert.ToString(objPRVDTLM_PR_DT.Text);
			// PR_DT may be seeded from the request value lnk_PRVDTLM_PR_DT only on the first
			// request, when IsPostBack is empty. On postbacks the posted textbox value is kept, so
			// a link can preset the line without overriding what the user later submits.
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_PRVDTLM_PR_DT") != "")
				{
					_UID08030BEntity.PR_DT = ZZGeneral.XRequest("lnk_PRVDTLM_PR_DT");
				}
			}
			// The digit box text becomes the integer SERIAL_NO, so a value such as "00012" arrives
			// as 12, and getValue will show it again as "12".
			_UID08030BEntity.SERIAL_NO = _Convert.ToInt(objPRVDTLM_SERIAL_NO.Text);
			_UID08030BEntity.ITEM_NO = _Convert.ToString(objPRVDTLM_ITEM_NO.Text);
			_UID08030BEntity.ITEM_NAME01 = _Convert.ToString(objVARIABLE_ITEM_NAME01.Text);
			_UID08030BEntity.UOM_CODE = _Convert.ToString(objVARIABLE_UOM_CODE.Text);
			_UID08030BEntity.ITEM_NAME02 = _Convert.ToString(objVARIABLE_ITEM_NAME02.Text);
			_UID08030BEntity.REQ_QTY = _Convert.ToDecimal(objPRVDTLM_REQ_QTY.Text);
			_UID08030BEntity.REQ_DATE = _Convert.ToDateTime(objPRVDTLM_REQ_DATE.Text);
			_UID08030BEntity.PR_RMKS = _Convert.ToString(objPRVDTLM_PR_RMKS.Text);
		}

		/// <summary>
		/// Does the reverse of setValue: it writes the entity back into every control and also
		/// publishes PR_NO and PR_DT into the UID08030B panel, so the panel values match the line
		/// being shown.
		/// </summary>
		public void getValue() {
			//// Main Panel
			objWebPanels["UID08030B", "XPR_NO"] = _Convert.ToString(_UID08030BEntity.PR_NO);
			objWebPanels["UID08030B", "XPR_DT"] = _Convert.ToString(_UID08030BEntity.PR_DT);
			//// Entity
			objPRVDTLM_PR_NO.Text = _Convert.ToString(_UID08030BEntity.PR_NO);
			objPRVDTLM_PR_DT.Text = _Convert.ToString(_UID08030BEntity.PR_DT);
			objPRVDTLM_SERIAL_NO.Text = _Convert.ToString(_UID08030BEntity.SERIAL_NO);
			objPRVDTLM_ITEM_NO.Text = _Convert.ToString(_UID08030BEntity.ITEM_NO);
			objVARIABLE_ITEM_NAME01.Text = _Convert.ToString(_UID08030BEntity.ITEM_NAME01);
			objVARIABLE_UOM_CODE.Text = _Convert.ToString(_UID08030BEntity.UOM_CODE);
			objVARIABLE_ITEM_NAME02.Text = _Convert.ToString(_UID08030BEntity.ITEM_NAME02);
			objPRVDTLM_REQ_QTY.Text = _Convert.ToString(_UID08030BEntity.REQ_QTY);
			objPRVDTLM_REQ_DATE.Text = _Convert.ToString(_UID08030BEntity.REQ_DATE);
			objPRVDTLM_PR_RMKS.Text = _Convert.ToString(_UID08030BEntity.PR_RMKS);
			// The security and audit captions take the entity strings as they are, without
			// _Convert, and are set even when OnInit left them off the form.
			objPRVDTLM_USECURITY_CODE1.Text = _UID08030BEntity.USECURITY_CODE1;
			objPRVDTLM_USECURITY_CODE2.Text = _UID08030BEntity.USECURITY_CODE2;
			objPRVDTLM_USECURITY_CODE3.Text = _UID08030BEntity.USECURITY_CODE3;
			objPRVDTLM_USECURITY_CODE4.Text = _UID08030BEntity.USECURITY_CODE4;
			objPRVDTLM_USECURITY_CODE5.Text = _UID08030BEntity.USECURITY_CODE5;
			objPRVDTLM_USECURITY_CODE6.Text = _UID08030BEntity.USECURITY_CODE6;
			// USECURITY_RIGHT is turned into text with its own ToString rather than with _Convert.
			objPRVDTLM_USECURITY_RIGHT.Text = _UID08030BEntity.USECURITY_RIGHT.ToString();
			objPRVDTLM_UZADD_DATE.Text = _UID08030BEntity.UZADD_DATE;
			objPRVDTLM_UZADD_USER.Text = _UID08030BEntity.UZADD_USER;
			objPRVDTLM_UZCHG_DATE.Text = _UID08030BEntity.UZCHG_DATE;
			objPRVDTLM_UZCHG_USER.Text = _UID08030BEntity.UZCHG_USER;
		}

		/// <summary>
		/// Sets up the whole screen for one request in a fixed order: status, StreamContext and
		/// live-session values, captions, panels and window, lookup options, fixed fields, CDF
		/// fields, security captions, hidden fields, dependencies, grid, and finally the window's
		/// own OnInit.
		/// </summary>
		public void OnInit(HttpContext objHttpContext) {
			UID_CODE = "UID08030B";
			// DbName must be set before the StreamContext, captions, lookup and grid below,
			// because each of them copies it.
			DbName = ZZGeneral.DbName();
			//
			_STATUS_DATA.OnInit(objHttpContext);
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE; //special for system display
			_STATUS_DATA["ZZUSQL_CODE"] = "QID08030B"; //special for system display
			// Each event and view value is copied once into a property here, and Render later uses
			// these copies, not the status store.
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			//
			Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + (string.IsNullOrEmpty(ZZLiveBlock) ? "" : "***"));
			// The live-session singleton is indexed by ZZLiveBlock to get the logon id, which the
			// permission check later uses.
			XLiveManagement objLiveManagement = XLiveManagement.getInstance();
			objLiveManagement.DbName = DbName;
			ZZLOGON_ID = objLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			// Language fallback: if the status store gave "" the live session's LOGON_LANG is
			// used, while any non-empty status value is kept unchanged.
			if (LOGON_LANG == "")
			{
				LOGON_LANG = objLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			// A fresh caption set replaces the field initialiser; LoadCaption is called after
			// DbName is set and before any Caption lookup below.
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;

			/////////////////////////////////////////////
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();
			//
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			ZZSetting objSetting = new ZZSetting();
			objSetting.Trans = Trans;
			///
			_Captions.LoadCaption();
			/// Setting for Lookip
			///
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE =  "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			// The setting is read through Trans with "YES" as the second argument; when true, an
			// any-column entry is added first and the option list's STATUS_CODE and
			// VIEW_STAGEU_CODE become HIDDEN, while VIEW_STATUS_CODE stays VIEW.
			bool setAny = objSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
			if (setAny == true)
			{
                _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
		    // These four searchable columns must stay in step with the ZZAnyColumn list built in
		    // Render.
		    _WebOption.Add("PRVDTLM.PR_NO", _Captions.Caption(UID_CODE,"lbl_PR_NO"));
		    _WebOption.Add("PRVDTLM.PR_DT", _Captions.Caption(UID_CODE,"lbl_PR_DT"));
		    _WebOption.Add("PRVDTLM.ITEM_NO", _Captions.Caption(UID_CODE,"lbl_ITEM_NO"));
		    _WebOption.Add("PRVDTLM.PR_RMKS", _Captions.Caption(UID_CODE,"lbl_PR_RMKS"));
			///
			_WebLookup.UGET_CODE = "QDD08030B";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);

			/// For xOption
			XOption objOption = new XOption();
			objOption.UID_CODE = UID_CODE;
			objOption.Trans = Trans;
			/// Depend
			XDepend objDepend = new XDepend();                             ///----------------------------------New Line
			objDepend.UID_CODE = UID_CODE;
			objDepend.Trans = Trans;
			//CDF
			ZZCDF objCDF = new ZZCDF();                                    ///----------------------------------New Line
			objCDF.UID_CODE = UID_CODE;
			objCDF.Trans = Trans;

			/////////////////////////////////////////////////////////
			///        For WebForm - PRVDTLM(บัญชีย่อยการเบิกพัสดุ)
			/////////////////////////////////////////////////////////
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			/////////////////////////////////
			///          For PRVDTLM
			/////////////////////////////////
            //////////// PR_NO
			objPRVDTLM_PR_NO.Name = "Txt_PRVDTLM_PR_NO";
			objPRVDTLM_PR_NO.OnBlurEvents = "";
			objPRVDTLM_PR_NO.Length = 12;
			objPRVDTLM_PR_NO.Height = 0;
			objPRVDTLM_PR_NO.Decimal_Point = 0;
			//													                       //----------------------------------New Line
			objPRVDTLM_PR_NO.STATUS_CODE = "";
			// PR_NO is compulsory and has an empty STATUS_CODE, unlike the ADDNEW,UPDATE fields
			// below.
			objPRVDTLM_PR_NO.Compulsory = true;
			objPRVDTLM_PR_NO.Caption = _Captions.Caption(UID_CODE, "lbl_PR_NO");
			objPRVDTLM_PR_NO.COLSPAN = 1;
			objPRVDTLM_PR_NO.ROWSPAN = 1;
			objPRVDTLM_PR_NO.Index = 102000;
			objPRVDTLM_PR_NO.NEW_LINE = true;
			objPRVDTLM_PR_NO.NEW_CELL = true;
			objPRVDTLM_PR_NO.LINE_REVEAL = false;
			oXForm.AddObject(objPRVDTLM_PR_NO);

            //////////// PR_DT
			objPRVDTLM_PR_DT.Name = "Txt_PRVDTLM_PR_DT";
			objPRVDTLM_PR_DT.OnBlurEvents = "";
			objPRVDTLM_PR_DT.Length = 16;
			objPRVDTLM_PR_DT.Height = 0;
			objPRVDTLM_PR_DT.Decimal_Point = 0;
			//													                       //----------------------------------New Line
			objPRVDTLM_PR_DT.STATUS_CODE = "HIDDEN";
			objPRVDTLM_PR_DT.Compulsory = false;
			objPRVDTLM_PR_DT.Caption = _Captions.Caption(UID_CODE, "lbl_PR_DT");
			objPRVDTLM_PR_DT.COLSPAN = 1;
			objPRVDTLM_PR_DT.ROWSPAN = 1;
			objPRVDTLM_PR_DT.Index = 103000;
			objPRVDTLM_PR_DT.NEW_LINE = true;
			objPRVDTLM_PR_DT.NEW_CELL = true;
			objPRVDTLM_PR_DT.LINE_REVEAL = false;
			oXForm.AddObject(objPRVDTLM_PR_DT);

            //////////// SERIAL_NO
			objPRVDTLM_SERIAL_NO.Name = "Txt_PRVDTLM_SERIAL_NO";
			objPRVDTLM_SERIAL_NO.OnBlurEvents = "";
			objPRVDTLM_SERIAL_NO.Length = 5;
			objPRVDTLM_SERIAL_NO.Height = 0;
			objPRVDTLM_SERIAL_NO.Decimal_Point = 0;
			//													                       //----------------------------------New Line
			objPRVDTLM_SERIAL_NO.STATUS_CODE = "";
			objPRVDTLM_SERIAL_NO.Compulsory = false;
			objPRVDTLM_SERIAL_NO.Caption = _Captions.Caption(UID_CODE, "lbl_SERIAL_NO");
			objPRVDTLM_SERIAL_NO.COLSPAN = 1;
			objPRVDTLM_SERIAL_NO.ROWSPAN = 1;
			objPRVDTLM_SERIAL_NO.Index = 104000;
			// NEW_LINE false puts SERIAL_NO in a new cell on the same line as PR_DT.
			objPRVDTLM_SERIAL_NO.NEW_LINE = false;
			objPRVDTLM_SERIAL_NO.NEW_CELL = true;
			objPRVDTLM_SERIAL_NO.LINE_REVEAL = false;
			oXForm.AddObject(objPRVDTLM_SERIAL_NO);

            //////////// ITEM_NO
			objPRVDTLM_ITEM_NO.Name = "Txt_PRVDTLM_ITEM_NO";
			objPRVDTLM_ITEM_NO.OnBlurEvents = "";
			objPRVDTLM_ITEM_NO.Length = 18;
			objPRVDTLM_ITEM_NO.Height = 0;
			objPRVDTLM_ITEM_NO.Decimal_Point = 0;
			//													                       //----------------------------------New Line
			objPRVDTLM_ITEM_NO.STATUS_CODE = "ADDNEW,UPDATE";
			objPRVDTLM_ITEM_NO.Compulsory = true;
			objPRVDTLM_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NO");
			objPRVDTLM_ITEM_NO.COLSPAN = 1;
			objPRVDTLM_ITEM_NO.ROWSPAN = 1;
			objPRVDTLM_ITEM_NO.Index = 105000;
			objPRVDTLM_ITEM_NO.NEW_LINE = true;
			objPRVDTLM_ITEM_NO.NEW_CELL = true;
			objPRVDTLM_ITEM_NO.LINE_REVEAL = false;
			oXForm.AddObject(objPRVDTLM_ITEM_NO);

			/// Browser for ITEM_NO
			objPRVDTLM_ITEM_NO.Browser = objPRVDTLM_ITEM_NOBrw;
			objPRVDTLM_ITEM_NOBrw.UGET_CODE = "ITEM_NO";
			objPRVDTLM_ITEM_NOBrw.Data_Viewer = "";
			objPRVDTLM_ITEM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";
			objPRVDTLM_ITEM_NO.OnBlurEvents = "RefreshData('ITEM_NO','XREF','Txt_PRVDTLM_ITEM_NO');";
			objPRVDTLM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20136A','VIEW','Txt_PRVDTLM_ITEM_NO');";
			// The textbox uses the same UGET_CODE as its browser.
			objPRVDTLM_ITEM_NO.UGET_CODE = "ITEM_NO";

            //////////// ITEM_NAME01
			objVARIABLE_ITEM_NAME01.Name = "Txt_VARIABLE_ITEM_NAME01";
			objVARIABLE_ITEM_NAME01.OnBlurEvents = "";
			objVARIABLE_ITEM_NAME01.Length = 40;
			objVARIABLE_ITEM_NAME01.Height = 0;
			objVARIABLE_ITEM_NAME01.Decimal_Point = 0;
			//													                       //----------------------------------New Line
			objVARIABLE_ITEM_NAME01.STATUS_CODE = "";
			objVARIABLE_ITEM_NAME01.Compulsory = false;
			objVARIABLE_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME01");
			// The item name and the remarks span four columns, while every other fixed field spans
			// one.
			objVARIABLE_ITEM_NAME01.COLSPAN = 4;
			objVARIABLE_ITEM_NAME01.ROWSPAN = 1;
			objVARIABLE_ITEM_NAME01.Index = 106000;
			objVARIABLE_ITEM_NAME01.NEW_LINE = false;
			objVARIABLE_ITEM_NAME01.NEW_CELL = true;
			objVARIABLE_ITEM_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ITEM_NAME01);

            //////////// UOM_CODE
			objVARIABLE_UOM_CODE.Name = "Txt_VARIABLE_UOM_CODE";
			objVARIABLE_UOM_CODE.OnBlurEvents = "";
			objVARIABLE_UOM_CODE.Length = 6;
			objVARIABLE_UOM_CODE.Height = 0;
			objVARIABLE_UOM_CODE.Decimal_Point = 0;
			//													                       //----------------------------------New Line
			objVARIABLE_UOM_CODE.STATUS_CODE = "";
			objVARIABLE_UOM_CODE.Compulsory = false;
			objVARIABLE_UOM_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_CODE");
			objVARIABLE_UOM_CODE.COLSPAN = 1;
			objVARIABLE_UOM_CODE.ROWSPAN = 1;
			objVARIABLE_UOM_CODE.Index = 107000;
			objVARIABLE_UOM_CODE.NEW_LINE = true;
			objVARIABLE_UOM_CODE.NEW_CELL = true;
			objVARIABLE_UOM_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_UOM_CODE);

            //////////// ITEM_NAME02
			objVARIABLE_ITEM_NAME02.Name = "Txt_VARIABLE_ITEM_NAME02";
			objVARIABLE_ITEM_NAME02.OnBlurEvents = "";
			objVARIABLE_ITEM_NAME02.Length = 40;
			objVARIABLE_ITEM_NAME02.Height = 0;
			objVARIABLE_ITEM_NAME02.Decimal_Point = 0;
			//													                       //----------------------------------New Line
			objVARIABLE_ITEM_NAME02.STATUS_CODE = "";
			objVARIABLE_ITEM_NAME02.Compulsory = false;
			objVARIABLE_ITEM_NAME02.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME02");
			objVARIABLE_ITEM_NAME02.COLSPAN = 4;
			objVARIABLE_ITEM_NAME02.ROWSPAN = 1;
			objVARIABLE_ITEM_NAME02.Index = 108000;
			objVARIABLE_ITEM_NAME02.NEW_LINE = false;
			objVARIABLE_ITEM_NAME02.NEW_CELL = true;
			objVARIABLE_ITEM_NAME02.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ITEM_NAME02);

            //////////// REQ_QTY
			objPRVDTLM_REQ_QTY.Name = "Txt_PRVDTLM_REQ_QTY";
			objPRVDTLM_REQ_QTY.OnBlurEvents = "";
			objPRVDTLM_REQ_QTY.Length = 18;
			objPRVDTLM_REQ_QTY.Height = 0;
			// REQ_QTY allows 18 characters with two decimal places, so a quantity such as 12.5
			// fits the field.
			objPRVDTLM_REQ_QTY.Decimal_Point = 2;
			//													                       //----------------------------------New Line
			objPRVDTLM_REQ_QTY.STATUS_CODE = "ADDNEW,UPDATE";
			objPRVDTLM_REQ_QTY.Compulsory = true;
			objPRVDTLM_REQ_QTY.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_QTY");
			objPRVDTLM_REQ_QTY.COLSPAN = 1;
			objPRVDTLM_REQ_QTY.ROWSPAN = 1;
			objPRVDTLM_REQ_QTY.Index = 109000;
			objPRVDTLM_REQ_QTY.NEW_LINE = true;
			objPRVDTLM_REQ_QTY.NEW_CELL = true;
			objPRVDTLM_REQ_QTY.LINE_REVEAL = false;
			oXForm.AddObject(objPRVDTLM_REQ_QTY);

            //////////// REQ_DATE
			objPRVDTLM_REQ_DATE.Name = "Txt_PRVDTLM_REQ_DATE";
			objPRVDTLM_REQ_DATE.OnBlurEvents = "";
			objPRVDTLM_REQ_DATE.Length = 0;
			objPRVDTLM_REQ_DATE.Height = 0;
			objPRVDTLM_REQ_DATE.Decimal_Point = 0;
			//													                       //----------------------------------New Line
			objPRVDTLM_REQ_DATE.STATUS_CODE = "ADDNEW,UPDATE";
			objPRVDTLM_REQ_DATE.Compulsory = true;
			objPRVDTLM_REQ_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_DATE");
			objPRVDTLM_REQ_DATE.COLSPAN = 1;
			objPRVDTLM_REQ_DATE.ROWSPAN = 1;
			objPRVDTLM_REQ_DATE.Index = 110000;
			objPRVDTLM_REQ_DATE.NEW_LINE = false;
			objPRVDTLM_REQ_DATE.NEW_CELL = true;
			objPRVDTLM_REQ_DATE.LINE_REVEAL = false;
			// This title comes from a caption key looked up without the screen code.
			objPRVDTLM_REQ_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objPRVDTLM_REQ_DATE);

            //////////// PR_RMKS
			objPRVDTLM_PR_RMKS.Name = "Txt_PRVDTLM_PR_RMKS";
			objPRVDTLM_PR_RMKS.OnBlurEvents = "";
			objPRVDTLM_PR_RMKS.Length = 60;
			objPRVDTLM_PR_RMKS.Height = 0;
			objPRVDTLM_PR_RMKS.Decimal_Point = 0;
			//													                       //----------------------------------New Line
			objPRVDTLM_PR_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
			objPRVDTLM_PR_RMKS.Compulsory = false;
			objPRVDTLM_PR_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_PR_RMKS");
			objPRVDTLM_PR_RMKS.COLSPAN = 4;
			objPRVDTLM_PR_RMKS.ROWSPAN = 1;
			objPRVDTLM_PR_RMKS.Index = 111000;
			objPRVDTLM_PR_RMKS.NEW_LINE = true;
			objPRVDTLM_PR_RMKS.NEW_CELL = true;
			objPRVDTLM_PR_RMKS.LINE_REVEAL = false;
			oXForm.AddObject(objPRVDTLM_PR_RMKS);


			/////////////////////////////////////////////
			///  For Elective (CDF) 
			/////////////////////////////////////////////
			objCDF.Process();
			///
			foreach (VContexts itemCDF in objCDF.ZZCDFS)
			{
				AComponent objCDFField;
				if (itemCDF.getValue("CDF_TP_CODE") == "D")
				{
					objCDFField = new WebDateBox();
				}
				else if (itemCDF.getValue("CDF_TP_CODE") == "L")
				{
					objCDFField = new WebCheckBox();
				}
				else if (itemCDF.getValue("CDF_TP_CODE") == "N")
				{
					objCDFField = new WebFloatBox();
				}
				else
				{
					objCDFField = new WebTextBox();
				}
				objCDFField.Name = "Txt_CDF_" + itemCDF.getValue("CDF_CODE");
				objCDFField.Length = itemCDF.getInteger("CDF_LENGTH");
				objCDFField.Height = 1;
				objCDFField.Decimal_Point = itemCDF.getInteger("DECIMAL_POINT");
				objCDFField.STATUS_CODE = itemCDF.getValue("STATUS_CODE");
				// A CDF field is compulsory exactly when its column is not nullable.
				objCDFField.Compulsory = !itemCDF.getBoolean("COLUMN_NULLABLE");
				///
				/// สำหรับ Elective ภาษาอังกฤษจะ Default มาให้จาก CDF_NAME01 และ ถ้าภาษาไทยจะต้องการสร้าง Caption เพิ่มเติม 
				/// ให้ใส่ LABEL_ID ใน xEdit_CDF
				///
				if (itemCDF.getValue("LABEL_ID") != "")
				{
					objCDFField.Caption = _Captions.Caption(UID_CODE, itemCDF.getValue("LABEL_ID"));
				}
				else
				{
					objCDFField.Caption = itemCDF.getValue("CDF_NAME01");
				}
				///
				objCDFField.COLSPAN = 1;
				objCDFField.ROWSPAN = 1;
				// ORDINAL is placed on the same Index scale as the fixed fields, so a value of
				// 105500 would fall between ITEM_NO and ITEM_NAME01.
				objCDFField.Index = itemCDF.getInteger("ORDINAL");
				objCDFField.NEW_LINE = true;
				objCDFField.NEW_CELL = true;
				objCDFField.LINE_REVEAL = false;
				///
				_ZZCDFElect.Add(objCDFField);
				/////////////////
				oXForm.AddObject(objCDFField);
			}

			/////////////////////////////////////////////
			///  For Security (Utility)
			/////////////////////////////////////////////
			///
			if (_DocsPermission.AccessRight(UID_CODE,ZZLOGON_ID,"SECURITY_CODE"))
			{
				// NEW_LINE is set on the first of each pair, giving lines of CODE1 and 2, CODE3
				// and 4, CODE5 and 6, RIGHT and STAGE, add date and user, and change date and
				// user.
				objPRVDTLM_USECURITY_CODE1.NEW_LINE = true;
				objPRVDTLM_USECURITY_CODE1.Name = "Txt_PRVDTLM_USECURITY_CODE1";
				objPRVDTLM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE1");
				oXForm.AuthObject(objPRVDTLM_USECURITY_CODE1);
				objPRVDTLM_USECURITY_CODE2.Name = "Txt_PRVDTLM_USECURITY_CODE2";
				objPRVDTLM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE2");
				oXForm.AuthObject(objPRVDTLM_USECURITY_CODE2);
				objPRVDTLM_USECURITY_CODE3.NEW_LINE = true;
				objPRVDTLM_USECURITY_CODE3.Name = "Txt_PRVDTLM_USECURITY_CODE3";
				objPRVDTLM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE3");
				oXForm.AuthObject(objPRVDTLM_USECURITY_CODE3);
				objPRVDTLM_USECURITY_CODE4.Name = "Txt_PRVDTLM_USECURITY_CODE4";
				objPRVDTLM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE4");
				oXForm.AuthObject(objPRVDTLM_USECURITY_CODE4);
				objPRVDTLM_USECURITY_CODE5.NEW_LINE = true;
				objPRVDTLM_USECURITY_CODE5.Name = "Txt_PRVDTLM_USECURITY_CODE5";
				objPRVDTLM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE5");
				oXForm.AuthObject(objPRVDTLM_USECURITY_CODE5);
				objPRVDTLM_USECURITY_CODE6.Name = "Txt_PRVDTLM_USECURITY_CODE6";
				objPRVDTLM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE6");
				oXForm.AuthObject(objPRVDTLM_USECURITY_CODE6);
				objPRVDTLM_USECURITY_RIGHT.NEW_LINE = true;
				objPRVDTLM_USECURITY_RIGHT.Name = "Txt_PRVDTLM_USECURITY_RIGHT";
				objPRVDTLM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objPRVDTLM_USECURITY_RIGHT);
				objPRVDTLM_USTAGE_CODE.NEW_LINE = false;
				objPRVDTLM_USTAGE_CODE.Name = "Txt_PRVDTLM_USTAGE_CODE";
				objPRVDTLM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_USTAGE_CODE");
				oXForm.AuthObject(objPRVDTLM_USTAGE_CODE);
				objPRVDTLM_UZADD_DATE.NEW_LINE = true;
				objPRVDTLM_UZADD_DATE.Name = "Txt_PRVDTLM_UZADD_DATE";
				objPRVDTLM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_DATE");
				oXForm.AuthObject(objPRVDTLM_UZADD_DATE);
				objPRVDTLM_UZADD_USER.Name = "Txt_PRVDTLM_UZADD_USER";
				objPRVDTLM_UZADD_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_USER");
				oXForm.AuthObject(objPRVDTLM_UZADD_USER);
				objPRVDTLM_UZCHG_DATE.NEW_LINE = true;
				objPRVDTLM_UZCHG_DATE.Name = "Txt_PRVDTLM_UZCHG_DATE";
				objPRVDTLM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_DATE");
				oXForm.AuthObject(objPRVDTLM_UZCHG_DATE);
				objPRVDTLM_UZCHG_USER.Name = "Txt_PRVDTLM_UZCHG_USER";
				objPRVDTLM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_USER");
				oXForm.AuthObject(objPRVDTLM_UZCHG_USER);
			}

			// Added whatever the permission result, as a hidden field.
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
			// The screen-code caption is added through AuthObject whatever the permission result,
			// and it carries fixed text.
			objPRVDTLM_XUID_CODE.NEW_LINE = true;
			objPRVDTLM_XUID_CODE.Name = "Txt_PRVDTLM_XUID_CODE";
			objPRVDTLM_XUID_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_XUID_CODE");
			objPRVDTLM_XUID_CODE.Text = "UID08030B";
			oXForm.AuthObject(objPRVDTLM_XUID_CODE);
			///
			objDepend.Process();
			oXForm.AddXDepend(objDepend.Depends);
			///
			/////////////////////////////////////////////////////////
			///        For WebForm - PRVDTLM(บัญชีย่อยการเบิกพัสดุ)
			///  è  Create XForm Completed
			/////////////////////////////////////////////////////////
			oWindow.AddWebForm(oXForm);
            ///========================== For WXF ==================================
            /// All this code has to do only one time for any Event (from Loaded)
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			///
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID08030B";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
            _WebCellsPanel.PageSize = 15;
			///
			_WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up = true;
            // USQL_CODE was just set to a non-empty value, so the grid is registered with the
            // window here.
            if (_WebCellsPanel.USQL_CODE != "")
            {
                oWindow.AddWxfPanel(_WebCellsPanel);
            }

			///============================================================
			oWindow.DbName = DbName;
			// The window's OnInit comes last, after panels, lookup, form and grid are attached.
			oWindow.OnInit(objHttpContext);
		}

		/// <summary>
		/// Builds three button sets from the entity's DATA_STATUS_CODE, so Entity must already be
		/// loaded, then filters and queries the grid and renders; the window gets the FUNS buttons,
		/// then the PRINT buttons, then the basic toolbar.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter) {
			// The grid's VIEW_STATUS and the current stage are published into the screen's panel
			// before rendering.
			objWebPanels.setValue("UID08030B", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID08030B", "stage"] = ZZVIEW_STAGEU_CODE;

            dbToolbar objToolBar = new dbToolbar();//Standard this is zzgToolBar then change to dbToolbar
            objToolBar.BTNS_CODE = "BASIC;";
            objToolBar.UID_CODE = UID_CODE;                             ///----------------------------------New Line
            objToolBar.Trans = Trans;
            objToolBar.DATA_STATUS_CODE = _UID08030BEntity.DATA_STATUS_CODE;
            objToolBar.Process();
            objWebBTNS = objToolBar.XWebBTNS;

            ZZBTNS objFunsBTNS = new ZZBTNS();
            objFunsBTNS.BTNS_CODE = "UID08030B_FUNS;Basic_VFS";
            objFunsBTNS.UID_CODE = UID_CODE;
            objFunsBTNS.BTN_CLASS_CODE = "FUNS";
            objFunsBTNS.Trans = Trans;
            objFunsBTNS.DATA_STATUS_CODE = _UID08030BEntity.DATA_STATUS_CODE;
            objFunsBTNS.Process();
            oWindow.AddToolBar(objFunsBTNS.BTNS);

            ZZBTNS objPrintBTNS = new ZZBTNS();
            objPrintBTNS.BTNS_CODE = "ADVANCE;UID08030B";
            objPrintBTNS.UID_CODE = UID_CODE;
            objPrintBTNS.BTN_CLASS_CODE = "PRINT";
            // Of the three button sets, only the print buttons also take the current view stage.
            objPrintBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            objPrintBTNS.Trans = Trans;
            objPrintBTNS.DATA_STATUS_CODE = _UID08030BEntity.DATA_STATUS_CODE;
            objPrintBTNS.Process();
            oWindow.AddToolBar(objPrintBTNS.BTNS);

            oWindow.AddToolBar(objWebBTNS);

			// The stage caption and the status store both take the stage value read in OnInit, so
			// it carries over to the next request.
			objPRVDTLM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

            _WebCellsPanel.Trans = Trans;
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			//
			_WebCellsPanel.Pointer_Value = _UID08030BEntity.PK_DATA;
            ///----------------------------------New Block
            if (_WebCellsPanel.USQL_CODE != "")
            {
                ///For Where Clause and Order By
                _WebCellsPanel.AddSimpleWhereClause("PRVDTLM","PR_NO",objWebPanels["UID08030A","XPR_NO"]);
                ///Lookup Process >  XW/LIKE/END
                if (_WebOption.Text != "" && _WebLookup.Text != "")
                {
					string ZZAnyColumn = "";
					// Each column starts with ";", giving
					// ";PRVDTLM.PR_NO;PRVDTLM.PR_DT;PRVDTLM.ITEM_NO;PRVDTLM.PR_RMKS".
					ZZAnyColumn += ";PRVDTLM.PR_NO";
					ZZAnyColumn += ";PRVDTLM.PR_DT";
					ZZAnyColumn += ";PRVDTLM.ITEM_NO";
					ZZAnyColumn += ";PRVDTLM.PR_RMKS";
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
                    // An option containing ";" is passed on as a ready column list; the option
                    // ZZLOOKUP_ANY_COLUMN expands to the four columns; any other value is one
                    // column, so option "PRVDTLM.ITEM_NO" with search "A1" gives
                    // AddXWhereClause("", "PRVDTLM.ITEM_NO", "A1").
                    if (_WebOption.Text.IndexOf(";") >= 0)
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
                    }
                    else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", ZZAnyColumn, _WebLookup.Text);
                    }
                    else
                    {
                        _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
                    }
                }
            }
            ///For Hit Database
            _WebCellsPanel.Process();
            ///
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID08030B";
			oWindow.Template = "";
			oWindow.Trans = Trans;
            oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}

		/// <summary>
		/// Replacing the entity changes what setValue fills, what getValue shows, and the status
		/// and key that Render uses.
		/// </summary>
		public UID08030BE Entity {
			get { return _UID08030BEntity; }
			set { _UID08030BEntity = value; }
		}
		/// <summary>
		/// These two properties write straight through to the lookup and option controls, whose
		/// Text decides the filter in Render.
		/// </summary>
		public string ZZLookup {
			get { return _WebLookup.Text; }
			set { _WebLookup.Text = value; }
		}
		public string ZZWebOption {
			get { return _WebOption.Text; }
			set { _WebOption.Text = value; }
		}
		/// <summary>
		/// A panel set assigned here before OnInit is replaced when OnInit takes the dbTab panels.
		/// </summary>
		public WebPanels ZZPanels {
			get { return objWebPanels; }
			set { objWebPanels = value; }
		}
		/////////////// Standard Mehtod
		public string DbName {
			get { return _DbName; }
			set { _DbName = value; }
		}
		public string ZZLiveBlock {
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}
		public string ZZLOGON_ID {
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}
		public string ZZEventOpts {
			get { return _ZZEventOpts; }
			set { _ZZEventOpts = value; }
		}
		public string ZZVIEW_STATUS_CODE {
			get { return _ZZVIEW_STATUS_CODE; }
			set { _ZZVIEW_STATUS_CODE = value; }
		}
		public string ZZVIEW_STAGEU_CODE {
			get { return _ZZVIEW_STAGEU_CODE; }
			set { _ZZVIEW_STAGEU_CODE = value; }
		}
		public string ZZEventStatus {
			get { return _ZZEventStatus; }
			set { _ZZEventStatus = value; }
		}
		public string ZZEventStage {
			get { return _ZZEventStage; }
			set { _ZZEventStage = value; }
		}
		public string ZZEventArgs {
			get { return _ZZEventArgs; }
			set { _ZZEventArgs = value; }
		}
		public string LOGON_LANG {
			get { return _LOGON_LANG; }
			set { _LOGON_LANG = value; }
		}
		public string ATVT_CODE {
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		}
		public string DATA_STATUS_CODE {
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}


		/////////////////////////////////////////
	}
}
