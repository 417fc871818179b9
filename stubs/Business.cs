// Stands in for the platform framework's business layer (Ixlelin.Framework.Business), which is not here.
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
	public class BLogic
	{
		public StreamContext Trans { get; set; }
		public string ZZLiveBlock { get; set; } = "";
		public string ZZLOGON_ID { get; set; } = "";
	}

	/// <summary>What the platform calls for each request: OnInit, Process (the event's dispatch), Render.</summary>
	public abstract class BaseAction
	{
		public StreamContext Trans { get; set; }
		public string DbName { get; set; } = "";
		public string ZZEventArgs { get; set; } = "";
		public string ZZVIEW_STATUS_CODE { get; set; } = "";

		public virtual void OnInit(HttpContext objHttpContext) { }
		public virtual void Render(HtmlTextWriter objTextWriter) { }
		public virtual void OnRetrieve(string cDefined_Code) { }
		public virtual void OnDefault() { }
		public virtual void OnUpdate() { }
		public virtual void OnAddNew() { }
		public virtual void OnDelete() { }
		public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

		/// <summary>
		/// RETRIEVE;CODE calls OnRetrieve(CODE); ADDNEW, UPDATE, DELETE, DEFAULT their handlers; any other
		/// ACTION;CODE calls OnUserDef. No event on the first load calls OnRetrieve(""); no event on a post, nothing.
		/// </summary>
		public virtual void Process()
		{
			string args = ZZEventArgs ?? "";
			if (args == "")
			{
				if (ZZGeneral.XRequest("IsPostBack") == "") OnRetrieve("");
				return;
			}
			int at = args.IndexOf(';');
			string action = at < 0 ? args : args.Substring(0, at);
			string code = at < 0 ? "" : args.Substring(at + 1);
			switch (action)
			{
				case "RETRIEVE": OnRetrieve(code); break;
				case "ADDNEW": OnAddNew(); break;
				case "UPDATE": OnUpdate(); break;
				case "DELETE": OnDelete(); break;
				case "DEFAULT": OnDefault(); break;
				default: OnUserDef(action, code); break;
			}
		}
	}
}
