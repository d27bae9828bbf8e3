using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

// Every test starts on its own new database file, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.UserPanel.Tests
{
	/// <summary>
	/// The tests' database (App.config's test.db), made anew from db/schema.sql.
	/// </summary>
	public static class TestDb
	{
		private static string DbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.db");

		public static void Create()
		{
			File.Delete(DbPath);
			Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
			Unit("BOX", "Box", "", 0);
			Unit("KG", "Kilogram", "", 0);
			Unit("M", "Metre", "", 0);
		}

		public static void Unit(string cCode, string cName, string cSecurityCode1, int iRight)
		{
			Sql("INSERT INTO UOMTBLM (UOM_CODE, UOM_NAME01, ZSECURITY_CODE1, ZSECURITY_RIGHT) VALUES (@p0, @p1, @p2, @p3)", cCode, cName, cSecurityCode1, iRight);
		}

		/// <summary>
		/// Runs SQL whose values @p0, @p1... are given in order; gives the first column of the first row.
		/// </summary>
		public static string Sql(string cSQL, params object[] objValues)
		{
			using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + DbPath))
			{
				objConnection.Open();
				SqliteCommand objCommand = objConnection.CreateCommand();
				objCommand.CommandText = cSQL;
				for (int i = 0; i < objValues.Length; i++)
				{
					objCommand.Parameters.AddWithValue("@p" + i, objValues[i]);
				}
				return Convert.ToString(objCommand.ExecuteScalar());
			}
		}
	}
}
