/*
 * One sponsor master row. ELROLIA's PmsClientMasterDTO inherits these fields unchanged under the
 * client name.
 */
namespace BusinessDTO_LCS
{
    public class PmsSponserMasterDTO
    {
        public int nSponsorNo { get; set; }
        public string vSponsorName { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }
}
