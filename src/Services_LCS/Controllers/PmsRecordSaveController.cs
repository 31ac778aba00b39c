/*
 * Receives POSTed randomization, kit, study product, dosing and mapping data, hands each payload
 * to one PmsRecordSave repository and returns its result. Most actions pass a DTO or DTO list
 * straight through. Save_RandomizationDetail and Save_StudyProductKitCreationDtl_convet first turn
 * a JSON string into a DataTable that they add to the controller's DataSet field. The two update
 * actions stamp a fixed table name onto an ExecuteDataTable before calling
 * Update_ParticularColumnsInTable. Web API creates a new controller for each request, so these
 * fields start fresh on every call.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Data.Common;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Description;
using Newtonsoft.Json.Linq;
using Utility_LCS;
using System.Net.Http;
using Newtonsoft.Json;
namespace Services_LCS.Controllers
{
    public class PmsRecordSaveController : ApiController
    {
        PmsRecordSave _PmsRecordSave;
        /// <summary>
        /// A DataSet cannot hold two tables with the same name, so each JSON-based action adds to
        /// this set only once per request; the update actions replace the whole set with the
        /// repository's result.
        /// </summary>
        DataSet Sql_DsTbl;
        DataTable sql_DtTbl;
        public PmsRecordSaveController()
        {
            _PmsRecordSave = new PmsRecordSave();
            Sql_DsTbl = new DataSet();
            sql_DtTbl = new DataTable();

        }
        #region Randomization

        /// <summary>
        /// Converts the posted JSON string into a DataTable, names it for RandomizationDetail, adds
        /// it to the shared DataSet and returns the repository's bool unchanged.
        /// </summary>
        [HttpPost]
        public bool Save_RandomizationDetail(JsonString JsonString)
        {
            sql_DtTbl = Utilities.ConvertJSONToDataTable(JsonString.jsondata);

            sql_DtTbl.TableName = clsTableName.RandomizationDetail;
            Sql_DsTbl.Tables.Add(sql_DtTbl);
            return _PmsRecordSave.Save_RandomizationDetail(Sql_DsTbl);
        }

        /// <summary>
        /// Forces Table_Name_1 to RandomizationDetail, overriding anything the client sent; true is
        /// returned whenever the update call does not throw, and the DataSet that call returns
        /// stays in the field.
        /// </summary>
        [HttpPost]
        public bool Update_RandomizationDetail(ExecuteDataTable objExecuteDataTable)
        {

            objExecuteDataTable.Table_Name_1 = clsTableName.RandomizationDetail;
            Sql_DsTbl = _PmsRecordSave.Update_ParticularColumnsInTable(objExecuteDataTable);
            return true;
        }

        /// <summary>
        /// Save data in table KitType
        /// </summary>
        /// <param name="objKiTypeDTO"></param>
        /// <returns></returns>
        [HttpPost]
        public List<KiTypeDTO> Save_KitType(List<KiTypeDTO> objKiTypeDTO)
        {

            return _PmsRecordSave.Save_KitType(objKiTypeDTO);

        }

        #endregion

        /// <summary>
        /// Save study product design
        /// </summary>
        /// <param name="objStudyProductDesign"></param>
        /// <returns></returns>
        [HttpPost]
        public DataSet Save_StudyProductDesign(List<StudyProductDesignDTO> objStudyProductDesign)
        {
            return _PmsRecordSave.Save_StudyProductDesign(objStudyProductDesign);

        }

        /// <summary>
        /// Update product type in table RandomizationDetail
        /// </summary>
        /// <param name="objUploadRandomization"></param>
        /// <returns></returns>
        [HttpPost]
        public DataSet Update_RandomizationDetailProductType(List<UpdateRandomizationDetails> objUploadRandomization)
        {
            return _PmsRecordSave.Update_RandomizationDetailProductType(objUploadRandomization);

        }


        [HttpPost]
        public DataSet Save_StudyProductMinInventoryDtl(List<StudyProductMinInventoryDTO> objStudyProductMinInventoryDTO)
        {
            return _PmsRecordSave.Save_StudyProductMinInventoryDtl(objStudyProductMinInventoryDTO);
        }

        [HttpPost]
        public string Save_StudyProductKitCreationDtl(List<StudyProductKitCreationDTO> objStudyProductKitCreationDTO)
        {
            return _PmsRecordSave.Save_StudyProductKitCreationDtl(objStudyProductKitCreationDTO);
        }

        [HttpPost]
        public DataSet Save_StudyProductKitDispensingDtl(List<StudyProductKitCreationDTO> objStudyProductKitCreationDTO)
        {
            return _PmsRecordSave.Save_StudyProductKitDispensingDtl(objStudyProductKitCreationDTO);
        }

        [HttpPost]
        public DataSet Save_TreatmentTypeMapping(List<TreatmentTypeMappingDTO> objTreatmentTypeMapping)
        {
            return _PmsRecordSave.Save_TreatmentTypeMapping(objTreatmentTypeMapping);
        }

        [HttpPost]
        public DataSet Save_StudyProductViewUserTypeDtl(StudyProductViewUserTypeDTO StudyProductViewUserTypeDTO)
        {
            return _PmsRecordSave.Save_StudyProductViewUserTypeDtl(StudyProductViewUserTypeDTO);
        }
        [HttpPost]
        public DataSet Save_DosingDetail(List<IMPDispensePlanDTO> ObjIMPDispensePlanDTO)
        {
            return _PmsRecordSave.Save_DosingDetail(ObjIMPDispensePlanDTO);
        }

        /// <summary>
        /// Same pattern as Update_RandomizationDetail, but the target table is pinned to
        /// StudyProductTreatmentTypeMapping.
        /// </summary>
        [HttpPost]
        public bool Update_TreatmentTypeMapping(ExecuteDataTable objExecuteDataTable)
        {

            objExecuteDataTable.Table_Name_1 = clsTableName.StudyProductTreatmentTypeMapping;
            Sql_DsTbl = _PmsRecordSave.Update_ParticularColumnsInTable(objExecuteDataTable);
            return true;
        }

        [HttpPost]
        public DataSet Save_StudyProductKitTypeMapping(List<DTOKitTypeMapping> _objDTOKitTypeMapping)
        {
            return _PmsRecordSave.Save_StudyProductKitTypeMapping(_objDTOKitTypeMapping);
        }

        [HttpPost]
        public string Insert_ProductKitDataAfterGRN(PmsStudyProductReceiptDTO _objPmsStudyProductReceiptDTO)
        {
            return _PmsRecordSave.Insert_ProductKitDataAfterGRN(_objPmsStudyProductReceiptDTO);
        }

        [HttpPost]
        public string Save_StudyProductLabelCreationDtl(List<DTOStudyProductLabel> _objDTOStudyProductLabel)
        {
            return _PmsRecordSave.Save_StudyProductLabelCreationDtl(_objDTOStudyProductLabel);
        }

        /// <summary>
        /// Builds kit-creation DTOs from a JSON table instead of a bound list and saves them
        /// through the same repository call as Save_StudyProductKitCreationDtl; columns are read by
        /// position, so rows must keep that order and have at least 26 columns, because index 25 is
        /// read.
        /// </summary>
        [HttpPost]
        public string Save_StudyProductKitCreationDtl_convet(JsonString JsonString)
        {
            sql_DtTbl = Utilities.ConvertJSONToDataTable(JsonString.jsondata);

            // Only Tables[0] is read below, so this table name does not affect the mapping.
            sql_DtTbl.TableName = clsTableName.RandomizationDetail;
            Sql_DsTbl.Tables.Add(sql_DtTbl);
            StudyProductKitCreationDTO studyProductKitCreationDTO;
            List<StudyProductKitCreationDTO> objStudyProductKitCreationDTO = new List<StudyProductKitCreationDTO>();
            // One DTO per row: three JSON rows give three DTOs, each with iNoOfKit 1, cStatusIndi
            // "N" and DATAOPMODE "1", whatever the row's other columns hold.
            Sql_DsTbl.Tables[0].Rows.Cast<DataRow>().ToList().ForEach(kit =>
            {
                // A new instance for each row keeps the list entries distinct, even though the
                // variable is declared outside the lambda.
                studyProductKitCreationDTO = new StudyProductKitCreationDTO();
                studyProductKitCreationDTO.vWorkSpaceID = kit[1].ToString();
                studyProductKitCreationDTO.vKitNo = kit[2].ToString();
                // Convert.ToInt32 throws FormatException on blank or non-numeric text (a DBNull
                // cell gives empty text), which ends the request before the save runs.
                studyProductKitCreationDTO.nKitTypeNo = Convert.ToInt32(kit[3].ToString());
                studyProductKitCreationDTO.iDoseQty = Convert.ToInt32(kit[4].ToString());
                studyProductKitCreationDTO.nProductNo = Convert.ToInt32(kit[5].ToString());
                studyProductKitCreationDTO.nStudyProductBatchNo = Convert.ToInt32(kit[6].ToString());
                studyProductKitCreationDTO.iNoOfKit = 1;
                studyProductKitCreationDTO.vStorageArea = kit[8].ToString();
                studyProductKitCreationDTO.vRemark = kit[10].ToString();
                studyProductKitCreationDTO.cStatusIndi = "N";
                studyProductKitCreationDTO.iModifyBy = Convert.ToInt32(kit[12].ToString());
                studyProductKitCreationDTO.DATAOPMODE = "1";
                // iKitNo and nProductTypeID stay as text, read from columns 25 and 20.
                studyProductKitCreationDTO.iKitNo = kit[25].ToString();
                studyProductKitCreationDTO.nProductTypeID = kit[20].ToString();
                studyProductKitCreationDTO.nTransactionNo = "";

                objStudyProductKitCreationDTO.Add(studyProductKitCreationDTO);
            });
            return _PmsRecordSave.Save_StudyProductKitCreationDtl(objStudyProductKitCreationDTO);
        }

        /// <summary>
        /// [FromBody] reads the DTO from the request body; the repository's DataTable is returned
        /// directly for Web API to serialize.
        /// </summary>
        [HttpPost]
        public DataTable Save_SubjectMaster([FromBody]PMSRandomizationDTO ObjPMSRandomizationDTO)
        {
            return _PmsRecordSave.Save_SubjectMaster(ObjPMSRandomizationDTO);
        }

        [HttpPost]
        public DataSet Save_InsertKitAllocation(StudyProductKitCreationDTO objStudyProductKitCreationDTO)
        {
            return _PmsRecordSave.Save_InsertKitAllocation(objStudyProductKitCreationDTO);
        }
        /// <summary>
        /// Passes the study DTO to Proc_GetParentStudy on the record-save repository and returns
        /// its DataSet.
        /// </summary>
        [HttpPost]
        public DataSet Proc_GetParentStudy(PmsStudyMasterDTO objPmsStudyMasterDTO)
        {
            return _PmsRecordSave.Proc_GetParentStudy(objPmsStudyMasterDTO);
        }

    }
}
