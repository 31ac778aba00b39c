/*
 * Master-data shapes for storage and access: storage locations and areas, stock statuses, product
 * types and reasons, plus a user list and per-location user rights. The masters carry a status
 * code, a remark and the modifying user's id. Areas, product types and reasons carry
 * nStorageLocationNo, which ties each row to one location.
 */
namespace BusinessDTO_LCS
{
    public class PmsStorageLocationDTO
    {
        public int nStorageLocationNo { get; set; }
        public string vStorageLocationName { get; set; }
        public string vLocationCode { get; set; }
        public string vLocationType { get; set; }
        public string cActiveFlag { get; set; }
        public string cStatusIndi { get; set; }
        public string vRemark { get; set; }
        public int iModifyBy { get; set; }
    }

    public class UserList
    {
        public int iUserId { get; set; }
        public string vUserName { get; set; }
        public string vUserTypeCode { get; set; }
    }

    /// <summary>
    /// Rights of one user at one storage location, held in the string flags cAdd, cEdit and cView.
    /// The user key here is iUserNo, not iUserId as in UserList.
    /// </summary>
    public class UserRights
    {
        public int nUserRightsNo { get; set; }
        public int nStorageLocationNo { get; set; }
        public int iUserNo { get; set; }
        public string cAdd { get; set; }
        public string cEdit { get; set; }
        public string cView { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    /// <summary>
    /// Links an area to both a location and a storage type by number. PmsGeneralRepo passes
    /// ELROLIA's subclass of this to PmsStorageAreaRepo.
    /// </summary>
    public class PmsStorageAreaDTO
    {
        public int nStorageAreaNo { get; set; }
        public string vStorageAreaName { get; set; }
        public int nStorageLocationNo { get; set; }
        public int nStorageTypeId { get; set; }
        public string cStatusIndi { get; set; }
        public string vRemark { get; set; }
        public int iModifyBy { get; set; }
    }

    public class StatusOfStockDTO
    {
        public int nStatusOfStockNo { get; set; }
        public string vStatusOfStock { get; set; }
        public string cStatusIndi { get; set; }
        public string vRemark { get; set; }
        public int iModifyBy { get; set; }
    }

    /// <summary>
    /// GetProductTypeMasterRepo lists PmsProductTypeMst rows by nStorageLocationNo, while
    /// GetProductTypeMasterRepo_New reaches them through the products of a project.
    /// </summary>
    public class ProductTypeDTO
    {
        public int nProductTypeID { get; set; }
        public string vProductType { get; set; }
        public int nStorageLocationNo { get; set; }
        public string cStatusIndi { get; set; }
        public string vRemark { get; set; }
        public int iModifyBy { get; set; }
    }

    /// <summary>
    /// nOperationCode is the same code that PmsOperationMasterDTO and PmsRoleOperationMatrixDTO
    /// carry.
    /// </summary>
    public class PmsReasonMstDTO
    {
        public int nReasonNo { get; set; }
        public string vReasonDesc { get; set; }
        public int nOperationCode { get; set; }
        public int nStorageLocationNo { get; set; }
        public string cStatusIndi { get; set; }
        public string vRemark { get; set; }
        public int iModifyBy { get; set; }
    }
}
