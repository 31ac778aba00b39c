-- Schema of the pharmacy management database (MariaDB), loaded by scripts/common.sh and the tests.
-- A master with an audit trail has a table <master>_Audit: nAuditNo, then a copy of the master's columns.

CREATE TABLE PmsStorageTypeMst (
  nStorageTypeId INT AUTO_INCREMENT PRIMARY KEY,
  vStorageTypeName VARCHAR(100),
  nStorageLocationNo INT,
  cStatusIndi CHAR(1),
  vRemark VARCHAR(500),
  iModifyBy INT,
  dModifyOn DATETIME
);
CREATE TABLE PmsStorageTypeMst_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM PmsStorageTypeMst LIMIT 0;

CREATE TABLE PmsSponsorMst (
  nSponsorNo INT AUTO_INCREMENT PRIMARY KEY,
  vSponsorName VARCHAR(200),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE PmsStudyMst (
  vWorkSpaceID VARCHAR(50) PRIMARY KEY,
  vProjectNo VARCHAR(100),
  vStudyCode VARCHAR(100),
  vParentWorkSpaceID VARCHAR(50),
  nSponsorNo INT,
  vProjectTypeCode VARCHAR(20),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE PmsSiteMst (
  nSiteNo INT AUTO_INCREMENT PRIMARY KEY,
  vSiteName VARCHAR(200),
  nParentSiteNo INT,
  vWorkSpaceID VARCHAR(50),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE PmsUserActivity (
  nActivityNo INT AUTO_INCREMENT PRIMARY KEY,
  iUserId INT,
  vActivity VARCHAR(500),
  dActivityOn DATETIME
);

CREATE TABLE PmsScopeMst (
  nScopeNo INT AUTO_INCREMENT PRIMARY KEY,
  iUserId INT,
  vWorkSpaceID VARCHAR(50),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE PmsOperationMst (
  nOperationCode INT AUTO_INCREMENT PRIMARY KEY,
  vOperationName VARCHAR(200),
  vOperationPath VARCHAR(200),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE PmsRoleOperationMatrix (
  vUserTypeCode VARCHAR(20),
  nOperationCode INT,
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME,
  PRIMARY KEY (vUserTypeCode, nOperationCode)
);

CREATE TABLE PmsPeriodMst (
  nPeriodNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  iPeriod INT,
  vPeriodName VARCHAR(100),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE PmsDocumentMst (
  nDocumentNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vProjectNo VARCHAR(100),
  vFileName VARCHAR(200),
  vFilePath VARCHAR(500),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE VIEW View_RoleOperationMatrix AS
  SELECT m.vUserTypeCode, m.nOperationCode, m.cStatusIndi, o.vOperationName, o.vOperationPath
  FROM PmsRoleOperationMatrix m JOIN PmsOperationMst o ON o.nOperationCode = m.nOperationCode;

CREATE TABLE PmsStorageLocationMst (
  nStorageLocationNo INT AUTO_INCREMENT PRIMARY KEY,
  vStorageLocationName VARCHAR(200),
  vLocationCode VARCHAR(50),
  vLocationType VARCHAR(50),
  cActiveFlag CHAR(1) DEFAULT 'Y',
  cStatusIndi CHAR(1),
  vRemark VARCHAR(500),
  iModifyBy INT,
  dModifyOn DATETIME
);
CREATE TABLE PmsStorageLocationMst_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM PmsStorageLocationMst LIMIT 0;

CREATE TABLE Pms_UserMst (
  iUserId INT AUTO_INCREMENT PRIMARY KEY,
  vUserName VARCHAR(100),
  vLoginPass VARCHAR(200),
  vUserTypeCode VARCHAR(20),
  vDeptName VARCHAR(100),
  vEmailId VARCHAR(200),
  vPhoneNo VARCHAR(30),
  vUserRole VARCHAR(50),
  isMFASms CHAR(1) DEFAULT 'N',
  isMFAEmail CHAR(1) DEFAULT 'N',
  cIsBlocked CHAR(1) DEFAULT 'N',
  iLoginFailure INT DEFAULT 0,
  cStatusIndi CHAR(1) DEFAULT 'N',
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE PmsUserRights (
  nUserRightsNo INT AUTO_INCREMENT PRIMARY KEY,
  nStorageLocationNo INT,
  iUserNo INT,
  cAdd CHAR(1),
  cEdit CHAR(1),
  cView CHAR(1),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE PmsStorageAreaMst (
  nStorageAreaNo INT AUTO_INCREMENT PRIMARY KEY,
  vStorageAreaName VARCHAR(200),
  nStorageLocationNo INT,
  nStorageTypeId INT,
  cStatusIndi CHAR(1),
  vRemark VARCHAR(500),
  iModifyBy INT,
  dModifyOn DATETIME
);
CREATE TABLE PmsStorageAreaMst_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM PmsStorageAreaMst LIMIT 0;

CREATE TABLE PmsStatusOfStockMst (
  nStatusOfStockNo INT AUTO_INCREMENT PRIMARY KEY,
  vStatusOfStock VARCHAR(200),
  cStatusIndi CHAR(1),
  vRemark VARCHAR(500),
  iModifyBy INT,
  dModifyOn DATETIME
);
CREATE TABLE PmsStatusOfStockMst_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM PmsStatusOfStockMst LIMIT 0;

CREATE TABLE PmsProductTypeMst (
  nProductTypeID INT AUTO_INCREMENT PRIMARY KEY,
  vProductType VARCHAR(200),
  nStorageLocationNo INT,
  cStatusIndi CHAR(1),
  vRemark VARCHAR(500),
  iModifyBy INT,
  dModifyOn DATETIME
);
CREATE TABLE PmsProductTypeMst_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM PmsProductTypeMst LIMIT 0;

CREATE TABLE PmsReasonMst (
  nReasonNo INT AUTO_INCREMENT PRIMARY KEY,
  vReasonDesc VARCHAR(500),
  nOperationCode INT,
  nStorageLocationNo INT,
  cStatusIndi CHAR(1),
  vRemark VARCHAR(500),
  iModifyBy INT,
  dModifyOn DATETIME
);
CREATE TABLE PmsReasonMst_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM PmsReasonMst LIMIT 0;

CREATE TABLE UserTypeMst (
  vUserTypeCode VARCHAR(20) PRIMARY KEY,
  vUserTypeName VARCHAR(100)
);
INSERT INTO UserTypeMst VALUES ('ADM', 'Administrator'), ('PHA', 'Pharmacist'), ('QA', 'Quality Assurance'), ('PI', 'Principal Investigator'), ('PM', 'Project Manager');

-- the user to log in with: admin / Admin@123 (the password stored as Utilities.EncryptPassword stores it)
INSERT INTO Pms_UserMst (vUserName, vLoginPass, vUserTypeCode, vDeptName, vEmailId, vPhoneNo, vUserRole, isMFASms, isMFAEmail)
  VALUES ('admin', TO_BASE64(UNHEX(SHA2('Admin@123', 256))), 'ADM', 'Pharmacy', 'admin@localhost', '9000000001', 'Unblinded', 'Y', 'Y');

CREATE TABLE PmsUserOtp (
  nOtpNo INT AUTO_INCREMENT PRIMARY KEY,
  iUserId INT,
  vOTP VARCHAR(10),
  dCreatedOn DATETIME
);

CREATE TABLE PmsUserLoginDetails (
  nLoginNo INT AUTO_INCREMENT PRIMARY KEY,
  iUserId INT,
  vIPAddress VARCHAR(50),
  dLoginOn DATETIME
);

-- the SMS gateway: the stand-in of stubs/sms_gateway.conf
CREATE TABLE PmsSmsSetting (
  vSMSUrl VARCHAR(300),
  vSMSUser VARCHAR(100),
  vSMSPwd VARCHAR(100),
  vSMSSender VARCHAR(50)
);
INSERT INTO PmsSmsSetting VALUES ('http://127.0.0.1:8081/sms?', 'pms', 'smspwd', 'PMSOTP');

CREATE VIEW view_workspaceprotocoldetail AS
  SELECT p.vWorkSpaceID, p.vProjectNo, p.vStudyCode, s.nSiteNo, s.vSiteName
  FROM PmsStudyMst p LEFT JOIN PmsSiteMst s ON s.vWorkSpaceID = p.vWorkSpaceID;

CREATE TABLE PmsStudyProductMst (
  nProductNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vProductName VARCHAR(200),
  nProductTypeID INT,
  vProductForm VARCHAR(100),
  vStrength VARCHAR(100),
  vUnit VARCHAR(50),
  dApprovalDate DATETIME,
  cIsVerified CHAR(1) DEFAULT 'N',
  cStatusIndi CHAR(1),
  vRemark VARCHAR(500),
  iModifyBy INT,
  dModifyOn DATETIME
);
CREATE TABLE PmsStudyProductMst_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM PmsStudyProductMst LIMIT 0;

CREATE TABLE PmsStudyProductBatchMst (
  nStudyProductBatchNo INT AUTO_INCREMENT PRIMARY KEY,
  nProductNo INT,
  vWorkSpaceID VARCHAR(50),
  vBatchLotNo VARCHAR(100),
  dMfgDate DATETIME,
  dExpDate DATETIME,
  cStatusIndi CHAR(1),
  vRemark VARCHAR(500),
  iModifyBy INT,
  dModifyOn DATETIME
);
CREATE TABLE PmsStudyProductBatchMst_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM PmsStudyProductBatchMst LIMIT 0;

-- stock received (no action writes receipts: they are data) and what moves out of it
CREATE TABLE PmsStudyProductReceipt (
  nReceiptNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  nProductNo INT,
  nStudyProductBatchNo INT,
  nStorageLocationNo INT,
  nStorageAreaNo INT,
  iReceivedQty INT,
  vUnit VARCHAR(50),
  vRefDocumentNo VARCHAR(100),
  vBarcode VARCHAR(100),
  dReceiptDate DATETIME,
  cIsQAReview CHAR(1) DEFAULT 'N',
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE PmsStudyProductMovement (
  nMovementNo INT AUTO_INCREMENT PRIMARY KEY,
  nReceiptNo INT,
  vMovementType VARCHAR(20),
  nFromLocationNo INT,
  nToLocationNo INT,
  vToWorkSpaceID VARCHAR(50),
  iQty INT,
  vRefDocumentNo VARCHAR(100),
  vDocTypeCode VARCHAR(20),
  vSubjectNo VARCHAR(50),
  iPeriod INT,
  iDayNo INT,
  iDoseNo INT,
  cIsQAReview CHAR(1) DEFAULT 'N',
  vRemark VARCHAR(500),
  iModifyBy INT,
  dMovementDate DATETIME
);

CREATE TABLE PmsDocTypeMst (
  vDocTypeCode VARCHAR(20) PRIMARY KEY,
  vDocTypeName VARCHAR(100)
);
INSERT INTO PmsDocTypeMst VALUES ('DC', 'Delivery challan'), ('INV', 'Invoice'), ('TN', 'Transfer note');

-- the dosing plan of a project: per period and activity (node), the doses by day
CREATE TABLE PmsDosingDetail (
  nDosingDetailNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  iPeriod INT,
  iNodeId INT,
  vActivityName VARCHAR(200),
  iDayNo INT,
  iDoseNo INT,
  nProductNo INT,
  iDoseQty INT,
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE PmsCombinational (
  nCombinationalNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  nProductNo INT,
  nCombinedProductNo INT,
  iQty INT,
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);
CREATE TABLE PmsCombinational_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM PmsCombinational LIMIT 0;

CREATE TABLE PmsLineClearance (
  nLineClearanceNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vCheckPoint VARCHAR(200),
  cStatus CHAR(1),
  vRemark VARCHAR(500),
  cIsQAReview CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME,
  UNIQUE (vWorkSpaceID, vCheckPoint)
);
CREATE TABLE PmsLineClearance_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM PmsLineClearance LIMIT 0;

-- IWRS: randomization, kits, labels, subjects
CREATE TABLE RandomizationDetail (
  nRandomizationNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vRandomizationCode VARCHAR(50),
  vTreatmentType VARCHAR(100),
  nProductTypeID INT,
  vSubjectId VARCHAR(50),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE StudyProductTreatmentTypeMapping (
  nTreatmentTypeMappingNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vTreatmentType VARCHAR(100),
  nProductTypeID INT,
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);
CREATE TABLE StudyProductTreatmentTypeMapping_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM StudyProductTreatmentTypeMapping LIMIT 0;

CREATE TABLE StudyProductKitTypeMst (
  nKitTypeNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vKitTypeName VARCHAR(100),
  iDoseQty INT,
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE StudyProductKitTypeMapping (
  nKitTypeMappingNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  nKitTypeNo INT,
  nProductNo INT,
  iQty INT,
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE StudyProductDesignMst (
  nDesignNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vBlindingType VARCHAR(50),
  vTreatmentType VARCHAR(100),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE StudyProductMinInventoryDtl (
  nMinInventoryNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  nSiteNo INT,
  nKitTypeNo INT,
  iMinQty INT,
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

-- the column order is the one that PmsRecordSaveController.Save_StudyProductKitCreationDtl_convet reads by index
CREATE TABLE StudyProductKitCreationDtl (
  nKitCreationNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vKitNo VARCHAR(50),
  nKitTypeNo INT,
  iDoseQty INT,
  nProductNo INT,
  nStudyProductBatchNo INT,
  iNoOfKit INT,
  vStorageArea VARCHAR(100),
  nStorageLocationNo INT,
  vRemark VARCHAR(500),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME,
  cIsActive CHAR(1) DEFAULT 'N',
  iActivatedBy INT,
  dActivatedOn DATETIME,
  vSubjectId VARCHAR(50),
  vVisitName VARCHAR(100),
  dAllocatedOn DATETIME,
  nProductTypeID VARCHAR(20),
  nTransactionNo VARCHAR(50),
  nReceiptNo INT,
  nSiteNo INT,
  cIsDispensed CHAR(1) DEFAULT 'N',
  iKitNo VARCHAR(20)
);

CREATE TABLE StudyProductViewUserTypeDtl (
  nViewUserTypeNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vUserTypeCode VARCHAR(20),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE StudyProductLabelCreationDtl (
  nLabelCreationNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vLabelNo VARCHAR(50),
  nProductNo INT,
  nStudyProductBatchNo INT,
  nKitTypeNo INT,
  iQty INT,
  cIsPrinted CHAR(1) DEFAULT 'N',
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE StudyProductKitDispensingDtl (
  nKitDispensingNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vSubjectId VARCHAR(50),
  vVisitName VARCHAR(100),
  vKitNo VARCHAR(50),
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

CREATE TABLE WorkspaceSubjectMst (
  nSubjectMstNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vSubjectId VARCHAR(50),
  vRandomizationNo VARCHAR(50),
  vInitials VARCHAR(20),
  dScreeningDate DATETIME,
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME,
  UNIQUE (vWorkSpaceID, vSubjectId)
);

-- which users get the mail of an operation in a project
CREATE TABLE PmsEmailSetup (
  nEmailSetupNo INT AUTO_INCREMENT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  vOperation VARCHAR(100),
  iUserId INT,
  cStatusIndi CHAR(1),
  iModifyBy INT,
  dModifyOn DATETIME
);

-- lookup lists that no action fills
CREATE TABLE PmsTransportModeMst (
  nTransportModeNo INT AUTO_INCREMENT PRIMARY KEY,
  vTransportMode VARCHAR(100)
);
INSERT INTO PmsTransportModeMst (vTransportMode) VALUES ('By road'), ('By air'), ('Courier');

CREATE TABLE PmsProductFormMst (
  nProductFormNo INT AUTO_INCREMENT PRIMARY KEY,
  vProductForm VARCHAR(100)
);
INSERT INTO PmsProductFormMst (vProductForm) VALUES ('Tablet'), ('Capsule'), ('Injection'), ('Syrup');

CREATE TABLE PmsDateTimeFormatMst (
  nDateTimeFormatNo INT AUTO_INCREMENT PRIMARY KEY,
  vDateFormat VARCHAR(50),
  vTimeFormat VARCHAR(50)
);
INSERT INTO PmsDateTimeFormatMst (vDateFormat, vTimeFormat) VALUES ('dd-MMM-yyyy', 'HH:mm'), ('MM/dd/yyyy', 'hh:mm tt');

-- the project (and location) that each user works in
CREATE TABLE PmsSetProjectMst (
  iUserId INT PRIMARY KEY,
  vWorkSpaceID VARCHAR(50),
  nStorageLocationNo INT,
  dModifyOn DATETIME
);
CREATE TABLE WorkspaceSubjectMst_Audit (nAuditNo INT AUTO_INCREMENT PRIMARY KEY) SELECT * FROM WorkspaceSubjectMst LIMIT 0;

-- the views of clsViewName, over the tables that the saves write
CREATE VIEW View_RandomizationDetail AS SELECT * FROM RandomizationDetail;
CREATE VIEW View_StudyMst AS SELECT * FROM PmsStudyMst;
CREATE VIEW View_StudyProductMst AS SELECT * FROM PmsStudyProductMst;
CREATE VIEW View_StudyProductKitTypeMst AS SELECT * FROM StudyProductKitTypeMst;
CREATE VIEW View_StudyProductDesignMst AS SELECT * FROM StudyProductDesignMst;
CREATE VIEW View_StudyProductMinInventoryDtl AS SELECT * FROM StudyProductMinInventoryDtl;
CREATE VIEW View_StudyProductKitCreationDtl AS SELECT * FROM StudyProductKitCreationDtl;
CREATE VIEW View_StudyProductLabelCreationDtl AS SELECT * FROM StudyProductLabelCreationDtl;
CREATE VIEW View_StudyProductDispensingDtl AS SELECT * FROM StudyProductKitDispensingDtl;
CREATE VIEW View_DosingDetail AS SELECT * FROM PmsDosingDetail;
CREATE VIEW View_WorkspaceSubjectMst AS SELECT * FROM WorkspaceSubjectMst;
CREATE VIEW View_WorkspaceSubjectMstForPatientRegistration AS SELECT * FROM WorkspaceSubjectMst WHERE vRandomizationNo IS NULL;
CREATE VIEW View_WorkSpaceNodeDetail AS SELECT DISTINCT vWorkSpaceID, iPeriod, iNodeId, vActivityName FROM PmsDosingDetail;
CREATE VIEW View_BarCodeKitBox AS SELECT nKitCreationNo, vWorkSpaceID, vKitNo, nKitTypeNo, nProductNo, nStudyProductBatchNo, vStorageArea FROM StudyProductKitCreationDtl;
CREATE VIEW View_StudyProductKitCreationSubDtl AS
  SELECT k.*, p.vProductName, b.vBatchLotNo, b.dExpDate FROM StudyProductKitCreationDtl k
  LEFT JOIN PmsStudyProductMst p ON p.nProductNo = k.nProductNo LEFT JOIN PmsStudyProductBatchMst b ON b.nStudyProductBatchNo = k.nStudyProductBatchNo;
CREATE VIEW View_StudyProductKitDesc AS
  SELECT k.*, t.vKitTypeName FROM StudyProductKitCreationDtl k LEFT JOIN StudyProductKitTypeMst t ON t.nKitTypeNo = k.nKitTypeNo;
CREATE VIEW View_StudyProductKitTypeMapping AS
  SELECT m.*, t.vKitTypeName, p.vProductName FROM StudyProductKitTypeMapping m
  LEFT JOIN StudyProductKitTypeMst t ON t.nKitTypeNo = m.nKitTypeNo LEFT JOIN PmsStudyProductMst p ON p.nProductNo = m.nProductNo;
CREATE VIEW View_PatientRandomization AS
  SELECT s.*, r.vRandomizationCode, r.vTreatmentType FROM WorkspaceSubjectMst s
  LEFT JOIN RandomizationDetail r ON r.vWorkSpaceID = s.vWorkSpaceID AND r.vSubjectId = s.vSubjectId;
CREATE VIEW View_GetCodeUnblindData AS
  SELECT r.vWorkSpaceID, r.vSubjectId, r.vRandomizationCode, r.vTreatmentType, r.nProductTypeID, t.vProductType FROM RandomizationDetail r
  LEFT JOIN PmsProductTypeMst t ON t.nProductTypeID = r.nProductTypeID;
