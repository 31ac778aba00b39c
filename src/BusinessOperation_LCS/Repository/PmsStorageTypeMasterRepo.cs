using BusinessDTO_LCS;
using System;
using System.Data;

namespace BusinessOperation_LCS.Repository
{
    public class PmsStorageTypeMasterRepo
    {
        public string InsertEditStorageType(PmsStorageTypeDTO ObjPmsStorageType)
        {
            string result = "Updated";
            if (ObjPmsStorageType.nStorageTypeId > 0)
                DataAccess.ExecuteNonQuery("UPDATE PmsStorageTypeMst SET vStorageTypeName = @vStorageTypeName, nStorageLocationNo = @nStorageLocationNo, cStatusIndi = @cStatusIndi, vRemark = @vRemark, iModifyBy = @iModifyBy, dModifyOn = NOW() WHERE nStorageTypeId = @nStorageTypeId", ObjPmsStorageType);
            else
            {
                ObjPmsStorageType.nStorageTypeId = Convert.ToInt32(DataAccess.ExecuteScalar("INSERT INTO PmsStorageTypeMst (vStorageTypeName, nStorageLocationNo, cStatusIndi, vRemark, iModifyBy, dModifyOn) VALUES (@vStorageTypeName, @nStorageLocationNo, @cStatusIndi, @vRemark, @iModifyBy, NOW()); SELECT LAST_INSERT_ID();", ObjPmsStorageType));
                result = "Inserted";
            }
            DataAccess.SaveAudit("PmsStorageTypeMst", "nStorageTypeId", ObjPmsStorageType.nStorageTypeId);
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
