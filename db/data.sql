-- The data a first sign-in needs: the user admin (password admin, stored as ABConvert.Encrypt
-- gives it) in the group Administrators, which holds every right.
INSERT INTO mst_user_group (id, name, inactive) VALUES (1, 'Administrators', 0);
INSERT INTO con_user_group_rights (user_group_id, object_type) VALUES
  (1, 0), (1, 1), (1, 2), (1, 3), (1, 4), (1, 5), (1, 6), (1, 7), (1, 8), (1, 9), (1, 10),
  (1, 11), (1, 12), (1, 13), (1, 14), (1, 15), (1, 16), (1, 17), (1, 18), (1, 19), (1, 20), (1, 21);
INSERT INTO mst_users (id, Userid, name, user_group_id, inactive) VALUES (1, 'admin', 'Administrator', 1, 0);
INSERT INTO websecurityusers (userid, Password) VALUES ('admin', 'jGl25bVBBBW96Qi9Te4V37Fnqchz/Eu4qB9vKrRIqRg=');

-- Master rows the queries name by id or by name: the item types of ZENDAFENItemType, the three
-- request priorities the request dashboards count, and the severities they group by.
INSERT INTO mst_inv_type (id, name, inactive) VALUES (1, 'Consumable', 0), (2, 'Part', 0), (3, 'Tool', 0), (4, 'Item', 0);
INSERT INTO mst_req_priority (id, name, inactive) VALUES (1, 'P1', 0), (2, 'P2', 0), (3, 'P3', 0);
INSERT INTO mst_req_severity (id, name, inactive) VALUES (1, 'affecting', 0), (2, 'non-affecting', 0), (3, 'power alarms', 0);
