using System;
using System.Configuration;
using System.Text;
using System.Web;

namespace Ixlelin.Framework
{
	public class ZZGeneral
	{
		public static string Base64Encoder(string cText)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
		}

		/// <summary>
		/// The name of the connection string that every StreamContext opens.
		/// </summary>
		public static string DbName()
		{
			return ConfigurationManager.AppSettings["DbName"] ?? "";
		}

		/// <summary>
		/// The current request's value, from its form or query string; "" when none.
		/// </summary>
		public static string XRequest(string cName)
		{
			return HttpContext.Current == null ? "" : XRequest(HttpContext.Current, cName);
		}

		internal static string XRequest(HttpContext objHttpContext, string cName)
		{
			return objHttpContext.Request.Form[cName] ?? objHttpContext.Request.QueryString[cName] ?? "";
		}
	}

	/// <summary>
	/// Writes to standard error: Debug only while IXLELIN_DEBUG_LOG is on, Error always.
	/// </summary>
	public class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = false;

		public static void Debug(string cFileName, string cMessage)
		{
			if (IXLELIN_DEBUG_LOG)
			{
				Console.Error.WriteLine("DEBUG " + cFileName + " " + cMessage);
			}
		}

		public static void Error(string cFileName, object objMessage)
		{
			Console.Error.WriteLine("ERROR " + cFileName + " " + objMessage);
		}
	}
}
