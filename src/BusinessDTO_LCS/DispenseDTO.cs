/*
 * Request shapes for dispensing and line clearance. PmsLineClearanceDTO carries a list of
 * TableTypeLineClearance rows (check point, status, remark) in Table, next to a free vData string,
 * a Password and the modifying user's id. The other classes are flat key sets built around a
 * project, product, subject or activity.
 */
using System.Collections.Generic;

namespace BusinessDTO_LCS
{
    /// <summary>
    /// Base of IMPOuterLabel, so these fields also drive the outer label barcode lookup.
    /// </summary>
    public class PmsProductDispenseDTO
    {
        public string vWorkSpaceID { get; set; }
        public int nProductNo { get; set; }
        public string vBarcode { get; set; }
        public string vSubjectNo { get; set; }
    }

    public class vActivity
    {
        public int iNodeId { get; set; }
        public string vActivityName { get; set; }
    }

    public class DispenseAuthorizationforBlindedStudy
    {
        public string vWorkSpaceID { get; set; }
        public string vSubjectNo { get; set; }
    }

    public class combinational
    {
        public int nCombinationalNo { get; set; }
        public string vWorkSpaceID { get; set; }
        public int nProductNo { get; set; }
        public int nCombinedProductNo { get; set; }
        public int iQty { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    public class PmsLineClearanceDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vData { get; set; }
        /// <summary>
        /// Null unless the client sends a list, because the auto-property creates none.
        /// </summary>
        public List<TableTypeLineClearance> Table { get; set; }
        public string Password { get; set; }
        public int iModifyBy { get; set; }
    }

    public class TableTypeLineClearance
    {
        public string vCheckPoint { get; set; }
        public string cStatus { get; set; }
        public string vRemark { get; set; }
    }
}
