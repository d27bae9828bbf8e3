/*
 * Describes one UOMTBLM row for the mapping layer: each public property carries an
 * AttributeMapping naming the table UOMTBLM and its column, and AttributeMapping.Of reads these by
 * reflection. StreamContext then uses those mappings to build the column list, the insert and
 * update parameters, and the copy from a fetched row back into the properties. Strings start as
 * "", dates as DateTime.MinValue and the int as 0, so a fresh entity writes empty text and zero
 * instead of nulls.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// A row of UOMTBLM, the units of measure.
	/// </summary>
	public class UOMTBLMEntity : EntityObject
	{
		private string _UOM_CODE = "";
		/// <summary>
		/// Every mapping names the same table, since CriteriaRetrieve takes the table name from the
		/// first mapping only.
		/// </summary>
		[AttributeMapping(TableName="UOMTBLM",ColumnName="UOM_CODE")]
		public  string UOM_CODE {get{return _UOM_CODE;} set{_UOM_CODE =value;} }
		private string _UOM_NAME01 = "";
		[AttributeMapping(TableName="UOMTBLM",ColumnName="UOM_NAME01")]
		public  string UOM_NAME01 {get{return _UOM_NAME01;} set{_UOM_NAME01 =value;} }
		/// <summary>
		/// MinValue means no date: GetValue writes it as "" and SetValue reads "" back as MinValue;
		/// other dates are stored as "yyyy-MM-dd HH:mm:ss" text.
		/// </summary>
		private DateTime _ZADD_DATE = DateTime.MinValue;
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZADD_DATE")]
		public  DateTime ZADD_DATE {get{return _ZADD_DATE;} set{_ZADD_DATE =value;} }
		private string _ZADD_USER = "";
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZADD_USER")]
		public  string ZADD_USER {get{return _ZADD_USER;} set{_ZADD_USER =value;} }
		private DateTime _ZCHG_DATE = DateTime.MinValue;
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZCHG_DATE")]
		public  DateTime ZCHG_DATE {get{return _ZCHG_DATE;} set{_ZCHG_DATE =value;} }
		private string _ZCHG_USER = "";
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZCHG_USER")]
		public  string ZCHG_USER {get{return _ZCHG_USER;} set{_ZCHG_USER =value;} }
		/// <summary>
		/// ZZDataPermission.AccessCondition requires these six columns to equal a logon's non-empty
		/// SECURITY_CODE1 to SECURITY_CODE6.
		/// </summary>
		private string _ZSECURITY_CODE1 = "";
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZSECURITY_CODE1")]
		public  string ZSECURITY_CODE1 {get{return _ZSECURITY_CODE1;} set{_ZSECURITY_CODE1 =value;} }
		private string _ZSECURITY_CODE2 = "";
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZSECURITY_CODE2")]
		public  string ZSECURITY_CODE2 {get{return _ZSECURITY_CODE2;} set{_ZSECURITY_CODE2 =value;} }
		private string _ZSECURITY_CODE3 = "";
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZSECURITY_CODE3")]
		public  string ZSECURITY_CODE3 {get{return _ZSECURITY_CODE3;} set{_ZSECURITY_CODE3 =value;} }
		private string _ZSECURITY_CODE4 = "";
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZSECURITY_CODE4")]
		public  string ZSECURITY_CODE4 {get{return _ZSECURITY_CODE4;} set{_ZSECURITY_CODE4 =value;} }
		private string _ZSECURITY_CODE5 = "";
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZSECURITY_CODE5")]
		public  string ZSECURITY_CODE5 {get{return _ZSECURITY_CODE5;} set{_ZSECURITY_CODE5 =value;} }
		private string _ZSECURITY_CODE6 = "";
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZSECURITY_CODE6")]
		public  string ZSECURITY_CODE6 {get{return _ZSECURITY_CODE6;} set{_ZSECURITY_CODE6 =value;} }
		/// <summary>
		/// UpdateCondition tests this with LessThan the logon's right plus one, so a row with right
		/// 3 passes for a logon with right 3 but not 2; "" is read back as 0.
		/// </summary>
		private int _ZSECURITY_RIGHT = 0;
		[AttributeMapping(TableName="UOMTBLM",ColumnName="ZSECURITY_RIGHT")]
		public  int ZSECURITY_RIGHT {get{return _ZSECURITY_RIGHT;} set{_ZSECURITY_RIGHT =value;} }
	}
}
