-- Schema of the tables of 002_DbEnt's table rules on MariaDB (MyOql's MySql dialect): names, columns, types and
-- keys from each rule's SimpleColumns. Loaded by scripts/start-mariadb.sh into the database it creates.

CREATE TABLE `HR_Annex` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Path` VARCHAR(250) NULL,
  `Name` VARCHAR(128) NULL,
  `Ext` VARCHAR(50) NULL,
  `Url` VARCHAR(250) NULL,
  `Size` INT NULL,
  `CreateAt` DATETIME(3) NULL,
  `CreateBy` INT NULL,
  `CheckCode` VARCHAR(100) NULL,
  `Msg` TEXT NULL,
  `FileCount` INT NULL,
  `EffectiveCount` INT NULL,
  `ShareCount` INT NULL,
  `FileStatus` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_AnnexResume` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(150) NOT NULL,
  `Url` VARCHAR(250) NULL,
  `Size` BIGINT NULL,
  `CreateAt` DATETIME(3) NULL,
  `CreateBy` INT NULL,
  `CheckCode` VARCHAR(100) NULL,
  `Path` VARCHAR(100) NULL,
  `Msg` VARCHAR(50) NULL,
  `IsCompleted` TINYINT(1) NOT NULL,
  `FileId` CHAR(50) NULL,
  `AnnexID` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_CollectResume` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `CreateBy` INT NULL,
  `ResumeID` CHAR(32) NULL,
  `Status` TINYINT(1) NULL,
  `UpdateAt` DATETIME(3) NULL,
  `Summary` VARCHAR(2000) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_CorpDownloadResume` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `CorpID` VARCHAR(36) NULL,
  `ResumeID` VARCHAR(36) NULL,
  `DownloadAt` DATETIME(3) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_Email` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(100) NULL,
  `LoginName` CHAR(50) NULL,
  `Password` VARCHAR(50) NULL,
  `Pop3Addr` VARCHAR(50) NULL,
  `Pop3Port` INT NOT NULL,
  `IsSsl` TINYINT(1) NOT NULL,
  `LastRecvAt` DATETIME(3) NULL,
  `HRID` VARCHAR(32) NULL,
  `Status` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_EmailRecord` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `EmailID` INT NULL,
  `From` VARCHAR(50) NULL,
  `FromName` VARCHAR(50) NULL,
  `SendAt` DATETIME(3) NULL,
  `Subject` VARCHAR(100) NULL,
  `CreateAt` DATETIME(3) NULL,
  `OriID` VARCHAR(50) NULL,
  `Url` VARCHAR(250) NULL,
  `Size` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_NetAccount` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(50) NULL,
  `LoginName` VARCHAR(50) NULL,
  `Password` VARCHAR(50) NULL,
  `UserName` VARCHAR(50) NULL,
  `Type` INT NOT NULL,
  `CreateAt` DATETIME(3) NULL,
  `CreateBy` CHAR(32) NULL,
  `Status` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_NetAccountResume` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `NetID` INT NULL,
  `FileUrl` VARCHAR(100) NULL,
  `ResumeID` CHAR(32) NULL,
  `CreatAt` DATETIME(3) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_NetAnnex` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `NetID` INT NULL,
  `FileID` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_NetDisk` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(50) NULL,
  `PID` INT NULL,
  `Wbs` VARCHAR(50) NULL,
  `FileID` INT NOT NULL,
  `CreateBy` INT NULL,
  `CreateAt` DATETIME(3) NULL,
  `ShareUrl` VARCHAR(100) NULL,
  `FileCount` INT NULL,
  `EffectiveCount` INT NULL,
  `FileStatus` INT NULL,
  `ShareCount` INT NULL,
  `RandomNum` CHAR(32) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_PositionInfo` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(100) NULL,
  `CityID` INT NULL,
  `SalaryLow` INT NULL,
  `SalaryHigh` INT NULL,
  `WorkExpLow` INT NULL,
  `WorkExpHigh` INT NULL,
  `WorkExpView` VARCHAR(100) NULL,
  `Education` VARCHAR(100) NULL,
  `JobType` VARCHAR(100) NULL,
  `PositionTag` VARCHAR(200) NULL,
  `Description` TEXT NULL,
  `Status` INT NULL,
  `DepartMent` VARCHAR(200) NULL,
  `JobNature` VARCHAR(50) NULL,
  `Address` TEXT NULL,
  `CreateAt` DATETIME(3) NULL,
  `UpdateAt` DATETIME(3) NULL,
  `PublishAt` DATETIME(3) NULL,
  `OfflineAt` DATETIME(3) NULL,
  `CreateBy` INT NULL,
  `Source` INT NULL,
  `Industry` INT NULL,
  `Function` INT NULL,
  `PositionAllure` VARCHAR(200) NULL,
  `Qualification` VARCHAR(1000) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_PositionUserLink` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `PositionID` INT NULL,
  `PersonID` INT NULL,
  `ResumeID` CHAR(32) NULL,
  `IsRead` INT NULL,
  `Status` INT NULL,
  `CreateAt` DATETIME(3) NULL,
  `ReadAt` DATETIME(3) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_PositionUserLinkDetail` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `LinkId` INT NULL,
  `CreateAt` DATETIME(3) NULL,
  `CreateBy` INT NULL,
  `Status` INT NULL,
  `Remark` VARCHAR(50) NULL,
  `ActionDateTime` DATETIME(3) NULL,
  `Answer` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_Resume_History` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `ClientIp` VARCHAR(50) NULL,
  `ResumeID` CHAR(32) NULL,
  `CreateAt` DATETIME(3) NULL,
  `UserID` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_ResumeRelation` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `HRID` INT NULL,
  `ResumeID` CHAR(32) NULL,
  `Type` INT NOT NULL,
  `CreateAt` DATETIME(3) NULL,
  `NetID` VARCHAR(32) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `HR_ShareResumeLink` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `NetDiskID` INT NULL,
  `LinkSrc` VARCHAR(200) NULL,
  `Password` VARCHAR(50) NULL,
  `Status` TINYINT(1) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `P_AppLoginToken` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `LoginName` VARCHAR(45) NULL,
  `Imei` VARCHAR(50) NULL,
  `TokenID` VARCHAR(50) NULL,
  `CreateAt` DATETIME(3) NULL,
  `OpVersion` VARCHAR(50) NULL,
  `IsLost` TINYINT(1) NULL,
  `CityID` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `P_Corporation` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(100) NULL,
  `WebName` VARCHAR(50) NULL,
  `Address` VARCHAR(100) NULL,
  `Phone` VARCHAR(50) NULL,
  `CreateAt` DATETIME(3) NULL,
  `Type` INT NULL,
  `CityID` INT NULL,
  `PYCode` VARCHAR(50) NULL,
  `Logo` INT NULL,
  `RegAmount` DECIMAL(18,2) NULL,
  `TaxNum` VARCHAR(30) NULL,
  `Detail` VARCHAR(4000) NULL,
  `Remark` VARCHAR(500) NULL,
  `ZipCode` VARCHAR(50) NULL,
  `ValidateStatus` INT NULL,
  `Industry` VARCHAR(200) NULL,
  `BusinessLicence` INT NULL,
  `Scope` VARCHAR(100) NULL,
  `Contractor` VARCHAR(50) NULL,
  `ContractorSex` VARCHAR(10) NULL,
  `Nature` VARCHAR(30) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `P_LoginUser` (
  `UserID` INT NOT NULL,
  `LoginName` VARCHAR(50) NULL,
  `Password` VARCHAR(50) NULL,
  `LastLoginAt` DATETIME(3) NULL,
  `ErrorLoginTimes` INT NOT NULL,
  `SysTempPwd` VARCHAR(45) NULL,
  PRIMARY KEY (`UserID`),
  UNIQUE (`LoginName`)
);

CREATE TABLE `P_PointChange` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `UserId` INT NOT NULL,
  `ChangeCount` INT NOT NULL,
  `ChangeAt` DATETIME(3) NOT NULL,
  `ChangeType` INT NULL,
  `ChangeMsg` VARCHAR(100) NULL,
  `PointCount` INT NOT NULL,
  `OriginalPoint` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `P_RegisteMobileInfo` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `IpAddress` VARCHAR(20) NULL,
  `Mobile` VARCHAR(20) NULL,
  `CreateAt` DATETIME(3) NULL,
  `ValidateCode` VARCHAR(45) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `P_SystemRole` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Pid` INT NULL,
  `Wbs` VARCHAR(45) NULL,
  `CorpID` INT NULL,
  `System` INT NULL,
  `Name` VARCHAR(45) NULL,
  `Position` INT NULL,
  `Power` VARCHAR(200) NULL,
  `NotPower` VARCHAR(200) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `P_User` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `LoginName` VARCHAR(50) NULL,
  `Name` VARCHAR(50) NULL,
  `QQOpenID` VARCHAR(50) NULL,
  `Logo` INT NOT NULL,
  `BirthDay` DATE NULL,
  `Email` VARCHAR(50) NULL,
  `Sex` INT NOT NULL,
  `Mobile` VARCHAR(30) NULL,
  `ValidateStatus` TINYINT UNSIGNED NOT NULL,
  `CreateAt` DATETIME(3) NULL,
  `WorkType` INT NOT NULL,
  `MaritalStatus` TINYINT UNSIGNED NOT NULL,
  `CorpID` INT NOT NULL,
  `IsCorpAdmin` TINYINT(1) NOT NULL,
  `WorkPosition` VARCHAR(100) NULL,
  `Company` VARCHAR(200) NULL,
  `CompanyAddr` VARCHAR(300) NULL,
  `QQ` BIGINT NULL,
  `WeChat` VARCHAR(150) NULL,
  `CityID` INT NULL,
  `PointCount` INT NULL,
  `Nickname` VARCHAR(32) NULL,
  PRIMARY KEY (`Id`),
  UNIQUE (`LoginName`)
);

CREATE TABLE `P_UserImg` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `UserID` CHAR(32) NULL,
  `Type` INT NOT NULL,
  `AnnexID` INT NULL,
  `Status` INT NOT NULL,
  `CreateAt` DATETIME(3) NULL,
  `ApproveMsg` VARCHAR(50) NULL,
  PRIMARY KEY (`Id`),
  UNIQUE (`Type`, `UserID`)
);

CREATE TABLE `P_UserLoginTrack` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `LoginName` VARCHAR(50) NULL,
  `Password` VARCHAR(50) NULL,
  `System` VARCHAR(50) NULL,
  `LoginAt` DATETIME(3) NOT NULL,
  `ClientIp` VARCHAR(32) NULL,
  `AppVersion` VARCHAR(32) NULL,
  `DeviceId` VARCHAR(32) NULL,
  `ClientType` VARCHAR(50) NULL,
  `ClientInfo` VARCHAR(200) NULL,
  `IsSuccess` TINYINT(1) NOT NULL,
  `Imei` VARCHAR(45) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `P_UserRole` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `UserID` INT NULL,
  `RoleID` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `PS_CollectPosition` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `CreateBy` INT NULL,
  `PositionID` INT NULL,
  `CreateAt` DATETIME(3) NULL,
  `Status` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `PS_UserResumeLink` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `PersonID` INT NULL,
  `ResumeID` CHAR(32) NULL,
  `IsDefault` TINYINT(1) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_Annex` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Path` VARCHAR(250) NULL,
  `Name` VARCHAR(128) NULL,
  `Ext` VARCHAR(50) NULL,
  `Url` VARCHAR(250) NULL,
  `Size` INT NULL,
  `CreateAt` DATETIME(3) NULL,
  `CreateBy` INT NULL,
  `CheckCode` VARCHAR(100) NULL,
  `Msg` VARCHAR(50) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_City` (
  `Id` INT NOT NULL,
  `PID` INT NOT NULL,
  `Wbs` VARCHAR(2000) NOT NULL,
  `Name` VARCHAR(100) NOT NULL,
  `Sort` VARCHAR(10) NOT NULL,
  `Code` VARCHAR(100) NULL,
  `Level` INT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_Industry` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Pid` INT NOT NULL,
  `Name` CHAR(200) NOT NULL,
  `Level` INT NOT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_Job` (
  `Id` INT NOT NULL,
  `Pid` INT NOT NULL,
  `Name` VARCHAR(200) NOT NULL,
  `Level` INT NOT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_Log` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Msg` VARCHAR(500) NULL,
  `CreateAt` DATETIME(3) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_Menu` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `PID` INT NOT NULL,
  `Css` VARCHAR(50) NULL,
  `Url` VARCHAR(250) NULL,
  `Wbs` VARCHAR(50) NOT NULL,
  `IsLeaf` TINYINT(1) NOT NULL,
  `Name` VARCHAR(50) NOT NULL,
  `SortID` DOUBLE NOT NULL,
  `Group` VARCHAR(50) NULL,
  `IsValidate` TINYINT(1) NOT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_PowerAction` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Remark` VARCHAR(150) NULL,
  `Area` VARCHAR(50) NULL,
  `Controller` VARCHAR(50) NULL,
  `Action` VARCHAR(50) NULL,
  `Name` VARCHAR(45) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_PowerButton` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `ActionID` INT NULL,
  `Button` VARCHAR(50) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_ResKey` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Key` VARCHAR(250) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_ResValue` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `KeyID` INT NULL,
  `Lang` INT NULL,
  `Value` VARCHAR(500) NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_SysAnnex` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(128) NULL,
  `Ext` VARCHAR(50) NULL,
  `Url` VARCHAR(250) NULL,
  `Type` INT NOT NULL,
  PRIMARY KEY (`Id`)
);

CREATE TABLE `S_System_Track` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `ClientIp` VARCHAR(50) NULL,
  `Url` VARCHAR(1024) NULL,
  `Title` VARCHAR(200) NULL,
  `Doer` VARCHAR(200) NULL,
  `Request` TEXT NULL,
  `Remark` TEXT NULL,
  `CreateAt` DATETIME(3) NULL,
  `CreateBy` VARCHAR(50) NULL,
  `Method` VARCHAR(50) NOT NULL,
  PRIMARY KEY (`Id`)
);

-- Views

CREATE VIEW `VTxtRes` AS
  SELECT k.`Key`, v.`Lang`, v.`Value` FROM `S_ResKey` k JOIN `S_ResValue` v ON v.`KeyID` = k.`Id`;

-- Procedures. A MySql procedure has no return value: the ones called for an int select it as their first value.
-- A login account (P_LoginUser) is disabled once it has had 5 wrong passwords in a row.

DELIMITER //

-- The login of P_Login and P_CorpLogin: the user row for a right name and password of an account that is not disabled;
-- no row for a wrong account (ErrCode 0), a wrong password (ErrCode 2, counted) or a disabled account (ErrCode 3).
-- CorpOnly limits it to the accounts of a corporation's users.
CREATE PROCEDURE `P_LoginAccount`(IN `LoginName` VARCHAR(50), IN `PassWord` VARCHAR(50), IN `CorpOnly` INT)
BEGIN
  DECLARE uid INT;
  DECLARE pwd VARCHAR(50);
  DECLARE errs INT;
  SELECT l.`UserID`, l.`Password`, l.`ErrorLoginTimes` INTO uid, pwd, errs
    FROM `P_LoginUser` l JOIN `P_User` u ON u.`Id` = l.`UserID`
    WHERE l.`LoginName` = `LoginName` AND (`CorpOnly` = 0 OR u.`CorpID` > 0) LIMIT 1;
  IF uid IS NOT NULL AND errs < 5 THEN
    IF pwd = `PassWord` THEN
      UPDATE `P_LoginUser` SET `ErrorLoginTimes` = 0, `LastLoginAt` = NOW(3) WHERE `UserID` = uid;
      SELECT * FROM `P_User` WHERE `Id` = uid;
    ELSE
      UPDATE `P_LoginUser` SET `ErrorLoginTimes` = `ErrorLoginTimes` + 1 WHERE `UserID` = uid;
    END IF;
  END IF;
END //

-- 企业账号或管理员账号登录
CREATE PROCEDURE `P_Login`(IN `LoginName` VARCHAR(50), IN `PassWord` VARCHAR(50))
  CALL `P_LoginAccount`(`LoginName`, `PassWord`, 0) //

-- 企业后台登录: for the accounts of a corporation's users only
CREATE PROCEDURE `P_CorpLogin`(IN `LoginName` VARCHAR(50), IN `PassWord` VARCHAR(50))
  CALL `P_LoginAccount`(`LoginName`, `PassWord`, 1) //

-- 账号登录切换: LoginUserID, the back-office account to switch to, is left out by the caller, so there is no account
-- and no row.
CREATE PROCEDURE `P_UserLogin`()
BEGIN
  SELECT u.* FROM `P_User` u JOIN `P_LoginUser` l ON l.`UserID` = u.`Id` WHERE l.`UserID` IS NULL;
END //

-- 清理资源: removes the resource values whose key is gone and the keys that have no value; the count removed.
CREATE PROCEDURE `P_ClearRes`()
BEGIN
  DECLARE n INT DEFAULT 0;
  DELETE FROM `S_ResValue` WHERE `KeyID` NOT IN (SELECT `Id` FROM `S_ResKey`);
  SET n = ROW_COUNT();
  DELETE FROM `S_ResKey` WHERE `Id` NOT IN (SELECT `KeyID` FROM `S_ResValue` WHERE `KeyID` IS NOT NULL);
  SELECT n + ROW_COUNT();
END //

-- 初始化企业信息: gives the corporation its administrator role when it has none; the count of roles added.
CREATE PROCEDURE `P_InitCorpInfo`(IN `CorpID` INT)
BEGIN
  INSERT INTO `P_SystemRole` (`Name`, `CorpID`)
    SELECT '管理员', `CorpID` FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM `P_SystemRole` r WHERE r.`CorpID` = `CorpID`);
  SELECT ROW_COUNT();
END //

-- 创建变表: the table <VarTable>_<VarValue> shaped like VarTable (VarName names the variable, e.g. Corp); 1 when it
-- was created, 0 when it was there.
CREATE PROCEDURE `S_CreateVarTable`(IN `VarTable` VARCHAR(100), IN `VarName` VARCHAR(50), IN `VarValue` VARCHAR(50))
BEGIN
  DECLARE existed INT;
  SELECT COUNT(*) INTO existed FROM information_schema.TABLES
    WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = CONCAT(`VarTable`, '_', `VarValue`);
  IF existed = 0 THEN
    SET @sql = CONCAT('CREATE TABLE `', REPLACE(CONCAT(`VarTable`, '_', `VarValue`), '`', ''), '` LIKE `', REPLACE(`VarTable`, '`', ''), '`');
    PREPARE stmt FROM @sql;
    EXECUTE stmt;
    DEALLOCATE PREPARE stmt;
  END IF;
  SELECT IF(existed = 0, 1, 0);
END //

DELIMITER ;

-- Functions that MyEnt's SQL helpers call in queries (MySql names, without the dbo. prefix)

DELIMITER //

-- 1 when the two times fall on the same day
CREATE FUNCTION `F_IsSameDay`(`a` DATETIME(3), `b` DATETIME(3)) RETURNS INT DETERMINISTIC
  RETURN IF(DATE(`a`) = DATE(`b`), 1, 0) //

-- The Index-th item (from 1) of Value split by Sep; NULL past the last item
CREATE FUNCTION `GetSplitItem`(`Value` VARCHAR(4000), `Sep` VARCHAR(10), `Index` INT) RETURNS VARCHAR(4000) DETERMINISTIC
  RETURN IF(`Index` < 1 OR `Index` > 1 + (CHAR_LENGTH(`Value`) - CHAR_LENGTH(REPLACE(`Value`, `Sep`, ''))) / CHAR_LENGTH(`Sep`), NULL,
            SUBSTRING_INDEX(SUBSTRING_INDEX(`Value`, `Sep`, `Index`), `Sep`, -1)) //

-- 1 when the two numbers agree to six decimal places
CREATE FUNCTION `EqualFloat`(`a` DOUBLE, `b` DOUBLE) RETURNS INT DETERMINISTIC
  RETURN IF(ABS(`a` - `b`) < 0.000001, 1, 0) //

DELIMITER ;

-- Functions that MyEnt's helpers call as dbo.<name> whatever the database: on MariaDB they live in the database dbo.
CREATE DATABASE IF NOT EXISTS `dbo`;

DELIMITER //

-- How many levels two Wbs paths (",1,2,3,") share from the top
CREATE FUNCTION `dbo`.`F_WbsSimilar`(`a` VARCHAR(2000), `b` VARCHAR(2000)) RETURNS INT DETERMINISTIC
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE x, y VARCHAR(2000);
  SET a = TRIM(BOTH ',' FROM IFNULL(a, '')), b = TRIM(BOTH ',' FROM IFNULL(b, ''));
  WHILE i <= 1 + CHAR_LENGTH(a) - CHAR_LENGTH(REPLACE(a, ',', '')) AND i <= 1 + CHAR_LENGTH(b) - CHAR_LENGTH(REPLACE(b, ',', '')) DO
    SET x = SUBSTRING_INDEX(SUBSTRING_INDEX(a, ',', i), ',', -1), y = SUBSTRING_INDEX(SUBSTRING_INDEX(b, ',', i), ',', -1);
    IF x = '' OR x <> y THEN RETURN i - 1; END IF;
    SET i = i + 1;
  END WHILE;
  RETURN i - 1;
END //

-- Similarity of two texts from 0 to 1: one less the edit distance over the longer length (1 for two empty texts)
CREATE FUNCTION `dbo`.`GetClrSimilar`(`a` VARCHAR(255), `b` VARCHAR(255)) RETURNS DOUBLE DETERMINISTIC
BEGIN
  DECLARE la, lb, i, j, cost, best INT;
  DECLARE prev, cur VARCHAR(1024);
  SET a = IFNULL(a, ''), b = IFNULL(b, ''), la = CHAR_LENGTH(a), lb = CHAR_LENGTH(b);
  IF GREATEST(la, lb) = 0 THEN RETURN 1; END IF;
  SET prev = '', j = 0;
  WHILE j <= lb DO SET prev = CONCAT(prev, LPAD(j, 4, '0')), j = j + 1; END WHILE;
  SET i = 1;
  WHILE i <= la DO
    SET cur = LPAD(i, 4, '0'), j = 1;
    WHILE j <= lb DO
      SET cost = IF(SUBSTRING(a, i, 1) = SUBSTRING(b, j, 1), 0, 1);
      SET best = LEAST(SUBSTRING(prev, j * 4 + 1, 4) + 1, SUBSTRING(cur, (j - 1) * 4 + 1, 4) + 1, SUBSTRING(prev, (j - 1) * 4 + 1, 4) + cost);
      SET cur = CONCAT(cur, LPAD(best, 4, '0')), j = j + 1;
    END WHILE;
    SET prev = cur, i = i + 1;
  END WHILE;
  RETURN 1 - SUBSTRING(prev, lb * 4 + 1, 4) / GREATEST(la, lb);
END //

DELIMITER ;

-- Table functions. MariaDB has none: MyOql's MySql dialect reads the view named like the function, filtered on the
-- columns named like its parameters.

-- The systems a corporation has (the System of its roles, by SystemEnum's names) with each system's root menu (the
-- S_Menu row with PID 0 whose Group is that name)
CREATE VIEW `F_CorpSystems` AS
  SELECT DISTINCT m.`Group` AS `System`, m.`Id`, r.`CorpID`
  FROM `P_SystemRole` r
  JOIN `S_Menu` m ON m.`PID` = 0 AND m.`Group` = ELT(r.`System`, 'Corp', 'User', 'Admin', 'Sys', 'Erp', 'Site', 'Hr', 'MobileService', 'S4');

