// Stands in for the platform framework's renderer (Ixlelin.Framework.UI), which is not here: one plain HTML
// form, no script; every value HTML-encoded. The browser features (WebBrowser, OnBlurEvents) stay attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	internal static class Html
	{
		public static string E(string s) { return HttpUtility.HtmlEncode(s ?? ""); }

		/// <summary>A submit button that posts the form to a screen with the given request values in its URL.</summary>
		public static string Button(string uid, string caption, string query, string form = "")
		{
			return "<button type=\"submit\" formaction=\"" + E(uid + "?" + query) + "\"" + (form == "" ? "" : " form=\"" + form + "\"") + ">" + E(caption) + "</button>";
		}

		public static string Event(string args, string status, string opts = "")
		{
			return "ZZEventArgs=" + HttpUtility.UrlEncode(args) + "&ZZEventStatus=" + HttpUtility.UrlEncode(status) + (opts == "" ? "" : "&ZZEventOpts=" + HttpUtility.UrlEncode(opts));
		}

		public static string Hidden(string name, string value)
		{
			return "<input type=\"hidden\" name=\"" + E(name) + "\" value=\"" + E(value) + "\" />";
		}
	}

	public class WebBrowser
	{
		public string UGET_CODE { get; set; } = "";
		public string Data_Viewer { get; set; } = "";
		public string ACTIVE_FIELD { get; set; } = "";
	}

	/// <summary>A field of the form: editable when the view status is in STATUS_CODE, hidden when HIDDEN, else read-only but posted.</summary>
	public abstract class AComponent
	{
		public string Name { get; set; } = "";
		public int Length { get; set; }
		public int Height { get; set; }
		public int Decimal_Point { get; set; }
		public string STATUS_CODE { get; set; } = "";
		public bool Compulsory { get; set; }
		public string Caption { get; set; } = "";
		public int COLSPAN { get; set; } = 1;
		public int ROWSPAN { get; set; } = 1;
		public int Index { get; set; }
		public bool NEW_LINE { get; set; }
		public bool NEW_CELL { get; set; }
		public bool LINE_REVEAL { get; set; }
		public string Text { get; set; } = "";
		public string OnBlurEvents { get; set; } = "";
		public string UGET_CODE { get; set; } = "";
		public string Title { get; set; } = "";
		public WebBrowser Browser { get; set; }

		internal bool Hidden { get { return STATUS_CODE == "HIDDEN"; } }

		internal string Render(string viewStatus)
		{
			if (Hidden) return Html.Hidden(Name, Text);
			bool editable = STATUS_CODE.Split(',').Contains(viewStatus);
			string attrs = " name=\"" + Html.E(Name) + "\"" + (editable ? "" : " readonly=\"readonly\"") + (Compulsory ? " data-compulsory=\"true\"" : "")
				+ (Title == "" ? "" : " title=\"" + Html.E(Title) + "\"") + (OnBlurEvents == "" ? "" : " data-onblur=\"" + Html.E(OnBlurEvents) + "\"")
				+ (Browser == null ? "" : " data-uget=\"" + Html.E(Browser.UGET_CODE) + "\" data-active-field=\"" + Html.E(Browser.ACTIVE_FIELD) + "\"");
			return Input(attrs, editable);
		}

		internal virtual string Input(string attrs, bool editable)
		{
			return "<input type=\"text\"" + attrs + (Length > 0 ? " size=\"" + Length + "\"" : "") + " value=\"" + Html.E(Text) + "\" />";
		}
	}

	public class WebTextBox : AComponent { }
	public class WebDigitBox : AComponent { }
	public class WebFloatBox : AComponent { }
	public class WebDateBox : AComponent { }

	public class WebMemoBox : AComponent
	{
		internal override string Input(string attrs, bool editable)
		{
			return "<textarea" + attrs + " cols=\"" + Math.Max(Length, 20) + "\">" + Html.E(Text) + "</textarea>";
		}
	}

	public class WebCheckBox : AComponent
	{
		internal override string Input(string attrs, bool editable)
		{
			if (!editable) return Html.Hidden(Name, Text) + (Text == "Y" ? "[x]" : "[ ]");
			return "<input type=\"checkbox\" name=\"" + Html.E(Name) + "\" value=\"Y\"" + (Text == "Y" ? " checked=\"checked\"" : "") + " />";
		}
	}

	public class WebHideBox : AComponent
	{
		internal override string Input(string attrs, bool editable) { return Html.Hidden(Name, Text); }
	}

	/// <summary>A caption with its text, shown and not posted (XForm.AuthObject).</summary>
	public class WebCaption : AComponent
	{
		internal override string Input(string attrs, bool editable) { return "<span id=\"" + Html.E(Name) + "\">" + Html.E(Text) + "</span>"; }
	}

	public class XForm
	{
		internal readonly List<AComponent> Objects = new List<AComponent>();
		internal readonly List<AComponent> Captions = new List<AComponent>();
		internal readonly List<VContexts> Depends = new List<VContexts>();
		public string UID_CODE { get; set; } = "";
		public string DbName { get; set; } = "";

		public void AddObject(AComponent component) { Objects.Add(component); }
		public void AuthObject(WebCaption caption) { Captions.Add(caption); }
		public void AddXDepend(List<VContexts> depends) { Depends.AddRange(depends); }

		/// <summary>The fields in Index order, then the captions, a row at each NEW_LINE.</summary>
		internal string Render(string viewStatus)
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder("<table class=\"XForm\"><tr>");
			foreach (AComponent c in Objects.OrderBy(o => o.Index).Concat(Captions))
			{
				if (c.Hidden) { s.Append(c.Render(viewStatus)); continue; }
				if (c.NEW_LINE) s.Append("</tr><tr>");
				s.Append("<th>" + Html.E(c.Caption) + "</th><td colspan=\"" + c.COLSPAN + "\">" + c.Render(viewStatus) + "</td>");
			}
			foreach (VContexts d in Depends) s.Append(Html.Hidden("ZZDEPEND|" + d.getValue("FIELD_NAME"), d.getValue("DEPEND_FIELD")));
			return s.Append("</tr></table>").ToString();
		}
	}

	public class WebOption
	{
		internal readonly List<KeyValuePair<string, string>> Options = new List<KeyValuePair<string, string>>();
		public string Name { get; set; } = "";
		public string STATUS_CODE { get; set; } = "";
		public string VIEW_STATUS_CODE { get; set; } = "";
		public string VIEW_STAGEU_CODE { get; set; } = "";
		public string Text { get; set; } = "";

		public void Add(string key, string caption) { Options.Add(new KeyValuePair<string, string>(key, caption)); }

		internal string Render()
		{
			string selected = Text != "" || Options.Count == 0 ? Text : Options[0].Key;
			if (STATUS_CODE == "HIDDEN") return Html.Hidden(Name, selected);
			return "<select name=\"" + Html.E(Name) + "\">" + string.Concat(Options.Select(o => "<option value=\"" + Html.E(o.Key) + "\""
				+ (o.Key == selected ? " selected=\"selected\"" : "") + ">" + Html.E(o.Value) + "</option>")) + "</select>";
		}
	}

	public class WebLookup
	{
		public string Name { get; set; } = "Txt_LookUp";
		public string UGET_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public string DbName { get; set; } = "";
		public WebOption XWebOption { get; set; } = new WebOption();
		public string Text { get; set; } = "";

		internal string Render()
		{
			return "<span class=\"WebLookup\" data-uget=\"" + Html.E(UGET_CODE) + "\"><input type=\"text\" name=\"" + Html.E(Name) + "\" value=\""
				+ Html.E(Text) + "\" />" + XWebOption.Render() + "</span>";
		}
	}

	/// <summary>Buttons: BTN_NAME, EVENT_ARGS, EVENT_STATUS ("" keeps the status), VIEW_STATUS_CODE (the statuses that show it), BTN_FORM.</summary>
	public class WebBTNS
	{
		internal List<VContexts> Buttons = new List<VContexts>();

		internal static WebBTNS Load(StreamContext trans, string btnsCode, string classCode, string dataStatus, string uid)
		{
			List<VContexts> rows = trans.Rows("SELECT BTN_NAME, EVENT_ARGS, EVENT_STATUS, VIEW_STATUS_CODE, BTN_FORM FROM ZZBTNS"
				+ " WHERE BTNS_CODE = @p0 AND BTN_CLASS_CODE = @p1 AND DATA_STATUS_CODE IN ('', @p2) ORDER BY ORDINAL", btnsCode, classCode, dataStatus ?? "");
			return rows.Count == 0 ? null : new WebBTNS { Buttons = rows };
		}
	}

	/// <summary>Values kept between requests under (screen, key), carried by the page as hidden fields, and the screen's tabs.</summary>
	public class WebPanels
	{
		const string Prefix = "ZZPANEL|";
		internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();
		internal List<VContexts> Tabs = new List<VContexts>();

		public string this[string uid, string key]
		{
			get { string v; return Values.TryGetValue(uid + "|" + key, out v) ? v : ""; }
			set { Values[uid + "|" + key] = value ?? ""; }
		}

		public void setValue(string uid, string key, VContexts value) { this[uid, key] = value == null ? "" : value.ToString(); }
		public VContexts getVContexts(string uid, string key) { return VContexts.Parse(this[uid, key]); }

		internal static WebPanels FromRequest()
		{
			WebPanels panels = new WebPanels();
			HttpContext context = HttpContext.Current;
			if (context != null)
				foreach (string k in context.Request.QueryString.AllKeys)
					if (k != null && k.StartsWith(Prefix)) panels.Values[k.Substring(Prefix.Length)] = context.Request.QueryString[k];
			return panels;
		}

		internal string Render()
		{
			return string.Concat(Values.Select(v => Html.Hidden(Prefix + v.Key, v.Value)));
		}
	}

	/// <summary>The list of the screen's query: PageSize rows a page, the Pointer_Value row marked, each row picking itself.</summary>
	public class WebCellsPanel
	{
		readonly List<Action<ZZQLite>> clauses = new List<Action<ZZQLite>>();
		Wxf rows = new Wxf();
		int page;
		string liveBlock = "";
		public VContexts VIEW_STATUS { get; set; } = new VContexts();
		public string ZZMUKI_EDITION { get; set; } = "";
		public string Name { get; set; } = "Wxf";
		public string UID_CODE { get; set; } = "";
		public string USQL_CODE { get; set; } = "";
		public string STATUS_CODE { get; set; } = "";
		public bool IsRender { get; set; }
		public string DbName { get; set; } = "";
		public int PageSize { get; set; } = 15;
		public bool WxfLook_Up { get; set; }
		public StreamContext Trans { get; set; }
		public string VIEW_STATUS_CODE { get; set; } = "";
		public string VIEW_STAGEU_CODE { get; set; } = "";
		public string ZZEventArgs { get; set; } = "";
		public string Pointer_Value { get; set; } = "";

		public void OnInit(HttpContext context)
		{
			int.TryParse(context.Request[Name + "_PAGE"], out page);
			page = Math.Max(page, 0);
			VIEW_STATUS["PAGE"] = page.ToString();
			liveBlock = context.Request["ZZLiveBlock"] ?? "";
		}

		public void AddXWhereClause(string mode, string columns, string text) { clauses.Add(q => q.AddXWhereClause(mode, columns, text)); }

		public void AddSimpleWhereClause(string table, string column, string value) { clauses.Add(q => q.AddEquals(table + "." + column, value)); }

		/// <summary>The page's rows, only for a logon with the ACCESS right on the screen, and only those of its data profile.</summary>
		public void Process()
		{
			XLiveManagement live = XLiveManagement.getInstance();
			live.DbName = DbName;
			string logon = live[liveBlock].getValue("LOGON_ID");
			rows = new Wxf();
			if (!new ZZDocsPermission { Trans = Trans }.AccessRight(UID_CODE, logon, "ACCESS")) return;
			ZZQLite query = new ZZQLite(Trans, USQL_CODE) { Restrict = PageSize + 1, Offset = page * PageSize };
			clauses.ForEach(c => c(query));
			query.AddProfile(new ZZDataPermission { Trans = Trans, ZZLOGON_ID = logon });
			query.Make();
			QueryRows cursor = new QueryRows(Trans) { CommandText = query.SQLStatement };
			cursor.Open();
			rows.XDeclareStart();
			query.AttributeMappings.ForEach(rows.XDeclare);
			string[] keys = Trans.KeyColumns(query.Table);
			for (; !cursor.EOF; cursor.MoveNext())
			{
				rows.AddNew();
				List<string> pk = new List<string>();
				for (int i = 0; i < query.AttributeMappings.Count; i++)
				{
					AttributeMapping a = query.AttributeMappings[i];
					rows[a.Name] = cursor[i];
					if (keys.Contains(a.ColumnName)) pk.Add(ZZGeneral.Base64Encoder(a.ColumnName + "=" + cursor[i]));
				}
				rows.PK_DATA = string.Join("|", pk);
				rows.Update();
			}
			cursor.Close();
		}

		internal string Render()
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder(Html.Hidden(Name + "_PAGE", page.ToString()) + "<table class=\"Wxf\"><tr><th></th>");
			foreach (AttributeMapping a in rows.Columns) s.Append("<th>" + Html.E(a.ColumnName) + "</th>");
			s.Append("</tr>");
			foreach (Dictionary<string, object> r in rows.Rows.Take(PageSize))
			{
				string pk = (string)r["PK_DATA"];
				s.Append("<tr" + (pk == Pointer_Value ? " class=\"ZZPointer\"" : "") + "><td>" + Html.Button(UID_CODE, "»", Html.Event("RETRIEVE;PICKUP", "VIEW", pk)) + "</td>");
				foreach (AttributeMapping a in rows.Columns) s.Append("<td>" + Html.E(Convert.ToString(r[a.Name])) + "</td>");
				s.Append("</tr>");
			}
			s.Append("</table>");
			if (page > 0) s.Append(Html.Button(UID_CODE, "Previous page", Name + "_PAGE=" + (page - 1)));
			if (rows.Rows.Count > PageSize) s.Append(Html.Button(UID_CODE, "Next page", Name + "_PAGE=" + (page + 1)));
			return s.ToString();
		}
	}

	/// <summary>The page: tabs, toolbars, lookup, exceptions, form, list and the status and panel values, in one HTML form.</summary>
	public class Window
	{
		readonly List<WebBTNS> toolbars = new List<WebBTNS>();
		readonly List<XForm> forms = new List<XForm>();
		readonly List<WebCellsPanel> lists = new List<WebCellsPanel>();
		WebPanels panels = new WebPanels();
		WebLookup lookup;
		public StreamContext Trans { get; set; }
		public string ZZLiveBlock { get; set; } = "";
		public string LOGON_LANG { get; set; } = "";
		public string DbName { get; set; } = "";
		public string VIEW_STATUS_CODE { get; set; } = "";
		public string VIEW_STAGEU_CODE { get; set; } = "";
		public XStatus WindowsStatus { get; set; } = new XStatus();
		public string UID_CODE { get; set; } = "";
		public string Template { get; set; } = "";
		public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

		public void AddPanels(WebPanels webPanels) { panels = webPanels; }
		public void AddLookUp(WebLookup webLookup) { lookup = webLookup; }
		public void AddWebForm(XForm form) { forms.Add(form); }
		public void AddWxfPanel(WebCellsPanel panel) { lists.Add(panel); }
		public void AddToolBar(WebBTNS buttons) { if (buttons != null) toolbars.Add(buttons); }

		/// <summary>Fills every control's Text from the request.</summary>
		public void OnInit(HttpContext context)
		{
			foreach (AComponent c in forms.SelectMany(f => f.Objects)) c.Text = context.Request[c.Name] ?? "";
			if (lookup != null)
			{
				lookup.Text = context.Request[lookup.Name] ?? "";
				lookup.XWebOption.Text = context.Request[lookup.XWebOption.Name] ?? "";
			}
		}

		public void Render(HtmlTextWriter writer)
		{
			string status = VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE;
			string state = Html.Hidden("IsPostBack", "1") + panels.Render()
				+ string.Concat(WindowsStatus.Values.Where(v => v.Key != "IsPostBack" && !v.Key.StartsWith("ZZEvent")).Select(v => Html.Hidden(v.Key, v.Value)));
			writer.Write("<form method=\"post\" action=\"" + Html.E(UID_CODE) + "\" id=\"ZZFORM\">" + state + "<div class=\"ZZTabs\">");
			foreach (VContexts t in panels.Tabs)
				writer.Write(Html.Button(t.getValue("TAB_UID"), t.getValue("TAB_NAME"), Html.Event("RETRIEVE;ACTIVETAB", "VIEW")));
			writer.Write("</div><div class=\"ZZToolbar\">");
			foreach (VContexts b in toolbars.SelectMany(t => t.Buttons).Where(b => b.getValue("VIEW_STATUS_CODE").Split(',').Contains(status)))
				writer.Write(Html.Button(UID_CODE, b.getValue("BTN_NAME"), Html.Event(b.getValue("EVENT_ARGS"), b.getValue("EVENT_STATUS") == "" ? status : b.getValue("EVENT_STATUS")),
					b.getValue("BTN_FORM")));
			writer.Write("</div>");
			if (lookup != null) writer.Write(lookup.Render());
			writer.Write("<ul class=\"ZZExceptions\">" + string.Concat(Exceptions.Select(e => "<li>" + Html.E(e.Name + " " + e.Logistic + " " + e.Refx) + "</li>")) + "</ul>");
			foreach (XForm f in forms) writer.Write(f.Render(status));
			foreach (WebCellsPanel l in lists) writer.Write(l.Render());
			// The blank form (New) keeps only the fields that cannot be typed in ADDNEW.
			writer.Write("</form><form method=\"post\" action=\"" + Html.E(UID_CODE) + "\" id=\"ZZBLANK\">" + state + string.Concat(forms.SelectMany(f => f.Objects)
				.Where(c => !c.STATUS_CODE.Split(',').Contains("ADDNEW")).Select(c => Html.Hidden(c.Name, c.Text))) + "</form>");
		}
	}
}
