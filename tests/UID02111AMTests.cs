/*
 * Drives UID02111AM directly against the test database, one job per call. Each call gets its own
 * writeable StreamContext, the model is initialized for a logon, one job runs, and the work is
 * committed only when the returned entity carries no exceptions. The constructor seeds screen
 * rights and row security for CLERK so that ADMIN, CLERK and GUEST can be compared; GUEST is given
 * nothing here. Tests check results through the entity's exception messages, joined by Errors, and
 * check what was stored through TestDb.Sql queries.
 */
using System;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
	/// <summary>
	/// UID02111AM as UID02111AUI.Process joins it: a writeable StreamContext, Initialize, the call,
	/// and Commit when the call gives no exceptions.
	/// </summary>
	public class UID02111AMTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so this setup runs before every test and the
		/// inserts below are repeated each time.
		/// </summary>
		public UID02111AMTests()
		{
			TestDb.Create();
			// CLERK has every right on the screen, but only on rows of security code HQ up to right 30.
			foreach (string cRight in new string[] { "ACCESS", "ADDNEW", "UPDATE", "DELETE" })
			{
				TestDb.Sql("INSERT INTO ZZDOCSPERMISSION VALUES (@p0, @p1, @p2)", "UID02111A", "CLERK", cRight);
			}
			// Right 30 is the ceiling the tests work against: a HQ unit seeded with right 10 is
			// visible to CLERK and one with 50 is not, and the units TestDb.Create seeds are not
			// visible to CLERK at all.
			TestDb.Sql("INSERT INTO ZZDATAPERMISSION (LOGON_ID, TABLE_NAME, SECURITY_CODE1, SECURITY_RIGHT) VALUES (@p0, @p1, @p2, @p3)", "CLERK", "UOMTBLM", "HQ", 30);
		}

		/// <summary>
		/// Opens the transaction, runs the one job and commits only when no exception was reported;
		/// the tests expect a refused AddNew, Update or Delete to leave the table unchanged.
		/// </summary>
		private static UID02111AE Run(string cLogon, Func<UID02111AM, UID02111AE> objCall)
		{
			StreamContext objTrans = new StreamContext(ZZGeneral.DbName());
			objTrans.Writeable = true;
			UID02111AM objModel = new UID02111AM();
			objModel.Trans = objTrans;
			objModel.ZZLOGON_ID = cLogon;
			objModel.Initialize();
			UID02111AE objEntity = objCall(objModel);
			if (objEntity.Exceptions.Count == 0)
			{
				objTrans.Commit();
			}
			// Close runs whether or not Commit did, and the entity is returned after it, so
			// callers read only what the job filled in.
			objTrans.Close();
			return objEntity;
		}

		/// <summary>
		/// Only the code and name are filled in, and a null code passes through as it is, which the
		/// AddNew test uses to get UOM_CODE DataMiss.
		/// </summary>
		private static UID02111AE Entity(string cCode, string cName)
		{
			UID02111AE objEntity = new UID02111AE();
			objEntity.UOM_CODE = cCode;
			objEntity.UOM_NAME01 = cName;
			return objEntity;
		}

		/// <summary>
		/// cUDEF_CODE picks the move: FIRST, LAST, NEXT, PREV, CANCEL, LOOKUP, or empty to read
		/// cCode itself. NEXT and PREV step from cCode, while LOOKUP leaves the code blank and
		/// sends the search text and column list in the event data.
		/// </summary>
		private static UID02111AE Retrieve(string cLogon, string cUDEF_CODE, string cCode, string cColumns = "", string cData = "")
		{
			XEventArgs objEventArgs = new XEventArgs();
			objEventArgs.UDEF_CODE = cUDEF_CODE;
			if (cUDEF_CODE == "LOOKUP")
			{
				objEventArgs.Data["LOOKUP_DATA"] = cData;
				objEventArgs.Data["LOOKUP_COLUMN_NAME"] = cColumns;
			}
			return Run(cLogon, objModel => objModel.Retrieves(objEventArgs, Entity(cCode, "")));
		}

		/// <summary>
		/// Joins the messages with ';' so that a test compares all the errors at once; an empty
		/// string means the job reported none.
		/// </summary>
		private static string Errors(UID02111AE objEntity)
		{
			return string.Join(";", objEntity.Exceptions.Select(objException => objException.Message));
		}

		[Fact]
		public void Retrieves_moves_through_the_units_in_code_order()
		{
			// With the seeded codes BOX, KG and M in ascending order, FIRST gives BOX, LAST gives
			// M, and NEXT or PREV from KG steps one code either way.
			Assert.Equal("BOX", Retrieve("ADMIN", "FIRST", "").UOM_CODE);
			Assert.Equal("M", Retrieve("ADMIN", "LAST", "").UOM_CODE);
			Assert.Equal("M", Retrieve("ADMIN", "NEXT", "KG").UOM_CODE);
			Assert.Equal("BOX", Retrieve("ADMIN", "PREV", "KG").UOM_CODE);
			// An empty move code reads KG itself with status Verified, and CANCEL also gives the
			// stored row back as Verified.
			UID02111AE objEntity = Retrieve("ADMIN", "", "KG");
			Assert.Equal("Kilogram", objEntity.UOM_NAME01);
			Assert.Equal("Verified", objEntity.DATA_STATUS_CODE);
			Assert.Equal("Verified", Retrieve("ADMIN", "CANCEL", "KG").DATA_STATUS_CODE);
		}

		[Fact]
		public void Retrieves_reports_the_ends_and_sees_only_the_users_rows()
		{
			// Moving past either end gives an error of UOM_CODE with DataEOF or DataBOF. CLERK
			// sees no seeded row, so FIRST gives DataBlank until a HQ unit at right 10 is added.
			Assert.Equal("UOM_CODE DataEOF DataEOF", Errors(Retrieve("ADMIN", "NEXT", "M")));
			Assert.Equal("UOM_CODE DataBOF DataBOF", Errors(Retrieve("ADMIN", "PREV", "BOX")));
			Assert.Equal("UOM_CODE DataBlank DataBlank", Errors(Retrieve("CLERK", "FIRST", "")));
			TestDb.Unit("PCS", "Piece", "HQ", 10);
			Assert.Equal("PCS", Retrieve("CLERK", "LAST", "").UOM_CODE);
		}

		[Fact]
		public void Lookup_finds_by_code_by_name_or_any_column_within_the_users_rows()
		{
			// The column list may be a plain column, a table-qualified column, or a ';'-led list
			// of columns. A fragment anywhere in the value matches: 'etr' finds Metre and 'ox'
			// finds Box.
			Assert.Equal("KG", Retrieve("ADMIN", "LOOKUP", "", "UOM_CODE", "K").UOM_CODE);
			Assert.Equal("M", Retrieve("ADMIN", "LOOKUP", "", "UOMTBLM.UOM_NAME01", "etr").UOM_CODE);
			Assert.Equal("BOX", Retrieve("ADMIN", "LOOKUP", "", ";UOMTBLM.UOM_CODE;UOMTBLM.UOM_NAME01", "ox").UOM_CODE);
			// BOX lies outside CLERK's rows, so the lookup finds nothing. The entity comes back
			// Unproven and, unlike FIRST on an empty set, with no exceptions.
			UID02111AE objEntity = Retrieve("CLERK", "LOOKUP", "", ";UOMTBLM.UOM_CODE;UOMTBLM.UOM_NAME01", "ox");
			Assert.Equal("Unproven", objEntity.DATA_STATUS_CODE);
			Assert.Empty(objEntity.Exceptions);
		}

		[Fact]
		public void Order_setting_NO_reverses_every_move()
		{
			// A ZZOrderByAsc setting of NO reverses the order, so FIRST now gives M and NEXT from
			// KG gives BOX.
			TestDb.Sql("INSERT INTO ZZSETTING VALUES (@p0, @p1)", "ZZOrderByAsc", "NO");
			Assert.Equal("M", Retrieve("ADMIN", "FIRST", "").UOM_CODE);
			Assert.Equal("BOX", Retrieve("ADMIN", "LAST", "").UOM_CODE);
			Assert.Equal("BOX", Retrieve("ADMIN", "NEXT", "KG").UOM_CODE);
			Assert.Equal("M", Retrieve("ADMIN", "PREV", "KG").UOM_CODE);
		}

		[Fact]
		public void AddNew_stores_the_unit_with_its_audit_fields_and_the_users_security()
		{
			// The code ' G ' is stored as 'G'. The row takes CLERK as its add user, along with
			// security code HQ and right 30, matching the data permission seeded in the
			// constructor.
			UID02111AE objEntity = Run("CLERK", objModel => objModel.AddNew(Entity(" G ", "Gram")));
			Assert.Equal("", Errors(objEntity));
			Assert.Equal("Verified", objEntity.DATA_STATUS_CODE);
			Assert.Equal("Gram|CLERK|HQ|30", TestDb.Sql("SELECT UOM_NAME01 || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT FROM UOMTBLM WHERE UOM_CODE = @p0", "G"));
			// Only the date part of the add date is compared, because the stored value holds more
			// than the day; a new row has an empty change date.
			Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), TestDb.Sql("SELECT substr(ZADD_DATE, 1, 10) FROM UOMTBLM WHERE UOM_CODE = @p0", "G"));
			Assert.Equal("", TestDb.Sql("SELECT ZCHG_DATE FROM UOMTBLM WHERE UOM_CODE = @p0", "G"));
		}

		[Fact]
		public void AddNew_refuses_a_missing_name_or_code_and_an_existing_code()
		{
			// DataExist is followed by the code that clashes. The last query shows that all three
			// refusals left three rows, with KG still named Kilogram.
			Assert.Equal("UOM_NAME01 DataMiss", Errors(Run("ADMIN", objModel => objModel.AddNew(Entity("G", "")))));
			Assert.Equal("UOM_CODE DataExist KG", Errors(Run("ADMIN", objModel => objModel.AddNew(Entity("KG", "Kilo")))));
			Assert.Equal("UOM_CODE DataMiss", Errors(Run("ADMIN", objModel => objModel.AddNew(Entity(null, "Gram")))));
			Assert.Equal("3|Kilogram", TestDb.Sql("SELECT (SELECT count(*) FROM UOMTBLM) || '|' || UOM_NAME01 FROM UOMTBLM WHERE UOM_CODE = @p0", "KG"));
		}

		[Fact]
		public void Update_changes_the_name_of_a_unit_the_user_may_edit()
		{
			UID02111AE objEntity = Run("ADMIN", objModel => objModel.Update(Entity("KG", "Kilo")));
			Assert.Equal("", Errors(objEntity));
			Assert.Equal("ADMIN", objEntity.UZCHG_USER);
			Assert.Equal("Kilo|ADMIN|" + DateTime.Now.ToString("yyyy-MM-dd"), TestDb.Sql("SELECT UOM_NAME01 || '|' || ZCHG_USER || '|' || substr(ZCHG_DATE, 1, 10) FROM UOMTBLM WHERE UOM_CODE = @p0", "KG"));
			// A code that does not exist gives DataNotFd even for ADMIN.
			Assert.Equal("UOM_CODE DataNotFd", Errors(Run("ADMIN", objModel => objModel.Update(Entity("XX", "None")))));
			// PCS at right 10 falls within CLERK's HQ/30 permission, PAL at right 50 is above it,
			// and BOX lies outside CLERK's rows. So only the PCS update succeeds, and the refused
			// ones report DataNotFd just as a missing row does.
			TestDb.Unit("PCS", "Piece", "HQ", 10);
			TestDb.Unit("PAL", "Pallet", "HQ", 50);
			Assert.Equal("UOM_CODE DataNotFd", Errors(Run("CLERK", objModel => objModel.Update(Entity("BOX", "Crate")))));
			Assert.Equal("UOM_CODE DataNotFd", Errors(Run("CLERK", objModel => objModel.Update(Entity("PAL", "Skid")))));
			Assert.Equal("", Errors(Run("CLERK", objModel => objModel.Update(Entity("PCS", "Pieces")))));
			Assert.Equal("Box|Pallet|Pieces", TestDb.Sql("SELECT group_concat(UOM_NAME01, '|') FROM (SELECT UOM_NAME01 FROM UOMTBLM WHERE UOM_CODE IN (@p0, @p1, @p2) ORDER BY UOM_NAME01)", "BOX", "PAL", "PCS"));
		}

		[Fact]
		public void Delete_removes_a_unit_the_user_may_delete()
		{
			// Deleting KG a second time finds nothing. CLERK cannot delete BOX, so BOX and M
			// remain.
			Assert.Equal("", Errors(Run("ADMIN", objModel => objModel.Delete(Entity("KG", "")))));
			Assert.Equal("UOM_CODE DataNotFd", Errors(Run("ADMIN", objModel => objModel.Delete(Entity("KG", "")))));
			Assert.Equal("UOM_CODE DataNotFd", Errors(Run("CLERK", objModel => objModel.Delete(Entity("BOX", "")))));
			Assert.Equal("BOX,M", TestDb.Sql("SELECT group_concat(UOM_CODE) FROM (SELECT UOM_CODE FROM UOMTBLM ORDER BY UOM_CODE)"));
		}

		[Fact]
		public void Default_starts_a_new_unit_blank()
		{
			// Default clears both the code and the name, whatever the incoming entity held.
			UID02111AE objEntity = Run("ADMIN", objModel => objModel.Default(Entity("KG", "Kilogram")));
			Assert.Equal("", objEntity.UOM_CODE + objEntity.UOM_NAME01);
		}

		[Fact]
		public void Search_lists_the_page_and_one_more_filtered_rows_with_their_keys()
		{
			// Twelve more units bring the table to fifteen rows, and with Top 12 the search
			// returns 13: the page plus one row beyond it.
			for (int i = 10; i < 22; i++)
			{
				TestDb.Unit("U" + i, "Unit " + i, "", 0);
			}
			XEventArgs objEventArgs = new XEventArgs();
			objEventArgs.Top = 12;
			Assert.Equal(13, Run("ADMIN", objModel => objModel.Search(objEventArgs, new UID02111AE())).Wxf.Rows.Count);
			// T1 and V1 give a filter column and its value; 'Kilo' keeps only Kilogram. The row
			// key PK_DATA is the Base64 of the UTF-8 text 'UOM_CODE=KG'.
			objEventArgs.Data["T1"] = "UOMTBLM.UOM_NAME01";
			objEventArgs.Data["V1"] = "Kilo";
			UID02111AE objEntity = Run("ADMIN", objModel => objModel.Search(objEventArgs, new UID02111AE()));
			Assert.Single(objEntity.Wxf.Rows);
			Assert.Equal("Kilogram", objEntity.Wxf.Rows[0]["UOM_NAME01"]);
			Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("UOM_CODE=KG")), objEntity.Wxf.Rows[0]["PK_DATA"]);
		}

		[Fact]
		public void A_logon_without_the_right_is_refused_each_job()
		{
			// GUEST has no screen rights. Each job's error names the screen and the right it
			// lacks, and the final query shows the table untouched.
			XEventArgs objEventArgs = new XEventArgs();
			Assert.Equal("UID02111A NotAccessRight", Errors(Retrieve("GUEST", "FIRST", "")));
			Assert.Equal("UID02111A NotAccessRight", Errors(Run("GUEST", objModel => objModel.Search(objEventArgs, new UID02111AE()))));
			Assert.Equal("UID02111A NotAddnewRight", Errors(Run("GUEST", objModel => objModel.AddNew(Entity("G", "Gram")))));
			Assert.Equal("UID02111A NotUpdateRight", Errors(Run("GUEST", objModel => objModel.Update(Entity("KG", "Kilo")))));
			Assert.Equal("UID02111A NotDeleteRight", Errors(Run("GUEST", objModel => objModel.Delete(Entity("KG", "")))));
			Assert.Equal("BOX,KG,M|Kilogram", TestDb.Sql("SELECT group_concat(UOM_CODE) || '|' || (SELECT UOM_NAME01 FROM UOMTBLM WHERE UOM_CODE = @p0) FROM (SELECT UOM_CODE FROM UOMTBLM ORDER BY UOM_CODE)", "KG"));
		}
	}
}
