/*
 * Lays out a form's components as an HTML table with a caption cell and a control cell per field.
 * Render sorts the added components by Index and appends the AuthObject captions in the order they
 * were added. It writes every HIDDEN one first, as a non-editable control outside the table. It
 * starts a new row at the first visible component and at each one with NEW_LINE.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// A form: its components in Index order, each editable in the view statuses its STATUS_CODE
	/// lists, then the read-only captions that AuthObject adds.
	/// </summary>
	public class XForm
	{
		private string _UID_CODE = "";
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		private string _DbName = "";
		public string DbName { get { return _DbName; } set { _DbName = value; } }
		private List<AComponent> _Objects = new List<AComponent>();
		internal List<AComponent> Objects { get { return _Objects; } }
		private List<WebCaption> _AuthObjects = new List<WebCaption>();
		private List<VContexts> _Depends = new List<VContexts>();

		public void AddObject(AComponent objComponent)
		{
			_Objects.Add(objComponent);
		}

		public void AuthObject(WebCaption objCaption)
		{
			_AuthObjects.Add(objCaption);
		}

		public void AddXDepend(List<VContexts> objDepends)
		{
			_Depends = objDepends;
		}

		internal void Render(HtmlTextWriter objTextWriter, string cViewStatus)
		{
			// OrderBy is stable, so components with equal Index keep the order they were added.
			List<AComponent> objComponents = _Objects.OrderBy(objComponent => objComponent.Index).ToList<AComponent>();
			objComponents.AddRange(_AuthObjects);
			foreach (AComponent objComponent in objComponents.Where(objComponent => objComponent.STATUS_CODE == "HIDDEN"))
			{
				objComponent.Render(objTextWriter, false);
			}
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Table);
			bool bRow = false;
			foreach (AComponent objComponent in objComponents.Where(objComponent => objComponent.STATUS_CODE != "HIDDEN"))
			{
				// The first visible component always opens a row whatever its NEW_LINE; with no
				// visible components the table stays empty.
				if (objComponent.NEW_LINE || !bRow)
				{
					if (bRow)
					{
						objTextWriter.RenderEndTag();
					}
					objTextWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
					bRow = true;
				}
				objTextWriter.RenderBeginTag(HtmlTextWriterTag.Td);
				objTextWriter.WriteEncodedText(objComponent.Caption + (objComponent.Compulsory ? " *" : ""));
				objTextWriter.RenderEndTag();
				objTextWriter.RenderBeginTag(HtmlTextWriterTag.Td);
				// Editable only when the component's ","-list STATUS_CODE holds the view status.
				objComponent.Render(objTextWriter, Window.InList(objComponent.STATUS_CODE, cViewStatus));
				objTextWriter.RenderEndTag();
			}
			if (bRow)
			{
				objTextWriter.RenderEndTag();
			}
			objTextWriter.RenderEndTag();
		}
	}
}
