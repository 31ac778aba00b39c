/*
 * Serves Web API actions that look up records by handing each request object to one of two
 * business classes and returning what they produce. Most View_ actions write a fixed view or table
 * name and the ListAllFilter retrieval mode onto the incoming ExecuteDataTable, then pass it to
 * PmsGeneralRepo.ExecuteDataSet. Only the remaining fields the client sends can shape those
 * queries. The other actions forward to PmsRecordFetch and either return its DataTable, DataSet,
 * string or bool directly or wrap it in a 200 response. ExecuteDataTable is the one action that
 * lets the client pick the table, and it asks PmsGeneralRepo.Readable before querying.
 */
using BusinessDTO_ELROLIA;
using BusinessOperation_ELROLIA;
using BusinessOperation_ELROLIA.Repository;
using System;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Utility_ELROLIA;

namespace Services_ELROLIA.Controllers
{
    /// <summary>
    /// Web API builds a new controller instance for each request with the default activator, so the
    /// fields below are not shared between requests.
    /// </summary>
    public class PmsRecordFetchController : ApiController
    {
        /// <summary>
        /// Handles the stored-procedure style lookups; created once in the constructor and used by
        /// every Proc_ and Get action.
        /// </summary>
        private PmsRecordFetch _PmsRecordFetch;
        /// <summary>
        /// Runs the generic table and view queries driven by an ExecuteDataTable request; also
        /// supplies the static Readable check.
        /// </summary>
        private PmsGeneralRepo _objPmsGeneralRepo;
        /// <summary>
        /// Scratch holder for ExecuteDataTable's result; that action assigns it before returning,
        /// so the empty table from the constructor is never what goes back.
        /// </summary>
        DataTable sql_DtTbl;
        /// <summary>
        /// Scratch holder for DataSet results; every action that returns it assigns it first, so
        /// the empty DataSet from the constructor is never returned.
        /// </summary>
        DataSet sql_DS;

        /// <summary>
        /// Parameterless, so Web API can construct the controller without any dependency resolver
        /// setup.
        /// </summary>
        public PmsRecordFetchController()
        {
            _PmsRecordFetch = new PmsRecordFetch();
            _objPmsGeneralRepo = new PmsGeneralRepo();
            sql_DtTbl = new DataTable();
            sql_DS = new DataSet();
        }

        /// <summary>
        /// Wraps the table in a 200 response through Request.CreateResponse, so content negotiation
        /// picks the serializer from the request's Accept header.
        /// </summary>
        public HttpResponseMessage RandomizationDetailData([FromBody]GeneralDTO _objGeneralDTO)
        {
            DataTable _vDataTable = _PmsRecordFetch.RandomizationDetailData(_objGeneralDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }

        /// <summary>
        /// Mutates the caller's ExecuteDataTable: whatever Table_Name_1 and DataRetrieval_1 the
        /// client sent are overwritten, and only its other fields reach the repository.
        /// </summary>
        public DataSet ViewRandomizationDetailData(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_RandomizationDetail;
            // Convert.ToInt32 on the enum sends its underlying integer value, which is the form
            // DataRetrieval_1 holds.
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// The only action here where the client chooses the table name, so the name is checked
        /// before anything runs.
        /// </summary>
        public DataTable ExecuteDataTable(ExecuteDataTable objDTOExecuteDataTable)
        {
            // If Readable rejects the name the request ends with 403 and the repository is never
            // called; the check has to stay ahead of the query.
            if (!PmsGeneralRepo.Readable(objDTOExecuteDataTable.Table_Name_1))
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            sql_DtTbl = _objPmsGeneralRepo.ExecuteDataTable(objDTOExecuteDataTable);
            return sql_DtTbl;
        }

        /// <summary>
        /// Pure pass-through to PmsRecordFetch; the DataSet is returned as is and serialized with a
        /// default 200.
        /// </summary>
        public DataSet AllParentProject(GeneralDTO objGeneralDTO)
        {
            sql_DS = _PmsRecordFetch.AllParentProject(objGeneralDTO);
            return sql_DS;

        }

        /// <summary>
        /// Goes through PmsRecordFetch.Get_BlankTableStructure rather than the repository, and sets
        /// no table name, so the caller's ExecuteDataTable fields arrive there unchanged.
        /// </summary>
        public DataSet BlankTableStructure(ExecuteDataTable objExecuteDataTable)
        {
            sql_DS = _PmsRecordFetch.Get_BlankTableStructure(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Reads clsViewName.View_StudyMst; the action name and the view name differ, so trace this
        /// action by the constant.
        /// </summary>
        public DataSet View_MyProjects_FromBiznet(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyMst;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Same stamping pattern as the other View_ actions, here against
        /// View_StudyProductKitTypeMst.
        /// </summary>
        public DataSet View_StudyProductKitTypeMst(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyProductKitTypeMst;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Reads View_StudyProductKitCreationSubDtl with the ListAllFilter mode; the client
        /// supplies only the filtering fields.
        /// </summary>
        public DataSet View_StudyProductKitCreationSubDtl(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyProductKitCreationSubDtl;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Reads View_StudyProductDesignMst; Table_Name_1 and DataRetrieval_1 from the client are
        /// replaced.
        /// </summary>
        public DataSet View_StudyProductDesignMst(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyProductDesignMst;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Reads View_StudyProductKitDesc with the same overwrite of table name and retrieval mode.
        /// </summary>
        public DataSet View_StudyProductKitDesc(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyProductKitDesc;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Reads View_StudyProductMinInventoryDtl; any table name the client supplied is discarded.
        /// </summary>
        public DataSet View_StudyProductMinInventoryDtl(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyProductMinInventoryDtl;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Reads View_StudyProductKitCreationDtl through the generic repository call.
        /// </summary>
        public DataSet View_StudyProductKitCreationDtl(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyProductKitCreationDtl;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }
        /// <summary>
        /// Reads View_PatientRandomization; the fixed name comes from clsViewName, not the request.
        /// </summary>
        public DataSet View_PatientRandomization(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_PatientRandomization;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Targets the table constant clsTableName.WorkspaceSubjectMst rather than a view; both
        /// fields are set before the call, so their order here does not matter.
        /// </summary>
        public DataSet ProjectWiseVisit(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            objExecuteDataTable.Table_Name_1 = clsTableName.WorkspaceSubjectMst;
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// A simple string parameter like id is bound from the route or query string under Web API
        /// conventions, not from the body.
        /// </summary>
        public HttpResponseMessage GetKitDispensingDtlVisitWise(string id)
        {
            DataTable _vDataTable = _PmsRecordFetch.GetKitDispensingDtlVisitWise(id);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }

        /// <summary>
        /// Reads the StudyProductKitDispensingDtl table directly rather than a view.
        /// </summary>
        public DataSet DispensedKitNo(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            objExecuteDataTable.Table_Name_1 = clsTableName.StudyProductKitDispensingDtl;
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Reads View_GetCodeUnblindData through the repository; Proc_GetCodeUnblindData further
        /// down reaches similar data through PmsRecordFetch instead.
        /// </summary>
        public DataSet View_GetCodeUnblindData(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_GetCodeUnblindData;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Despite the View_ prefix, this reads the table constant
        /// clsTableName.StudyProductTreatmentTypeMapping.
        /// </summary>
        public DataSet View_TreatmentTypeMapping(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsTableName.StudyProductTreatmentTypeMapping;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }
        /// <summary>
        /// Reads View_RoleOperationMatrix; the action name and the view name differ.
        /// </summary>
        public DataSet RoleOperationRights(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_RoleOperationMatrix;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// id comes from the URI and is passed straight to PmsRecordFetch.
        /// </summary>
        public HttpResponseMessage GetStudyProductViewUserTypeCode(string id)
        {
            DataTable _vDataTable = _PmsRecordFetch.GetStudyProductViewUserTypeCode(id);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }

        /// <summary>
        /// Takes no input, so the result depends only on what PmsRecordFetch.PrincipalInvestigator
        /// returns.
        /// </summary>
        public HttpResponseMessage PrincipalInvestigator()
        {
            DataTable _vDataTable = _PmsRecordFetch.PrincipalInvestigator();
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }

        /// <summary>
        /// The GeneralDTO is bound from the body because it is a complex type.
        /// </summary>
        public HttpResponseMessage PrincipalInvestigatorWorkSpaceMst(GeneralDTO objGeneralDTO)
        {
            DataTable _vDataTable = _PmsRecordFetch.PrincipalInvestigatorWorkSpaceMst(objGeneralDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }
        /// <summary>
        /// Returns the DataSet directly; Web API serializes it with a 200 just as the wrapped
        /// actions do.
        /// </summary>
        public DataSet Proc_GetGenrateIPLabelMatrix(IMPDispensePlanDTO objIMPDispensePlanDTO)
        {
            sql_DS = _PmsRecordFetch.Proc_GetGenrateIPLabelMatrix(objIMPDispensePlanDTO);
            return sql_DS;
        }

        /// <summary>
        /// Forwards the same DTO type as Proc_GetGenrateIPLabelMatrix and returns PmsRecordFetch's
        /// DataSet unchanged.
        /// </summary>
        public DataSet Proc_GetQuantityForGenerateIPLabel(IMPDispensePlanDTO objIMPDispensePlanDTO)
        {
            sql_DS = _PmsRecordFetch.Proc_GetQuantityForGenerateIPLabel(objIMPDispensePlanDTO);
            return sql_DS;
        }

        /// <summary>
        /// Reads View_DosingDetail with the ListAllFilter mode.
        /// </summary>
        public DataSet View_DosingDetail(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_DosingDetail;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Uses the literal table name "UserTypeMst" instead of a clsTableName constant, so
        /// renaming that table needs a change here as well.
        /// </summary>
        public DataSet FetchAllProfile(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            objExecuteDataTable.Table_Name_1 = "UserTypeMst";
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }
        /// <summary>
        /// [FromBody] is explicit here; a complex parameter would be read from the body anyway.
        /// </summary>
        public HttpResponseMessage Proc_GetAvailableKitNo([FromBody]AvailableKitDTO _objAvailableKitDTO)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_GetAvailableKitNo(_objAvailableKitDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }
        /// <summary>
        /// Wraps a DataSet, so every table it holds is serialized together in one response.
        /// </summary>
        public HttpResponseMessage Proc_GetKitCreationHOandSiteWiseStock(GeneralDTO _objGeneralDTO)
        {
            DataSet _vDataDs = _PmsRecordFetch.Proc_GetKitCreationHOandSiteWiseStock(_objGeneralDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataDs);
        }

        /// <summary>
        /// Returns PmsRecordFetch's DataSet inside a 200 response.
        /// </summary>
        public HttpResponseMessage Proc_GetProjectType(ProjectNameDTO _objProjectNameDTO)
        {
            DataSet _objDS = _PmsRecordFetch.Proc_GetProjectType(_objProjectNameDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _objDS);
        }
        /// <summary>
        /// Returns without touching sql_DS, the same effect as the actions that assign it first.
        /// </summary>
        public DataSet Proc_GetSiteWiseQtyForKit(StudyProductKitCreationDTO _objStudyProductKitCreationDTO)
        {
            return _PmsRecordFetch.Proc_GetSiteWiseQtyForKit(_objStudyProductKitCreationDTO);
        }

        /// <summary>
        /// Pass-through for the audit trail; the result is returned as PmsRecordFetch builds it.
        /// </summary>
        public DataSet Proc_GetTreatmentTypeMappingAuditTrail(TreatmentTypeMappingDTO _objTreatmentTYpeMapping)
        {
            return _PmsRecordFetch.Proc_GetTreatmentTypeMappingAuditTrail(_objTreatmentTYpeMapping);
        }

        /// <summary>
        /// Reads View_WorkSpaceNodeDetail with the ListAllFilter mode.
        /// </summary>
        public DataSet View_WorkSpaceNodeDetail(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_WorkSpaceNodeDetail;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Reads View_StudyProductDispensingDtl; contrast DispensedKitNo, which reads the
        /// underlying table.
        /// </summary>
        public DataSet View_StudyProductDispensingDtl(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyProductDispensingDtl;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// The body DTO goes to PmsRecordFetch and the table comes back in a 200.
        /// </summary>
        public HttpResponseMessage Proc_GetDoubleBlindedCOUNT([FromBody]IMPDispensePlanDTO _objIMPDispensePlanDTO)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_GetDoubleBlindedCOUNT(_objIMPDispensePlanDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }
        /// <summary>
        /// DTOLabelPrint is bound from the body and forwarded unchanged.
        /// </summary>
        public HttpResponseMessage Proc_GetDataForLabelPrint(DTOLabelPrint _objDTOLabelPrint)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_GetDataForLabelPrint(_objDTOLabelPrint);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }

        /// <summary>
        /// No input; the table comes entirely from PmsRecordFetch.View_ProjectManager.
        /// </summary>
        public HttpResponseMessage View_ProjectManager()
        {
            DataTable _vDataTable = _PmsRecordFetch.View_ProjectManager();
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }
        /// <summary>
        /// Reads View_StudyProductKitTypeMapping with the usual table name and mode overwrite.
        /// </summary>
        public DataSet View_StudyProductKitTypeMapping(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyProductKitTypeMapping;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }
        /// <summary>
        /// The action name drops the Proc_ prefix, but the call goes to
        /// PmsRecordFetch.Proc_GetProductTypeforKitCreationOther.
        /// </summary>
        public HttpResponseMessage GetProductTypeforKitCreationOther(string id)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_GetProductTypeforKitCreationOther(id);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }

        /// <summary>
        /// Returns a DataSet in the response, so a multi-table result keeps all of its tables.
        /// </summary>
        public HttpResponseMessage Proc_GetKitTypeWithouMapping(KiTypeDTO _objKitTypeDTO)
        {
            DataSet _vDataDS = _PmsRecordFetch.Proc_GetKitTypeWithouMapping(_objKitTypeDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataDS);
        }
        /// <summary>
        /// id from the URI selects the project; the DataSet is wrapped in a 200.
        /// </summary>
        public HttpResponseMessage GetVisitMappingProjectWise(string id)
        {
            DataSet _vDataDS = _PmsRecordFetch.GetVisitMappingProjectWise(id);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataDS);
        }
        /// <summary>
        /// Reads View_WorkspaceSubjectMst; ProjectWiseVisit reads the plain table of similar name.
        /// </summary>
        public DataSet View_WorkspaceSubjectMst(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_WorkspaceSubjectMst;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }
        /// <summary>
        /// Reads View_BarCodeKitBox through the generic repository call.
        /// </summary>
        public DataSet View_BarCodeKitBox(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_BarCodeKitBox;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Returns the DataTable directly instead of wrapping it; serialization and status are the
        /// same.
        /// </summary>
        public DataTable GetKitTypeNumber(string id)
        {
            return _PmsRecordFetch.GetKitTypeNumber(id);
        }

        /// <summary>
        /// The lower-case action name matches the clsViewName member it reads.
        /// </summary>
        public DataSet view_workspaceprotocoldetail(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.view_workspaceprotocoldetail;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// Forwards the label DTO and wraps the resulting table.
        /// </summary>
        public HttpResponseMessage Proc_StudyProductLabelStockHoAndSite(DTOStudyProductLabel _objDTOStudyProductLabel)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_StudyProductLabelStockHoAndSite(_objDTOStudyProductLabel);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }
        /// <summary>
        /// Reads View_StudyProductLabelCreationDtl with the ListAllFilter mode.
        /// </summary>
        public DataSet View_StudyProductLabelCreationDtl(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyProductLabelCreationDtl;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }
        /// <summary>
        /// The receipt DTO is forwarded; the table lists what PmsRecordFetch returns for it.
        /// </summary>
        public HttpResponseMessage Proc_GetAvailableProductLabelNo(PmsStudyProductReceiptDTO _objPmsStudyProductReceiptDTO)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_GetAvailableProductLabelNo(_objPmsStudyProductReceiptDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }
        /// <summary>
        /// Passes the design DTO to the matching PmsRecordFetch call.
        /// </summary>
        public HttpResponseMessage Proc_GetStudyProductDesignMst(StudyProductDesignDTO _objStudyProductDesignDTO)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_GetStudyProductDesignMst(_objStudyProductDesignDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }
        /// <summary>
        /// Takes the kit-creation DTO, the same type Proc_GetSiteWiseQtyForKit uses.
        /// </summary>
        public HttpResponseMessage Proc_GetProductLabelStock(StudyProductKitCreationDTO _objStudyProductKitCreationDTO)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_GetProductLabelStock(_objStudyProductKitCreationDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }
        /// <summary>
        /// Same DTO type again, here passed to the unblinding lookup.
        /// </summary>
        public HttpResponseMessage Proc_GetCodeUnblindData(StudyProductKitCreationDTO _objStudyProductKitCreationDTO)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_GetCodeUnblindData(_objStudyProductKitCreationDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }
        /// <summary>
        /// Besides the table and mode, this also overwrites columnName_1, so any column list the
        /// client sent is ignored.
        /// </summary>
        public DataSet ExpiryDateofProduct(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.columnName_1 = "dExpDate";
            objExecuteDataTable.Table_Name_1 = clsTableName.StudyProductBatchMst;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        public DataSet StorageLocation(ExecuteDataTable objExecuteDataTable)
        {
            // Both columns go in one comma-separated string, the format columnName_1 carries.
            objExecuteDataTable.columnName_1 = "nStorageLocationNo,vStorageLocationName";
            objExecuteDataTable.Table_Name_1 = clsTableName.StorageLocationMST;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        /// <summary>
        /// The string is returned exactly as PmsRecordFetch produces it; its meaning is set there.
        /// </summary>
        public string CheckAvailableStock([FromBody]PmsStudyProductReceiptDTO objProductreceipt)
        {
            string returnval = _PmsRecordFetch.CheckAvailableStock(objProductreceipt);
            return returnval;
        }

        /// <summary>
        /// The body must be present, because three of its fields are read directly to build the
        /// call.
        /// </summary>
        public bool CheckOldPassword([FromBody]LoginDetails objLoginDetails)
        {
            bool returnval = _PmsRecordFetch.CheckOldPassword(objLoginDetails.iUserId, objLoginDetails.vUserTypeCode, objLoginDetails.vLoginPass);
            return returnval;
        }

        public DataSet View_WorkspaceSubjectMstForPatientRegistration(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_WorkspaceSubjectMstForPatientRegistration;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }

        public HttpResponseMessage Proc_GetNextVisitName([FromBody]PMSRandomizationDTO _objPMSRandomizationDTO)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_GetNextVisitName(_objPMSRandomizationDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }

        public DataSet View_StudyProductMst(ExecuteDataTable objExecuteDataTable)
        {
            objExecuteDataTable.Table_Name_1 = clsViewName.View_StudyProductMst;
            objExecuteDataTable.DataRetrieval_1 = Convert.ToInt32(Utilities.DataRetrievalModeEnum.ListAllFilter);
            sql_DS = _objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return sql_DS;
        }
        /// <summary>
        /// Unlike the wrapping actions, this separates a null result from a real one.
        /// </summary>
        public DataTable ScreeningAuditTrail([FromBody] AuditTrailScreeningDTO ObjAuditTrailDTO)
        {
            DataTable ddt = _PmsRecordFetch.GetScreeningAuditTrail(ObjAuditTrailDTO);
            // A null table becomes 404, while a non-null table with no rows is still returned as a
            // normal 200.
            if (ddt == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ddt;
        }

        public HttpResponseMessage Proc_GetPreviousVisitData([FromBody]PMSRandomizationDTO _objPMSRandomizationDTO)
        {
            DataTable _vDataTable = _PmsRecordFetch.Proc_GetPreviousVisitData(_objPMSRandomizationDTO);
            return Request.CreateResponse(HttpStatusCode.OK, _vDataTable);
        }

        /// <summary>
        /// The string from PmsRecordFetch is returned to the client as is.
        /// </summary>
        public string Proc_CancelPatientVisit([FromBody]PMSRandomizationDTO objpms)
        {
            string returnval = _PmsRecordFetch.Proc_CancelPatientVisit(objpms);
            // Only null is turned into 404; an empty string is non-null and is returned as a 200.
            if (returnval == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return returnval;
        }

        public DataTable Proc_AuditTrailOfSubject([FromBody] PMSRandomizationDTO ObjAuditTrailDTO)
        {
            // Same null-to-404 rule as ScreeningAuditTrail, applied to the subject audit trail.
            DataTable ddt = _PmsRecordFetch.Proc_AuditTrailOfSubject(ObjAuditTrailDTO);
            if (ddt == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ddt;
        }
    }
}
