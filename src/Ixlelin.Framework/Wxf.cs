/*
 * Holds a query's result as rows of strings. XDeclareStart clears both the columns and the rows,
 * and XDeclare adds each column. For each row, AddNew starts an empty row, the indexer and PK_DATA
 * write into it, and Update appends it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
	/// <summary>
	/// A grid of rows: its columns are declared first, then each row is filled and added by Update.
	/// </summary>
	public class Wxf
	{
		private List<AttributeMapping> _Columns = new List<AttributeMapping>();
		public List<AttributeMapping> Columns { get { return _Columns; } }
		private List<VContexts> _Rows = new List<VContexts>();
		public List<VContexts> Rows { get { return _Rows; } }
		private VContexts _Row = new VContexts();
		/// <summary>
		/// Stores each value as an invariant-culture string, so a null becomes "" and numbers keep
		/// a "." decimal separator.
		/// </summary>
		public object this[string cName] { get { return _Row[cName]; } set { _Row[cName] = Convert.ToString(value, CultureInfo.InvariantCulture); } }
		public string PK_DATA { get { return _Row["PK_DATA"]; } set { _Row["PK_DATA"] = value; } }

		public void XDeclareStart()
		{
			_Columns.Clear();
			_Rows.Clear();
		}

		public void XDeclare(AttributeMapping objAttrMapping)
		{
			_Columns.Add(objAttrMapping);
		}

		public void XDeclareFinal()
		{
		}

		public void AddNew()
		{
			_Row = new VContexts();
		}

		public void Update()
		{
			// Appends the current row object itself, so writes made before the next AddNew still
			// change the row already added.
			_Rows.Add(_Row);
		}
	}
}
