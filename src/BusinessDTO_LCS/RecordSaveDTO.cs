/*
 * Request shapes for saving and reading study setup records. JsonString wraps raw JSON text, and
 * ExecuteDataTable drives the generic table read in PmsGeneralRepo. The rest hold the fields of
 * kit types, kit type mappings, product design, minimum inventory, kit creation, treatment
 * mapping, view rights, dispense plans, labels and randomization. Most also carry a status code
 * and the modifying user's id. The int fields read 0 when they are not set, and only the DateTime?
 * fields can be null.
 */
using System;
using System.Collections.Generic;

namespace BusinessDTO_LCS
{
    /// <summary>
    /// Holds JSON as plain text; nothing in this class parses it.
    /// </summary>
    public class JsonString
    {
        public string jsondata { get; set; }
    }

    /// <summary>
    /// The generic read and update: the table or view, its columns (comma-separated, else all), the mode,
    /// the filter (column = value pairs, all must hold) and, for an update, the new values (column = value pairs).
    /// </summary>
    public class ExecuteDataTable
    {
        public string Table_Name_1 { get; set; }
        /// <summary>
        /// Read by PmsGeneralRepo.ExecuteDataSet, which splits it on commas and trims each name;
        /// null or empty selects every column with *.
        /// </summary>
        public string columnName_1 { get; set; }
        public int DataRetrieval_1 { get; set; }
        /// <summary>
        /// PmsGeneralRepo.ExecuteDataSet passes this to DataAccess.Pairs with the parameter prefix
        /// "f" and the joiner " AND ". An empty result means no WHERE clause, so every row is read.
        /// </summary>
        public Dictionary<string, string> Filter_1 { get; set; }
        public Dictionary<string, string> Values_1 { get; set; }
    }

    /// <summary>
    /// nKitTypeNo is the key that AvailableKitDTO, DTOKitTypeMapping, DTOStudyProductLabel and
    /// StudyProductMinInventoryDTO also carry.
    /// </summary>
    public class KiTypeDTO
    {
        public int nKitTypeNo { get; set; }
        public string vWorkSpaceID { get; set; }
        public string vKitTypeName { get; set; }
        public int iDoseQty { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    /// <summary>
    /// Pairs a kit type with a product and an iQty within one project.
    /// </summary>
    public class DTOKitTypeMapping
    {
        public string vWorkSpaceID { get; set; }
        public int nKitTypeNo { get; set; }
        public int nProductNo { get; set; }
        public int iQty { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    public class StudyProductDesignDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vBlindingType { get; set; }
        public string vTreatmentType { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    /// <summary>
    /// Pairs a randomization number with a product type id and carries no project id, unlike the
    /// other classes here.
    /// </summary>
    public class UpdateRandomizationDetails
    {
        public int nRandomizationNo { get; set; }
        public int nProductTypeID { get; set; }
    }

    /// <summary>
    /// One site's iMinQty for one kit type in a project.
    /// </summary>
    public class StudyProductMinInventoryDTO
    {
        public string vWorkSpaceID { get; set; }
        public int nSiteNo { get; set; }
        public int nKitTypeNo { get; set; }
        public int iMinQty { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    /// <summary>
    /// A wide request: DispensedKitNoVisitWise binds only its vWorkSpaceID and vSubjectId. iKitNo,
    /// nProductTypeID and nTransactionNo are strings here, while the other numbers are ints.
    /// </summary>
    public class StudyProductKitCreationDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vKitNo { get; set; }
        public int nKitTypeNo { get; set; }
        public int iDoseQty { get; set; }
        public int nProductNo { get; set; }
        public int nStudyProductBatchNo { get; set; }
        public int iNoOfKit { get; set; }
        public string vStorageArea { get; set; }
        public string vRemark { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
        public string DATAOPMODE { get; set; }
        public string iKitNo { get; set; }
        public string nProductTypeID { get; set; }
        public string nTransactionNo { get; set; }
        public string vSubjectId { get; set; }
        public string vVisitName { get; set; }
    }

    public class TreatmentTypeMappingDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vTreatmentType { get; set; }
        public int nProductTypeID { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    public class StudyProductViewUserTypeDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vUserTypeCode { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    /// <summary>
    /// One row of a dispense plan: period, activity node and name, day and dose number, with the
    /// product and its dose quantity.
    /// </summary>
    public class IMPDispensePlanDTO
    {
        public string vWorkSpaceID { get; set; }
        public int iPeriod { get; set; }
        public int iNodeId { get; set; }
        public string vActivityName { get; set; }
        public int iDayNo { get; set; }
        public int iDoseNo { get; set; }
        public int nProductNo { get; set; }
        public int iDoseQty { get; set; }
        public int iModifyBy { get; set; }
    }

    public class DTOStudyProductLabel
    {
        public string vWorkSpaceID { get; set; }
        public string vLabelNo { get; set; }
        public int nProductNo { get; set; }
        public int nStudyProductBatchNo { get; set; }
        public int nKitTypeNo { get; set; }
        public int iQty { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    /// <summary>
    /// vRandomizationNo is a string here, unlike the int nRandomizationNo in
    /// UpdateRandomizationDetails; dScreeningDate is nullable, so it may be absent.
    /// </summary>
    public class PMSRandomizationDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vSubjectId { get; set; }
        public string vRandomizationNo { get; set; }
        public string vInitials { get; set; }
        public DateTime? dScreeningDate { get; set; }
        public string vVisitName { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }
}
