/*
 * Drives the detail screen UID08030BUI through the shared Page helper and checks the PRVDTLM lines
 * that belong to the requisition chosen in the header panel. The constructor seeds two PRVHDTM
 * rows and three lines. It also sets ZZCOUNTER rows so that PR000001 already has two serials used
 * and PR000002 has one. Detail, Event and Save each wrap the one before it by adding posted
 * fields. Shown reads the line key back out of the rendered HTML.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	public class DetailScreenTests : Screen
	{
		public DetailScreenTests()
		{
			Sql("INSERT INTO PRVHDTM (PR_NO, ODTP_CODE, COMP_CODE, CTR_CODE) VALUES ('PR000001', 'PR', 'C1', 'CC1'), ('PR000002', 'PR', 'C1', 'CC1');"
				+ "INSERT INTO PRVDTLM (PR_DT, PR_NO, SERIAL_NO, ITEM_NO, REQ_QTY, REQ_DATE, PR_RMKS) VALUES"
				+ " ('PR000001-001', 'PR000001', 1, 'IT1', 1, '2026-12-01 00:00:00', 'bolts'), ('PR000001-002', 'PR000001', 2, 'IT2', 2, '2026-12-02 00:00:00', 'nuts'),"
				+ " ('PR000002-001', 'PR000002', 1, 'IT3', 3, '2026-12-03 00:00:00', 'wire');"
				+ "INSERT INTO ZZCOUNTER VALUES ('UID08030B|PRVDTLM', 'PR000001', 2), ('UID08030B|PRVDTLM', 'PR000002', 1)");
		}

		/// <summary>A request to the detail screen while the header shows the given requisition.</summary>
		string Detail(string pr_no, params string[] fields)
		{
			// The ZZPANEL|UID08030A|XPR_NO field goes first and sets which requisition the lines
			// are read from. Any caller fields are appended after it.
			return Page(new UID08030BUI(), "UID08030B", new[] { "ZZPANEL|UID08030A|XPR_NO=" + pr_no }.Concat(fields).ToArray());
		}

		string Event(string args, string pr_dt = "PR000001-001", params string[] fields)
		{
			// Always posts back in VIEW status for requisition PR000001. An empty pr_dt means no
			// line is current, which FIRST, LAST and LOOKUP do not need.
			return Detail("PR000001", new[] { "IsPostBack=1", "ZZEventArgs=" + args, "ZZEventStatus=VIEW", "Txt_PRVDTLM_PR_DT=" + pr_dt,
				"Txt_PRVDTLM_PR_NO=PR000001" }.Concat(fields).ToArray());
		}

		string Save(string args, string status, string pr_dt, string item = "IT3", params string[] more)
		{
			// Save fills every editable line field with fixed values: quantity 6, date 2026-12-24
			// and remarks "saved". ZZVIEW_STATUS_CODE tells the screen whether the post adds or
			// updates.
			return Event(args, pr_dt, new[] { "ZZVIEW_STATUS_CODE=" + status, "Txt_PRVDTLM_ITEM_NO=" + item, "Txt_PRVDTLM_REQ_QTY=6",
				"Txt_PRVDTLM_REQ_DATE=2026-12-24", "Txt_PRVDTLM_PR_RMKS=saved" }.Concat(more).ToArray());
		}

		static string Shown(string page)
		{
			// Returns an empty string when no PR_DT input with a value is rendered, because the
			// unmatched group's Value is empty.
			return Regex.Match(page, "name=\"Txt_PRVDTLM_PR_DT\" value=\"([^\"]*)\"").Groups[1].Value;
		}

		[Fact]
		public void BrowsesTheLinesOfTheShownRequisition()
		{
			Assert.Equal("PR000001-001", Shown(Event("RETRIEVE;FIRST", "")));
			Assert.Equal("PR000001-002", Shown(Event("RETRIEVE;NEXT")));
			Assert.Equal("PR000001-002", Shown(Event("RETRIEVE;LAST", "")));
			Assert.Equal("PR000001-001", Shown(Event("RETRIEVE;PREV", "PR000001-002")));
			Assert.Equal("PR000001-001", Shown(Event("RETRIEVE;CANCEL", "PR000001-002")));
			// For PR000002 the only line is PR000002-001, so FIRST is scoped to the panel's
			// requisition.
			Assert.Equal("PR000002-001", Shown(Detail("PR000002", "IsPostBack=1", "ZZEventArgs=RETRIEVE;FIRST")));
		}

		[Fact]
		public void PastTheEndsOfTheRequisition()
		{
			Assert.Contains("PR_DT DataEOF", Event("RETRIEVE;NEXT", "PR000001-002"));
			Assert.Contains("PR_DT DataBOF", Event("RETRIEVE;PREV"));
			Sql("INSERT INTO PRVHDTM (PR_NO) VALUES ('PR000003')");
			// PR000003 has no lines at all, so FIRST reports DataBlank instead of BOF or EOF.
			Assert.Contains("PR_DT DataBlank", Detail("PR000003", "IsPostBack=1", "ZZEventArgs=RETRIEVE;FIRST"));
		}

		[Fact]
		public void FirstLoadShowsTheLinkedLineElseTheFirst()
		{
			// Without IsPostBack the lnk_ field picks the line on first load. When it is absent,
			// the first line is shown.
			Assert.Equal("PR000001-002", Shown(Detail("PR000001", "lnk_PRVDTLM_PR_DT=PR000001-002")));
			Assert.Equal("PR000001-001", Shown(Detail("PR000001")));
		}

		[Fact]
		public void LooksUpPicksAndSwitchesTabs()
		{
			Assert.Equal("PR000001-002", Shown(Event("RETRIEVE;LOOKUP", "", "Txt_LookUp=nut", "Txt_Quick_Field=PRVDTLM.PR_RMKS")));
			Assert.Equal("PR000001-002", Shown(Event("RETRIEVE;LOOKUP", "", "Txt_LookUp=IT2", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN")));
			// "wire" exists only under PR000002, so a lookup within PR000001 finds nothing and no
			// key is shown.
			Assert.Equal("", Shown(Event("RETRIEVE;LOOKUP", "", "Txt_LookUp=wire", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN")));
			string pk = new UID08030BE { PR_DT = "PR000001-002" }.PK_DATA;
			Assert.Equal("PR000001-002", Shown(Event("RETRIEVE;PICKUP", "", "ZZEventOpts=" + pk)));
			// ACTIVETAB restores the lookup text from the ZZPANEL fields and keeps the column
			// empty.
			string tab = Detail("PR000002", "IsPostBack=1", "ZZEventArgs=RETRIEVE;ACTIVETAB", "ZZPANEL|UID08030B|lookup=wi", "ZZPANEL|UID08030B|column=");
			Assert.Equal("PR000002-001", Shown(tab));
			Assert.Contains("name=\"Txt_LookUp\" value=\"wi\"", tab);
		}

		[Fact]
		public void LookupWithoutAColumnKeepsTheColumnEmpty()
		{
			string page = Event("RETRIEVE;LOOKUP", "", "Txt_LookUp=002", "Txt_Quick_Field=");
			Assert.Equal("PR000001-002", Shown(page));
			Assert.Contains("name=\"ZZPANEL|UID08030B|column\" value=\"\"", page);
		}

		[Fact]
		public void DefaultFillsEmptyFields()
		{
			Sql("INSERT INTO ZZDEFAULT VALUES ('UID08030B', 'REQ_QTY', '9'), ('UID08030B', 'PR_RMKS', 'default')");
			// REQ_QTY is empty and takes the ZZDEFAULT value 9. PR_RMKS was typed, so its default
			// is ignored.
			string page = Event("DEFAULT", "", "ZZEventStatus=ADDNEW", "Txt_PRVDTLM_PR_RMKS=typed");
			Assert.Matches("name=\"Txt_PRVDTLM_REQ_QTY\"[^>]*value=\"9\"", page);
			Assert.Contains(">typed</textarea>", page);
		}

		[Fact]
		public void AddsLinesWithSerialsThatAreNeverReused()
		{
			// The profile row for U1 gives SECURITY_CODE2 S2, which the assertion below expects to
			// be stamped on the new line as ZSECURITY_CODE2.
			Sql("INSERT INTO ZZDATAPROFILE (LOGON_ID, TABLE_NAME, SECURITY_CODE2) VALUES ('U1', 'PRVDTLM', 'S2')");
			string page = Save("ADDNEW", "ADDNEW", "");
			// The counter for PR000001 was seeded at 2, so the next serial is 3 and the key is
			// PR000001-003.
			Assert.Equal("PR000001-003", Shown(page));
			Assert.Contains("Item three", page);
			Assert.Equal(new object[] { "PR000001", 3L, "IT3", "U1", "S2" }, Rows("SELECT PR_NO, SERIAL_NO, ITEM_NO, ZADD_USER, ZSECURITY_CODE2 FROM PRVDTLM WHERE PR_DT = 'PR000001-003'")[0]);
			Sql("DELETE FROM PRVDTLM WHERE PR_DT = 'PR000001-003'");
			Assert.Equal("PR000001-004", Shown(Save("ADDNEW", "ADDNEW", "")));
			Sql("INSERT INTO PRVHDTM (PR_NO) VALUES ('PR000003')");
			// PR000003 has no ZZCOUNTER row, so its first line is expected to start at serial 1,
			// giving PR000003-001.
			Detail("PR000003", "IsPostBack=1", "ZZEventArgs=ADDNEW", "ZZVIEW_STATUS_CODE=ADDNEW", "Txt_PRVDTLM_PR_NO=PR000003", "Txt_PRVDTLM_ITEM_NO=IT1",
				"Txt_PRVDTLM_REQ_QTY=1", "Txt_PRVDTLM_REQ_DATE=2026-12-24");
			Assert.Equal(new object[] { "PR000003-001", 1L }, Rows("SELECT PR_DT, SERIAL_NO FROM PRVDTLM WHERE PR_NO = 'PR000003'")[0]);
		}

		[Fact]
		public void AddNewChecksTheRequiredFieldsAndTheItem()
		{
			// An empty panel requisition together with an empty form must report every required
			// field as DataMiss at once.
			string missing = Detail("", "IsPostBack=1", "ZZEventArgs=ADDNEW", "ZZVIEW_STATUS_CODE=ADDNEW");
			foreach (string e in new[] { "PR_NO DataMiss", "ITEM_NO DataMiss", "REQ_QTY DataMiss", "REQ_DATE DataMiss" }) Assert.Contains(e, missing);
			Assert.Contains("ITEM_NO DataNotFd IT9", Save("ADDNEW", "ADDNEW", "", "IT9"));
			Assert.Equal(3L, Scalar("SELECT COUNT(*) FROM PRVDTLM"));
		}

		[Fact]
		public void UpdatesAndDeletesLines()
		{
			Save("UPDATE", "UPDATE", "PR000001-001");
			// Convert.ToDecimal turns whatever numeric type the query returns into a decimal so
			// that REQ_QTY compares equal to 6m.
			Assert.Equal(new object[] { "IT3", 6m, "saved", "U1" }, Rows("SELECT ITEM_NO, REQ_QTY, PR_RMKS, ZCHG_USER FROM PRVDTLM WHERE PR_DT = 'PR000001-001'")[0]
				.Select((v, i) => i == 1 ? (object)System.Convert.ToDecimal(v) : v).ToArray());
			Assert.Equal("PR000001-002", Shown(Event("DELETE")));
			Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM PRVDTLM WHERE PR_DT = 'PR000001-001'"));
			// The trigger makes every PRVDTLM delete abort, so the database error must appear in
			// the page's list and the line must survive.
			Sql("CREATE TRIGGER FAILS BEFORE DELETE ON PRVDTLM BEGIN SELECT RAISE(ABORT, 'disk is full'); END");
			Assert.Matches("<li>UID08030B [^<]*disk is full", Event("DELETE", "PR000001-002"));
			Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM PRVDTLM WHERE PR_DT = 'PR000001-002'"));
		}

		[Fact]
		public void UpdateAndDeleteRefuseAMissingOrGoneLine()
		{
			Assert.Contains("PR_DT DataMiss", Save("UPDATE", "UPDATE", ""));
			Assert.Contains("PR_DT DataNotFd", Save("UPDATE", "UPDATE", "PR000001-009"));
			Sql("INSERT INTO ZZDATAPROFILE (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('U1', 'PRVDTLM', 'S9')");
			Assert.Contains("PR_DT DataNotFd", Save("UPDATE", "UPDATE", "PR000001-001"));
			Assert.Contains("PR_DT DataMiss", Event("DELETE", ""));
			Assert.Contains("PR_DT DataNotFd", Event("DELETE", "PR000001-009"));
			Assert.Equal(3L, Scalar("SELECT COUNT(*) FROM PRVDTLM"));
		}

		[Theory]
		[InlineData("ACCESS", "RETRIEVE;FIRST", "NotAccessRight")]
		[InlineData("ADDNEW", "ADDNEW", "NotAddnewRight")]
		[InlineData("UPDATE", "UPDATE", "NotUpdateRight")]
		[InlineData("DELETE", "DELETE", "NotDeleteRight")]
		public void WithoutARightNothingChanges(string right, string args, string refused)
		{
			// The ACCESS case posts RETRIEVE;FIRST through Save. Each case then checks that the
			// lines still number 3 and the smallest remark is still "bolts".
			Revoke("UID08030B", right);
			Assert.Contains("UID08030B " + refused, Save(args, right == "ADDNEW" ? "ADDNEW" : "UPDATE", right == "ADDNEW" ? "" : "PR000001-001"));
			Assert.Equal(new object[] { "bolts", 3L }, Rows("SELECT MIN(PR_RMKS), COUNT(*) FROM PRVDTLM")[0]);
		}

		[Fact]
		public void TheListShowsOnlyTheLinesOfTheRequisition()
		{
			string page = Event("RETRIEVE;FIRST", "");
			Assert.Contains("<td>PR000001-002</td>", page);
			Assert.DoesNotContain("<td>PR000002-001</td>", page);
		}
	}
}
