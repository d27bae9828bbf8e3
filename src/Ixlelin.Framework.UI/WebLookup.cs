/*
 * Renders the quick-lookup area: a text box, a column choice that WebOption draws as a select (or
 * as a hidden field when its STATUS_CODE is HIDDEN), and a Search button that posts
 * RETRIEVE:LOOKUP in the VIEW status. The posted values come back under the Name of the box and of
 * the WebOption, which Window.OnInit reads into their Text before rendering.
 */
using System.Collections.Generic;
using System.Web.UI;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The choices of a select; Text is the chosen value, and its first item when none was posted.
	/// </summary>
	public class WebOption
	{
		private string _Name = "";
		public string Name { get { return _Name; } set { _Name = value; } }
		private string _STATUS_CODE = "";
		public string STATUS_CODE { get { return _STATUS_CODE; } set { _STATUS_CODE = value; } }
		private string _VIEW_STATUS_CODE = "";
		public string VIEW_STATUS_CODE { get { return _VIEW_STATUS_CODE; } set { _VIEW_STATUS_CODE = value; } }
		private List<KeyValuePair<string, string>> _Items = new List<KeyValuePair<string, string>>();
		private string _Text = "";
		/// <summary>
		/// An empty Text, as when nothing was posted, falls back to the first item's value: items
		/// ("CODE","Code") and ("NAME","Name") with Text "" give "CODE". With no items it stays "".
		/// </summary>
		public string Text { get { return _Text == "" && _Items.Count > 0 ? _Items[0].Key : _Text; } set { _Text = value; } }

		public void Add(string cValue, string cCaption)
		{
			_Items.Add(new KeyValuePair<string, string>(cValue, cCaption));
		}

		internal void Render(HtmlTextWriter objTextWriter)
		{
			if (_STATUS_CODE == "HIDDEN")
			{
				// A hidden choice still posts its value, including the first-item fallback, under
				// the same name.
				Window.Hidden(objTextWriter, _Name, Text);
				return;
			}
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Name, _Name);
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Select);
			foreach (KeyValuePair<string, string> objItem in _Items)
			{
				// Each option gets its value, and selected when that value equals Text; if several
				// items share that value, all of them are marked.
				objTextWriter.AddAttribute(HtmlTextWriterAttribute.Value, objItem.Key);
				if (objItem.Key == Text)
				{
					objTextWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
				}
				objTextWriter.RenderBeginTag(HtmlTextWriterTag.Option);
				objTextWriter.WriteEncodedText(objItem.Value);
				objTextWriter.RenderEndTag();
			}
			objTextWriter.RenderEndTag();
		}
	}

	/// <summary>
	/// The lookup box: its text, the column choices and a Search button that posts RETRIEVE:LOOKUP.
	/// </summary>
	public class WebLookup : BLogic
	{
		/// <summary>
		/// Window.OnInit reads the posted box under this name, so changing it changes which field
		/// is read.
		/// </summary>
		private string _Name = "Txt_Quick_Lookup";
		public string Name { get { return _Name; } set { _Name = value; } }
		private string _Text = "";
		public string Text { get { return _Text; } set { _Text = value; } }
		private WebOption _XWebOption = new WebOption();
		public WebOption XWebOption { get { return _XWebOption; } set { _XWebOption = value; } }
		private string _UGET_CODE = "";
		public string UGET_CODE { get { return _UGET_CODE; } set { _UGET_CODE = value; } }
		private string _DbName = "";
		public string DbName { get { return _DbName; } set { _DbName = value; } }

		internal void Render(HtmlTextWriter objTextWriter)
		{
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Div);
			// These attributes, added after the Div's begin tag, attach to the Input begun next,
			// not to the Div.
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Name, _Name);
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Value, _Text);
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Input);
			objTextWriter.RenderEndTag();
			_XWebOption.Render(objTextWriter);
			Window.Button(objTextWriter, "Search", Window.Post("RETRIEVE:LOOKUP", "VIEW", "", ""));
			objTextWriter.RenderEndTag();
		}
	}
}
