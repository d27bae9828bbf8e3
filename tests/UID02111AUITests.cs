/*
 * Renders the screen end to end through UID02111AUI.ProcessRequest: it builds an HttpContext from
 * a query string such as a browser would post and captures the HTML the response writes. Page
 * first records the logon in ZZLIVE and then passes it as ZZLiveBlock. The tests read input values
 * and read-only state back out of the markup with regular expressions. TestDb.Create runs before
 * each test, and results are checked through the page and through direct queries.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
	/// <summary>
	/// The screen as the web host calls it: UID02111AUI.ProcessRequest on a request with the
	/// fields a browser posts, signed in as ADMIN unless a test says otherwise.
	/// </summary>
	public class UID02111AUITests
	{
		public UID02111AUITests()
		{
			TestDb.Create();
			// What a web host sets: the application's directory and virtual path.
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
		}

		private static string Page(string cQuery, string cLogon = "ADMIN")
		{
			TestDb.Sql("INSERT OR IGNORE INTO ZZLIVE VALUES (@p0, @p0, @p1)", cLogon, "EN");
			StringWriter objWriter = new StringWriter();
			HttpContext objHttpContext = new HttpContext(new HttpRequest("UID02111A.aspx", "http://127.0.0.1:8080/UID02111A.aspx", "ZZLiveBlock=" + cLogon + "&" + cQuery), new HttpResponse(objWriter));
			HttpContext.Current = objHttpContext;
			new UID02111AUI().ProcessRequest(objHttpContext);
			return objWriter.ToString();
		}

		private static string Field(string cHtml, string cName)
		{
			// Reads the first input whose name is directly followed by a value attribute. When
			// nothing matches, Groups[1].Value is empty, so the result is ''. The value is
			// HTML-decoded so it compares with plain text.
			return HttpUtility.HtmlDecode(Regex.Match(cHtml, "name=\"" + cName + "\" value=\"([^\"]*)\"").Groups[1].Value);
		}

		private static bool Editable(string cHtml, string cName)
		{
			// An input counts as editable unless its tag contains 'readonly'. An input that is not
			// in the markup at all also counts as editable, because the empty match does not
			// contain that word.
			return !Regex.Match(cHtml, "<input[^>]*name=\"" + cName + "\"[^>]*>").Value.Contains("readonly");
		}

		private static string Key(string cCode)
		{
			// Builds the same key form the grid carries in PK_DATA: the Base64 of the UTF-8 text
			// 'UOM_CODE=' followed by the code.
			return Convert.ToBase64String(Encoding.UTF8.GetBytes("UOM_CODE=" + cCode));
		}

		[Fact]
		public void First_request_opens_the_first_unit_or_the_linked_one_and_lists_the_grid()
		{
			// Without a link the page opens BOX, the first code, with the code field read-only,
			// Edit offered and Save not shown. lnk_UOMTBLM_UOM_CODE opens the named unit instead.
			string cHtml = Page("");
			Assert.Equal("BOX", Field(cHtml, "Txt_UOMTBLM_UOM_CODE"));
			Assert.False(Editable(cHtml, "Txt_UOMTBLM_UOM_CODE"));
			Assert.Contains("<td>Metre</td>", cHtml);
			Assert.Contains(">Edit</button>", cHtml);
			Assert.DoesNotContain(">Save</button>", cHtml);
			Assert.Contains("Security code 1", cHtml);
			Assert.Contains("<span id=\"Txt_UOMTBLM_UZADD_DATE\">", cHtml);
			Assert.Equal("M", Field(Page("lnk_UOMTBLM_UOM_CODE=M"), "Txt_UOMTBLM_UOM_CODE"));
		}

		[Fact]
		public void Grid_pages_by_fifteen_rows()
		{
			// Seventeen more units bring the table to twenty. The first page holds fifteen rows in
			// code order (BOX, KG, M, then U10 to U21), so it ends at Unit 21, and NEXT shows the
			// remaining five.
			for (int i = 10; i < 27; i++)
			{
				TestDb.Unit("U" + i, "Unit " + i, "", 0);
			}
			string cHtml = Page("");
			Assert.Contains("<td>Unit 21</td>", cHtml);
			Assert.DoesNotContain("<td>Unit 22</td>", cHtml);
			// The grid's view status is read from the first page and posted back together with the
			// WXF:NEXT event.
			cHtml = Page("ZZEventArgs=WXF:NEXT&Wxf_VIEW_STATUS=" + HttpUtility.UrlEncode(Field(cHtml, "Wxf_VIEW_STATUS")));
			Assert.Contains("<td>Unit 26</td>", cHtml);
			Assert.DoesNotContain("<td>Unit 21</td>", cHtml);
		}

		[Fact]
		public void Search_on_any_column_opens_the_match_and_filters_the_grid()
		{
			// ZZLOOKUP_ANY_COLUMN searches every column. 'etr' opens M, and the filtered grid no
			// longer lists Kilogram.
			string cHtml = Page("ZZEventArgs=RETRIEVE:LOOKUP&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Lookup=etr");
			Assert.Equal("M", Field(cHtml, "Txt_UOMTBLM_UOM_CODE"));
			Assert.DoesNotContain("Kilogram", cHtml);
		}

		[Fact]
		public void Picking_a_grid_row_opens_it_and_marks_the_row()
		{
			// PICKUP takes the row key in ZZEventOpts. The picked row is drawn with class
			// ZZPointer and carries its key in its onclick.
			string cHtml = Page("ZZEventArgs=RETRIEVE:PICKUP&ZZEventOpts=" + HttpUtility.UrlEncode(Key("KG")));
			Assert.Equal("KG", Field(cHtml, "Txt_UOMTBLM_UOM_CODE"));
			Assert.Matches("<tr class=\"ZZPointer\" onclick=\"[^\"]*" + Regex.Escape(Key("KG")), cHtml);
		}

		[Fact]
		public void First_previous_next_and_last_move_from_the_shown_unit()
		{
			// NEXT and PREV move from the posted code, so from KG they give M and BOX. LAST and
			// FIRST give the ends whatever code is posted.
			Assert.Equal("M", Field(Page("ZZEventArgs=RETRIEVE:NEXT&Txt_UOMTBLM_UOM_CODE=KG"), "Txt_UOMTBLM_UOM_CODE"));
			Assert.Equal("BOX", Field(Page("ZZEventArgs=RETRIEVE:PREV&Txt_UOMTBLM_UOM_CODE=KG"), "Txt_UOMTBLM_UOM_CODE"));
			Assert.Equal("M", Field(Page("ZZEventArgs=RETRIEVE:LAST&Txt_UOMTBLM_UOM_CODE=KG"), "Txt_UOMTBLM_UOM_CODE"));
			Assert.Equal("BOX", Field(Page("ZZEventArgs=RETRIEVE:FIRST&Txt_UOMTBLM_UOM_CODE=KG"), "Txt_UOMTBLM_UOM_CODE"));
		}

		[Fact]
		public void Adding_a_unit_starts_blank_saves_it_and_shows_the_errors()
		{
			// DEFAULT with status ADDNEW clears the posted KG, makes the code editable and offers
			// Save.
			string cHtml = Page("ZZEventArgs=DEFAULT&ZZEventStatus=ADDNEW&Txt_UOMTBLM_UOM_CODE=KG&Txt_UOMTBLM_UOM_NAME01=Kilogram");
			Assert.Equal("ADDNEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("", Field(cHtml, "Txt_UOMTBLM_UOM_CODE"));
			Assert.True(Editable(cHtml, "Txt_UOMTBLM_UOM_CODE"));
			Assert.Contains(">Save</button>", cHtml);
			string cSave = "ZZEventArgs=SAVE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW&Txt_UOMTBLM_UOM_CODE=";
			// A missing name or an existing code keeps the page in ADDNEW and shows the error,
			// while a good save returns the page to VIEW.
			cHtml = Page(cSave + "G&Txt_UOMTBLM_UOM_NAME01=");
			Assert.Contains("UOM_NAME01 DataMiss", cHtml);
			Assert.Equal("ADDNEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Contains("UOM_CODE DataExist KG", Page(cSave + "KG&Txt_UOMTBLM_UOM_NAME01=Kilo"));
			cHtml = Page(cSave + "G&Txt_UOMTBLM_UOM_NAME01=Gram");
			Assert.Equal("VIEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("Gram|ADMIN", TestDb.Sql("SELECT UOM_NAME01 || '|' || ZADD_USER FROM UOMTBLM WHERE UOM_CODE = @p0", "G"));
			// The trigger makes every later insert fail in the database. Its message reaches the
			// page, and the status stays ADDNEW.
			TestDb.Sql("CREATE TRIGGER UOMTBLM_FULL BEFORE INSERT ON UOMTBLM BEGIN SELECT RAISE(ABORT, 'UOMTBLM is full'); END");
			cHtml = Page(cSave + "T&Txt_UOMTBLM_UOM_NAME01=Tonne");
			Assert.Contains("UOMTBLM is full", cHtml);
			Assert.Equal("ADDNEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
		}

		[Fact]
		public void Editing_a_unit_saves_its_new_name_and_cancel_leaves_edit_mode()
		{
			// EDIT with status UPDATE opens the name for editing but keeps the code read-only;
			// CANCEL returns to VIEW.
			string cHtml = Page("ZZEventArgs=RETRIEVE:EDIT&ZZEventStatus=UPDATE&Txt_UOMTBLM_UOM_CODE=KG");
			Assert.Equal("UPDATE", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.True(Editable(cHtml, "Txt_UOMTBLM_UOM_NAME01"));
			Assert.False(Editable(cHtml, "Txt_UOMTBLM_UOM_CODE"));
			Assert.Equal("VIEW", Field(Page("ZZEventArgs=RETRIEVE:CANCEL&ZZVIEW_STATUS_CODE=UPDATE&Txt_UOMTBLM_UOM_CODE=KG"), "ZZVIEW_STATUS_CODE"));
			// After the save, the audit span shows ADMIN as the user who made the change.
			cHtml = Page("ZZEventArgs=SAVE&ZZVIEW_STATUS_CODE=UPDATE&Txt_UOMTBLM_UOM_CODE=KG&Txt_UOMTBLM_UOM_NAME01=Kilo");
			Assert.Contains("<span id=\"Txt_UOMTBLM_UZCHG_USER\">ADMIN</span>", cHtml);
			Assert.Equal("Kilo", TestDb.Sql("SELECT UOM_NAME01 FROM UOMTBLM WHERE UOM_CODE = @p0", "KG"));
		}

		[Fact]
		public void Deleting_a_unit_removes_it_and_shows_the_next()
		{
			// After the delete, the page shows M, the code after KG.
			string cHtml = Page("ZZEventArgs=DELETE&Txt_UOMTBLM_UOM_CODE=KG");
			Assert.Equal("M", Field(cHtml, "Txt_UOMTBLM_UOM_CODE"));
			Assert.Equal("0", TestDb.Sql("SELECT count(*) FROM UOMTBLM WHERE UOM_CODE = @p0", "KG"));
		}

		[Fact]
		public void The_tab_brings_back_the_unit_it_saved()
		{
			// ZZPanels is read from a page opened on M and posted back with ACTIVETAB, which opens
			// M again.
			string cPanels = Field(Page("lnk_UOMTBLM_UOM_CODE=M"), "ZZPanels");
			Assert.Equal("M", Field(Page("ZZEventArgs=RETRIEVE:ACTIVETAB&ZZPanels=" + HttpUtility.UrlEncode(cPanels)), "Txt_UOMTBLM_UOM_CODE"));
		}

		[Fact]
		public void A_logon_without_rights_sees_NotAccessRight_and_no_security_captions()
		{
			// GUEST sees the error and an empty code field, and none of the security captions
			// appear.
			string cHtml = Page("", "GUEST");
			Assert.Contains("UID02111A NotAccessRight", cHtml);
			Assert.Equal("", Field(cHtml, "Txt_UOMTBLM_UOM_CODE"));
			Assert.DoesNotContain("Security code 1", cHtml);
		}

		[Fact]
		public void A_user_defined_field_row_adds_its_field()
		{
			// The test expects a ZZCDF row for this screen to add an input named Txt_CDF_ followed
			// by its code. With length 10 and 2 decimals the input gets step 0.01, nullable NO
			// shows '*', and ordinal 102500 places it between the unit code and unit name rows.
			TestDb.Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, CDF_NAME01, CDF_LENGTH, DECIMAL_POINT, STATUS_CODE, COLUMN_NULLABLE, ORDINAL) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
				"UID02111A", "WEIGHT", "N", "Weight", 10, 2, "ADDNEW,UPDATE", "NO", 102500);
			string cHtml = Page("");
			Assert.Contains("<td>Weight *</td><td><input step=\"0.01\" type=\"number\" name=\"Txt_CDF_WEIGHT\"", cHtml);
			Assert.InRange(cHtml.IndexOf("Weight *"), cHtml.IndexOf("Unit code *"), cHtml.IndexOf("Unit name *"));
		}
	}
}
