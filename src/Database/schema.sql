-- ERP tables that the stock/sales report reads
CREATE TABLE [倉庫] (
    [倉庫編號] INT NOT NULL PRIMARY KEY,
    [warehouse_id] NVARCHAR(20) NOT NULL,
    [warehouse_name] NVARCHAR(50) NOT NULL
);

CREATE TABLE [市場料號] (
    [序號] INT NOT NULL PRIMARY KEY,
    [英文] NVARCHAR(50) NOT NULL
);

CREATE TABLE [類別] (
    [項次] INT NOT NULL PRIMARY KEY,
    [類別名稱] NVARCHAR(50) NOT NULL
);

CREATE TABLE [產品] (
    [xID] NVARCHAR(20) NOT NULL PRIMARY KEY,
    [品名] NVARCHAR(100) NOT NULL,
    [項次] INT NOT NULL
);

CREATE TABLE [產品市場料號] (
    [xID] NVARCHAR(20) NOT NULL,
    [序號] INT NOT NULL,
    [料號] NVARCHAR(50) NOT NULL,
    PRIMARY KEY ([xID], [序號])
);

CREATE TABLE [產品日報] (
    [日期] DATETIME NOT NULL,
    [xID] NVARCHAR(20) NOT NULL,
    [warehouse_id] NVARCHAR(20) NOT NULL,
    [內銷數量] FLOAT, [內銷金額] FLOAT, [內銷成本] FLOAT,
    [外銷數量] FLOAT, [外銷金額] FLOAT, [外銷成本] FLOAT,
    [內部數量] FLOAT, [內部金額] FLOAT, [內部成本] FLOAT,
    [庫存數量] FLOAT,
    [請領] FLOAT, [其它請領] FLOAT, [盤盈虧] FLOAT, [其它盈虧] FLOAT,
    [事務_退料] FLOAT, [事務_報廢] FLOAT,
    [緩衝前倉] FLOAT, [緩衝後倉] FLOAT, [備貨倉] FLOAT,
    [F5公式项数合计] FLOAT, [F5公式项数减分合计] FLOAT,
    [F7公式项数合计] FLOAT, [F7公式项数减分合计] FLOAT,
    [得分合计] FLOAT, [减分合计] FLOAT, [合计] FLOAT, [加+班得分] FLOAT
);
