-- Example data for trying the report: three warehouses, three products, a week of daily figures.
INSERT INTO [倉庫] VALUES (1, 'A', '成品倉'), (2, 'B', '原料倉'), (3, 'C', '外包倉');
INSERT INTO [市場料號] VALUES (1, 'US'), (2, 'EU');
INSERT INTO [類別] VALUES (1, '筆記型電腦'), (2, '配件');
INSERT INTO [產品] VALUES ('P001', '筆電 14吋', 1), ('P002', '筆電 16吋', 1), ('P003', '電源供應器', 2);
INSERT INTO [產品市場料號] VALUES ('P001', 1, 'NB14-US'), ('P001', 2, 'NB14-EU'), ('P002', 1, 'NB16-US'), ('P003', 2, 'PSU-EU');
INSERT INTO [產品日報] ([日期], [xID], [warehouse_id], [內銷數量], [內銷金額], [內銷成本], [外銷數量], [外銷金額], [外銷成本],
    [內部數量], [內部金額], [內部成本], [庫存數量], [請領], [其它請領], [盤盈虧], [其它盈虧], [事務_退料], [事務_報廢],
    [緩衝前倉], [緩衝後倉], [備貨倉], [F5公式项数合计], [F5公式项数减分合计], [F7公式项数合计], [F7公式项数减分合计],
    [得分合计], [减分合计], [合计], [加+班得分])
VALUES
    (date('now', '-1 day'), 'P001', 'A', 10, 30000, 24000, 5, 16000, 12000, 1, 2500, 2400, 120, 3, NULL, -1, NULL, 2, NULL, 5, NULL, NULL, 10, 2, 8, 1, 90, 5, 95, 3),
    (date('now', '-2 day'), 'P001', 'B', 4, 12000, 9800, 0, 0, 0, 0, 0, 0, 40, NULL, 2, NULL, 1, NULL, -1, NULL, 3, 7, 6, 1, 4, 0, 80, 8, 88, 0),
    (date('now', '-3 day'), 'P002', 'A', 6, 27000, 21000, 8, 38000, 30000, 2, 8000, 7900, 60, NULL, NULL, 2, NULL, NULL, NULL, NULL, NULL, NULL, 9, 3, 7, 2, 85, 6, 91, 2),
    (date('now', '-4 day'), 'P003', 'C', 30, 9000, 6000, 50, 16000, 10000, 5, 1400, 1500, 300, -2, NULL, NULL, NULL, NULL, 4, NULL, NULL, 10, 5, 0, 5, 1, 70, 2, 72, 1),
    (date('now', '-20 day'), 'P003', 'A', 3, 900, 600, 0, 0, 0, 0, 0, 0, 20, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 1, 0, 1, 0, 10, 0, 10, 0);
