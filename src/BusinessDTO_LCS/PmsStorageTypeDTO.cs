/*
 * One storage type row, tied to a storage location by nStorageLocationNo, with a status, a remark
 * and the modifying user's id.
 */
namespace BusinessDTO_LCS
{
    public class PmsStorageTypeDTO
    {
        public int nStorageTypeId { get; set; }
        public string vStorageTypeName { get; set; }
        public int nStorageLocationNo { get; set; }
        public string cStatusIndi { get; set; }
        public string vRemark { get; set; }
        public int iModifyBy { get; set; }
    }
}
