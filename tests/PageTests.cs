/*
 * Drives the UID08030A header screen and the UID08030B detail screen through whole requests, and
 * checks the rendered HTML for fields, toolbar buttons, paging, lookups, encoding, data rights and
 * the tab hand-off. It also calls the header and line models' Search directly. Each test starts
 * from the base class's fresh database plus the sixteen headers and two lines seeded in the
 * constructor. Later steps in a test see the rows and rights that earlier steps changed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	public class PageTests : Screen
	{
		/// <summary>
		/// PR000001 to PR000016 alternate items: even numbers get IT2 and odd ones IT1, and each
		/// remark is 'note' followed by its number. Only PR000002 and PR000003 get a line.
		/// </summary>
		public PageTests()
		{
			for (int i = 1; i <= 16; i++)
				Sql(string.Format("INSERT INTO PRVHDTM (PR_NO, ODTP_CODE, COMP_CODE, CTR_CODE, ITEM_NO, PR_ODTP_RMKS) VALUES ('PR{0:000000}', 'PR', 'C1', 'CC1', '{1}', 'note {0}')",
					i, i % 2 == 0 ? "IT2" : "IT1"));
			Sql("INSERT INTO PRVDTLM (PR_DT, PR_NO, SERIAL_NO, ITEM_NO, REQ_QTY) VALUES ('PR000002-001', 'PR000002', 1, 'IT3', 2), ('PR000003-001', 'PR000003', 1, 'IT1', 1)");
		}

		string Header(params string[] fields) { return Page(new UID08030AUI(), "UID08030A", fields); }

		/// <summary>
		/// Takes the first toolbar div up to its first closing div tag and returns each button's
		/// text in order. Entities stay encoded, hence '&amp;lt;' in the expected lists.
		/// </summary>
		static string[] Buttons(string page)
		{
			return Regex.Matches(Regex.Match(page, "<div class=\"ZZToolbar\">.*?</div>").Value, ">([^<]*)</button>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
		}

		[Fact]
		public void ThePageShowsTheRecordTheButtonsOfItsStatusAndTheList()
		{
			string page = Header("lnk_PRVHDTM_PR_NO=PR000002");
			Assert.Matches("name=\"Txt_PRVHDTM_ITEM_NO\" readonly=\"readonly\"[^>]*value=\"IT2\"", page);
			Assert.Equal(new[] { "Explode materials", "|&lt;", "&lt;", "&gt;", "&gt;|", "New", "Edit", "Delete", "Look up" }, Buttons(page));
			Assert.Contains("<tr class=\"ZZPointer\"><td><button type=\"submit\" formaction=\"UID08030A?ZZEventArgs=RETRIEVE%3bPICKUP&amp;ZZEventStatus=VIEW&amp;ZZEventOpts="
				+ System.Web.HttpUtility.UrlEncode(ZZGeneral.Base64Encoder("PR_NO=PR000002")), page);
			// Sixteen headers exist, but the first page stops before PR000016; the rest sit on
			// page 1, the zero-based second page, reached through Wxf_PAGE.
			Assert.Contains("<td>PR000015</td>", page);
			Assert.DoesNotContain("<td>PR000016</td>", page);
			Assert.Contains("formaction=\"UID08030A?Wxf_PAGE=1\">Next page", page);

			string second = Header("IsPostBack=1", "Wxf_PAGE=1");
			Assert.Contains("<td>PR000016</td>", second);
			Assert.DoesNotContain("<td>PR000015</td>", second);
			Assert.Contains("Previous page", second);

			// Adding swaps the toolbar to Save, Default and Cancel, and Save posts back as ADDNEW
			// to return to VIEW.
			string adding = Header("IsPostBack=1", "ZZEventArgs=DEFAULT", "ZZEventStatus=ADDNEW");
			Assert.Equal(new[] { "Save", "Default", "Cancel" }, Buttons(adding));
			Assert.Contains("name=\"Txt_PRVHDTM_ODTP_CODE\" data-compulsory=\"true\"", adding);
			Assert.Contains("name=\"Txt_PRVHDTM_PR_NO\" readonly=\"readonly\"", adding);
			Assert.Contains("formaction=\"UID08030A?ZZEventArgs=ADDNEW&amp;ZZEventStatus=VIEW\">Save", adding);
			Assert.Matches("name=\"Txt_PRVHDTM_CTR_CODE\"[^>]*value=\"\"", adding);

			// Rows in ZZBTNS add buttons: the ADVANCE;UID08030A row puts Print on the header
			// toolbar, and the other two rows reach the detail screen's toolbar.
			Sql("INSERT INTO ZZBTNS (BTNS_CODE, BTN_CLASS_CODE, BTN_CODE, ORDINAL, BTN_NAME, EVENT_ARGS, VIEW_STATUS_CODE) VALUES ('ADVANCE;UID08030A', 'PRINT', 'P', 1, 'Print',"
				+ " 'PRINT;PR', 'VIEW'), ('UID08030B_FUNS;Basic_VFS', 'FUNS', 'F', 1, 'Split line', 'SPLIT;LINE', 'VIEW'), ('ADVANCE;UID08030B', 'PRINT', 'P', 1, 'Print lines', 'PRINT;PR', 'VIEW')");
			Assert.Contains("Print", Buttons(Header()));
			// Page splits each field at its first '=', so this posts a field named
			// ZZPANEL|UID08030A|XPR_NO with the value PR000002.
			string[] lines = Buttons(Page(new UID08030BUI(), "UID08030B", "ZZPANEL|UID08030A|XPR_NO=PR000002"));
			Assert.Contains("Split line", lines);
			Assert.Contains("Print lines", lines);
		}

		[Fact]
		public void TheListFollowsTheLookupAndEveryValueIsEncoded()
		{
			// The remark holds an ampersand and quotes, so the textarea must show them as
			// entities; the any-column lookup for 'quoted' matches only this remark.
			Sql("UPDATE PRVHDTM SET PR_ODTP_RMKS = 'a&b \"quoted\"' WHERE PR_NO = 'PR000004'");
			string page = Header("IsPostBack=1", "ZZEventArgs=RETRIEVE;LOOKUP", "ZZEventStatus=VIEW", "Txt_LookUp=quoted", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN");
			Assert.Contains("a&amp;b &quot;quoted&quot;</textarea>", page);
			Assert.Contains("<td>PR000004</td>", page);
			Assert.DoesNotContain("<td>PR000002</td>", page);
			// A lookup on one column: IT1 belongs to the odd numbers, so PR000002, which has IT2,
			// is left out.
			Assert.DoesNotContain("<td>PR000002</td>", Header("IsPostBack=1", "Txt_LookUp=IT1", "Txt_Quick_Field=PRVHDTM.ITEM_NO"));
		}

		[Fact]
		public void TheListShowsOnlyWhatTheLogonMayRetrieve()
		{
			// Only PR000003 carries security code S1, and U1's data profile on PRVHDTM names S1.
			// The list therefore keeps PR000003 and drops PR000002, which has no code.
			Sql("UPDATE PRVHDTM SET ZSECURITY_CODE1 = 'S1' WHERE PR_NO = 'PR000003'; INSERT INTO ZZDATAPROFILE (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('U1', 'PRVHDTM', 'S1')");
			string page = Header();
			Assert.Contains("<td>PR000003</td>", page);
			Assert.DoesNotContain("<td>PR000002</td>", page);
			// Without ACCESS on the screen no row is listed, even one the profile allows.
			Revoke("UID08030A", "ACCESS");
			Assert.DoesNotContain("<td>PR000003</td>", Header());
		}

		[Fact]
		public void SecurityCaptionsAndUserDefinedFieldsShowWhenGranted()
		{
			// A user-defined field whose statuses are only ADDNEW and UPDATE still renders in
			// VIEW, as a caption with a hidden input.
			Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, STATUS_CODE, CDF_NAME01, ORDINAL) VALUES ('UID08030A', 'COLOR', 'L', 'ADDNEW,UPDATE', 'Colour', 105500)");
			string page = Header();
			Assert.Contains("<th>Colour</th><td colspan=\"1\"><input type=\"hidden\" name=\"Txt_CDF_COLOR\"", page);
			// The security captions and the audit fields such as Added by appear only after
			// SECURITY_CODE is granted.
			Assert.DoesNotContain("Security code 1", page);
			Grant("UID08030A", "SECURITY_CODE");
			Assert.Contains("<th>Added by</th><td colspan=\"1\"><span id=\"Txt_PRVHDTM_UZADD_USER\">", Header());
		}

		[Fact]
		public void ATabSwitchCarriesThePrNoToTheDetailScreen()
		{
			string header = Header("lnk_PRVHDTM_PR_NO=PR000003");
			// Collects the decoded hidden inputs inside the form, as a browser would post them.
			// ZZLiveBlock is dropped because Page always adds its own.
			string[] posted = Regex.Matches(header.Substring(0, header.IndexOf("</form>")), "<input type=\"hidden\" name=\"([^\"]*)\" value=\"([^\"]*)\"").Cast<Match>()
				.Select(m => System.Web.HttpUtility.HtmlDecode(m.Groups[1].Value) + "=" + System.Web.HttpUtility.HtmlDecode(m.Groups[2].Value))
				.Where(f => !f.StartsWith("ZZLiveBlock=")).ToArray();
			Assert.Contains("formaction=\"UID08030B?ZZEventArgs=RETRIEVE%3bACTIVETAB&amp;ZZEventStatus=VIEW\">Lines", header);
			// The detail screen gets the header's hidden state plus the tab event, and must show
			// only PR000003's line.
			string detail = Page(new UID08030BUI(), "UID08030B", posted.Concat(new[] { "ZZEventArgs=RETRIEVE;ACTIVETAB", "ZZEventStatus=VIEW" }).ToArray());
			Assert.Contains("name=\"Txt_PRVDTLM_PR_DT\" value=\"PR000003-001\"", detail);
			Assert.DoesNotContain("<td>PR000002-001</td>", detail);
		}

		[Fact]
		public void SearchReturnsTheMatchingRowsWithTheirKeys()
		{
			UID08030AM model = new UID08030AM { Trans = new StreamContext(Db), ZZLOGON_ID = "U1" };
			model.Initialize();
			XEventArgs args = new XEventArgs();
			// Filters come in pairs T1/V1 and T2/V2. Item IT2 keeps the even headers, and remark
			// 'note 1' then keeps notes 10, 12, 14 and 16 but not notes 2 to 8.
			args.Data["T1"] = "PRVHDTM.ITEM_NO";
			args.Data["V1"] = "IT2";
			args.Data["T2"] = "PR_ODTP_RMKS";
			args.Data["V2"] = "note 1";
			Wxf rows = model.Search(args, new UID08030AE()).Wxf;
			Assert.Equal(new[] { "PR000010", "PR000012", "PR000014", "PR000016" }, rows.Rows.Select(r => r["PRVHDTM.PR_NO"]).ToArray());
			// PK_DATA is the Base64 of the key as 'PR_NO=value', the same token the list button
			// posts with PICKUP.
			Assert.Equal(ZZGeneral.Base64Encoder("PR_NO=PR000010"), rows.Rows[0]["PK_DATA"]);
			// Search returns one row more than Top: Top 12 over sixteen headers gives 13.
			Assert.Equal(13, model.Search(new XEventArgs { Top = 12 }, new UID08030AE()).Wxf.Rows.Count);

			UID08030BM lines = new UID08030BM { Trans = new StreamContext(Db), ZZLOGON_ID = "U1" };
			lines.Initialize();
			// Top 1 over the two seeded lines returns both, again one more than Top.
			XEventArgs all = new XEventArgs { Top = 1 };
			Assert.Equal(new object[] { ZZGeneral.Base64Encoder("PR_DT=PR000002-001"), ZZGeneral.Base64Encoder("PR_DT=PR000003-001") },
				lines.Search(all, new UID08030BE()).Wxf.Rows.Select(r => r["PK_DATA"]).ToArray());
			// The recursive query adds PR000003-002 to PR000003-012, eleven lines, for thirteen in
			// all, so Top 11 returns 12.
			Sql("INSERT INTO PRVDTLM (PR_DT, PR_NO, SERIAL_NO) WITH RECURSIVE n(i) AS (SELECT 2 UNION ALL SELECT i + 1 FROM n WHERE i < 12) SELECT 'PR000003-0' || printf('%02d', i), 'PR000003', i FROM n");
			Assert.Equal(12, lines.Search(new XEventArgs { Top = 11 }, new UID08030BE()).Wxf.Rows.Count);
			Revoke("UID08030B", "ACCESS");
			// Without ACCESS, Search puts a single NotAccessRight exception on the returned object
			// and returns no rows.
			UID08030BE refused = lines.Search(all, new UID08030BE());
			Assert.Equal("NotAccessRight", refused.Exceptions.Single().Logistic);
			Assert.Empty(refused.Wxf.Rows);
		}
	}
}
