-- Stand-in data for trying the site: a few AMCs and products, one client (C1001) holding three products,
-- which products may receive funds from which, and one withdrawal request dated today.
INSERT INTO AMCMaster (sAmcCode, sAmcName) VALUES ('A01', 'Alpha Mutual Fund');
INSERT INTO AMCMaster (sAmcCode, sAmcName) VALUES ('B01', 'Beta Asset Management');
INSERT INTO AMCProduct (sProductCode, sAmcCode, sSchemeName, nMinAmount, nCommission) VALUES ('P101', 'A01', 'Alpha Liquid Fund', 500, 0.25);
INSERT INTO AMCProduct (sProductCode, sAmcCode, sSchemeName, nMinAmount, nCommission) VALUES ('P102', 'A01', 'Alpha Ultra Short Fund', 1000, 0.40);
INSERT INTO AMCProduct (sProductCode, sAmcCode, sSchemeName, nMinAmount, nCommission) VALUES ('P201', 'B01', 'Beta Money Market Fund', 500, 0.30);
INSERT INTO AMCProduct (sProductCode, sAmcCode, sSchemeName, nMinAmount, nCommission) VALUES ('P202', 'B01', 'Beta Overnight Fund', 100, 0.10);
INSERT INTO ClientProduct (sClientId, sProductCode, nBalance) VALUES ('C1001', 'P101', 25000);
INSERT INTO ClientProduct (sClientId, sProductCode, nBalance) VALUES ('C1001', 'P102', 10000);
INSERT INTO ClientProduct (sClientId, sProductCode, nBalance) VALUES ('C1001', 'P201', 5000);
INSERT INTO ProductTransferConfig (sFromProduct, sToProduct) VALUES ('P101', 'P102');
INSERT INTO ProductTransferConfig (sFromProduct, sToProduct) VALUES ('P101', 'P202');
INSERT INTO ProductTransferConfig (sFromProduct, sToProduct) VALUES ('P102', 'P101');
INSERT INTO LiquidWithdrawal (sClientId, sProductCode, nAmount, dtRequest) VALUES ('C1001', 'P101', 2000, CURRENT_TIMESTAMP);
