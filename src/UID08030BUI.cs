/*
 * Drives screen UID08030B by linking the view object UID08030BV, the manager UID08030BM and the
 * entity UID08030BE. OnInit fills the view from the HTTP context and copies its database name,
 * event arguments, status and logon id to the base class and the manager. Process opens a
 * writeable StreamContext on that database, shares it with the manager and calls base.Process
 * inside a try block that rolls back on errors and always closes the context. The handlers
 * OnDefault, OnUpdate, OnAddNew and OnDelete follow one pattern. Each calls the manager, commits
 * and copies the result into the view only when it reports no exceptions, and always passes its
 * exceptions to the view. Render pulls values from the view before it draws.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data.OleDb;

using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
    public class UID08030BUI : Ixlelin.Framework.Business.BaseAction
        {
		/// <summary>
		/// Source tag passed to every ZZTrace call in this class.
		/// </summary>
		const String ZFILE_NAME = "UID08030BC";
            const String IXLELIN_EDITION = "MIN";
		/// <summary>
		/// A single instance is reused by OnRetrieve and OnUserDef. Values set on it, such as the
		/// LOOKUP Data entries, remain for later calls on this object.
		/// </summary>
		private XEventArgs _XEventArgs = new XEventArgs();
		private UID08030BM _UID08030BM = new UID08030BM();
		Ixlelin.Framework.UI.WebLookup      objWebLookup    = new Ixlelin.Framework.UI.WebLookup();
		Ixlelin.Framework.UI.WebOption      objWebOption    = new Ixlelin.Framework.UI.WebOption();
		Ixlelin.Framework.UI.WebCellsPanel      oWebWxfPanel    = new Ixlelin.Framework.UI.WebCellsPanel();
		private Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();
		/// <summary>
		/// Every handler reads its input entity from this view and writes its result, status codes
		/// and exceptions back to it.
		/// </summary>
		private UID08030BV _UID08030BV = new UID08030BV();
      
		public UID08030BUI()
            { //-- Constructor 
            }
            
            /// <summary>
            /// cDefined_Code decides how the query entity and lookup arguments are prepared:
            /// "LOOKUP", "PICKUP" or "ACTIVETAB". Any other code, such as "NEXT" from OnDelete,
            /// skips all three branches and only gets the shared PR_NO step.
            /// </summary>
            public override void OnRetrieve(String cDefined_Code)
            {
			_XEventArgs.UDEF_CODE = cDefined_Code;
		     	UID08030BE oEntity;
				       
			// This is the view's own entity object, so the PR_DT and PR_NO assignments below
			// change it in place before Retrieves runs.
			oEntity = _UID08030BV.Entity;
			
                  
			if (cDefined_Code == "LOOKUP") 
				{
				if (_UID08030BV.ZZWebOption != "") 
					{
					// With any-column lookup, the column text is built with a leading separator:
					// ";PRVDTLM.PR_NO;PRVDTLM.PR_DT;PRVDTLM.ITEM_NO;PRVDTLM.PR_RMKS".
					if (_UID08030BV.ZZWebOption == "ZZLOOKUP_ANY_COLUMN") 
						{
						string zColumnName;

						zColumnName = "";
						zColumnName += ";PRVDTLM.PR_NO";
						zColumnName += ";PRVDTLM.PR_DT";
						zColumnName += ";PRVDTLM.ITEM_NO";
						zColumnName += ";PRVDTLM.PR_RMKS";						

		            	_XEventArgs.Data["LOOKUP_DATA"] = _UID08030BV.ZZLookup;
		            	_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = zColumnName;

                  	// Saving the lookup text and column in the UID08030B panel context lets the
                  	// ACTIVETAB branch restore them when the tab is shown again.
                  	_UID08030BV.ZZPanels["UID08030B", "lookup"] = _UID08030BV.ZZLookup;
                  	_UID08030BV.ZZPanels["UID08030B", "column"] = "ZZLOOKUP_ANY_COLUMN";
						}
					else 
						{
		            	_XEventArgs.Data["LOOKUP_DATA"] = _UID08030BV.ZZLookup;
		            	_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID08030BV.ZZWebOption;

                  	_UID08030BV.ZZPanels["UID08030B", "lookup"] = _UID08030BV.ZZLookup;
                  	_UID08030BV.ZZPanels["UID08030B", "column"] = _UID08030BV.ZZWebOption;
						}
	                }
                else
                        {
		            	// With no option chosen, the search runs on PR_DT. The saved panel column
		            	// is still the empty ZZWebOption, so ACTIVETAB restores an empty option.
		            	_XEventArgs.Data["LOOKUP_DATA"] = _UID08030BV.ZZLookup;
		            	_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "PR_DT";

                  	_UID08030BV.ZZPanels["UID08030B", "lookup"] = _UID08030BV.ZZLookup;
                   _UID08030BV.ZZPanels["UID08030B", "column"] = _UID08030BV.ZZWebOption;
                        }
				}
            else if (cDefined_Code == "PICKUP")
                {
                // ZZEventOpts is split into '|'-separated name=value pairs, base64-decoded, and
                // only the PR_DT pair is read. Example: a pair "PR_DT=A" sets PR_DT to "A".
                Spliter oSpliter;       
                oSpliter = new Spliter(_UID08030BV.ZZEventOpts);
                oSpliter.Separator = '|';
                oSpliter.Separatorb = '=';
                oSpliter.DecodeBase64 = true;
                oSpliter.Split();
                    
                oEntity.PR_DT = oSpliter["PR_DT"];
                }
	                 
 
            else if (cDefined_Code == "ACTIVETAB")
			{
				// Restores the lookup text, column, stage and view status that earlier LOOKUP
				// calls or other code saved under UID08030B.
				_UID08030BV.ZZLookup = _UID08030BV.ZZPanels["UID08030B", "lookup"];
				_UID08030BV.ZZWebOption = _UID08030BV.ZZPanels["UID08030B", "column"];
				_UID08030BV.ZZEventStage = _UID08030BV.ZZPanels["UID08030B", "stage"];
				oWebWxfPanel.VIEW_STATUS = _UID08030BV.ZZPanels.getVContexts("UID08030B", "view_status");

				oEntity.PR_NO = _UID08030BV.ZZPanels["UID08030A", "XPR_NO"];
					
			}
			
			// Runs after every branch, so each retrieval carries the XPR_NO value stored for panel
			// UID08030A.
			oEntity.PR_NO = _UID08030BV.ZZPanels["UID08030A", "XPR_NO"];
			
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

			        
			// The returned entity is adopted only when its status is "Verified"; both branches
			// below do the same. Otherwise the view keeps its current entity and only the
			// exceptions are passed on.
			UID08030BE _mEntity = _UID08030BM.Retrieves(_XEventArgs, oEntity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 "+ _mEntity.DATA_STATUS_CODE);
			foreach (LogisticException e in _mEntity.Exceptions) ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions "+e.Name+" - "+e.Logistic+" - "+e.Refx);
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count "+_mEntity.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME, _mEntity.PR_DT);

			if (cDefined_Code == "LOOKUP") 
			{
				if (_mEntity.DATA_STATUS_CODE == "Verified")
				{
					_UID08030BV.Entity = _mEntity;
					_UID08030BV.ZZVIEW_STATUS_CODE = _UID08030BV.ZZEventStatus;
					_UID08030BV.ZZVIEW_STAGEU_CODE = _UID08030BV.ZZEventStage;
				}
			}
			else
			{
				if (_mEntity.DATA_STATUS_CODE == "Verified")
				{
					_UID08030BV.Entity = _mEntity;
					_UID08030BV.ZZVIEW_STATUS_CODE = _UID08030BV.ZZEventStatus;
					_UID08030BV.ZZVIEW_STAGEU_CODE = _UID08030BV.ZZEventStage;
				}
			}
			// Set whether or not the entity was adopted, so the view shows errors from a failed
			// retrieval.
			_UID08030BV.Exceptions = _mEntity.Exceptions;

            }
		
	
            public override void OnDefault()
            {
              
			UID08030BE _mEntity = _UID08030BM.Default(_UID08030BV.Entity);  

			if (_mEntity.Exceptions.Count == 0)
				{
                    	// Commits the transaction opened in Process only when the manager reported
                    	// no exceptions. Otherwise nothing is committed here, and Process's
                    	// finally block closes the context.
                    	base.Trans.Commit();
									
					_UID08030BV.Entity = _mEntity;
										
					_UID08030BV.ZZVIEW_STATUS_CODE = _UID08030BV.ZZEventStatus;
					_UID08030BV.ZZVIEW_STAGEU_CODE = _UID08030BV.ZZEventStage;
				}
			_UID08030BV.Exceptions = _mEntity.Exceptions;
            }

           
            public override void OnUpdate()
            {
              
			// Same commit-then-show pattern as OnDefault, with trace lines for status and
			// exceptions.
			UID08030BE _mEntity = _UID08030BM.Update(_UID08030BV.Entity);  

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 "+ _mEntity.DATA_STATUS_CODE);
			foreach (LogisticException e in _mEntity.Exceptions) ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions "+e.Name+" - "+e.Logistic+" - "+e.Refx);
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count "+_mEntity.Exceptions.Count);

			if (_mEntity.Exceptions.Count == 0)
				{
                    	base.Trans.Commit();
									
					_UID08030BV.Entity = _mEntity;
										
					_UID08030BV.ZZVIEW_STATUS_CODE = _UID08030BV.ZZEventStatus;
					_UID08030BV.ZZVIEW_STAGEU_CODE = _UID08030BV.ZZEventStage;
				}
			_UID08030BV.Exceptions = _mEntity.Exceptions;
            }

            public override void OnAddNew()
            {
              
			// Same pattern as OnUpdate, using the manager's AddNew.
			UID08030BE _mEntity = _UID08030BM.AddNew(_UID08030BV.Entity);  

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 "+ _mEntity.DATA_STATUS_CODE);
			foreach (LogisticException e in _mEntity.Exceptions) ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions "+e.Name+" - "+e.Logistic+" - "+e.Refx);
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count "+_mEntity.Exceptions.Count);
	

			if (_mEntity.Exceptions.Count == 0)
				{
                    	base.Trans.Commit();
									
					_UID08030BV.Entity = _mEntity;
										
					_UID08030BV.ZZVIEW_STATUS_CODE = _UID08030BV.ZZEventStatus;
					_UID08030BV.ZZVIEW_STAGEU_CODE = _UID08030BV.ZZEventStage;
				}
			_UID08030BV.Exceptions = _mEntity.Exceptions;
            }

            public override void OnDelete()
            {
              
			UID08030BE _mEntity = _UID08030BM.Delete(_UID08030BV.Entity);  

			if (_mEntity.Exceptions.Count == 0)
				{
                    	// After the commit, OnRetrieve("NEXT") runs with the current view entity
                    	// and the UID08030A PR_NO. It sets its own view exceptions, which the
                    	// assignment below then replaces with the delete's empty list.
                    	base.Trans.Commit();

					this.OnRetrieve("NEXT");
             	
					_UID08030BV.ZZVIEW_STATUS_CODE = _UID08030BV.ZZEventStatus;
					_UID08030BV.ZZVIEW_STAGEU_CODE = _UID08030BV.ZZEventStage;
				}
			_UID08030BV.Exceptions = _mEntity.Exceptions;
            }
            

            //--User Defined--
                    public override void OnUserDef(String cAction_Code, String cDefined_Code)
                    {
			// The manager receives the action code, the defined code, the current view status and
			// the fixed sender "UID08030B". This handler has no Trans.Commit call of its own.
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID08030BV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender = "UID08030B";
                      
			UID08030BE _mEntity = _UID08030BM.UserDefine(_XEventArgs, _UID08030BV.Entity);
			if (_mEntity.Exceptions.Count == 0)
				{
				_UID08030BV.Entity = _mEntity;

				_UID08030BV.ZZVIEW_STATUS_CODE = _UID08030BV.ZZEventStatus;
				_UID08030BV.ZZVIEW_STAGEU_CODE = _UID08030BV.ZZEventStage;

			   	ZZTrace.Debug(ZFILE_NAME, cAction_Code+","+cDefined_Code);
			   }
			_UID08030BV.Exceptions = _mEntity.Exceptions;
                   }


            //--End User Defined--
       //---------------------------------------------------------------
		public override void Process()
			{
			// The transaction exists only for the span of this try block, so the handler methods
			// must be reached through base.Process and not called directly.
			try
				{
				// Uses base.DbName, which OnInit copies from the view, so OnInit must run before
				// Process.
				base.Trans = new StreamContext(base.DbName);
				base.Trans.Writeable = true;
				_UID08030BM.Trans = base.Trans;
				_UID08030BM.ZZLiveBlock = _UID08030BV.ZZLiveBlock;
				
				// Initialize runs after the manager has received the transaction and ZZLiveBlock,
				// and before base.Process.
				_UID08030BM.Initialize();
				base.Process();
                            ZZTrace.Debug(ZFILE_NAME, "Process");
				}
			catch (LogisticException le)
				{

                        // Business errors are passed to the view so the user sees them; other
                        // exceptions are passed on as the screen's own error below.
                        _UID08030BV.Exceptions.Add(le);                        

				ZZTrace.Error(ZFILE_NAME, le);
				// The rollback has its own try block, so a failing rollback is only logged and the
				// business error already added stays the one the user sees.
				try
					{
					base.Trans.RollBack();
					}
				catch(Exception e)
					{
					ZZTrace.Error(ZFILE_NAME, e); 
					}
				}
			catch(Exception ue)
				{
				// Wraps the message in a LogisticException with sender "UID08030B" and an empty
				// third argument, so the view gets one exception type for every failure.
				_UID08030BV.Exceptions.Add(new LogisticException("UID08030B", ue.Message, ""));
				ZZTrace.Error(ZFILE_NAME, ue);
				try
					{
					// Any failure of this rollback is discarded.
					base.Trans.RollBack();
					}
				catch(Exception)
					{
					}

				}
			finally
				{
				// Runs on success and on every caught error, closing the context that Process
				// opened.
				base.Trans.Close();
                    		ZZTrace.Debug(ZFILE_NAME, "Finally");
				}
			}
		//---------------------------------------------------------------
            public override void OnInit(HttpContext objHttpContext)
            {
			// The view is initialized first because the database name, event arguments, status and
			// logon id are read from it immediately after. setValue runs last.
			_UID08030BV.OnInit(objHttpContext);
			base.DbName = _UID08030BV.DbName;

			base.ZZEventArgs = _UID08030BV.ZZEventArgs;
			base.ZZVIEW_STATUS_CODE = _UID08030BV.ZZVIEW_STATUS_CODE;
			_UID08030BM.ZZLOGON_ID = _UID08030BV.ZZLOGON_ID;

			_UID08030BV.setValue();
		
            }

            public override void Render(HtmlTextWriter objTextWriter)
            {
			// getValue runs before the view renders.
			_UID08030BV.getValue();

			_UID08030BV.Render(objTextWriter);

            }

     }
}
