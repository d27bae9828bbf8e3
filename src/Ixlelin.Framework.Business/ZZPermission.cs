using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
	/// <summary>
	/// A logon's rights on a screen (ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE).
	/// </summary>
	public class ZZDocsPermission : BLogic
	{
		public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
		{
			return Trans.Query("SELECT 1 FROM ZZDOCSPERMISSION WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
		}
	}

	/// <summary>
	/// A logon's security codes and right on a table's rows; a logon without a row is not restricted.
	/// </summary>
	public class ZZDataPermission : BLogic
	{
		private string _TABLE_NAME = "";
		public string TABLE_NAME { get { return _TABLE_NAME; } set { _TABLE_NAME = value; } }
		private VContexts _ACCESS_AUTH = new VContexts();
		public VContexts ACCESS_AUTH { get { return _ACCESS_AUTH; } }

		public void DataAccessRight()
		{
			List<VContexts> objRows = Trans.Query("SELECT * FROM ZZDATAPERMISSION WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, _TABLE_NAME);
			_ACCESS_AUTH = objRows.Count > 0 ? objRows[0] : new VContexts();
		}

		/// <summary>
		/// Rows must carry each of the user's non-empty security codes.
		/// </summary>
		public void AccessCondition(Condition objCondition)
		{
			for (int i = 1; i <= 6; i++)
			{
				string cCode = _ACCESS_AUTH.getValue("SECURITY_CODE" + i);
				if (cCode != "")
				{
					objCondition.Equals("ZSECURITY_CODE" + i, cCode);
				}
			}
		}

		/// <summary>
		/// As AccessCondition, and the row's security right must not pass the user's.
		/// </summary>
		public void UpdateCondition(Condition objCondition)
		{
			AccessCondition(objCondition);
			if (_ACCESS_AUTH.Count > 0)
			{
				objCondition.LessThan("ZSECURITY_RIGHT", _ACCESS_AUTH.getInteger("SECURITY_RIGHT") + 1);
			}
		}

		public void DeleteCondition(Condition objCondition)
		{
			UpdateCondition(objCondition);
		}
	}
}
