/*
 * Builds a paged HTML grid from a stored query. OnInit decodes the grid's page state from its
 * posted hidden field, and AddXWhereClause collects extra conditions. Process runs the query with
 * those conditions, fills the Wxf grid with every row and a key string per row, and then moves and
 * clamps the page for the posted event. Render writes the page state back as a hidden field, then
 * the header, the current page's rows and the previous and next buttons. Calls go OnInit, then
 * Process, then Render, so the page that is read and written back is the one Process adjusted.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Object;
using Ixlelin.Framework.Resources;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The grid of a query (USQL_CODE), a page of PageSize rows at a time. VIEW_STATUS holds the page;
	/// the events WXF:NEXT and WXF:PREV turn it. Where WxfLook_Up is on, a row posts RETRIEVE:PICKUP
	/// with its PK_DATA in the view statuses that STATUS_CODE lists.
	/// </summary>
	public class WebCellsPanel : BLogic
	{
		private string _ZZMUKI_EDITION = "";
		public string ZZMUKI_EDITION { get { return _ZZMUKI_EDITION; } set { _ZZMUKI_EDITION = value; } }
		private string _Name = "";
		public string Name { get { return _Name; } set { _Name = value; } }
		private string _USQL_CODE = "";
		public string USQL_CODE { get { return _USQL_CODE; } set { _USQL_CODE = value; } }
		private string _STATUS_CODE = "";
		public string STATUS_CODE { get { return _STATUS_CODE; } set { _STATUS_CODE = value; } }
		private bool _IsRender = false;
		public bool IsRender { get { return _IsRender; } set { _IsRender = value; } }
		private string _DbName = "";
		public string DbName { get { return _DbName; } set { _DbName = value; } }
		private int _PageSize = 0;
		public int PageSize { get { return _PageSize; } set { _PageSize = value; } }
		private bool _WxfLook_Up = false;
		public bool WxfLook_Up { get { return _WxfLook_Up; } set { _WxfLook_Up = value; } }
		private string _VIEW_STATUS_CODE = "";
		public string VIEW_STATUS_CODE { get { return _VIEW_STATUS_CODE; } set { _VIEW_STATUS_CODE = value; } }
		private string _VIEW_STAGEU_CODE = "";
		public string VIEW_STAGEU_CODE { get { return _VIEW_STAGEU_CODE; } set { _VIEW_STAGEU_CODE = value; } }
		private string _ZZEventArgs = "";
		public string ZZEventArgs { get { return _ZZEventArgs; } set { _ZZEventArgs = value; } }
		private string _Pointer_Value = "";
		public string Pointer_Value { get { return _Pointer_Value; } set { _Pointer_Value = value; } }
		private VContexts _VIEW_STATUS = new VContexts();
		public VContexts VIEW_STATUS { get { return _VIEW_STATUS; } set { _VIEW_STATUS = value; } }
		private List<string[]> _WhereClauses = new List<string[]>();
		private Wxf _Wxf = new Wxf();

		public void OnInit(HttpContext objHttpContext)
		{
			// The field name is prefixed with _Name, so each grid on a page keeps its own state.
			_VIEW_STATUS = Spliter.Decode(ZZGeneral.XRequest(objHttpContext, _Name + "_VIEW_STATUS"));
		}

		/// <summary>
		/// Kept until Process, which hands it to the query's ZZQLite.
		/// </summary>
		public void AddXWhereClause(string cKind, string cColumns, string cValue)
		{
			_WhereClauses.Add(new string[] { cKind, cColumns, cValue });
		}

		public void Process()
		{
			ZZSQLStatement objQuery = new ZZSQLStatement();
			objQuery.Trans = Trans;
			objQuery.UID_CODE = UID_CODE;
			// Process turns USQL_CODE into a statement whose ZZQLite takes the collected clauses;
			// Make comes after them so that SQLStatement includes them.
			objQuery.Process(_USQL_CODE);
			ZZQLite objSQL = objQuery.oZZQLite;
			foreach (string[] cClause in _WhereClauses)
			{
				objSQL.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
			}
			objSQL.Make();
			ZZCOLUMN objCOLUMN = new ZZCOLUMN();
			objCOLUMN.Trans = Trans;
			List<AttributeMapping> objKeys = new List<AttributeMapping>();
			_Wxf.XDeclareStart();
			// Each mapped column becomes a grid column in query order. getDefault loads
			// objCOLUMN's definition for that table and column, and the primary-key columns feed
			// PK_DATA.
			foreach (AttributeMapping objMapping in objSQL.AttributeMappings)
			{
				_Wxf.XDeclare(objMapping);
				objCOLUMN.getDefault(objMapping.TableName, objMapping.ColumnName);
				if (objCOLUMN.PK_COLUMN_BIT)
				{
					objKeys.Add(objMapping);
				}
			}
			_Wxf.XDeclareFinal();
			QueryRows objQueryRows = new QueryRows(Trans);
			objQueryRows.CommandText = objSQL.SQLStatement;
			objQueryRows.Open();
			while (!objQueryRows.EOF)
			{
				_Wxf.AddNew();
				// Reads the result by position, so the k-th result column is stored under the k-th
				// mapping's name.
				for (int k = 0; k < objSQL.AttributeMappings.Count; k++)
				{
					_Wxf[objSQL.AttributeMappings[k].Name] = objQueryRows[k];
				}
				// The same key form as the screen's own: Base64("column=value") per key column,
				// joined by "|".
				List<string> objKeyData = new List<string>();
				foreach (AttributeMapping objKey in objKeys)
				{
					objKeyData.Add(ZZGeneral.Base64Encoder(objKey.ColumnName + "=" + _Wxf[objKey.Name]));
				}
				// Example: key columns A=1 and B=x give Base64("A=1")|Base64("B=x"); a query with
				// no key columns gives "" for every row.
				_Wxf.PK_DATA = string.Join("|", objKeyData);
				_Wxf.Update();
				objQueryRows.MoveNext();
			}
			objQueryRows.Close();
			// Moves the saved page by one for WXF:NEXT or WXF:PREV and keeps it for any other
			// event.
			int iPage = _VIEW_STATUS.getInteger("PAGE") + (_ZZEventArgs == "WXF:NEXT" ? 1 : _ZZEventArgs == "WXF:PREV" ? -1 : 0);
			// Clamps to the last page, (rows-1)/PageSize in integer division: 12 rows of 5 give
			// 11/5 = 2, so NEXT from page 2 stays on 2; with no rows, -1/5 truncates to 0 and the
			// page is 0.
			_VIEW_STATUS["PAGE"] = Math.Max(0, Math.Min(iPage, (_Wxf.Rows.Count - 1) / _PageSize)).ToString();
		}

		internal void Render(HtmlTextWriter objTextWriter)
		{
			// Returns before writing even the hidden state, so an unrendered grid posts no page
			// and the next OnInit decodes an empty state.
			if (!_IsRender)
			{
				return;
			}
			ZZCaptions objCaptions = new ZZCaptions();
			objCaptions.DbName = _DbName;
			objCaptions.LoadCaption();
			// Written before the table so that the next post carries the page Process settled on.
			Window.Hidden(objTextWriter, _Name + "_VIEW_STATUS", Spliter.Encode(_VIEW_STATUS));
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Table);
			objTextWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
			foreach (AttributeMapping objMapping in _Wxf.Columns)
			{
				objTextWriter.RenderBeginTag(HtmlTextWriterTag.Th);
				// Headers are the captions keyed "lbl_" plus the column name for this screen's
				// UID_CODE.
				objTextWriter.WriteEncodedText(objCaptions.Caption(UID_CODE, "lbl_" + objMapping.ColumnName));
				objTextWriter.RenderEndTag();
			}
			objTextWriter.RenderEndTag();
			// Shows rows from PAGE*PageSize up to the next page's first row or the row count: page
			// 2 of 12 rows at 5 per page shows rows 10 and 11.
			int iFirst = _VIEW_STATUS.getInteger("PAGE") * _PageSize;
			for (int i = iFirst; i < Math.Min(_Wxf.Rows.Count, iFirst + _PageSize); i++)
			{
				VContexts objRow = _Wxf.Rows[i];
				// Attributes added before RenderBeginTag attach to the row's Tr. The row whose key
				// equals Pointer_Value gets class ZZPointer, and in a lookup whose STATUS_CODE
				// lists the view status a click posts RETRIEVE:PICKUP with the row's PK_DATA.
				if (objRow["PK_DATA"] == _Pointer_Value)
				{
					objTextWriter.AddAttribute(HtmlTextWriterAttribute.Class, "ZZPointer");
				}
				if (_WxfLook_Up && Window.InList(_STATUS_CODE, _VIEW_STATUS_CODE))
				{
					objTextWriter.AddAttribute(HtmlTextWriterAttribute.Onclick, Window.Post("RETRIEVE:PICKUP", _VIEW_STATUS_CODE, _VIEW_STAGEU_CODE, objRow["PK_DATA"]));
				}
				objTextWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
				foreach (AttributeMapping objMapping in _Wxf.Columns)
				{
					objTextWriter.RenderBeginTag(HtmlTextWriterTag.Td);
					objTextWriter.WriteEncodedText(objRow[objMapping.Name]);
					objTextWriter.RenderEndTag();
				}
				objTextWriter.RenderEndTag();
			}
			objTextWriter.RenderEndTag();
			// These posts set the event that the next Process compares ZZEventArgs with to turn
			// the page.
			Window.Button(objTextWriter, "<", Window.Post("WXF:PREV", _VIEW_STATUS_CODE, _VIEW_STAGEU_CODE, ""));
			Window.Button(objTextWriter, ">", Window.Post("WXF:NEXT", _VIEW_STATUS_CODE, _VIEW_STAGEU_CODE, ""));
		}
	}
}
