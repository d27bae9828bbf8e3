using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
	public class ZZSetting : BLogic
	{
		/// <summary>
		/// ZZSETTING's value for the code, else the default; "YES" is true.
		/// </summary>
		public bool getBoolean(string cSETTING_CODE, string cDefault)
		{
			List<VContexts> objRows = Trans.Query("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cSETTING_CODE);
			return (objRows.Count > 0 ? objRows[0]["SETTING_VALUE"] : cDefault) == "YES";
		}
	}

	public class ZZDefault : BLogic
	{
		/// <summary>
		/// The screen's default for a column, else the value given.
		/// </summary>
		public string getDefault(string cCOLUMN_NAME, string cValue)
		{
			List<VContexts> objRows = Trans.Query("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cCOLUMN_NAME);
			return objRows.Count > 0 ? objRows[0]["DEFAULT_VALUE"] : cValue;
		}
	}
}
