using System;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
	/// <summary>
	/// The base of the framework's objects that work for a signed-in user on a StreamContext.
	/// </summary>
	public class BLogic
	{
		private string _ZZLiveBlock = "";
		public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
		private StreamContext _Trans;
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		private string _ZZLOGON_ID = "";
		public string ZZLOGON_ID { get { return _ZZLOGON_ID; } set { _ZZLOGON_ID = value; } }
		private string _UID_CODE = "";
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
	}

	/// <summary>
	/// The arguments of an event that the page hands to the business logic.
	/// </summary>
	public class XEventArgs
	{
		private int _Top = 0;
		public int Top { get { return _Top; } set { _Top = value; } }
		private VContexts _Data = new VContexts();
		public VContexts Data { get { return _Data; } }
		private string _UDEF_CODE = "";
		public string UDEF_CODE { get { return _UDEF_CODE; } set { _UDEF_CODE = value; } }
		private string _Events = "";
		public string Events { get { return _Events; } set { _Events = value; } }
		private string _STATUS_CODE = "";
		public string STATUS_CODE { get { return _STATUS_CODE; } set { _STATUS_CODE = value; } }
		private string _Sender = "";
		public string Sender { get { return _Sender; } set { _Sender = value; } }
	}

	/// <summary>
	/// A business error: the field or screen it concerns, its code and a reference value.
	/// </summary>
	public class LogisticException : Exception
	{
		private string _Name = "";
		public string Name { get { return _Name; } }
		private string _Logistic = "";
		public string Logistic { get { return _Logistic; } }
		private string _Refx = "";
		public string Refx { get { return _Refx; } }

		public LogisticException(string cName, string cLogistic, string cRefx) : base((cName + " " + cLogistic + " " + cRefx).Trim())
		{
			_Name = cName;
			_Logistic = cLogistic;
			_Refx = cRefx;
		}
	}
}
