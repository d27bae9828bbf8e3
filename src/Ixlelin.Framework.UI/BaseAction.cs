using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The page that the web host calls: OnInit reads the request, Process dispatches its event,
	/// Render writes the page.
	/// </summary>
	public abstract class BaseAction : IHttpHandler
	{
		private StreamContext _Trans;
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		private string _DbName = "";
		public string DbName { get { return _DbName; } set { _DbName = value; } }
		private string _ZZEventArgs = "";
		public string ZZEventArgs { get { return _ZZEventArgs; } set { _ZZEventArgs = value; } }
		private string _ZZVIEW_STATUS_CODE = "";
		public string ZZVIEW_STATUS_CODE { get { return _ZZVIEW_STATUS_CODE; } set { _ZZVIEW_STATUS_CODE = value; } }
		public bool IsReusable { get { return false; } }

		public void ProcessRequest(HttpContext objHttpContext)
		{
			OnInit(objHttpContext);
			Process();
			HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
			Render(objTextWriter);
			objTextWriter.Flush();
		}

		/// <summary>
		/// "RETRIEVE:code" and no event retrieve; DEFAULT, SAVE (by view status) and DELETE go to
		/// their handlers; any other "action:code" is the screen's own.
		/// </summary>
		public virtual void Process()
		{
			int iIndex = _ZZEventArgs.IndexOf(':');
			string cAction = iIndex < 0 ? _ZZEventArgs : _ZZEventArgs.Substring(0, iIndex);
			string cCode = iIndex < 0 ? "" : _ZZEventArgs.Substring(iIndex + 1);
			if (cAction == "RETRIEVE" || cAction == "")
			{
				OnRetrieve(cCode);
			}
			else if (cAction == "DEFAULT")
			{
				OnDefault();
			}
			else if (cAction == "SAVE")
			{
				if (_ZZVIEW_STATUS_CODE == "ADDNEW")
				{
					OnAddNew();
				}
				else if (_ZZVIEW_STATUS_CODE == "UPDATE")
				{
					OnUpdate();
				}
			}
			else if (cAction == "DELETE")
			{
				OnDelete();
			}
			else
			{
				OnUserDef(cAction, cCode);
			}
		}

		public abstract void OnRetrieve(string cDefined_Code);
		public abstract void OnDefault();
		public abstract void OnUpdate();
		public abstract void OnAddNew();
		public abstract void OnDelete();
		public abstract void OnUserDef(string cAction_Code, string cDefined_Code);
		public abstract void OnInit(HttpContext objHttpContext);
		public abstract void Render(HtmlTextWriter objTextWriter);
	}

	/// <summary>
	/// The window's status fields, read from the request's form or query string; a missing one
	/// reads "". IsPostBack is non-empty on a POST.
	/// </summary>
	public class XStatus : VContexts
	{
		private static string[] STATUS_KEYS = { "ZZEventOpts", "ZZLiveBlock", "LOGON_LANG", "ZZEventStatus", "ZZEventStage", "ZZEventArgs", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE" };

		public void OnInit(HttpContext objHttpContext)
		{
			foreach (string cKey in STATUS_KEYS)
			{
				this[cKey] = ZZGeneral.XRequest(objHttpContext, cKey);
			}
			// An empty view status counts as VIEW, and so does an empty status that an event
			// moves the view to.
			foreach (string cKey in new string[] { "ZZVIEW_STATUS_CODE", "ZZEventStatus" })
			{
				if (this[cKey] == "")
				{
					this[cKey] = "VIEW";
				}
			}
			this["IsPostBack"] = objHttpContext.Request.HttpMethod == "POST" ? "YES" : "";
		}
	}
}
