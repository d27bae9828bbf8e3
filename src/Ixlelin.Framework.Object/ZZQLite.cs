using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.Object
{
	/// <summary>
	/// Loads a query's columns from ZZUSQL into the ZZQLite that it hands out.
	/// </summary>
	public class ZZSQLStatement : BLogic
	{
		private int _Restrict = 0;
		public int Restrict { get { return _Restrict; } set { _Restrict = value; } }
		private ZZQLite _oZZQLite;
		public ZZQLite oZZQLite { get { return _oZZQLite; } }

		public void Process(string cUSQL_CODE)
		{
			_oZZQLite = new ZZQLite();
			_oZZQLite.Trans = Trans;
			_oZZQLite.Restrict = _Restrict;
			foreach (VContexts objRow in Trans.Query("SELECT NAME, TABLE_NAME, COLUMN_NAME FROM ZZUSQL WHERE USQL_CODE = @p0 ORDER BY ORDINAL", cUSQL_CODE))
			{
				AttributeMapping objMapping = new AttributeMapping();
				objMapping.Name = objRow["NAME"];
				objMapping.TableName = objRow["TABLE_NAME"];
				objMapping.ColumnName = objRow["COLUMN_NAME"];
				_oZZQLite.AttributeMappings.Add(objMapping);
			}
		}
	}

	/// <summary>
	/// Builds a query's SELECT from its columns, where clauses and row limit (Restrict, 0 = none).
	/// The values go to the StreamContext's parameters, which the QueryRows on it binds.
	/// </summary>
	public class ZZQLite : BLogic
	{
		private int _Restrict = 0;
		public int Restrict { get { return _Restrict; } set { _Restrict = value; } }
		private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();
		public List<AttributeMapping> AttributeMappings { get { return _AttributeMappings; } }
		private string _SQLStatement = "";
		public string SQLStatement { get { return _SQLStatement; } }
		private List<string> _WhereClauses = new List<string>();

		/// <summary>
		/// Rows whose column contains the value; kind "ZZLOOKUP_ANY_COLUMN" takes a ";"-list of
		/// columns, any of which may contain it. Nothing is added when columns or value is empty.
		/// </summary>
		public void AddXWhereClause(string cKind, string cColumns, string cValue)
		{
			if (cColumns == "" || cValue == "")
			{
				return;
			}
			string cParameter = "@x" + Trans.Parameters.Count;
			Trans.Parameters[cParameter] = cValue;
			List<string> objTerms = new List<string>();
			foreach (string cColumn in cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] { cColumns })
			{
				if (cColumn != "")
				{
					AttributeMapping objMapping = AttributeMapping.Find(_AttributeMappings, cColumn);
					objTerms.Add("instr(" + objMapping.TableName + "." + objMapping.ColumnName + ", " + cParameter + ") > 0");
				}
			}
			_WhereClauses.Add("(" + string.Join(" OR ", objTerms) + ")");
		}

		public void Make()
		{
			List<string> objColumns = new List<string>();
			foreach (AttributeMapping objMapping in _AttributeMappings)
			{
				objColumns.Add(objMapping.TableName + "." + objMapping.ColumnName);
			}
			_SQLStatement = "SELECT " + string.Join(", ", objColumns) + " FROM " + _AttributeMappings[0].TableName;
			if (_WhereClauses.Count > 0)
			{
				_SQLStatement += " WHERE " + string.Join(" AND ", _WhereClauses);
			}
			if (_Restrict > 0)
			{
				_SQLStatement += " LIMIT " + _Restrict;
			}
		}
	}
}
