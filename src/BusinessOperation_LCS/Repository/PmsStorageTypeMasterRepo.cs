/*
 * Saves storage types through SaveMaster and reads them back per storage location, along with
 * their audit trail keyed on nStorageTypeId.
 */
using BusinessDTO_LCS;
using System.Data;

namespace BusinessOperation_LCS.Repository
{
    public class PmsStorageTypeMasterRepo
    {
        public string InsertEditStorageType(PmsStorageTypeDTO ObjPmsStorageType)
        {
            // The label is picked from the incoming id before SaveMaster runs: a positive
            // nStorageTypeId reports Updated, and zero or less reports Inserted.
            string result = ObjPmsStorageType.nStorageTypeId > 0 ? "Updated" : "Inserted";
            DataAccess.SaveMaster("PmsStorageTypeMst", "nStorageTypeId", "vStorageTypeName,nStorageLocationNo,cStatusIndi,vRemark,iModifyBy", ObjPmsStorageType, true);
            return result;
        }

        public DataTable GetStorageTypeMasterRepo(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsStorageTypeMst WHERE nStorageLocationNo = @id ORDER BY nStorageTypeId", new { id });
        }

        public DataTable GetStorageTypeAuditMasterRepo(string id)
        {
            return DataAccess.GetAudit("PmsStorageTypeMst", "nStorageTypeId", id);
        }
    }
}
