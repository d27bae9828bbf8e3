using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
	/// <summary>
	/// The signed-in sessions that the sign-in program writes to ZZLIVE: a live block's row holds
	/// its LOGON_ID and LOGON_LANG; an unknown block gives an empty row.
	/// </summary>
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		private string _DbName = "";
		public string DbName { get { return _DbName; } set { _DbName = value; } }

		public static XLiveManagement getInstance()
		{
			return _Instance;
		}

		public VContexts this[string cLiveBlock]
		{
			get
			{
				StreamContext objTrans = new StreamContext(_DbName);
				List<VContexts> objRows = objTrans.Query("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cLiveBlock);
				objTrans.Close();
				return objRows.Count > 0 ? objRows[0] : new VContexts();
			}
		}
	}
}
