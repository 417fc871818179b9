/*
 * Checks the EXPLOSION;BOM function on the header screen UID08030AUI, which writes PRVDTLM lines
 * from the BOMTBLM rows of the requisition's item. Explode first confirms that the button is
 * rendered, then posts its event with quantity 5.
 */
using System.Linq;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	public class ExplosionTests : Screen
	{
		public ExplosionTests()
		{
			Sql("INSERT INTO PARTBLM VALUES ('IT4', 'Item four', '', 'PCS');"
				+ "INSERT INTO BOMTBLM VALUES ('IT1', 1, 'IT2', 2, 10), ('IT1', 2, 'IT3', 1, 0), ('IT2', 1, 'IT4', 3, 0);"
				+ "INSERT INTO PRVHDTM (PR_NO, ODTP_CODE, COMP_CODE, CTR_CODE, ITEM_NO, REQ_QTY, REQ_DATE) VALUES"
				+ " ('PR000001', 'PR', 'C1', 'CC1', 'IT1', 5, '2026-12-10 00:00:00'), ('PR000002', 'PR', 'C1', 'CC1', 'IT3', 5, '2026-12-10 00:00:00')");
		}

		string Explode(string pr_no, string item)
		{
			string page = Page(new UID08030AUI(), "UID08030A", "lnk_PRVHDTM_PR_NO=" + pr_no);
			// In the rendered form action, the ";" is URL-encoded as %3b and the "&" is
			// HTML-encoded.
			Assert.Contains("formaction=\"UID08030A?ZZEventArgs=EXPLOSION%3bBOM&amp;ZZEventStatus=VIEW\">Explode materials</button>", page);
			return Page(new UID08030AUI(), "UID08030A", "IsPostBack=1", "ZZEventArgs=EXPLOSION;BOM", "ZZEventStatus=VIEW", "ZZVIEW_STATUS_CODE=VIEW",
				"Txt_PRVHDTM_PR_NO=" + pr_no, "Txt_PRVHDTM_ITEM_NO=" + item, "Txt_PRVHDTM_REQ_QTY=5", "Txt_PRVHDTM_REQ_DATE=2026-12-10");
		}

		[Fact]
		public void TheFunctionButtonAddsALinePerComponentWithWastage()
		{
			Explode("PR000001", "IT1");
			// The expected quantities are: IT2 = 5 × 2 plus ten percent = 11, IT4 beneath it = 11
			// × 3 = 33, and IT3 = 5 × 1 = 5. Serials follow that depth-first order.
			Assert.Equal(new[] { "PR000001-001 PR000001 1 IT2 11 2026-12-10 00:00:00", "PR000001-002 PR000001 2 IT4 33 2026-12-10 00:00:00",
				"PR000001-003 PR000001 3 IT3 5 2026-12-10 00:00:00" },
				Rows("SELECT PR_DT, PR_NO, SERIAL_NO, ITEM_NO, REQ_QTY, REQ_DATE FROM PRVDTLM ORDER BY SERIAL_NO").Select(r => string.Join(" ", r)).ToArray());
		}

		[Fact]
		public void AnItemWithoutComponentsAddsNoLine()
		{
			Explode("PR000002", "IT3");
			Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM PRVDTLM"));
			// Revoking ADDNEW on UID08030B blocks an explosion started from UID08030A, and no line
			// is written.
			Revoke("UID08030B", "ADDNEW");
			Assert.Contains("UID08030B NotAddnewRight", Explode("PR000001", "IT1"));
			Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM PRVDTLM"));
		}
	}
}
