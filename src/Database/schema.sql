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
