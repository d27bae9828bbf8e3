using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The window's panel tabs and the values saved for each panel, which the window carries from
	/// one request to the next.
	/// </summary>
	public class WebPanels : VContexts
	{
		private List<string> _Tabs = new List<string>();
		internal List<string> Tabs { get { return _Tabs; } }
		public string this[string cPanel, string cKey] { get { return this[cPanel + "." + cKey]; } set { this[cPanel + "." + cKey] = value; } }

		public void setValue(string cPanel, string cKey, VContexts objValues)
		{
			this[cPanel, cKey] = Spliter.Encode(objValues);
		}

		public VContexts getVContexts(string cPanel, string cKey)
		{
			return Spliter.Decode(this[cPanel, cKey]);
		}
	}

	/// <summary>
	/// Builds the panels of a screen: its own panel.
	/// </summary>
	public class dbTab : BLogic
	{
		private WebPanels _Panels = new WebPanels();
		public WebPanels Panels { get { return _Panels; } }

		public void Create()
		{
			_Panels = new WebPanels();
			_Panels.Tabs.Add(UID_CODE);
		}
	}
}
