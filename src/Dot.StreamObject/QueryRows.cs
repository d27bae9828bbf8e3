using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	/// <summary>
	/// Reads a query row by row, with the parameters its StreamContext holds; at most Top rows
	/// (0 = all). Close closes the reader, which would otherwise block another connection's commit.
	/// </summary>
	public class QueryRows
	{
		private StreamContext _Trans;
		private SqliteCommand _Command;
		private SqliteDataReader _Reader;
		private bool _EOF = true;
		private int _Rows = 0;
		private string _CommandText = "";
		public string CommandText { get { return _CommandText; } set { _CommandText = value; } }
		private int _Top = 0;
		public int Top { get { return _Top; } set { _Top = value; } }
		public bool EOF { get { return _EOF; } }
		public object this[int iIndex] { get { return _Reader.GetValue(iIndex); } }

		public QueryRows(StreamContext objTrans)
		{
			_Trans = objTrans;
		}

		public void Open()
		{
			_Command = _Trans.Command(_CommandText, new object[0]);
			foreach (KeyValuePair<string, object> objParameter in _Trans.Parameters)
			{
				_Command.Parameters.AddWithValue(objParameter.Key, objParameter.Value);
			}
			_Trans.Parameters.Clear();
			_Reader = _Command.ExecuteReader();
			_Rows = 0;
			MoveNext();
		}

		public void MoveNext()
		{
			_EOF = (_Top > 0 && _Rows >= _Top) || !_Reader.Read();
			_Rows++;
		}

		public void Close()
		{
			_Reader.Close();
			_Command.Dispose();
		}
	}
}
