/*
 * Renders a whole screen as one HTML page and reads its posted values back. The Add methods
 * register the panels, lookup, forms, grid and toolbar. OnInit then copies posted values into the
 * form components, the lookup and the panel values. Render writes the head with the ZZPost script,
 * then one post form holding the status fields, the encoded panel values, tab buttons, exception
 * messages, toolbar, lookup, forms and grid, in that order. The static helpers InList, Post,
 * Hidden and Button are shared with the other renderers.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The screen's page: one form with its status fields, panel tabs, exceptions, toolbar, lookup,
	/// forms and grid. Every button posts through ZZPost, which sets the event fields.
	/// </summary>
	public class Window : BLogic
	{
		/// <summary>
		/// Status keys whose hidden fields are written empty, so a post carries an event only when
		/// ZZPost sets one.
		/// </summary>
		private static string[] EVENT_KEYS = { "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts" };
		private string _LOGON_LANG = "";
		public string LOGON_LANG { get { return _LOGON_LANG; } set { _LOGON_LANG = value; } }
		private string _DbName = "";
		public string DbName { get { return _DbName; } set { _DbName = value; } }
		private string _Template = "";
		public string Template { get { return _Template; } set { _Template = value; } }
		private string _VIEW_STATUS_CODE = "";
		public string VIEW_STATUS_CODE { get { return _VIEW_STATUS_CODE; } set { _VIEW_STATUS_CODE = value; } }
		private string _VIEW_STAGEU_CODE = "";
		public string VIEW_STAGEU_CODE { get { return _VIEW_STAGEU_CODE; } set { _VIEW_STAGEU_CODE = value; } }
		private XStatus _WindowsStatus = new XStatus();
		public XStatus WindowsStatus { get { return _WindowsStatus; } set { _WindowsStatus = value; } }
		private List<LogisticException> _Exceptions = new List<LogisticException>();
		public List<LogisticException> Exceptions { get { return _Exceptions; } set { _Exceptions = value; } }
		private WebPanels _Panels = new WebPanels();
		private WebLookup _Lookup;
		private List<XForm> _Forms = new List<XForm>();
		private WebCellsPanel _WxfPanel;
		private WebBTNS _ToolBar = new WebBTNS();

		public void AddPanels(WebPanels objPanels)
		{
			// Replaces the whole panel set, so it has to come before OnInit or the posted panel
			// values merged there are lost.
			_Panels = objPanels;
		}

		public void AddLookUp(WebLookup objLookup)
		{
			_Lookup = objLookup;
		}

		public void AddWebForm(XForm objForm)
		{
			_Forms.Add(objForm);
		}

		public void AddWxfPanel(WebCellsPanel objWxfPanel)
		{
			_WxfPanel = objWxfPanel;
		}

		public void AddToolBar(WebBTNS objToolBar)
		{
			_ToolBar = objToolBar;
		}

		/// <summary>
		/// Hands the request's values to the forms' components, the lookup and the panels.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			// Each component reads its own Name; a field missing from the post gives "", so the
			// component ends up empty rather than keeping its earlier Text.
			foreach (XForm objForm in _Forms)
			{
				foreach (AComponent objComponent in objForm.Objects)
				{
					objComponent.Text = ZZGeneral.XRequest(objHttpContext, objComponent.Name);
				}
			}
			if (_Lookup != null)
			{
				_Lookup.Text = ZZGeneral.XRequest(objHttpContext, _Lookup.Name);
				_Lookup.XWebOption.Text = ZZGeneral.XRequest(objHttpContext, _Lookup.XWebOption.Name);
			}
			// Posted panel values overwrite the same keys in _Panels, and keys set only on the
			// server stay; tabs are not carried in the post.
			VContexts objValues = Spliter.Decode(ZZGeneral.XRequest(objHttpContext, "ZZPanels"));
			foreach (string cKey in objValues.Keys)
			{
				_Panels[cKey] = objValues[cKey];
			}
		}

		public void Render(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write("<!DOCTYPE html>");
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Html);
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Head);
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Title);
			objTextWriter.WriteEncodedText(UID_CODE);
			objTextWriter.RenderEndTag();
			// ZZPost writes to inputs named ZZEventArgs, ZZEventStatus, ZZEventStage and
			// ZZEventOpts in the first form, which exist only when WindowsStatus holds those keys.
			objTextWriter.Write("<script>function ZZPost(a,s,g,o){var f=document.forms[0];f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;f.ZZEventStage.value=g;f.ZZEventOpts.value=o;f.submit();}</script>");
			objTextWriter.RenderEndTag();
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Body);
			objTextWriter.AddAttribute("method", "post");
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Form);
			foreach (string cKey in _WindowsStatus.Keys)
			{
				Hidden(objTextWriter, cKey, Array.IndexOf(EVENT_KEYS, cKey) >= 0 ? "" : _WindowsStatus[cKey]);
			}
			Hidden(objTextWriter, "ZZPanels", Spliter.Encode(_Panels));
			foreach (string cTab in _Panels.Tabs)
			{
				// Every tab button posts the same event and status with no options.
				Button(objTextWriter, cTab, Post("RETRIEVE:ACTIVETAB", "VIEW", "", ""));
			}
			foreach (LogisticException objException in _Exceptions)
			{
				objTextWriter.AddAttribute(HtmlTextWriterAttribute.Class, "ZZException");
				objTextWriter.RenderBeginTag(HtmlTextWriterTag.Div);
				objTextWriter.WriteEncodedText(objException.Message);
				objTextWriter.RenderEndTag();
			}
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Div);
			foreach (VContexts objButton in _ToolBar)
			{
				// A toolbar row shows only when its STATUS_CODE list holds the window's view
				// status; its own EVENT_ARGS and EVENT_STATUS become the posted event.
				if (InList(objButton["STATUS_CODE"], _VIEW_STATUS_CODE))
				{
					Button(objTextWriter, objButton["CAPTION"], Post(objButton["EVENT_ARGS"], objButton["EVENT_STATUS"], _VIEW_STAGEU_CODE, ""));
				}
			}
			objTextWriter.RenderEndTag();
			if (_Lookup != null)
			{
				_Lookup.Render(objTextWriter);
			}
			foreach (XForm objForm in _Forms)
			{
				objForm.Render(objTextWriter, _VIEW_STATUS_CODE);
			}
			if (_WxfPanel != null)
			{
				_WxfPanel.Render(objTextWriter);
			}
			// Closes the form, the body and the html, in that order.
			objTextWriter.RenderEndTag();
			objTextWriter.RenderEndTag();
			objTextWriter.RenderEndTag();
		}

		/// <summary>
		/// Whether a ","-list of statuses, such as "ADDNEW,UPDATE", holds the status.
		/// </summary>
		internal static bool InList(string cList, string cStatus)
		{
			// Splits on "," with no trimming and matches exactly, case included: "ADDNEW,UPDATE"
			// holds "UPDATE" but "ADDNEW, UPDATE" does not. An empty list matches only an empty
			// status.
			return Array.IndexOf(cList.Split(','), cStatus) >= 0;
		}

		/// <summary>
		/// The script that posts an event with its status, stage and options.
		/// </summary>
		internal static string Post(string cArgs, string cStatus, string cStage, string cOpts)
		{
			// Each argument becomes a double-quoted, escaped script string, and return false stops
			// the click's default action: Post("WXF:NEXT","VIEW","","") gives
			// ZZPost("WXF:NEXT","VIEW","","");return false;.
			return "ZZPost(" + HttpUtility.JavaScriptStringEncode(cArgs, true) + "," + HttpUtility.JavaScriptStringEncode(cStatus, true) + ","
				+ HttpUtility.JavaScriptStringEncode(cStage, true) + "," + HttpUtility.JavaScriptStringEncode(cOpts, true) + ");return false;";
		}

		internal static void Hidden(HtmlTextWriter objTextWriter, string cName, string cValue)
		{
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Name, cName);
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Value, cValue);
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Input);
			objTextWriter.RenderEndTag();
		}

		internal static void Button(HtmlTextWriter objTextWriter, string cCaption, string cOnClick)
		{
			// Type button keeps the button from submitting the form on its own, so only the
			// onclick script posts.
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Type, "button");
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Onclick, cOnClick);
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Button);
			objTextWriter.WriteEncodedText(cCaption);
			objTextWriter.RenderEndTag();
		}
	}
}
