/*
 * Builds a parameterized SELECT for one mapped entity type. CriteriaRetrieve holds the mappings,
 * the order and the row limit, plus one root Condition from NewCondition, which can nest further
 * Conditions. Statement builds the column list from the mappings, then asks the Condition tree for
 * its WHERE text while each value is appended to a shared list, so every @pN name matches its
 * position in that list. Column names given to OrderBy and to the condition methods pass through
 * AttributeMapping.Find, which throws for any name that is not mapped.
 */
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
	/// <summary>
	/// What RetrieveEntitys reads: the entity type's table, a root condition, the order and Top
	/// (0 = all rows).
	/// </summary>
	public class CriteriaRetrieve
	{
		private Type _EntityType;
		private List<AttributeMapping> _Mappings;
		/// <summary>
		/// Only the latest root from NewCondition is kept, so calling NewCondition again drops the
		/// terms added to the earlier one.
		/// </summary>
		private Condition _Condition;
		private List<string> _OrderBy = new List<string>();
		private int _Top = 0;
		public int Top { get { return _Top; } set { _Top = value; } }
		internal Type EntityType { get { return _EntityType; } }
		internal List<AttributeMapping> Mappings { get { return _Mappings; } }
		/// <summary>
		/// Read from the first mapping only, so an entity type with no mapped properties fails here
		/// and the other mappings' TableName is not consulted.
		/// </summary>
		internal string TableName { get { return _Mappings[0].TableName; } }

		public CriteriaRetrieve(Type objEntityType)
		{
			_EntityType = objEntityType;
			_Mappings = AttributeMapping.Of(objEntityType);
		}

		public Condition NewCondition()
		{
			_Condition = new Condition(_Mappings);
			return _Condition;
		}

		public void OrderBy(string cColumn, bool bAscending)
		{
			// Find accepts "COLUMN" or "TABLE.COLUMN", so OrderBy("UOMTBLM.UOM_CODE", false) adds
			// "UOM_CODE DESC"; entries keep call order.
			_OrderBy.Add(AttributeMapping.Find(_Mappings, cColumn).ColumnName + (bAscending ? " ASC" : " DESC"));
		}

		internal string Where(List<object> objValues)
		{
			return _Condition == null ? "" : _Condition.Where(objValues);
		}

		internal string Statement(List<object> objValues)
		{
			List<string> objColumns = new List<string>();
			foreach (AttributeMapping objMapping in _Mappings)
			{
				objColumns.Add(objMapping.ColumnName);
			}
			string cSQL = "SELECT " + string.Join(", ", objColumns) + " FROM " + TableName;
			// objValues is filled here in the same order as the @pN names written into the text,
			// and the caller binds it by position.
			string cWhere = Where(objValues);
			if (cWhere != "")
			{
				cSQL += " WHERE " + cWhere;
			}
			if (_OrderBy.Count > 0)
			{
				cSQL += " ORDER BY " + string.Join(", ", _OrderBy);
			}
			if (_Top > 0)
			{
				// A Top of 0 or less leaves the LIMIT off.
				cSQL += " LIMIT " + _Top;
			}
			return cSQL;
		}
	}

	/// <summary>
	/// A condition's own terms are ANDed; its child conditions are ORed with each other, and that
	/// group is ANDed with the terms. Every value becomes a parameter.
	/// </summary>
	public class Condition
	{
		private List<AttributeMapping> _Mappings;
		private List<string> _Terms = new List<string>();
		private List<object> _Values = new List<object>();
		private List<Condition> _Conditions = new List<Condition>();

		internal Condition(List<AttributeMapping> objMappings)
		{
			_Mappings = objMappings;
		}

		public void Equals(string cColumn, object objValue)
		{
			Add(cColumn, "{0} = {1}", objValue);
		}

		public void GreaterThan(string cColumn, object objValue)
		{
			Add(cColumn, "{0} > {1}", objValue);
		}

		public void LessThan(string cColumn, object objValue)
		{
			Add(cColumn, "{0} < {1}", objValue);
		}

		/// <summary>
		/// Matches rows whose column contains the data; an empty column name adds nothing.
		/// </summary>
		public void Expression(string cColumn, object objData)
		{
			if (cColumn != "")
			{
				// instr is SQLite's substring search, so the term holds when the parameter occurs
				// anywhere in the column.
				Add(cColumn, "instr({0}, {1}) > 0", objData);
			}
		}

		public Condition NewCondition()
		{
			Condition objCondition = new Condition(_Mappings);
			_Conditions.Add(objCondition);
			return objCondition;
		}

		private void Add(string cColumn, string cFormat, object objValue)
		{
			// Only the column is placed now; {1} stays until Where knows the parameter's number.
			_Terms.Add(cFormat.Replace("{0}", AttributeMapping.Find(_Mappings, cColumn).ColumnName));
			_Values.Add(objValue);
		}

		internal string Where(List<object> objValues)
		{
			List<string> objTerms = new List<string>();
			for (int i = 0; i < _Terms.Count; i++)
			{
				// Numbering starts at objValues.Count, so earlier terms and nested conditions
				// never reuse a name: root terms A and B with one child term C become @p0, @p1,
				// @p2.
				objTerms.Add(_Terms[i].Replace("{1}", "@p" + objValues.Count));
				objValues.Add(_Values[i]);
			}
			List<string> objAlternatives = new List<string>();
			foreach (Condition objCondition in _Conditions)
			{
				string cWhere = objCondition.Where(objValues);
				// A child with no terms and no children returns "", and is skipped so no empty
				// parentheses appear.
				if (cWhere != "")
				{
					objAlternatives.Add("(" + cWhere + ")");
				}
			}
			if (objAlternatives.Count > 0)
			{
				objTerms.Add("(" + string.Join(" OR ", objAlternatives) + ")");
			}
			// Terms A and B with children C and D give "A AND B AND ((C) OR (D))"; no terms and no
			// children give "".
			return string.Join(" AND ", objTerms);
		}
	}
}
