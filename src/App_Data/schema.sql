CREATE TABLE AMCMaster (
    sAmcCode VARCHAR(10) NOT NULL PRIMARY KEY,
    sAmcName VARCHAR(100) NOT NULL
);
CREATE TABLE AMCProduct (
    sProductCode VARCHAR(10) NOT NULL PRIMARY KEY,
    sAmcCode VARCHAR(10) NOT NULL REFERENCES AMCMaster (sAmcCode),
    sSchemeName VARCHAR(100) NOT NULL,
    nMinAmount DECIMAL(18,2) NOT NULL,
    nCommission DECIMAL(18,2) NOT NULL
);
CREATE TABLE ClientProduct (
    sClientId VARCHAR(20) NOT NULL,
    sProductCode VARCHAR(10) NOT NULL REFERENCES AMCProduct (sProductCode),
    nBalance DECIMAL(18,2) NOT NULL,
    PRIMARY KEY (sClientId, sProductCode)
);
CREATE TABLE ProductTransferConfig (
    sFromProduct VARCHAR(10) NOT NULL REFERENCES AMCProduct (sProductCode),
    sToProduct VARCHAR(10) NOT NULL REFERENCES AMCProduct (sProductCode),
    PRIMARY KEY (sFromProduct, sToProduct)
);
CREATE TABLE FundTransfer (
    sClientId VARCHAR(20) NOT NULL,
    sFromProduct VARCHAR(10) NOT NULL,
    sToProduct VARCHAR(10) NOT NULL,
    nAmount DECIMAL(18,2) NOT NULL,
    dtTransfer DATETIME NOT NULL
);
CREATE TABLE LiquidWithdrawal (
    sClientId VARCHAR(20) NOT NULL,
    sProductCode VARCHAR(10) NOT NULL,
    nAmount DECIMAL(18,2) NOT NULL,
    dtRequest DATETIME NOT NULL
);
