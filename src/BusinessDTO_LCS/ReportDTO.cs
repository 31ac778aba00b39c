/*
 * Report and email setup filters. The dates in GeneralReportDTO are nullable, so a report request
 * may leave either end of the range unset. PmsStockReportDTO adds nothing to them.
 */
using System;

namespace BusinessDTO_LCS
{
    public class GeneralReportDTO
    {
        public string vWorkSpaceID { get; set; }
        public int nProductNo { get; set; }
        public int nStorageLocationNo { get; set; }
        public DateTime? dFromDate { get; set; }
        public DateTime? dToDate { get; set; }
    }

    public class PmsStockReportDTO : GeneralReportDTO { }

    /// <summary>
    /// Fields of an email setup row. GetEmailForTransaction reads PmsEmailSetup by project and
    /// operation and leaves out rows whose cStatusIndi is 'D'.
    /// </summary>
    public class EmailSetupDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vOperation { get; set; }
        public int iUserId { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    public class GeneralEmailDTO
    {
        public string vUserTypeCode { get; set; }
    }
}
