-- SQLite schema of the tables the Excel import writes (Config/ExcelDataConfig.xml) and of the code table it looks codes up in.
CREATE TABLE WORK_DATA (
    ID TEXT PRIMARY KEY,
    WORK_ID TEXT,
    WELL_ID TEXT,
    NAME TEXT,
    SEX TEXT,
    BIRTH_DATE TEXT,
    CHECK_TIME TEXT,
    AMOUNT NUMERIC,
    CREATER_ID TEXT,
    MODIFYER_ID TEXT,
    DATE_CREATE TEXT,
    MODIFI_DATE TEXT,
    BSFLAG TEXT
);

CREATE TABLE sys_enum_all (
    NODE_ID TEXT PRIMARY KEY,
    BIG_CLASS TEXT NOT NULL,
    ENUM_NODE_NAME TEXT NOT NULL
);

INSERT INTO sys_enum_all (NODE_ID, BIG_CLASS, ENUM_NODE_NAME) VALUES ('1', 'SEX', '男');
INSERT INTO sys_enum_all (NODE_ID, BIG_CLASS, ENUM_NODE_NAME) VALUES ('2', 'SEX', '女');
