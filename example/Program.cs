// Stands in for the platform's web host: for /UID08030A or /UID08030B it builds an HttpContext from the URL query
// plus the posted form fields (the URL's values win), creates the screen's action class and calls OnInit, Process
// and Render into the response. The port comes from IXLELIN_PORT (default 8030); the database from IXLELIN_DB.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;

static class Program
{
	static void Main()
	{
		string port = Environment.GetEnvironmentVariable("IXLELIN_PORT") ?? "8030";
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("Serving http://127.0.0.1:" + port + "/UID08030A and /UID08030B");
		while (true)
		{
			HttpListenerContext request = listener.GetContext();
			string uid = request.Request.Url.AbsolutePath.Trim('/');
			BaseAction screen = uid == "UID08030A" ? new UID08030AUI() : uid == "UID08030B" ? (BaseAction)new UID08030BUI() : null;
			StringWriter page = new StringWriter();
			try
			{
				if (screen == null) throw new HttpException(404, "No screen " + uid);
				var fields = HttpUtility.ParseQueryString(new StreamReader(request.Request.InputStream).ReadToEnd());
				var query = HttpUtility.ParseQueryString(request.Request.Url.Query);
				foreach (string k in query.AllKeys) fields[k] = query[k];
				HttpContext.Current = new HttpContext(new HttpRequest("", request.Request.Url.GetLeftPart(UriPartial.Path), fields.ToString()), new HttpResponse(page));
				page.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + uid + "</title></head><body>");
				screen.OnInit(HttpContext.Current);
				screen.Process();
				screen.Render(new HtmlTextWriter(page));
				page.Write("</body></html>");
				request.Response.StatusCode = 200;
			}
			catch (Exception e)
			{
				page = new StringWriter();
				page.Write("<!DOCTYPE html><html><body><p>" + HttpUtility.HtmlEncode(e.Message) + "</p></body></html>");
				request.Response.StatusCode = e is HttpException ? ((HttpException)e).GetHttpCode() : 400;
			}
			byte[] body = Encoding.UTF8.GetBytes(page.ToString());
			request.Response.ContentType = "text/html; charset=utf-8";
			request.Response.OutputStream.Write(body, 0, body.Length);
			request.Response.Close();
		}
	}
}
