/*
 * Writes study-product, kit, randomization and subject records through DataAccess, mostly by
 * passing DTO lists and a table name to InsertRows. Saved wraps the returned table's DataSet for
 * methods that return one. Some writes then copy each written row into the audit table through
 * SaveAudit. The rest run their own SQL: a column update with audit, a kit allocation that reads
 * back the row it took, kit generation over a receipt's quantity, and a parent-study lookup.
 */
using BusinessDTO_LCS;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility_LCS;

namespace BusinessOperation_LCS.Repository
{
    public class PmsRecordSave
    {
        /// <summary>
        /// Returns the DataSet that owns the table InsertRows gives back, not just the table
        /// itself.
        /// </summary>
        static DataSet Saved(string table, IEnumerable<object> rows)
        {
            return DataAccess.InsertRows(table, rows).DataSet;
        }

        public bool Save_RandomizationDetail(DataSet ds)
        {
            // Only the first table of ds is written, into the table of the same name; the insert's
            // result is dropped and true comes back.
            DataAccess.InsertRows(ds.Tables[0].TableName, DataAccess.Rows(ds.Tables[0]));
            return true;
        }

        /// <summary>
        /// Sets the columns of Values_1 (and dModifyOn, where the table has one) in the rows of Table_Name_1 that match
        /// Filter_1, with a copy of each in the audit table where the table has one; returns those rows.
        /// </summary>
        public DataSet Update_ParticularColumnsInTable(ExecuteDataTable objExecuteDataTable)
        {
            var parameters = new Dictionary<string, object>();
            // Both calls fill the one parameters dictionary, with the prefixes v and f, so the SET
            // and WHERE values travel as parameters of the same command.
            string set = DataAccess.Pairs(objExecuteDataTable.Values_1, "v", ", ", parameters);
            string filter = DataAccess.Pairs(objExecuteDataTable.Filter_1, "f", " AND ", parameters);
            // An empty Filter_1 leaves out the WHERE, so the UPDATE and the SELECT below cover
            // every row of the table.
            string where = filter == "" ? "" : " WHERE " + filter;
            string table = DataAccess.Name(objExecuteDataTable.Table_Name_1);
            // The columns are read once and serve twice: to decide on dModifyOn, and below to take
            // the first column's name as the audit key.
            DataColumnCollection columns = DataAccess.Columns(table);
            if (columns.Contains("dModifyOn"))
                set += ", dModifyOn = NOW()";
            // The UPDATE and the read-back run in one batch with the same WHERE, so the first
            // table of the result holds the matched rows after the change.
            DataSet ds = DataAccess.ExecuteDataSet("UPDATE " + table + " SET " + set + where + "; SELECT * FROM " + table + where + ";", parameters);
            if (DataAccess.HasAudit(table))
                foreach (DataRow row in ds.Tables[0].Rows)
                    DataAccess.SaveAudit(table, columns[0].ColumnName, row[0]);
            return ds;
        }

        public List<KiTypeDTO> Save_KitType(List<KiTypeDTO> objKiTypeDTO)
        {
            return Utilities.ConvertDataTable<KiTypeDTO>(DataAccess.InsertRows("StudyProductKitTypeMst", objKiTypeDTO), "");
        }

        public DataSet Save_StudyProductDesign(List<StudyProductDesignDTO> objStudyProductDesign)
        {
            return Saved("StudyProductDesignMst", objStudyProductDesign);
        }

        public DataSet Update_RandomizationDetailProductType(List<UpdateRandomizationDetails> objUploadRandomization)
        {
            foreach (UpdateRandomizationDetails row in objUploadRandomization)
                DataAccess.ExecuteNonQuery("UPDATE RandomizationDetail SET nProductTypeID = @nProductTypeID, dModifyOn = NOW() WHERE nRandomizationNo = @nRandomizationNo", row);
            // DefaultIfEmpty(0) keeps the IN list from being empty: an empty input gives IN (0),
            // while numbers 5 and 9 give IN (5, 9).
            return DataAccess.ExecuteDataSet("SELECT * FROM RandomizationDetail WHERE nRandomizationNo IN (" + string.Join(", ", objUploadRandomization.Select(r => r.nRandomizationNo).DefaultIfEmpty(0)) + ")");
        }

        public DataSet Save_StudyProductMinInventoryDtl(List<StudyProductMinInventoryDTO> objStudyProductMinInventoryDTO)
        {
            return Saved("StudyProductMinInventoryDtl", objStudyProductMinInventoryDTO);
        }

        /// <summary>Creates the kits, not active yet.</summary>
        public string Save_StudyProductKitCreationDtl(List<StudyProductKitCreationDTO> objStudyProductKitCreationDTO)
        {
            return DataAccess.InsertRows("StudyProductKitCreationDtl", objStudyProductKitCreationDTO).Rows.Count.ToString();
        }

        public DataSet Save_StudyProductKitDispensingDtl(List<StudyProductKitCreationDTO> objStudyProductKitCreationDTO)
        {
            return Saved(clsTableName.StudyProductKitDispensingDtl, objStudyProductKitCreationDTO);
        }

        public DataSet Save_TreatmentTypeMapping(List<TreatmentTypeMappingDTO> objTreatmentTypeMapping)
        {
            // Each row written is copied to the audit table, keyed on its nTreatmentTypeMappingNo
            // as read from the returned table.
            DataSet ds = Saved(clsTableName.StudyProductTreatmentTypeMapping, objTreatmentTypeMapping);
            foreach (DataRow row in ds.Tables[0].Rows)
                DataAccess.SaveAudit(clsTableName.StudyProductTreatmentTypeMapping, "nTreatmentTypeMappingNo", row["nTreatmentTypeMappingNo"]);
            return ds;
        }

        public DataSet Save_StudyProductViewUserTypeDtl(StudyProductViewUserTypeDTO StudyProductViewUserTypeDTO)
        {
            return Saved("StudyProductViewUserTypeDtl", new[] { StudyProductViewUserTypeDTO });
        }

        public DataSet Save_DosingDetail(List<IMPDispensePlanDTO> ObjIMPDispensePlanDTO)
        {
            return Saved("PmsDosingDetail", ObjIMPDispensePlanDTO);
        }

        public DataSet Save_StudyProductKitTypeMapping(List<DTOKitTypeMapping> _objDTOKitTypeMapping)
        {
            return Saved("StudyProductKitTypeMapping", _objDTOKitTypeMapping);
        }

        /// <summary>Creates one kit (not active yet) for each unit of the receipt; returns how many.</summary>
        public string Insert_ProductKitDataAfterGRN(PmsStudyProductReceiptDTO _objPmsStudyProductReceiptDTO)
        {
            // The recursive seq counts from 1 up to the receipt's iReceivedQty, and each n becomes
            // one kit row with iNoOfKit 1 and cStatusIndi and cIsActive set to N. For example,
            // receipt 12 with 3 received gives K12-1, K12-2 and K12-3, with iKitNo 1 to 3. Because
            // seq always holds 1, the join's test seq.n <= iReceivedQty makes a quantity of 0
            // write no kits, and an unknown receipt matches no r row.
            return DataAccess.ExecuteNonQuery("INSERT INTO StudyProductKitCreationDtl (vWorkSpaceID, vKitNo, nProductNo, nStudyProductBatchNo, iNoOfKit, nStorageLocationNo, cStatusIndi, dModifyOn, cIsActive, nReceiptNo, iKitNo)"
                + " WITH RECURSIVE seq (n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM seq WHERE n < (SELECT iReceivedQty FROM PmsStudyProductReceipt WHERE nReceiptNo = @nReceiptNo))"
                + " SELECT r.vWorkSpaceID, CONCAT('K', r.nReceiptNo, '-', seq.n), r.nProductNo, r.nStudyProductBatchNo, 1, r.nStorageLocationNo, 'N', NOW(), 'N', r.nReceiptNo, seq.n FROM PmsStudyProductReceipt r JOIN seq WHERE r.nReceiptNo = @nReceiptNo AND seq.n <= r.iReceivedQty", _objPmsStudyProductReceiptDTO).ToString();
        }

        public string Save_StudyProductLabelCreationDtl(List<DTOStudyProductLabel> _objDTOStudyProductLabel)
        {
            return DataAccess.InsertRows("StudyProductLabelCreationDtl", _objDTOStudyProductLabel).Rows.Count.ToString();
        }

        public DataTable Save_SubjectMaster(PMSRandomizationDTO ObjPMSRandomizationDTO)
        {
            DataTable subject = DataAccess.InsertRows(clsTableName.WorkspaceSubjectMst, new[] { ObjPMSRandomizationDTO });
            // Only the first returned row is audited, since one subject is written; a result with
            // no rows throws at Rows[0].
            DataAccess.SaveAudit(clsTableName.WorkspaceSubjectMst, "nSubjectMstNo", subject.Rows[0]["nSubjectMstNo"]);
            return subject;
        }

        /// <summary>Allocates the first active kit of the project (of the kit type, where named) that no subject has to the subject's visit; returns it.</summary>
        public DataSet Save_InsertKitAllocation(StudyProductKitCreationDTO objStudyProductKitCreationDTO)
        {
            // LAST_INSERT_ID(nKitCreationNo) in the UPDATE stores the taken kit's number for the
            // connection, so the SELECT in the same batch reads back the row just taken. ORDER BY
            // with LIMIT 1 picks the lowest number, and an @nKitTypeNo of 0 allows any kit type.
            return DataAccess.ExecuteDataSet("UPDATE StudyProductKitCreationDtl SET vSubjectId = @vSubjectId, vVisitName = @vVisitName, dAllocatedOn = NOW(), nKitCreationNo = LAST_INSERT_ID(nKitCreationNo) WHERE vWorkSpaceID = @vWorkSpaceID AND cIsActive = 'Y' AND vSubjectId IS NULL AND (@nKitTypeNo = 0 OR nKitTypeNo = @nKitTypeNo) ORDER BY nKitCreationNo LIMIT 1;"
                + " SELECT * FROM StudyProductKitCreationDtl WHERE nKitCreationNo = LAST_INSERT_ID();", objStudyProductKitCreationDTO);
        }

        public DataSet Proc_GetParentStudy(PmsStudyMasterDTO objPmsStudyMasterDTO)
        {
            // The self-join finds the study row whose vWorkSpaceID equals this study's
            // vParentWorkSpaceID; a study without a parent gives an empty table.
            return DataAccess.ExecuteDataSet("SELECT p.* FROM PmsStudyMst s JOIN PmsStudyMst p ON p.vWorkSpaceID = s.vParentWorkSpaceID WHERE s.vWorkSpaceID = @vWorkSpaceID", objPmsStudyMasterDTO);
        }
    }
}
