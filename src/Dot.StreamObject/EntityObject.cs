using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Dot.StreamObject
{
	/// <summary>
	/// The base of every entity; Verified is set once the entity's row is known to be stored.
	/// </summary>
	public class EntityObject
	{
		private bool _Verified = false;
		public bool Verified { get { return _Verified; } set { _Verified = value; } }
	}

	/// <summary>
	/// Maps an entity property, or a query column, to its table and column.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		// DateTime values are stored as text in this form; an unset date is stored as "".
		private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
		private string _TableName = "";
		public string TableName { get { return _TableName; } set { _TableName = value; } }
		private string _ColumnName = "";
		public string ColumnName { get { return _ColumnName; } set { _ColumnName = value; } }
		private string _Name = "";
		public string Name { get { return _Name; } set { _Name = value; } }
		internal PropertyInfo Property;

		/// <summary>
		/// The mapped properties of an entity type, each named after its property.
		/// </summary>
		internal static List<AttributeMapping> Of(Type objEntityType)
		{
			List<AttributeMapping> objMappings = new List<AttributeMapping>();
			foreach (PropertyInfo objProperty in objEntityType.GetProperties())
			{
				AttributeMapping objMapping = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
				if (objMapping != null)
				{
					objMapping.Name = objProperty.Name;
					objMapping.Property = objProperty;
					objMappings.Add(objMapping);
				}
			}
			return objMappings;
		}

		/// <summary>
		/// The mapping of a column, given as "COLUMN" or "TABLE.COLUMN"; a column that is not
		/// mapped is refused, so no other text reaches the SQL.
		/// </summary>
		internal static AttributeMapping Find(List<AttributeMapping> objMappings, string cColumn)
		{
			foreach (AttributeMapping objMapping in objMappings)
			{
				if (cColumn == objMapping.ColumnName || cColumn == objMapping.TableName + "." + objMapping.ColumnName)
				{
					return objMapping;
				}
			}
			throw new ArgumentException("Column is not mapped: " + cColumn);
		}

		internal object GetValue(EntityObject objEntity)
		{
			object objValue = Property.GetValue(objEntity, null);
			if (objValue is DateTime)
			{
				DateTime objDate = (DateTime)objValue;
				return objDate == DateTime.MinValue ? "" : objDate.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
			}
			return objValue;
		}

		internal void SetValue(EntityObject objEntity, string cValue)
		{
			object objValue = cValue;
			if (Property.PropertyType == typeof(DateTime))
			{
				objValue = cValue == "" ? DateTime.MinValue : DateTime.ParseExact(cValue, DATE_FORMAT, CultureInfo.InvariantCulture);
			}
			else if (Property.PropertyType == typeof(int))
			{
				objValue = cValue == "" ? 0 : int.Parse(cValue, CultureInfo.InvariantCulture);
			}
			Property.SetValue(objEntity, objValue, null);
		}
	}

	/// <summary>
	/// A row of named values; a missing name reads as "".
	/// </summary>
	public class VContexts
	{
		private Dictionary<string, string> _Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public string this[string cName] { get { return getValue(cName); } set { _Values[cName] = value ?? ""; } }
		public int Count { get { return _Values.Count; } }
		public ICollection<string> Keys { get { return _Values.Keys; } }

		public string getValue(string cName)
		{
			string cValue;
			return _Values.TryGetValue(cName, out cValue) ? cValue : "";
		}

		public int getInteger(string cName)
		{
			int iValue;
			return int.TryParse(getValue(cName), out iValue) ? iValue : 0;
		}

		public bool getBoolean(string cName)
		{
			string cValue = getValue(cName).ToUpperInvariant();
			return cValue == "YES" || cValue == "TRUE" || cValue == "1";
		}
	}
}
