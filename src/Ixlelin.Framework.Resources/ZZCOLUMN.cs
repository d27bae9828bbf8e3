using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.Resources
{
	/// <summary>
	/// A column's definition, read from the database's table info.
	/// </summary>
	public class ZZCOLUMN : BLogic
	{
		private bool _PK_COLUMN_BIT = false;
		public bool PK_COLUMN_BIT { get { return _PK_COLUMN_BIT; } }

		public void getDefault(string cTableName, string cColumnName)
		{
			_PK_COLUMN_BIT = Trans.PrimaryKeys(cTableName).Contains(cColumnName);
		}
	}
}
