using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	public class HeaderScreenTests : Screen
	{
		public HeaderScreenTests()
		{
			Sql("INSERT INTO PRVHDTM (PR_NO, ODTP_CODE, COMP_CODE, CTR_CODE, ITEM_NO, REQ_QTY, REQ_DATE, PR_ODTP_RMKS) VALUES"
				+ " ('PR000001', 'PR', 'C1', 'CC1', 'IT1', 5, '2026-12-01 00:00:00', 'first'), ('PR000002', 'PR', 'C1', 'CC1', 'IT2', 7, '2026-12-02 00:00:00', 'second')");
		}

		string Header(params string[] fields) { return Page(new UID08030AUI(), "UID08030A", fields); }

		[Fact]
		public void BrowsesFirstThenNext()
		{
			string first = Header("IsPostBack=1", "ZZEventArgs=RETRIEVE;FIRST", "ZZEventStatus=VIEW");
			Assert.Contains("value=\"PR000001\"", first);
			Assert.Contains(">first</textarea>", first);

			string next = Header("IsPostBack=1", "ZZEventArgs=RETRIEVE;NEXT", "ZZEventStatus=VIEW", "Txt_PRVHDTM_PR_NO=PR000001");
			Assert.Contains("value=\"PR000002\"", next);
			Assert.Contains("Item two", next);
		}
	}
}
