-- The menu table that GetMenuMnuMode.GetMenuModeKeyVal reads: the row of the request's MenuID,
-- whose mnuMode holds "key=value" pairs joined by "&", such as "txtPrgId=acp2010&mnuId=9".
CREATE TABLE sysMenuBase (
    PK_MnuNo int NOT NULL PRIMARY KEY,
    mnuMode nvarchar(1000)
);
