/*
 * Formats values for display: an unset DateTime (MinValue) and a null value both become "", and
 * dates use the invariant culture, so the separators never vary with the server's locale.
 */
using System;
using System.Globalization;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.Util
{
	public class Util
	{
		public static bool IsNullOrEmpty(string cValue)
		{
			return string.IsNullOrEmpty(cValue);
		}
	}

	public class XConvert : BLogic
	{
		/// <summary>
		/// "yyyy/MM/dd HH:mm:ss", or "" for an unset date.
		/// </summary>
		public string ToDateTimeString(DateTime objDate)
		{
			return objDate == DateTime.MinValue ? "" : objDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public string ToString(object objValue)
		{
			return objValue == null ? "" : objValue.ToString();
		}
	}
}
