-- Example menus for Default.aspx.
INSERT INTO sysMenuBase (PK_MnuNo, mnuMode) VALUES (1, 'txtPrgId=acp2010&mnuId=9');
INSERT INTO sysMenuBase (PK_MnuNo, mnuMode) VALUES (2, 'txtPrgId=acp2020&mnuId=10');
INSERT INTO sysMenuBase (PK_MnuNo, mnuMode) VALUES (3, 'mnuId=11');
