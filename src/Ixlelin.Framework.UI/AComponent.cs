/*
 * Renders form fields as HTML input elements through an HtmlTextWriter. AComponent.Render writes
 * one input whose type, name, value, max length and read-only state come from the component;
 * subclasses change only the InputType or Value hooks, or add attributes before calling the base,
 * since the writer attaches queued attributes to the next RenderBeginTag. WebCaption instead
 * writes its encoded Text in a span. Layout properties such as COLSPAN, NEW_LINE and Index are not
 * read by these Render methods.
 */
using System;
using System.Globalization;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// A field of a form, posted under its Name; a STATUS_CODE of HIDDEN makes it a hidden field.
	/// </summary>
	public abstract class AComponent
	{
		private string _Name = "";
		public string Name { get { return _Name; } set { _Name = value; } }
		private string _Text = "";
		public string Text { get { return _Text; } set { _Text = value; } }
		private string _Caption = "";
		public string Caption { get { return _Caption; } set { _Caption = value; } }
		/// <summary>
		/// A Length of 0 leaves maxlength off.
		/// </summary>
		private int _Length = 0;
		public int Length { get { return _Length; } set { _Length = value; } }
		private int _Height = 0;
		public int Height { get { return _Height; } set { _Height = value; } }
		/// <summary>
		/// Only WebFloatBox reads it, as the number of decimals in its step.
		/// </summary>
		private int _Decimal_Point = 0;
		public int Decimal_Point { get { return _Decimal_Point; } set { _Decimal_Point = value; } }
		private string _STATUS_CODE = "";
		public string STATUS_CODE { get { return _STATUS_CODE; } set { _STATUS_CODE = value; } }
		private bool _Compulsory = false;
		public bool Compulsory { get { return _Compulsory; } set { _Compulsory = value; } }
		private int _COLSPAN = 1;
		public int COLSPAN { get { return _COLSPAN; } set { _COLSPAN = value; } }
		private int _ROWSPAN = 1;
		public int ROWSPAN { get { return _ROWSPAN; } set { _ROWSPAN = value; } }
		private int _Index = 0;
		public int Index { get { return _Index; } set { _Index = value; } }
		private bool _NEW_LINE = false;
		public bool NEW_LINE { get { return _NEW_LINE; } set { _NEW_LINE = value; } }
		private bool _NEW_CELL = false;
		public bool NEW_CELL { get { return _NEW_CELL; } set { _NEW_CELL = value; } }
		private bool _LINE_REVEAL = false;
		public bool LINE_REVEAL { get { return _LINE_REVEAL; } set { _LINE_REVEAL = value; } }
		private string _OnBlurEvents = "";
		public string OnBlurEvents { get { return _OnBlurEvents; } set { _OnBlurEvents = value; } }
		protected virtual string InputType { get { return "text"; } }
		/// <summary>
		/// Text by default; WebCheckBox always posts "1" and shows its state through checked
		/// instead.
		/// </summary>
		protected virtual string Value { get { return _Text; } }

		/// <summary>
		/// Writes the field; one that is not editable is read-only, and still posted.
		/// </summary>
		public virtual void Render(HtmlTextWriter objTextWriter, bool bEditable)
		{
			// HIDDEN is tested before InputType, so even a checkbox, date or number field becomes
			// a hidden input that still posts Value.
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Type, _STATUS_CODE == "HIDDEN" ? "hidden" : InputType);
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Name, _Name);
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Value, Value);
			if (_Length > 0)
			{
				objTextWriter.AddAttribute(HtmlTextWriterAttribute.Maxlength, _Length.ToString());
			}
			if (!bEditable)
			{
				objTextWriter.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
			}
			// All attributes must be queued before this call, which is why subclasses add theirs
			// before calling base.Render.
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Input);
			objTextWriter.RenderEndTag();
		}
	}

	/// <summary>
	/// Keeps every default: a text input showing Text.
	/// </summary>
	public class WebTextBox : AComponent
	{
	}

	public class WebDateBox : AComponent
	{
		protected override string InputType { get { return "date"; } }
	}

	/// <summary>
	/// Hidden whatever STATUS_CODE holds.
	/// </summary>
	public class WebHideBox : AComponent
	{
		protected override string InputType { get { return "hidden"; } }
	}

	public class WebCheckBox : AComponent
	{
		protected override string InputType { get { return "checkbox"; } }
		/// <summary>
		/// An HTML checkbox posts its value only when checked, so a checked box posts "1" and an
		/// unchecked one posts nothing.
		/// </summary>
		protected override string Value { get { return "1"; } }

		public override void Render(HtmlTextWriter objTextWriter, bool bEditable)
		{
			// Only the text "1" checks the box; "YES" or "true" leave it unchecked.
			if (Text == "1")
			{
				objTextWriter.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
			}
			base.Render(objTextWriter, bEditable);
		}
	}

	/// <summary>
	/// A number field whose step follows its Decimal_Point.
	/// </summary>
	public class WebFloatBox : AComponent
	{
		protected override string InputType { get { return "number"; } }

		public override void Render(HtmlTextWriter objTextWriter, bool bEditable)
		{
			// Decimal_Point 2 gives step 0.01 and 0 gives 1; invariant culture keeps the decimal
			// separator a dot.
			objTextWriter.AddAttribute("step", Math.Pow(10, -Decimal_Point).ToString(CultureInfo.InvariantCulture));
			base.Render(objTextWriter, bEditable);
		}
	}

	/// <summary>
	/// Read-only text with its caption.
	/// </summary>
	public class WebCaption : AComponent
	{
		public override void Render(HtmlTextWriter objTextWriter, bool bEditable)
		{
			// The span takes Name as its id; a span is not a form control, so nothing is posted
			// and bEditable is ignored.
			objTextWriter.AddAttribute(HtmlTextWriterAttribute.Id, Name);
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Span);
			// Encoded, so markup in Text shows as literal text.
			objTextWriter.WriteEncodedText(Text);
			objTextWriter.RenderEndTag();
		}
	}
}
