/*
 * Handles one request for the purchase requisition header panel, moving data between the view
 * object, the model and a database context. OnInit copies the database name, event arguments and
 * status from the view. Process then opens a writable StreamContext on that DbName, hands it to
 * the model, initializes the model and calls base.Process inside one try block. The handlers send
 * the view's entity to the model and commit only when the returned instance has no exceptions.
 * They then put that instance, with the event status and stage, into the view.
 */
using System;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Dot.StreamObject;
using System.Web.UI;
namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Ixlelin.UserPanel.UID08030AUI - Action Interface
	/// </summary>
	public class UID08030AUI : BaseAction
	{
		/// <summary>
		/// Tag passed to every trace call in this class.
		/// </summary>
		private const string ZFILE_NAME="UID08030AC";
		private const string IXLELIN_EDITION="MIN";
		
		/// <summary>
		/// Shared by OnRetrieve and OnUserDef; entries set in Data stay for later calls on the same
		/// instance.
		/// </summary>
		private XEventArgs _XEventArgs = new XEventArgs();
		private UID08030AM _UID08030AM = new UID08030AM();
		
		private WebLookup objWebLookup = new WebLookup();
		private WebOption objWebOption = new WebOption();
		private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
		
		private ZZCaptions _Captions = new ZZCaptions();
		
		private UID08030AV _UID08030AV = new UID08030AV();
		
		public UID08030AUI()
		{
		}

		/// <summary>
		/// Prepares the lookup arguments or the key according to cDefined_Code, asks the model to
		/// retrieve, and keeps the result only when its status is "Verified".
		/// </summary>
		public override void OnRetrieve(string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			
			UID08030AE oInstance = _UID08030AV.Entity;

			if(cDefined_Code == "LOOKUP")
			{
				// There are three lookup cases. An empty option searches PR_NO, a named column
				// searches that column, and ZZLOOKUP_ANY_COLUMN searches the list built below.
				// Each case saves the lookup text and option in ZZPanels so that ACTIVETAB can
				// restore them.
				if(_UID08030AV.ZZWebOption != "")
				{
					if(_UID08030AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
					{
						_XEventArgs.Data["LOOKUP_DATA"] = _UID08030AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID08030AV.ZZWebOption; 
						
						_UID08030AV.ZZPanels["UID08030A", "lookup"] = _UID08030AV.ZZLookup;
						_UID08030AV.ZZPanels["UID08030A", "column"] = _UID08030AV.ZZWebOption;
					}
					else
					{
						// Builds ";PRVHDTM.PR_NO;PRVHDTM.ODTP_STATUS;..." with a leading separator
						// and eight columns; the panel store keeps only the marker, not this list.
						string column = "";
						column += ";PRVHDTM.PR_NO";
						column += ";PRVHDTM.ODTP_STATUS";
						column += ";PRVHDTM.ODTP_CODE";
						column += ";PRVHDTM.COMP_CODE";
						column += ";PRVHDTM.CTR_CODE";
						column += ";PRVHDTM.ITEM_NO";
						column += ";PRVHDTM.DEPT_CODE";
						column += ";PRVHDTM.PR_ODTP_RMKS";
						
						_XEventArgs.Data["LOOKUP_DATA"] = _UID08030AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = column; 
						
						_UID08030AV.ZZPanels["UID08030A", "lookup"] = _UID08030AV.ZZLookup;
						_UID08030AV.ZZPanels["UID08030A", "column"] = "ZZLOOKUP_ANY_COLUMN";
					}
				}
				else
				{
					_XEventArgs.Data["LOOKUP_DATA"] = _UID08030AV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "PR_NO";
					_UID08030AV.ZZPanels["UID08030A", "lookup"] = _UID08030AV.ZZLookup;
					_UID08030AV.ZZPanels["UID08030A", "column"] = _UID08030AV.ZZWebOption;
				}
			}
			else if(cDefined_Code == "PICKUP")
			{
				// ZZEventOpts holds '|'-separated name=value pairs that the splitter decodes as
				// Base64; only the PR_NO entry is used.
				Spliter oSpliter = new Spliter(_UID08030AV.ZZEventOpts);
				
				oSpliter.Separator = '|';
				oSpliter.Separatorb = '=';
				oSpliter.DecodeBase64 = true;
				oSpliter.Split();
				
				oInstance.PR_NO = oSpliter["PR_NO"];
			}
			else if(cDefined_Code == "ACTIVETAB")
			{
				// Restores what a lookup saved, plus the stage, the view status and the key stored
				// under XPR_NO, so that retrieving after a tab switch finds the same record.
				_UID08030AV.ZZLookup = _UID08030AV.ZZPanels["UID08030A", "lookup"];
				_UID08030AV.ZZWebOption = _UID08030AV.ZZPanels["UID08030A", "column"];
				 _UID08030AV.ZZEventStage = _UID08030AV.ZZPanels["UID08030A", "stage"];
				 
				 oWebWxfPanel.VIEW_STATUS = _UID08030AV.ZZPanels.getVContexts("UID08030A", "view_status");
			
				oInstance.PR_NO = _UID08030AV.ZZPanels["UID08030A", "XPR_NO"];
				
				
			}
			
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 " );
			
			// For any other code, such as "NEXT" from OnDelete, the model receives the current
			// view entity unchanged along with UDEF_CODE.
			UID08030AE oUID08030AE = _UID08030AM.Retrieves(_XEventArgs, oInstance);
			
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID08030AE.DATA_STATUS_CODE);
			foreach(LogisticException e in oUID08030AE.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx );
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID08030AE.Exceptions.Count );

			ZZTrace.Debug(ZFILE_NAME, oUID08030AE.PR_NO );
			
			if(cDefined_Code == "LOOKUP")
			{
				// Otherwise the view keeps its previous entity, status and stage.
				if(oUID08030AE.DATA_STATUS_CODE == "Verified" )
				{
					_UID08030AV.Entity = oUID08030AE;
					_UID08030AV.ZZVIEW_STATUS_CODE = _UID08030AV.ZZEventStatus;
					_UID08030AV.ZZVIEW_STAGEU_CODE = _UID08030AV.ZZEventStage;
				}
			}
			else
			{
				if(oUID08030AE.DATA_STATUS_CODE == "Verified" )
				{
					_UID08030AV.Entity = oUID08030AE;
					_UID08030AV.ZZVIEW_STATUS_CODE = _UID08030AV.ZZEventStatus;
					_UID08030AV.ZZVIEW_STAGEU_CODE = _UID08030AV.ZZEventStage;
				}
			}
			
			// Exceptions reach the view whether or not the entity was accepted.
			_UID08030AV.Exceptions = oUID08030AE.Exceptions;

		}
		
		public override void OnDefault()
		{
			UID08030AE oUID08030AE = _UID08030AM.Default(_UID08030AV.Entity);

			if(oUID08030AE.Exceptions.Count == 0)
			{
				// Commit comes before the view is updated. When exceptions come back, nothing is
				// committed here and Process still closes the context.
				Trans.Commit();
				
				_UID08030AV.Entity = oUID08030AE;
				_UID08030AV.ZZVIEW_STATUS_CODE = _UID08030AV.ZZEventStatus;
				_UID08030AV.ZZVIEW_STAGEU_CODE = _UID08030AV.ZZEventStage;

			}
			
			_UID08030AV.Exceptions = oUID08030AE.Exceptions;
		}

		public override void OnUpdate()
		{
			// Follows the same commit-then-show rule as OnDefault, with the outcome traced first.
			UID08030AE oInstance = _UID08030AM.Update(_UID08030AV.Entity);
			
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oInstance.DATA_STATUS_CODE);
			foreach(LogisticException e in oInstance.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx );
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oInstance.Exceptions.Count );

			if(oInstance.Exceptions.Count == 0)
			{
				Trans.Commit();
			
				_UID08030AV.Entity = oInstance;
				_UID08030AV.ZZVIEW_STATUS_CODE = _UID08030AV.ZZEventStatus;
				_UID08030AV.ZZVIEW_STAGEU_CODE = _UID08030AV.ZZEventStage;
			}
			_UID08030AV.Exceptions = oInstance.Exceptions;
		}

		public override void OnAddNew()
		{
			// Follows the same commit-then-show rule as OnUpdate, for a new record.
			UID08030AE oInstance = _UID08030AM.AddNew(_UID08030AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oInstance.DATA_STATUS_CODE);
			foreach(LogisticException e in oInstance.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx );
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oInstance.Exceptions.Count );
			
			if(oInstance.Exceptions.Count == 0)
			{
				Trans.Commit();
			
				_UID08030AV.Entity = oInstance;
				_UID08030AV.ZZVIEW_STATUS_CODE = _UID08030AV.ZZEventStatus;
				_UID08030AV.ZZVIEW_STAGEU_CODE = _UID08030AV.ZZEventStage;
			}
			_UID08030AV.Exceptions = oInstance.Exceptions;
		}

		public override void OnDelete()
		{
			UID08030AE oUID08030AE = _UID08030AM.Delete(_UID08030AV.Entity);

			if(oUID08030AE.Exceptions.Count == 0)
			{
				Trans.Commit();
		
				// Reloads a record into the view on the same context once the delete commits.
				// Status and stage are set here unconditionally because OnRetrieve sets them only
				// for a Verified result. The delete's exceptions then overwrite those OnRetrieve
				// left in the view.
				OnRetrieve("NEXT");
				
				_UID08030AV.ZZVIEW_STATUS_CODE = _UID08030AV.ZZEventStatus;
				_UID08030AV.ZZVIEW_STAGEU_CODE = _UID08030AV.ZZEventStage;
			}
			_UID08030AV.Exceptions = oUID08030AE.Exceptions;
		}
		
		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID08030AV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender = "UID08030A";
			
			// Unlike the other handlers, this one does not commit. The model gets the action, the
			// defined code, the current view status and the sender "UID08030A".
			UID08030AE oUID08030AE = _UID08030AM.UserDefine(_XEventArgs, _UID08030AV.Entity);
			if(oUID08030AE.Exceptions.Count == 0)
			{
				_UID08030AV.Entity = oUID08030AE;
				_UID08030AV.ZZVIEW_STATUS_CODE = _UID08030AV.ZZEventStatus;
				_UID08030AV.ZZVIEW_STAGEU_CODE = _UID08030AV.ZZEventStage;
				
				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
			}	
				
			_UID08030AV.Exceptions = oUID08030AE.Exceptions;
			
		}


		public override void Process()
		{
			try
			{
				// The model is given Trans and ZZLiveBlock before Initialize, and base.Process
				// runs only after that, inside this try.
				Trans = new StreamContext(DbName);
				Trans.Writeable = true;
				
				_UID08030AM.Trans = this.Trans;
				
				_UID08030AM.ZZLiveBlock = _UID08030AV.ZZLiveBlock;
				
				_UID08030AM.Initialize();
				
				base.Process();
				
				ZZTrace.Debug(ZFILE_NAME, "Process");
			}
			catch(LogisticException L)
			{
				// Logistic exceptions are added as they are; rollback failures are traced but not
				// rethrown.
				_UID08030AV.Exceptions.Add(L);
				ZZTrace.Error(ZFILE_NAME, L);
				try
				{
					this.Trans.RollBack();
				}
				catch(Exception ex)
				{
					ZZTrace.Error(ZFILE_NAME, ex);
				}
			}
			catch(Exception e)
			{
				// Any other exception is wrapped with sender "UID08030A" and an empty reference,
				// and a failed rollback here is ignored silently.
				_UID08030AV.Exceptions.Add(new LogisticException("UID08030A", e.Message, ""));
				ZZTrace.Error(ZFILE_NAME, e);
				try
				{
					this.Trans.RollBack();
				}
				catch(Exception)
				{
				}
			}
			finally
			{
				// Runs on every path, so the context is closed whether or not a handler committed.
				Trans.Close();
				ZZTrace.Debug(ZFILE_NAME, "Finally");
			}
		}
		
		public override void OnInit(System.Web.HttpContext objHttpContext)
		{
			_UID08030AV.OnInit(objHttpContext);

			DbName = _UID08030AV.DbName;
			
			ZZEventArgs = _UID08030AV.ZZEventArgs;
			
			ZZVIEW_STATUS_CODE = _UID08030AV.ZZVIEW_STATUS_CODE;
			
			_UID08030AM.ZZLOGON_ID = _UID08030AV.ZZLOGON_ID;
			
			// setValue runs last, after DbName, the event arguments, the status and the logon id
			// are copied.
			_UID08030AV.setValue();
		}
		
		public override void Render(HtmlTextWriter objTextWriter)
		{
			// getValue runs before the view draws itself.
			_UID08030AV.getValue();
			
			_UID08030AV.Render(objTextWriter);
		}
	}
}
