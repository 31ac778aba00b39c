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
