/*
 * Drives the header screen UID08030AUI through Page and checks browsing, lookups, defaults and
 * saves of PRVHDTM rows. The constructor seeds two requisitions, each with one PRVDTLM line.
 * Header posts raw fields, Event adds a VIEW postback for one PR_NO, and Save adds a full set of
 * field values. Shown reads PR_NO back from the rendered input.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	public class HeaderScreenTests : Screen
	{
		public HeaderScreenTests()
		{
			Sql("INSERT INTO PRVHDTM (PR_NO, ODTP_CODE, COMP_CODE, CTR_CODE, ITEM_NO, REQ_QTY, REQ_DATE, PR_ODTP_RMKS) VALUES"
				+ " ('PR000001', 'PR', 'C1', 'CC1', 'IT1', 5, '2026-12-01 00:00:00', 'first'), ('PR000002', 'PR', 'C1', 'CC1', 'IT2', 7, '2026-12-02 00:00:00', 'second');"
				+ "INSERT INTO PRVDTLM (PR_DT, PR_NO, SERIAL_NO, ITEM_NO, REQ_QTY) VALUES ('PR000001-001', 'PR000001', 1, 'IT2', 1), ('PR000002-001', 'PR000002', 1, 'IT3', 2)");
		}

		string Header(params string[] fields) { return Page(new UID08030AUI(), "UID08030A", fields); }

		string Event(string args, string pr_no = "PR000001", params string[] fields)
		{
			// Event always sets IsPostBack and ZZEventStatus=VIEW. pr_no becomes the current
			// record that NEXT, PREV and the saves start from.
			return Header(new[] { "IsPostBack=1", "ZZEventArgs=" + args, "ZZEventStatus=VIEW", "Txt_PRVHDTM_PR_NO=" + pr_no }.Concat(fields).ToArray());
		}

		/// <summary>The posted form of a requisition being saved in the given view status.</summary>
		string Save(string args, string status, string pr_no, string odtp = "PR", string item = "IT2", params string[] more)
		{
			// Save uses fixed values for company C1, cost centre CC1, quantity 4, date 2026-12-20
			// and remarks "saved". Only the type code, the item and any extra fields vary.
			return Event(args, pr_no, new[] { "ZZVIEW_STATUS_CODE=" + status, "Txt_PRVHDTM_ODTP_CODE=" + odtp, "Txt_PRVHDTM_COMP_CODE=C1",
				"Txt_PRVHDTM_CTR_CODE=CC1", "Txt_PRVHDTM_ITEM_NO=" + item, "Txt_PRVHDTM_REQ_QTY=4", "Txt_PRVHDTM_REQ_DATE=2026-12-20",
				"Txt_PRVHDTM_PR_ODTP_RMKS=saved" }.Concat(more).ToArray());
		}

		static string Shown(string page)
		{
			// This pattern allows other attributes between name and value, because the PR_NO input
			// can carry more than the detail screen's input.
			return Regex.Match(page, "name=\"Txt_PRVHDTM_PR_NO\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
		}

		[Fact]
		public void BrowsesFirstThenNext()
		{
			string first = Header("IsPostBack=1", "ZZEventArgs=RETRIEVE;FIRST", "ZZEventStatus=VIEW");
			Assert.Equal("PR000001", Shown(first));
			Assert.Contains(">first</textarea>", first);

			string next = Event("RETRIEVE;NEXT");
			Assert.Equal("PR000002", Shown(next));
			Assert.Contains("Item two", next);
		}

		[Fact]
		public void BrowsesLastPrevAndCancel()
		{
			Assert.Equal("PR000002", Shown(Event("RETRIEVE;LAST")));
			Assert.Equal("PR000001", Shown(Event("RETRIEVE;PREV", "PR000002")));
			Assert.Equal("PR000001", Shown(Event("RETRIEVE;CANCEL", "PR000002")));
		}

		[Fact]
		public void PastTheEndsKeepsTheRecord()
		{
			// At either end the message is shown and the posted record stays current.
			string eof = Event("RETRIEVE;NEXT", "PR000002");
			Assert.Contains("DataEOF", eof);
			Assert.Equal("PR000002", Shown(eof));
			string bof = Event("RETRIEVE;PREV");
			Assert.Contains("DataBOF", bof);
			Assert.Equal("PR000001", Shown(bof));
			Sql("DELETE FROM PRVHDTM");
			// With the table emptied, both FIRST and LAST report DataBlank.
			Assert.Contains("DataBlank", Event("RETRIEVE;FIRST", ""));
			Assert.Contains("DataBlank", Event("RETRIEVE;LAST", ""));
		}

		[Fact]
		public void OrderByAscNoReversesBrowsing()
		{
			// Setting ZZOrderByAsc to NO for U1 makes FIRST land on the highest key, PR000002, and
			// swaps what NEXT and PREV return.
			Sql("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'U1', 'NO')");
			Assert.Equal("PR000002", Shown(Event("RETRIEVE;FIRST", "")));
			Assert.Equal("PR000001", Shown(Event("RETRIEVE;NEXT", "PR000002")));
			Assert.Equal("PR000002", Shown(Event("RETRIEVE;PREV", "PR000001")));
		}

		[Fact]
		public void FirstLoadShowsTheLinkedRecordElseTheFirst()
		{
			Assert.Equal("PR000002", Shown(Header("lnk_PRVHDTM_PR_NO=PR000002")));
			Assert.Equal("PR000001", Shown(Header()));
			// On a postback the posted PR_NO wins over the lnk_ field.
			Assert.Equal("PR000001", Shown(Header("IsPostBack=1", "lnk_PRVHDTM_PR_NO=PR000002", "Txt_PRVHDTM_PR_NO=PR000001", "ZZEventArgs=RETRIEVE;")));
		}

		[Fact]
		public void LooksUpOneColumnOrAny()
		{
			Assert.Equal("PR000002", Shown(Event("RETRIEVE;LOOKUP", "", "Txt_LookUp=IT2", "Txt_Quick_Field=PRVHDTM.ITEM_NO")));
			Assert.Equal("PR000002", Shown(Event("RETRIEVE;LOOKUP", "", "Txt_LookUp=secon", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN")));
			// An empty column still lets "002" find PR000002.
			Assert.Equal("PR000002", Shown(Event("RETRIEVE;LOOKUP", "", "Txt_LookUp=002", "Txt_Quick_Field=")));
			// When the lookup finds nothing, the posted record PR000002 stays shown.
			Assert.Equal("PR000002", Shown(Event("RETRIEVE;LOOKUP", "PR000002", "Txt_LookUp=nothing", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN")));
		}

		[Fact]
		public void PicksUpAListRow()
		{
			string first = Event("RETRIEVE;FIRST");
			string pk = new UID08030AE { PR_NO = "PR000002" }.PK_DATA;
			// Each list row carries the row's PK_DATA, URL-encoded and then HTML-encoded. PICKUP
			// posts that value back to select the row.
			Assert.Contains(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(pk)), first);
			Assert.Equal("PR000002", Shown(Event("RETRIEVE;PICKUP", "PR000001", "ZZEventOpts=" + pk)));
		}

		[Fact]
		public void ActiveTabRestoresThePanelValues()
		{
			string page = Event("RETRIEVE;ACTIVETAB", "", "ZZPANEL|UID08030A|XPR_NO=PR000002", "ZZPANEL|UID08030A|lookup=IT",
				"ZZPANEL|UID08030A|column=PRVHDTM.ITEM_NO");
			Assert.Equal("PR000002", Shown(page));
			Assert.Contains("name=\"Txt_LookUp\" value=\"IT\"", page);
		}

		[Fact]
		public void DefaultFillsEmptyFields()
		{
			Sql("INSERT INTO ZZDEFAULT VALUES ('UID08030A', 'COMP_CODE', 'C1'), ('UID08030A', 'REQ_QTY', '12'), ('UID08030A', 'CTR_CODE', 'XX')");
			string page = Header("IsPostBack=1", "ZZEventArgs=DEFAULT", "ZZEventStatus=ADDNEW", "Txt_PRVHDTM_CTR_CODE=CC1");
			// COMP_CODE is marked compulsory, and its ZZDEFAULT value C1 fills it. CTR_CODE keeps
			// the posted CC1 over its default XX.
			Assert.Contains("name=\"Txt_PRVHDTM_COMP_CODE\" data-compulsory=\"true\"", page);
			Assert.Matches("name=\"Txt_PRVHDTM_COMP_CODE\"[^>]*value=\"C1\"", page);
			Assert.Matches("name=\"Txt_PRVHDTM_REQ_QTY\"[^>]*value=\"12\"", page);
			Assert.Matches("name=\"Txt_PRVHDTM_CTR_CODE\"[^>]*value=\"CC1\"", page);
		}

		[Fact]
		public void AddsARequisition()
		{
			// The counter row is seeded at 2, so the first add yields PR000003 and the next yields
			// PR000004. The profile row supplies the S1 security code and the right value 30 that
			// the new row is expected to carry.
			Sql("INSERT INTO ZZCOUNTER VALUES ('ORD_NO', 'C1|PR|PR', 2); INSERT INTO ZZDATAPROFILE (LOGON_ID, TABLE_NAME, SECURITY_CODE1, SECURITY_RIGHT) VALUES ('U1', 'PRVHDTM', 'S1', 30)");
			string page = Save("ADDNEW", "ADDNEW", "");
			Assert.Equal("PR000003", Shown(page));
			Assert.Contains("Item two", page);
			object[] row = Rows("SELECT ODTP_STATUS, ZADD_USER, ZADD_DATE, ZSECURITY_CODE1, ZSECURITY_RIGHT, REQ_QTY, REQ_DATE FROM PRVHDTM WHERE PR_NO = 'PR000003'")[0];
			// ZADD_DATE is only checked to be a string. REQ_QTY goes through Convert.ToDecimal,
			// and the date is stored with a midnight time.
			Assert.Equal(new object[] { "Draft", "U1", true, "S1", 30L, 4m, "2026-12-20 00:00:00" },
				new object[] { row[0], row[1], row[2] is string, row[3], row[4], System.Convert.ToDecimal(row[5]), row[6] });
			Assert.Equal("PR000004", Shown(Save("ADDNEW", "ADDNEW", "")));
		}

		[Fact]
		public void AddNewChecksTheRequiredFieldsAndTheMasters()
		{
			// The post is in VIEW status but has ZZVIEW_STATUS_CODE ADDNEW. Missing required codes
			// and an unknown item are all reported on one page.
			string missing = Header("IsPostBack=1", "ZZEventArgs=ADDNEW", "ZZEventStatus=VIEW", "ZZVIEW_STATUS_CODE=ADDNEW", "Txt_PRVHDTM_ITEM_NO=IT9");
			foreach (string e in new[] { "ODTP_CODE DataMiss", "COMP_CODE DataMiss", "CTR_CODE DataMiss", "ITEM_NO DataNotFd IT9" }) Assert.Contains(e, missing);
			Assert.Contains("name=\"Txt_PRVHDTM_ITEM_NO\" data-onblur", missing);
			Assert.Contains("ODTP_CODE DataNotFd XX", Save("ADDNEW", "ADDNEW", "", "XX"));
			// A department code is only checked when one is posted, and D9 is expected to be
			// reported DataNotFd.
			Assert.Contains("DEPT_CODE DataNotFd D9", Save("ADDNEW", "ADDNEW", "", "PR", "IT2", "Txt_PRVHDTM_DEPT_CODE=D9"));
			Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM PRVHDTM"));
		}

		[Fact]
		public void UpdatesARequisition()
		{
			string page = Save("UPDATE", "UPDATE", "PR000001", "PR", "IT3");
			Assert.Contains("Item three", page);
			object[] row = Rows("SELECT ITEM_NO, PR_ODTP_RMKS, ZCHG_USER, ZCHG_DATE IS NOT NULL FROM PRVHDTM WHERE PR_NO = 'PR000001'")[0];
			Assert.Equal(new object[] { "IT3", "saved", "U1", 1L }, row);
			// The trigger aborts every PRVHDTM update, so the database message must be listed
			// under the screen id.
			Sql("CREATE TRIGGER FAILS BEFORE UPDATE ON PRVHDTM BEGIN SELECT RAISE(ABORT, 'disk is full'); END");
			Assert.Matches("<li>UID08030A [^<]*disk is full", Save("UPDATE", "UPDATE", "PR000002"));
		}

		[Fact]
		public void UpdateRefusesAMissingGoneOrHiddenRecord()
		{
			Assert.Contains("PR_NO DataMiss", Save("UPDATE", "UPDATE", ""));
			Assert.Contains("PR_NO DataNotFd", Save("UPDATE", "UPDATE", "PR000009"));
			// After this profile row, PR000001 is reported DataNotFd, and its remarks are still
			// "first".
			Sql("INSERT INTO ZZDATAPROFILE (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('U1', 'PRVHDTM', 'S9')");
			Assert.Contains("PR_NO DataNotFd", Save("UPDATE", "UPDATE", "PR000001"));
			Assert.Equal("first", Scalar("SELECT PR_ODTP_RMKS FROM PRVHDTM WHERE PR_NO = 'PR000001'"));
		}

		[Fact]
		public void DeletesARequisitionWithItsLinesAndShowsTheNext()
		{
			// Deleting PR000001 shows PR000002 and removes PR000001's lines, leaving only
			// PR000002-001.
			Assert.Equal("PR000002", Shown(Event("DELETE")));
			Assert.Equal(new object[] { "PR000002" }, Rows("SELECT PR_NO FROM PRVHDTM")[0]);
			Assert.Equal(new object[] { "PR000002-001" }, Rows("SELECT PR_DT FROM PRVDTLM")[0]);
			Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM PRVDTLM"));
			Assert.Contains("PR_NO DataMiss", Event("DELETE", ""));
			Assert.Contains("PR_NO DataNotFd", Event("DELETE", "PR000009"));
		}

		[Theory]
		[InlineData("ACCESS", "RETRIEVE;FIRST", "NotAccessRight")]
		[InlineData("ADDNEW", "ADDNEW", "NotAddnewRight")]
		[InlineData("UPDATE", "UPDATE", "NotUpdateRight")]
		[InlineData("DELETE", "DELETE", "NotDeleteRight")]
		public void WithoutARightNothingChanges(string right, string args, string refused)
		{
			Revoke("UID08030A", right);
			// The ACCESS case posts RETRIEVE;FIRST through Save. Each case then checks that both
			// rows remain and that the smallest remark is still "first".
			Assert.Contains("UID08030A " + refused, Save(args, right == "ADDNEW" ? "ADDNEW" : "UPDATE", right == "ADDNEW" ? "" : "PR000001"));
			Assert.Equal(new object[] { "first", 2L }, Rows("SELECT MIN(PR_ODTP_RMKS), COUNT(*) FROM PRVHDTM")[0]);
		}
	}
}
