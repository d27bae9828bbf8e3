/*
 * Loads every ZZCAPTION row once into an in-memory map keyed "UID_CODE.LABEL_ID", then answers
 * lookups from it; LoadCaption must run first, or every label comes back as itself.
 */
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The screens' captions from ZZCAPTION; a label without one is shown as itself.
	/// </summary>
	public class ZZCaptions
	{
		private string _DbName = "";
		public string DbName { get { return _DbName; } set { _DbName = value; } }
		private VContexts _Captions = new VContexts();

		public void LoadCaption()
		{
			StreamContext objTrans = new StreamContext(_DbName);
			foreach (VContexts objRow in objTrans.Query("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
			{
				_Captions[objRow["UID_CODE"] + "." + objRow["LABEL_ID"]] = objRow["CAPTION"];
			}
			objTrans.Close();
		}

		public string Caption(string cUID_CODE, string cLABEL_ID)
		{
			string cCaption = _Captions[cUID_CODE + "." + cLABEL_ID];
			// A missing key reads "", so an empty stored caption also falls back to the label.
			return cCaption == "" ? cLABEL_ID : cCaption;
		}
	}
}
