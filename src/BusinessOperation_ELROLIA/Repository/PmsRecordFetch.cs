/*
 * Mostly read-only queries over the study-product, kit, label, dosing, user and audit tables of
 * one project, most keyed by vWorkSpaceID, plus one update that cancels dispensing. Each method
 * hands its SQL and a DTO or anonymous object to the Table or Set helper, which pass them to
 * DataAccess. There every "@Name" in the SQL is filled from the property of that name, so a DTO
 * needs only the properties its query names. Several methods share a query or delegate to another
 * method or repository, such as the two label-stock methods and the kit-stock pair. Table keeps
 * only the last result set of a batch, or an empty table when there is none; Set keeps them all in
 * order.
 */
using BusinessDTO_ELROLIA;
using BusinessOperation_LCS.Repository;
using System;
using System.Data;
using Utility_ELROLIA;

namespace BusinessOperation_ELROLIA.Repository
{
    public class PmsRecordFetch
    {
        static DataTable Table(string sql, object values = null)
        {
            return DataAccess.ExecuteDataTable(sql, values);
        }

        /// <summary>
        /// Returns every result set in order, so a batch of two SELECTs gives Tables[0] and
        /// Tables[1].
        /// </summary>
        static DataSet Set(string sql, object values = null)
        {
            return DataAccess.ExecuteDataSet(sql, values);
        }

        /// <summary>
        /// Per product of the project, this gives the total label quantity and the part on labels
        /// marked printed. For product 5, rows of 10 (printed 'Y') and 4 (not printed) give iQty 14
        /// and iPrintedQty 10. Proc_StudyProductLabelStockHoAndSite and Proc_GetProductLabelStock
        /// both use it, so a change here alters both.
        /// </summary>
        const string LabelStock = "SELECT nProductNo, SUM(iQty) AS iQty, SUM(IF(cIsPrinted = 'Y', iQty, 0)) AS iPrintedQty FROM StudyProductLabelCreationDtl WHERE vWorkSpaceID = @vWorkSpaceID GROUP BY nProductNo";

        public DataTable RandomizationDetailData(GeneralDTO _objGeneralDTO)
        {
            return Table("SELECT * FROM RandomizationDetail WHERE vWorkSpaceID = @vWorkSpaceID ORDER BY nRandomizationNo", _objGeneralDTO);
        }

        public DataSet AllParentProject(GeneralDTO objGeneralDTO)
        {
            // IFNULL(..., '') = '' treats a null and an empty parent id alike, so both count as
            // top-level projects; the query binds no parameter.
            return Set("SELECT * FROM PmsStudyMst WHERE IFNULL(vParentWorkSpaceID, '') = '' ORDER BY vProjectNo");
        }

        /// <summary>The empty structure of each table (comma-separated) that Table_Name_1 names.</summary>
        public DataSet Get_BlankTableStructure(ExecuteDataTable objExecuteDataTable)
        {
            // Each comma-separated name is trimmed and checked by DataAccess.Name, which throws
            // ArgumentException for anything but letters, digits and '_', including an empty piece
            // from ",," or a trailing comma. LIMIT 0 keeps the columns and no rows. "A, B" becomes
            // "SELECT * FROM A LIMIT 0; SELECT * FROM B LIMIT 0", giving two tables in that order.
            return Set(string.Join("; ", Array.ConvertAll(objExecuteDataTable.Table_Name_1.Split(','), t => "SELECT * FROM " + DataAccess.Name(t.Trim()) + " LIMIT 0")));
        }

        /// <summary>The kits dispensed in project id, visit by visit.</summary>
        public DataTable GetKitDispensingDtlVisitWise(string id)
        {
            // Rows with status 'C' are left out, and IFNULL counts a null status as standing.
            // GROUP_CONCAT lists each visit's kit numbers, comma-separated, in dispensing order,
            // and visits come in the order of their first dispensing.
            return Table("SELECT vVisitName, COUNT(*) AS iKits, GROUP_CONCAT(vKitNo ORDER BY nKitDispensingNo) AS vKitNo FROM StudyProductKitDispensingDtl WHERE vWorkSpaceID = @id AND IFNULL(cStatusIndi, 'N') <> 'C' GROUP BY vVisitName ORDER BY MIN(nKitDispensingNo)", new { id });
        }

        public DataTable GetStudyProductViewUserTypeCode(string id)
        {
            return Table("SELECT vUserTypeCode FROM StudyProductViewUserTypeDtl WHERE vWorkSpaceID = @id ORDER BY nViewUserTypeNo", new { id });
        }

        public DataTable PrincipalInvestigator()
        {
            // Only users of type code 'PI', ordered by name, with no project filter, unlike
            // PrincipalInvestigatorWorkSpaceMst.
            return Table("SELECT iUserId, vUserName FROM Pms_UserMst WHERE vUserTypeCode = 'PI' ORDER BY vUserName");
        }

        /// <summary>The principal investigators whose scope holds the project, unless withdrawn.</summary>
        public DataTable PrincipalInvestigatorWorkSpaceMst(GeneralDTO objGeneralDTO)
        {
            // A scope row with status 'D' drops the user; a null status counts as not withdrawn.
            return Table("SELECT u.iUserId, u.vUserName FROM Pms_UserMst u JOIN PmsScopeMst s ON s.iUserId = u.iUserId WHERE u.vUserTypeCode = 'PI' AND s.vWorkSpaceID = @vWorkSpaceID AND IFNULL(s.cStatusIndi, 'N') <> 'D' ORDER BY u.vUserName", objGeneralDTO);
        }

        public DataTable View_ProjectManager()
        {
            return Table("SELECT iUserId, vUserName FROM Pms_UserMst WHERE vUserTypeCode = 'PM' ORDER BY vUserName");
        }

        /// <summary>The dosing plan of the project with its products: a label for each dose.</summary>
        public DataSet Proc_GetGenrateIPLabelMatrix(IMPDispensePlanDTO objIMPDispensePlanDTO)
        {
            // The LEFT JOIN keeps dosing rows whose product has no master row, with vProductName
            // null.
            return Set("SELECT d.*, p.vProductName FROM PmsDosingDetail d LEFT JOIN PmsStudyProductMst p ON p.nProductNo = d.nProductNo WHERE d.vWorkSpaceID = @vWorkSpaceID ORDER BY d.iPeriod, d.iDayNo, d.iDoseNo", objIMPDispensePlanDTO);
        }

        /// <summary>For each product of the project's dosing plan: the doses of one subject, and of all its subjects.</summary>
        public DataSet Proc_GetQuantityForGenerateIPLabel(IMPDispensePlanDTO objIMPDispensePlanDTO)
        {
            // iQty multiplies the per-subject dose sum by the project's subject count. Doses of 2
            // and 1 with 20 subjects give iQtyPerSubject 3 and iQty 60, and with no subjects iQty
            // is 0. Both uses of @vWorkSpaceID take the one bound value.
            return Set("SELECT d.nProductNo, SUM(d.iDoseQty) AS iQtyPerSubject, SUM(d.iDoseQty) * (SELECT COUNT(*) FROM WorkspaceSubjectMst s WHERE s.vWorkSpaceID = @vWorkSpaceID) AS iQty FROM PmsDosingDetail d WHERE d.vWorkSpaceID = @vWorkSpaceID GROUP BY d.nProductNo", objIMPDispensePlanDTO);
        }

        /// <summary>The active kits of the project (of the kit type, where named) that no subject has.</summary>
        public DataTable Proc_GetAvailableKitNo(AvailableKitDTO _objAvailableKitDTO)
        {
            // Passing nKitTypeNo 0 lifts the kit-type filter, so every free active kit comes back;
            // vSubjectId IS NULL marks a kit not given to a subject.
            return Table("SELECT nKitCreationNo, vKitNo, nKitTypeNo FROM StudyProductKitCreationDtl WHERE vWorkSpaceID = @vWorkSpaceID AND cIsActive = 'Y' AND vSubjectId IS NULL AND (@nKitTypeNo = 0 OR nKitTypeNo = @nKitTypeNo) ORDER BY nKitCreationNo", _objAvailableKitDTO);
        }

        /// <summary>The kits of the project not allocated yet: at the head office (no site), then site by site.</summary>
        public DataSet Proc_GetKitCreationHOandSiteWiseStock(GeneralDTO _objGeneralDTO)
        {
            const string Free = " FROM StudyProductKitCreationDtl WHERE vWorkSpaceID = @vWorkSpaceID AND vSubjectId IS NULL";
            // Free holds the shared FROM and WHERE. The batch yields two tables: Tables[0] holds
            // the head-office counts per kit type, and Tables[1] the counts per site and kit type.
            // For example, 5 free kits of type 1 with no site and 3 at site 2 give the rows (1, 5)
            // and (2, 1, 3).
            return Set("SELECT nKitTypeNo, COUNT(*) AS iKits" + Free + " AND nSiteNo IS NULL GROUP BY nKitTypeNo; SELECT nSiteNo, nKitTypeNo, COUNT(*) AS iKits" + Free + " AND nSiteNo IS NOT NULL GROUP BY nSiteNo, nKitTypeNo;", _objGeneralDTO);
        }

        public DataSet Proc_GetProjectType(ProjectNameDTO _objProjectNameDTO)
        {
            return Set("SELECT vWorkSpaceID, vProjectNo, vProjectTypeCode FROM PmsStudyMst WHERE vWorkSpaceID = @vWorkSpaceID", _objProjectNameDTO);
        }

        public DataSet Proc_GetSiteWiseQtyForKit(StudyProductKitCreationDTO _objStudyProductKitCreationDTO)
        {
            // Only vWorkSpaceID is carried over, so the result is the same two-table stock set.
            return Proc_GetKitCreationHOandSiteWiseStock(new GeneralDTO { vWorkSpaceID = _objStudyProductKitCreationDTO.vWorkSpaceID });
        }

        public DataSet Proc_GetTreatmentTypeMappingAuditTrail(TreatmentTypeMappingDTO _objTreatmentTYpeMapping)
        {
            return Set("SELECT * FROM StudyProductTreatmentTypeMapping_Audit WHERE vWorkSpaceID = @vWorkSpaceID ORDER BY nAuditNo", _objTreatmentTYpeMapping);
        }

        public DataTable Proc_GetDoubleBlindedCOUNT(IMPDispensePlanDTO _objIMPDispensePlanDTO)
        {
            // One row with iCount, which is 0 when the project has no design whose blinding type
            // starts with "Double".
            return Table("SELECT COUNT(*) AS iCount FROM StudyProductDesignMst WHERE vWorkSpaceID = @vWorkSpaceID AND vBlindingType LIKE 'Double%'", _objIMPDispensePlanDTO);
        }

        public DataTable Proc_GetDataForLabelPrint(DTOLabelPrint _objDTOLabelPrint)
        {
            // nProductNo 0 prints labels of every product. The LEFT JOINs keep labels that lack a
            // product or batch row, with nulls in the joined columns.
            return Table("SELECT l.*, p.vProductName, b.vBatchLotNo, b.dExpDate FROM StudyProductLabelCreationDtl l LEFT JOIN PmsStudyProductMst p ON p.nProductNo = l.nProductNo LEFT JOIN PmsStudyProductBatchMst b ON b.nStudyProductBatchNo = l.nStudyProductBatchNo WHERE l.vWorkSpaceID = @vWorkSpaceID AND (@nProductNo = 0 OR l.nProductNo = @nProductNo) ORDER BY l.nLabelCreationNo", _objDTOLabelPrint);
        }

        public DataTable Proc_GetProductTypeforKitCreationOther(string id)
        {
            return new PmsGeneralRepo().GetProductTypeMasterRepo_New(id);
        }

        public DataSet Proc_GetKitTypeWithouMapping(KiTypeDTO _objKitTypeDTO)
        {
            // A kit type is listed only when no mapping row at all refers to its number.
            return Set("SELECT t.* FROM StudyProductKitTypeMst t WHERE t.vWorkSpaceID = @vWorkSpaceID AND NOT EXISTS (SELECT 1 FROM StudyProductKitTypeMapping m WHERE m.nKitTypeNo = t.nKitTypeNo) ORDER BY t.nKitTypeNo", _objKitTypeDTO);
        }

        public DataSet GetVisitMappingProjectWise(string id)
        {
            // A view name can't be a parameter, so it is joined into the SQL from the clsViewName
            // constant; only the id is bound.
            return Set("SELECT * FROM " + clsViewName.View_WorkSpaceNodeDetail + " WHERE vWorkSpaceID = @id ORDER BY iPeriod, iNodeId", new { id });
        }

        public DataTable GetKitTypeNumber(string id)
        {
            return Table("SELECT nKitTypeNo, vKitTypeName FROM StudyProductKitTypeMst WHERE vWorkSpaceID = @id ORDER BY nKitTypeNo", new { id });
        }

        public DataTable Proc_StudyProductLabelStockHoAndSite(DTOStudyProductLabel _objDTOStudyProductLabel)
        {
            return Table(LabelStock, _objDTOStudyProductLabel);
        }

        public DataTable Proc_GetAvailableProductLabelNo(PmsStudyProductReceiptDTO _objPmsStudyProductReceiptDTO)
        {
            // Only labels not yet printed ('N') are returned; nProductNo 0 means any product.
            return Table("SELECT nLabelCreationNo, vLabelNo FROM StudyProductLabelCreationDtl WHERE vWorkSpaceID = @vWorkSpaceID AND (@nProductNo = 0 OR nProductNo = @nProductNo) AND cIsPrinted = 'N' ORDER BY nLabelCreationNo", _objPmsStudyProductReceiptDTO);
        }

        public DataTable Proc_GetStudyProductDesignMst(StudyProductDesignDTO _objStudyProductDesignDTO)
        {
            return Table("SELECT * FROM StudyProductDesignMst WHERE vWorkSpaceID = @vWorkSpaceID ORDER BY nDesignNo", _objStudyProductDesignDTO);
        }

        public DataTable Proc_GetProductLabelStock(StudyProductKitCreationDTO _objStudyProductKitCreationDTO)
        {
            return Table(LabelStock, _objStudyProductKitCreationDTO);
        }

        public DataTable Proc_GetCodeUnblindData(StudyProductKitCreationDTO _objStudyProductKitCreationDTO)
        {
            // The view name is spliced in as text, and each row must match both the project and
            // the subject.
            return Table("SELECT * FROM " + clsViewName.View_GetCodeUnblindData + " WHERE vWorkSpaceID = @vWorkSpaceID AND vSubjectId = @vSubjectId", _objStudyProductKitCreationDTO);
        }

        public string CheckAvailableStock(PmsStudyProductReceiptDTO objProductreceipt)
        {
            return new PmsProductInterStorageTransferRepo().CheckAvailableStock(objProductreceipt);
        }

        /// <summary>Whether the password is the user's current one.</summary>
        public bool CheckOldPassword(int iUserId, string vUserTypeCode, string vLoginPass)
        {
            // The typed password goes through Utilities.EncryptPassword before the comparison,
            // since the column holds that form. The COUNT is converted with Convert.ToInt32, and
            // any match gives true.
            return Convert.ToInt32(DataAccess.ExecuteScalar("SELECT COUNT(*) FROM Pms_UserMst WHERE iUserId = @iUserId AND vUserTypeCode = @vUserTypeCode AND vLoginPass = @vLoginPass",
                new { iUserId, vUserTypeCode, vLoginPass = Utilities.EncryptPassword(vLoginPass) })) > 0;
        }

        /// <summary>The first visit of the dosing plan (by period, day and dose) at which the subject has no kit dispensed that stands.</summary>
        public DataTable Proc_GetNextVisitName(PMSRandomizationDTO _objPMSRandomizationDTO)
        {
            // NOT EXISTS skips visits with a standing dispensing for the subject. Cancelled ('C')
            // ones don't count, so a cancelled visit is offered again: with V1 dispensed and V2
            // cancelled, V2 comes back. When every visit is dispensed the table is empty.
            return Table("SELECT d.vActivityName AS vVisitName, d.iDayNo FROM PmsDosingDetail d WHERE d.vWorkSpaceID = @vWorkSpaceID AND NOT EXISTS (SELECT 1 FROM StudyProductKitDispensingDtl k WHERE k.vWorkSpaceID = d.vWorkSpaceID AND k.vSubjectId = @vSubjectId AND k.vVisitName = d.vActivityName AND IFNULL(k.cStatusIndi, 'N') <> 'C') ORDER BY d.iPeriod, d.iDayNo, d.iDoseNo LIMIT 1", _objPMSRandomizationDTO);
        }

        public DataTable Proc_GetPreviousVisitData(PMSRandomizationDTO _objPMSRandomizationDTO)
        {
            // The highest nKitDispensingNo that is not cancelled is taken as the last visit; the
            // table is empty when the subject has none.
            return Table("SELECT * FROM StudyProductKitDispensingDtl WHERE vWorkSpaceID = @vWorkSpaceID AND vSubjectId = @vSubjectId AND IFNULL(cStatusIndi, 'N') <> 'C' ORDER BY nKitDispensingNo DESC LIMIT 1", _objPMSRandomizationDTO);
        }

        /// <summary>Cancels what was dispensed to the subject at the visit; null when there was nothing.</summary>
        public string Proc_CancelPatientVisit(PMSRandomizationDTO objpms)
        {
            // Rows already marked 'C' are excluded, so a second call for the same visit touches
            // nothing and returns null.
            int rows = DataAccess.ExecuteNonQuery("UPDATE StudyProductKitDispensingDtl SET cStatusIndi = 'C', iModifyBy = @iModifyBy, dModifyOn = NOW() WHERE vWorkSpaceID = @vWorkSpaceID AND vSubjectId = @vSubjectId AND vVisitName = @vVisitName AND IFNULL(cStatusIndi, 'N') <> 'C'", objpms);
            return rows > 0 ? "Cancelled" : null;
        }

        /// <summary>The saved versions of the subject; null when there are none.</summary>
        public DataTable Proc_AuditTrailOfSubject(PMSRandomizationDTO ObjAuditTrailDTO)
        {
            // A null DTO is swapped for a new one so the parameter binding has an object to read.
            DataTable dt = Table("SELECT * FROM WorkspaceSubjectMst_Audit WHERE vWorkSpaceID = @vWorkSpaceID AND vSubjectId = @vSubjectId ORDER BY nAuditNo", ObjAuditTrailDTO ?? new PMSRandomizationDTO());
            // Callers get null, not an empty table, when there are no audit rows, and must check
            // for it.
            return dt.Rows.Count > 0 ? dt : null;
        }

        public DataTable GetScreeningAuditTrail(AuditTrailScreeningDTO ObjAuditTrailDTO)
        {
            // The null-conditional reads let a null DTO through as null workspace and subject
            // values.
            return Proc_AuditTrailOfSubject(new PMSRandomizationDTO { vWorkSpaceID = ObjAuditTrailDTO?.vWorkSpaceID, vSubjectId = ObjAuditTrailDTO?.vSubjectId });
        }
    }
}
