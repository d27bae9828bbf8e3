using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// Buttons: rows of ZZBTNS with their CAPTION.
	/// </summary>
	public class WebBTNS : List<VContexts>
	{
	}

	/// <summary>
	/// The buttons of the sets in BTNS_CODE (a ";"-list), of BTN_CLASS_CODE when set, and shown for
	/// DATA_STATUS_CODE; BTNS is null when there are none.
	/// </summary>
	public class ZZBTNS : BLogic
	{
		private string _BTNS_CODE = "";
		public string BTNS_CODE { get { return _BTNS_CODE; } set { _BTNS_CODE = value; } }
		private string _BTN_CLASS_CODE = "";
		public string BTN_CLASS_CODE { get { return _BTN_CLASS_CODE; } set { _BTN_CLASS_CODE = value; } }
		private string _DATA_STATUS_CODE = "";
		public string DATA_STATUS_CODE { get { return _DATA_STATUS_CODE; } set { _DATA_STATUS_CODE = value; } }
		private string _VIEW_STAGEU_CODE = "";
		public string VIEW_STAGEU_CODE { get { return _VIEW_STAGEU_CODE; } set { _VIEW_STAGEU_CODE = value; } }
		private WebBTNS _BTNS;
		public WebBTNS BTNS { get { return _BTNS; } }

		public void Process()
		{
			WebBTNS objBTNS = new WebBTNS();
			objBTNS.AddRange(Trans.Query("SELECT B.*, COALESCE(C.CAPTION, B.LABEL_ID) AS CAPTION FROM ZZBTNS B"
				+ " LEFT JOIN ZZCAPTION C ON C.UID_CODE = @p0 AND C.LABEL_ID = B.LABEL_ID"
				+ " WHERE instr(';' || @p1 || ';', ';' || B.BTNS_CODE || ';') > 0 AND (@p2 = '' OR B.BTN_CLASS_CODE = @p2)"
				+ " AND (B.DATA_STATUS_CODE = '' OR B.DATA_STATUS_CODE = @p3) ORDER BY B.ORDINAL", UID_CODE, _BTNS_CODE, _BTN_CLASS_CODE, _DATA_STATUS_CODE));
			_BTNS = objBTNS.Count > 0 ? objBTNS : null;
		}
	}

	/// <summary>
	/// The toolbar's buttons; XWebBTNS is empty, not null, when there are none.
	/// </summary>
	public class dbToolbar : ZZBTNS
	{
		public WebBTNS XWebBTNS { get { return BTNS ?? new WebBTNS(); } }
	}
}
