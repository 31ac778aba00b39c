/*
 * Keeps the master tables for storage locations, user rights on them, storage areas, stock
 * statuses, product types and reasons. Writes go through DataAccess.SaveMaster, which gets the
 * table, its key column and the comma-separated columns to save. Audit reads go through
 * DataAccess.GetAudit with the same table and key. Where a read may get a null DTO, it swaps in a
 * new one so the query's parameters are still bound. The optional filters treat 0 or null as no
 * filter.
 */
using BusinessDTO_LCS;
using System.Collections.Generic;
using System.Data;
using Utility_LCS;

namespace BusinessOperation_LCS.Repository
{
    public class PmsStorageLOCMasterRepo
    {
        public DataTable GetAllPmsStorageMaster(PmsStorageLocationDTO ObjStorageLocation)
        {
            // A null cActiveFlag lists every location; Y and N give the active and inactive lists
            // that the two methods below ask for.
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsStorageLocationMst WHERE (@cActiveFlag IS NULL OR cActiveFlag = @cActiveFlag) ORDER BY nStorageLocationNo", ObjStorageLocation ?? new PmsStorageLocationDTO());
        }

        public DataTable GetSelectPmsStorageMaster(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsStorageLocationMst WHERE nStorageLocationNo = @id", new { id });
        }

        public DataTable GetAllLocationMasterRepo()
        {
            return GetAllPmsStorageMaster(new PmsStorageLocationDTO { cActiveFlag = "Y" });
        }

        public DataTable GetInActiveLocationMasterRepo()
        {
            return GetAllPmsStorageMaster(new PmsStorageLocationDTO { cActiveFlag = "N" });
        }

        public DataTable GetSelectStorageAuditData(string id)
        {
            return DataAccess.GetAudit("PmsStorageLocationMst", "nStorageLocationNo", id);
        }

        public string InsertPMSDataStorage(PmsStorageLocationDTO ObjStorageLocation)
        {
            // The trailing true is passed here and by the other master saves, but not by
            // InsertUserRightsData. ?.ToString() turns a null result from SaveMaster into null.
            return DataAccess.SaveMaster("PmsStorageLocationMst", "nStorageLocationNo", "vStorageLocationName,vLocationCode,vLocationType,cActiveFlag,cStatusIndi,vRemark,iModifyBy", ObjStorageLocation, true)?.ToString();
        }

        public IEnumerable<UserList> GetUserList()
        {
            return Utilities.ConvertDataTable<UserList>(DataAccess.ExecuteDataTable("SELECT iUserId, vUserName, vUserTypeCode FROM Pms_UserMst ORDER BY iUserId"), "");
        }

        public string InsertUserRightsData(UserRights ObjStorageLocation)
        {
            return DataAccess.SaveMaster("PmsUserRights", "nUserRightsNo", "nStorageLocationNo,iUserNo,cAdd,cEdit,cView,cStatusIndi,iModifyBy", ObjStorageLocation)?.ToString();
        }

        public string EditUserRightsData(UserRights ObjStorageLocation)
        {
            // Editing and inserting share one path; SaveMaster gets the same arguments either way.
            return InsertUserRightsData(ObjStorageLocation);
        }

        public DataTable GetUserRightsListByLctnNo(string id, int iUserNo)
        {
            // The inner join returns only rights whose location has a row in
            // PmsStorageLocationMst.
            return DataAccess.ExecuteDataTable("SELECT r.*, l.vStorageLocationName FROM PmsUserRights r JOIN PmsStorageLocationMst l ON l.nStorageLocationNo = r.nStorageLocationNo WHERE r.nStorageLocationNo = @id AND r.iUserNo = @iUserNo", new { id, iUserNo });
        }

        public DataTable GetUserRightsForLocation(string location, int iUserNo)
        {
            return GetUserRightsListByLctnNo(location, iUserNo);
        }

        public DataTable GetProfileWiseMenu(string id)
        {
            // IFNULL keeps rows with no cStatusIndi and drops only those marked D, in
            // operation-code order.
            return DataAccess.ExecuteDataTable("SELECT * FROM View_RoleOperationMatrix WHERE vUserTypeCode = @id AND IFNULL(cStatusIndi, 'N') <> 'D' ORDER BY nOperationCode", new { id });
        }
    }

    public class PmsStorageAreaRepo
    {
        public DataTable GetStorageLocationRepo()
        {
            // Passing null makes GetAllPmsStorageMaster bind a new PmsStorageLocationDTO for its
            // filter.
            return new PmsStorageLOCMasterRepo().GetAllPmsStorageMaster(null);
        }

        public DataTable GetStorageAreaRepo(string id)
        {
            // Returns the storage types of location id, through PmsStorageTypeMasterRepo.
            return new PmsStorageTypeMasterRepo().GetStorageTypeMasterRepo(id);
        }

        public string InsertEditStorageArearepo(PmsStorageAreaDTO ObjPmsStorageArea)
        {
            return DataAccess.SaveMaster("PmsStorageAreaMst", "nStorageAreaNo", "vStorageAreaName,nStorageLocationNo,nStorageTypeId,cStatusIndi,vRemark,iModifyBy", ObjPmsStorageArea, true)?.ToString();
        }

        public DataTable GetStorageAreaMasterRepo(PmsStorageAreaDTO ObjPmsStorageArea)
        {
            // The left joins keep areas whose location or storage type has no row, with those
            // names left null; an nStorageLocationNo of 0 lists every area.
            return DataAccess.ExecuteDataTable("SELECT a.*, l.vStorageLocationName, t.vStorageTypeName FROM PmsStorageAreaMst a LEFT JOIN PmsStorageLocationMst l ON l.nStorageLocationNo = a.nStorageLocationNo LEFT JOIN PmsStorageTypeMst t ON t.nStorageTypeId = a.nStorageTypeId WHERE @nStorageLocationNo = 0 OR a.nStorageLocationNo = @nStorageLocationNo ORDER BY a.nStorageAreaNo", ObjPmsStorageArea ?? new PmsStorageAreaDTO());
        }

        public DataTable GetStorageAreaAuditTrail(string id)
        {
            return DataAccess.GetAudit("PmsStorageAreaMst", "nStorageAreaNo", id);
        }

        public DataTable GetLocationTypeRepo(string id)
        {
            // Returns only the location's number and vLocationType.
            return DataAccess.ExecuteDataTable("SELECT nStorageLocationNo, vLocationType FROM PmsStorageLocationMst WHERE nStorageLocationNo = @id", new { id });
        }

        public DataTable GetAllStorageDataMasterIDWise(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsStorageAreaMst WHERE nStorageAreaNo = @id", new { id });
        }
    }

    public class PmsStatusofStockMasterRepo
    {
        public string InsertEditStatusofStock(StatusOfStockDTO _StatusOfStockDTO)
        {
            return DataAccess.SaveMaster("PmsStatusOfStockMst", "nStatusOfStockNo", "vStatusOfStock,cStatusIndi,vRemark,iModifyBy", _StatusOfStockDTO, true)?.ToString();
        }

        public DataTable GetStatusofStockRepository(StatusOfStockDTO _StatusOfStockDTO)
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsStatusOfStockMst ORDER BY nStatusOfStockNo");
        }

        public DataTable GetStatusofStockAuditMasterRepo(string id)
        {
            return DataAccess.GetAudit("PmsStatusOfStockMst", "nStatusOfStockNo", id);
        }
    }

    public class PmsProductTypeMasterRepo
    {
        public string InsertEditProductType(ProductTypeDTO _ProductTypeDTO)
        {
            return DataAccess.SaveMaster("PmsProductTypeMst", "nProductTypeID", "vProductType,nStorageLocationNo,cStatusIndi,vRemark,iModifyBy", _ProductTypeDTO, true)?.ToString();
        }

        public DataTable GetProductTypeRepository(ProductTypeDTO _ProductTypeDTO)
        {
            // An nStorageLocationNo of 0 lists every product type.
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsProductTypeMst WHERE @nStorageLocationNo = 0 OR nStorageLocationNo = @nStorageLocationNo ORDER BY nProductTypeID", _ProductTypeDTO ?? new ProductTypeDTO());
        }

        public DataTable GetProductTypeAuditMasterRepo(string id)
        {
            return DataAccess.GetAudit("PmsProductTypeMst", "nProductTypeID", id);
        }
    }

    public class PmsReasonMstRepo
    {
        public string InsertPmsReasonRepocitory(PmsReasonMstDTO objReasonMst)
        {
            return DataAccess.SaveMaster("PmsReasonMst", "nReasonNo", "vReasonDesc,nOperationCode,nStorageLocationNo,cStatusIndi,vRemark,iModifyBy", objReasonMst, true)?.ToString();
        }

        public DataTable GetAuditTrailMaster(string id)
        {
            return DataAccess.GetAudit("PmsReasonMst", "nReasonNo", id);
        }

        /// <summary>The reasons, with their operation; of one operation and location where the DTO names them.</summary>
        public DataTable GetReasonMaster(PmsReasonMstDTO objReasonMst)
        {
            // Each of nOperationCode and nStorageLocationNo drops its filter at 0, so a DTO with
            // both at 0 lists all reasons. The left join keeps reasons with no matching operation.
            return DataAccess.ExecuteDataTable("SELECT r.*, o.vOperationName FROM PmsReasonMst r LEFT JOIN PmsOperationMst o ON o.nOperationCode = r.nOperationCode WHERE (@nOperationCode = 0 OR r.nOperationCode = @nOperationCode) AND (@nStorageLocationNo = 0 OR r.nStorageLocationNo = @nStorageLocationNo) ORDER BY r.nReasonNo", objReasonMst ?? new PmsReasonMstDTO());
        }

        public DataTable GetOperationDetail()
        {
            // Operations marked D are left out; a null status counts as N and stays in.
            return DataAccess.ExecuteDataTable("SELECT nOperationCode, vOperationName FROM PmsOperationMst WHERE IFNULL(cStatusIndi, 'N') <> 'D' ORDER BY nOperationCode");
        }

        public DataTable GetAllReasonDataMasterIDWise(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsReasonMst WHERE nReasonNo = @id", new { id });
        }
    }
}
