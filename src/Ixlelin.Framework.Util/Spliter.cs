using System;
using System.Collections.Generic;
using System.Text;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
	/// <summary>
	/// Splits text such as "A=1|B=2" into its named values: pieces by Separator, each Base64-decoded
	/// when DecodeBase64, then key and value by Separatorb.
	/// </summary>
	public class Spliter : VContexts
	{
		private string _Text = "";
		private char _Separator = '|';
		public char Separator { get { return _Separator; } set { _Separator = value; } }
		private char _Separatorb = '=';
		public char Separatorb { get { return _Separatorb; } set { _Separatorb = value; } }
		private bool _DecodeBase64 = false;
		public bool DecodeBase64 { get { return _DecodeBase64; } set { _DecodeBase64 = value; } }

		public Spliter(string cText)
		{
			_Text = cText;
		}

		public void Split()
		{
			foreach (string cPiece in _Text.Split(new char[] { _Separator }, StringSplitOptions.RemoveEmptyEntries))
			{
				string cPair = _DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPiece)) : cPiece;
				int iIndex = cPair.IndexOf(_Separatorb);
				if (iIndex >= 0)
				{
					this[cPair.Substring(0, iIndex)] = cPair.Substring(iIndex + 1);
				}
			}
		}

		/// <summary>
		/// The values in the form that Decode reads: Base64("key=value") pieces joined by "|".
		/// </summary>
		internal static string Encode(VContexts objValues)
		{
			List<string> objPieces = new List<string>();
			foreach (string cKey in objValues.Keys)
			{
				objPieces.Add(ZZGeneral.Base64Encoder(cKey + "=" + objValues[cKey]));
			}
			return string.Join("|", objPieces);
		}

		internal static VContexts Decode(string cText)
		{
			Spliter objSpliter = new Spliter(cText);
			objSpliter.DecodeBase64 = true;
			objSpliter.Split();
			return objSpliter;
		}
	}
}
