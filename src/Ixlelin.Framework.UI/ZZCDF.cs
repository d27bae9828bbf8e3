using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The screen's user-defined fields from ZZCDF, in ORDINAL order.
	/// </summary>
	public class ZZCDF : BLogic
	{
		private List<VContexts> _ZZCDFS = new List<VContexts>();
		public List<VContexts> ZZCDFS { get { return _ZZCDFS; } }

		public void Process()
		{
			_ZZCDFS = Trans.Query("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	/// <summary>
	/// The screen's field dependencies from ZZDEPEND.
	/// </summary>
	public class XDepend : BLogic
	{
		private List<VContexts> _Depends = new List<VContexts>();
		public List<VContexts> Depends { get { return _Depends; } }

		public void Process()
		{
			_Depends = Trans.Query("SELECT * FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
		}
	}
}
