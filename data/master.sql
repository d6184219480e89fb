-- Master database (mst.7th) for the headless runs and tests: every table MasterBase<T> reads,
-- named by its rule ("m" + snake case of the class name without "Master"), one column per
-- writable property (snake case, first character dropped, "_i_d" -> "ID"), with a few rows the
-- jobs read. Ids agree with the server stand-in's answers (see data/README.md).
-- Build: data/make_mst.sh. Check: python3 data/check_mst.py.
BEGIN;

CREATE TABLE m_acb_name ("type" INTEGER, "label" TEXT, "digit" INTEGER);
INSERT INTO m_acb_name VALUES (1, 'voice_scout', 3);
INSERT INTO m_acb_name VALUES (2, 'voice_memory', 3);
INSERT INTO m_acb_name VALUES (3, 'voice_legend', 3);
INSERT INTO m_acb_name VALUES (4, 'voice_mail', 3);
INSERT INTO m_acb_name VALUES (5, 'voice_intimate', 3);

CREATE TABLE m_card ("card_id" INTEGER, "character_id" INTEGER, "potential_group" INTEGER, "rarity_id" INTEGER, "card_type_id" INTEGER, "facial_image_id" INTEGER, "card_message_id" INTEGER, "cost" INTEGER, "card_name" TEXT, "description" TEXT, "max_level" INTEGER, "hp_grow_type" INTEGER, "attack_grow_type" INTEGER, "default_hp" INTEGER, "default_attack" INTEGER, "max_hp" INTEGER, "max_attack" INTEGER, "member_skill_id" INTEGER, "leader_skill_id" INTEGER, "basic_exp" INTEGER, "type_potential" INTEGER, "skill_potential" INTEGER, "combo_ids" TEXT, "live_leader_skill_id" INTEGER, "live_member_skill_id" INTEGER, "max_intimate" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_card VALUES (1, 1, 1, 1, 1, 1, 1, 5, 'Card 1', 'Card 1', 20, 1, 1, 100, 100, 500, 500, 1, 1, 100, 0, 0, '0', 1, 1, 100, 0);
INSERT INTO m_card VALUES (2, 2, 2, 1, 2, 2, 2, 5, 'Card 2', 'Card 2', 20, 1, 1, 100, 100, 500, 500, 1, 1, 100, 0, 0, '0', 1, 1, 100, 0);
INSERT INTO m_card VALUES (3, 3, 3, 1, 3, 3, 3, 5, 'Card 3', 'Card 3', 20, 1, 1, 100, 100, 500, 500, 1, 1, 100, 0, 0, '0', 1, 1, 100, 0);
INSERT INTO m_card VALUES (4, 1, 4, 1, 4, 4, 4, 5, 'Card 4', 'Card 4', 20, 1, 1, 100, 100, 500, 500, 1, 1, 100, 0, 0, '0', 1, 1, 100, 0);
INSERT INTO m_card VALUES (5, 2, 5, 3, 5, 5, 5, 5, 'Card 5', 'Card 5', 20, 1, 1, 100, 100, 500, 500, 1, 1, 100, 0, 100, '0', 1, 1, 100, 0);
INSERT INTO m_card VALUES (7, 1, 1, 1, 2, 7, 1, 5, 'Card 7', 'Card 7', 20, 1, 1, 100, 100, 500, 500, 1, 1, 100, 0, 0, '0', 1, 1, 100, 0);
INSERT INTO m_card VALUES (346, 1, 346, 1, 1, 346, 346, 5, 'Card 346', 'Card 346', 20, 1, 1, 100, 100, 500, 500, 1, 1, 100, 0, 0, '0', 1, 1, 100, 0);

CREATE TABLE m_card_level ("level" INTEGER, "rarity_id" INTEGER, "necessary_exp" INTEGER, "accumulate_exp" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_card_level VALUES (1, 1, 100, 0, 0, 0, 0);
INSERT INTO m_card_level VALUES (2, 1, 100, 100, 0, 0, 0);
INSERT INTO m_card_level VALUES (3, 1, 100, 200, 0, 0, 0);
INSERT INTO m_card_level VALUES (4, 1, 100, 300, 0, 0, 0);
INSERT INTO m_card_level VALUES (5, 1, 100, 400, 0, 0, 0);
INSERT INTO m_card_level VALUES (6, 1, 100, 500, 0, 0, 0);
INSERT INTO m_card_level VALUES (7, 1, 100, 600, 0, 0, 0);
INSERT INTO m_card_level VALUES (8, 1, 100, 700, 0, 0, 0);
INSERT INTO m_card_level VALUES (9, 1, 100, 800, 0, 0, 0);
INSERT INTO m_card_level VALUES (10, 1, 100, 900, 0, 0, 0);
INSERT INTO m_card_level VALUES (11, 1, 100, 1000, 0, 0, 0);
INSERT INTO m_card_level VALUES (12, 1, 100, 1100, 0, 0, 0);
INSERT INTO m_card_level VALUES (13, 1, 100, 1200, 0, 0, 0);
INSERT INTO m_card_level VALUES (14, 1, 100, 1300, 0, 0, 0);
INSERT INTO m_card_level VALUES (15, 1, 100, 1400, 0, 0, 0);
INSERT INTO m_card_level VALUES (16, 1, 100, 1500, 0, 0, 0);
INSERT INTO m_card_level VALUES (17, 1, 100, 1600, 0, 0, 0);
INSERT INTO m_card_level VALUES (18, 1, 100, 1700, 0, 0, 0);
INSERT INTO m_card_level VALUES (19, 1, 100, 1800, 0, 0, 0);
INSERT INTO m_card_level VALUES (20, 1, 100, 1900, 0, 0, 0);
INSERT INTO m_card_level VALUES (1, 2, 100, 0, 0, 0, 0);
INSERT INTO m_card_level VALUES (2, 2, 100, 100, 0, 0, 0);
INSERT INTO m_card_level VALUES (3, 2, 100, 200, 0, 0, 0);
INSERT INTO m_card_level VALUES (4, 2, 100, 300, 0, 0, 0);
INSERT INTO m_card_level VALUES (5, 2, 100, 400, 0, 0, 0);
INSERT INTO m_card_level VALUES (6, 2, 100, 500, 0, 0, 0);
INSERT INTO m_card_level VALUES (7, 2, 100, 600, 0, 0, 0);
INSERT INTO m_card_level VALUES (8, 2, 100, 700, 0, 0, 0);
INSERT INTO m_card_level VALUES (9, 2, 100, 800, 0, 0, 0);
INSERT INTO m_card_level VALUES (10, 2, 100, 900, 0, 0, 0);
INSERT INTO m_card_level VALUES (11, 2, 100, 1000, 0, 0, 0);
INSERT INTO m_card_level VALUES (12, 2, 100, 1100, 0, 0, 0);
INSERT INTO m_card_level VALUES (13, 2, 100, 1200, 0, 0, 0);
INSERT INTO m_card_level VALUES (14, 2, 100, 1300, 0, 0, 0);
INSERT INTO m_card_level VALUES (15, 2, 100, 1400, 0, 0, 0);
INSERT INTO m_card_level VALUES (16, 2, 100, 1500, 0, 0, 0);
INSERT INTO m_card_level VALUES (17, 2, 100, 1600, 0, 0, 0);
INSERT INTO m_card_level VALUES (18, 2, 100, 1700, 0, 0, 0);
INSERT INTO m_card_level VALUES (19, 2, 100, 1800, 0, 0, 0);
INSERT INTO m_card_level VALUES (20, 2, 100, 1900, 0, 0, 0);
INSERT INTO m_card_level VALUES (1, 3, 100, 0, 0, 0, 0);
INSERT INTO m_card_level VALUES (2, 3, 100, 100, 0, 0, 0);
INSERT INTO m_card_level VALUES (3, 3, 100, 200, 0, 0, 0);
INSERT INTO m_card_level VALUES (4, 3, 100, 300, 0, 0, 0);
INSERT INTO m_card_level VALUES (5, 3, 100, 400, 0, 0, 0);
INSERT INTO m_card_level VALUES (6, 3, 100, 500, 0, 0, 0);
INSERT INTO m_card_level VALUES (7, 3, 100, 600, 0, 0, 0);
INSERT INTO m_card_level VALUES (8, 3, 100, 700, 0, 0, 0);
INSERT INTO m_card_level VALUES (9, 3, 100, 800, 0, 0, 0);
INSERT INTO m_card_level VALUES (10, 3, 100, 900, 0, 0, 0);
INSERT INTO m_card_level VALUES (11, 3, 100, 1000, 0, 0, 0);
INSERT INTO m_card_level VALUES (12, 3, 100, 1100, 0, 0, 0);
INSERT INTO m_card_level VALUES (13, 3, 100, 1200, 0, 0, 0);
INSERT INTO m_card_level VALUES (14, 3, 100, 1300, 0, 0, 0);
INSERT INTO m_card_level VALUES (15, 3, 100, 1400, 0, 0, 0);
INSERT INTO m_card_level VALUES (16, 3, 100, 1500, 0, 0, 0);
INSERT INTO m_card_level VALUES (17, 3, 100, 1600, 0, 0, 0);
INSERT INTO m_card_level VALUES (18, 3, 100, 1700, 0, 0, 0);
INSERT INTO m_card_level VALUES (19, 3, 100, 1800, 0, 0, 0);
INSERT INTO m_card_level VALUES (20, 3, 100, 1900, 0, 0, 0);
INSERT INTO m_card_level VALUES (1, 4, 100, 0, 0, 0, 0);
INSERT INTO m_card_level VALUES (2, 4, 100, 100, 0, 0, 0);
INSERT INTO m_card_level VALUES (3, 4, 100, 200, 0, 0, 0);
INSERT INTO m_card_level VALUES (4, 4, 100, 300, 0, 0, 0);
INSERT INTO m_card_level VALUES (5, 4, 100, 400, 0, 0, 0);
INSERT INTO m_card_level VALUES (6, 4, 100, 500, 0, 0, 0);
INSERT INTO m_card_level VALUES (7, 4, 100, 600, 0, 0, 0);
INSERT INTO m_card_level VALUES (8, 4, 100, 700, 0, 0, 0);
INSERT INTO m_card_level VALUES (9, 4, 100, 800, 0, 0, 0);
INSERT INTO m_card_level VALUES (10, 4, 100, 900, 0, 0, 0);
INSERT INTO m_card_level VALUES (11, 4, 100, 1000, 0, 0, 0);
INSERT INTO m_card_level VALUES (12, 4, 100, 1100, 0, 0, 0);
INSERT INTO m_card_level VALUES (13, 4, 100, 1200, 0, 0, 0);
INSERT INTO m_card_level VALUES (14, 4, 100, 1300, 0, 0, 0);
INSERT INTO m_card_level VALUES (15, 4, 100, 1400, 0, 0, 0);
INSERT INTO m_card_level VALUES (16, 4, 100, 1500, 0, 0, 0);
INSERT INTO m_card_level VALUES (17, 4, 100, 1600, 0, 0, 0);
INSERT INTO m_card_level VALUES (18, 4, 100, 1700, 0, 0, 0);
INSERT INTO m_card_level VALUES (19, 4, 100, 1800, 0, 0, 0);
INSERT INTO m_card_level VALUES (20, 4, 100, 1900, 0, 0, 0);
INSERT INTO m_card_level VALUES (1, 5, 100, 0, 0, 0, 0);
INSERT INTO m_card_level VALUES (2, 5, 100, 100, 0, 0, 0);
INSERT INTO m_card_level VALUES (3, 5, 100, 200, 0, 0, 0);
INSERT INTO m_card_level VALUES (4, 5, 100, 300, 0, 0, 0);
INSERT INTO m_card_level VALUES (5, 5, 100, 400, 0, 0, 0);
INSERT INTO m_card_level VALUES (6, 5, 100, 500, 0, 0, 0);
INSERT INTO m_card_level VALUES (7, 5, 100, 600, 0, 0, 0);
INSERT INTO m_card_level VALUES (8, 5, 100, 700, 0, 0, 0);
INSERT INTO m_card_level VALUES (9, 5, 100, 800, 0, 0, 0);
INSERT INTO m_card_level VALUES (10, 5, 100, 900, 0, 0, 0);
INSERT INTO m_card_level VALUES (11, 5, 100, 1000, 0, 0, 0);
INSERT INTO m_card_level VALUES (12, 5, 100, 1100, 0, 0, 0);
INSERT INTO m_card_level VALUES (13, 5, 100, 1200, 0, 0, 0);
INSERT INTO m_card_level VALUES (14, 5, 100, 1300, 0, 0, 0);
INSERT INTO m_card_level VALUES (15, 5, 100, 1400, 0, 0, 0);
INSERT INTO m_card_level VALUES (16, 5, 100, 1500, 0, 0, 0);
INSERT INTO m_card_level VALUES (17, 5, 100, 1600, 0, 0, 0);
INSERT INTO m_card_level VALUES (18, 5, 100, 1700, 0, 0, 0);
INSERT INTO m_card_level VALUES (19, 5, 100, 1800, 0, 0, 0);
INSERT INTO m_card_level VALUES (20, 5, 100, 1900, 0, 0, 0);
INSERT INTO m_card_level VALUES (1, 6, 100, 0, 0, 0, 0);
INSERT INTO m_card_level VALUES (2, 6, 100, 100, 0, 0, 0);
INSERT INTO m_card_level VALUES (3, 6, 100, 200, 0, 0, 0);
INSERT INTO m_card_level VALUES (4, 6, 100, 300, 0, 0, 0);
INSERT INTO m_card_level VALUES (5, 6, 100, 400, 0, 0, 0);
INSERT INTO m_card_level VALUES (6, 6, 100, 500, 0, 0, 0);
INSERT INTO m_card_level VALUES (7, 6, 100, 600, 0, 0, 0);
INSERT INTO m_card_level VALUES (8, 6, 100, 700, 0, 0, 0);
INSERT INTO m_card_level VALUES (9, 6, 100, 800, 0, 0, 0);
INSERT INTO m_card_level VALUES (10, 6, 100, 900, 0, 0, 0);
INSERT INTO m_card_level VALUES (11, 6, 100, 1000, 0, 0, 0);
INSERT INTO m_card_level VALUES (12, 6, 100, 1100, 0, 0, 0);
INSERT INTO m_card_level VALUES (13, 6, 100, 1200, 0, 0, 0);
INSERT INTO m_card_level VALUES (14, 6, 100, 1300, 0, 0, 0);
INSERT INTO m_card_level VALUES (15, 6, 100, 1400, 0, 0, 0);
INSERT INTO m_card_level VALUES (16, 6, 100, 1500, 0, 0, 0);
INSERT INTO m_card_level VALUES (17, 6, 100, 1600, 0, 0, 0);
INSERT INTO m_card_level VALUES (18, 6, 100, 1700, 0, 0, 0);
INSERT INTO m_card_level VALUES (19, 6, 100, 1800, 0, 0, 0);
INSERT INTO m_card_level VALUES (20, 6, 100, 1900, 0, 0, 0);
INSERT INTO m_card_level VALUES (1, 7, 100, 0, 0, 0, 0);
INSERT INTO m_card_level VALUES (2, 7, 100, 100, 0, 0, 0);
INSERT INTO m_card_level VALUES (3, 7, 100, 200, 0, 0, 0);
INSERT INTO m_card_level VALUES (4, 7, 100, 300, 0, 0, 0);
INSERT INTO m_card_level VALUES (5, 7, 100, 400, 0, 0, 0);
INSERT INTO m_card_level VALUES (6, 7, 100, 500, 0, 0, 0);
INSERT INTO m_card_level VALUES (7, 7, 100, 600, 0, 0, 0);
INSERT INTO m_card_level VALUES (8, 7, 100, 700, 0, 0, 0);
INSERT INTO m_card_level VALUES (9, 7, 100, 800, 0, 0, 0);
INSERT INTO m_card_level VALUES (10, 7, 100, 900, 0, 0, 0);
INSERT INTO m_card_level VALUES (11, 7, 100, 1000, 0, 0, 0);
INSERT INTO m_card_level VALUES (12, 7, 100, 1100, 0, 0, 0);
INSERT INTO m_card_level VALUES (13, 7, 100, 1200, 0, 0, 0);
INSERT INTO m_card_level VALUES (14, 7, 100, 1300, 0, 0, 0);
INSERT INTO m_card_level VALUES (15, 7, 100, 1400, 0, 0, 0);
INSERT INTO m_card_level VALUES (16, 7, 100, 1500, 0, 0, 0);
INSERT INTO m_card_level VALUES (17, 7, 100, 1600, 0, 0, 0);
INSERT INTO m_card_level VALUES (18, 7, 100, 1700, 0, 0, 0);
INSERT INTO m_card_level VALUES (19, 7, 100, 1800, 0, 0, 0);
INSERT INTO m_card_level VALUES (20, 7, 100, 1900, 0, 0, 0);
INSERT INTO m_card_level VALUES (1, 8, 100, 0, 0, 0, 0);
INSERT INTO m_card_level VALUES (2, 8, 100, 100, 0, 0, 0);
INSERT INTO m_card_level VALUES (3, 8, 100, 200, 0, 0, 0);
INSERT INTO m_card_level VALUES (4, 8, 100, 300, 0, 0, 0);
INSERT INTO m_card_level VALUES (5, 8, 100, 400, 0, 0, 0);
INSERT INTO m_card_level VALUES (6, 8, 100, 500, 0, 0, 0);
INSERT INTO m_card_level VALUES (7, 8, 100, 600, 0, 0, 0);
INSERT INTO m_card_level VALUES (8, 8, 100, 700, 0, 0, 0);
INSERT INTO m_card_level VALUES (9, 8, 100, 800, 0, 0, 0);
INSERT INTO m_card_level VALUES (10, 8, 100, 900, 0, 0, 0);
INSERT INTO m_card_level VALUES (11, 8, 100, 1000, 0, 0, 0);
INSERT INTO m_card_level VALUES (12, 8, 100, 1100, 0, 0, 0);
INSERT INTO m_card_level VALUES (13, 8, 100, 1200, 0, 0, 0);
INSERT INTO m_card_level VALUES (14, 8, 100, 1300, 0, 0, 0);
INSERT INTO m_card_level VALUES (15, 8, 100, 1400, 0, 0, 0);
INSERT INTO m_card_level VALUES (16, 8, 100, 1500, 0, 0, 0);
INSERT INTO m_card_level VALUES (17, 8, 100, 1600, 0, 0, 0);
INSERT INTO m_card_level VALUES (18, 8, 100, 1700, 0, 0, 0);
INSERT INTO m_card_level VALUES (19, 8, 100, 1800, 0, 0, 0);
INSERT INTO m_card_level VALUES (20, 8, 100, 1900, 0, 0, 0);

CREATE TABLE m_card_message ("card_message_id" INTEGER, "message_type" INTEGER, "message" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_card_message VALUES (1, 0, 'Card 1 message 0', 0, 0, 0);
INSERT INTO m_card_message VALUES (1, 1, 'Card 1 message 1', 0, 0, 0);
INSERT INTO m_card_message VALUES (1, 2, 'Card 1 message 2', 0, 0, 0);
INSERT INTO m_card_message VALUES (1, 3, 'Card 1 message 3', 0, 0, 0);
INSERT INTO m_card_message VALUES (1, 4, 'Card 1 message 4', 0, 0, 0);
INSERT INTO m_card_message VALUES (1, 5, 'Card 1 message 5', 0, 0, 0);
INSERT INTO m_card_message VALUES (2, 0, 'Card 2 message 0', 0, 0, 0);
INSERT INTO m_card_message VALUES (2, 1, 'Card 2 message 1', 0, 0, 0);
INSERT INTO m_card_message VALUES (2, 2, 'Card 2 message 2', 0, 0, 0);
INSERT INTO m_card_message VALUES (2, 3, 'Card 2 message 3', 0, 0, 0);
INSERT INTO m_card_message VALUES (2, 4, 'Card 2 message 4', 0, 0, 0);
INSERT INTO m_card_message VALUES (2, 5, 'Card 2 message 5', 0, 0, 0);
INSERT INTO m_card_message VALUES (3, 0, 'Card 3 message 0', 0, 0, 0);
INSERT INTO m_card_message VALUES (3, 1, 'Card 3 message 1', 0, 0, 0);
INSERT INTO m_card_message VALUES (3, 2, 'Card 3 message 2', 0, 0, 0);
INSERT INTO m_card_message VALUES (3, 3, 'Card 3 message 3', 0, 0, 0);
INSERT INTO m_card_message VALUES (3, 4, 'Card 3 message 4', 0, 0, 0);
INSERT INTO m_card_message VALUES (3, 5, 'Card 3 message 5', 0, 0, 0);
INSERT INTO m_card_message VALUES (4, 0, 'Card 4 message 0', 0, 0, 0);
INSERT INTO m_card_message VALUES (4, 1, 'Card 4 message 1', 0, 0, 0);
INSERT INTO m_card_message VALUES (4, 2, 'Card 4 message 2', 0, 0, 0);
INSERT INTO m_card_message VALUES (4, 3, 'Card 4 message 3', 0, 0, 0);
INSERT INTO m_card_message VALUES (4, 4, 'Card 4 message 4', 0, 0, 0);
INSERT INTO m_card_message VALUES (4, 5, 'Card 4 message 5', 0, 0, 0);
INSERT INTO m_card_message VALUES (5, 0, 'Card 5 message 0', 0, 0, 0);
INSERT INTO m_card_message VALUES (5, 1, 'Card 5 message 1', 0, 0, 0);
INSERT INTO m_card_message VALUES (5, 2, 'Card 5 message 2', 0, 0, 0);
INSERT INTO m_card_message VALUES (5, 3, 'Card 5 message 3', 0, 0, 0);
INSERT INTO m_card_message VALUES (5, 4, 'Card 5 message 4', 0, 0, 0);
INSERT INTO m_card_message VALUES (5, 5, 'Card 5 message 5', 0, 0, 0);
INSERT INTO m_card_message VALUES (1, 6, 'Card 1 message 6', 0, 0, 0);
INSERT INTO m_card_message VALUES (2, 6, 'Card 2 message 6', 0, 0, 0);
INSERT INTO m_card_message VALUES (3, 6, 'Card 3 message 6', 0, 0, 0);
INSERT INTO m_card_message VALUES (4, 6, 'Card 4 message 6', 0, 0, 0);
INSERT INTO m_card_message VALUES (5, 6, 'Card 5 message 6', 0, 0, 0);
INSERT INTO m_card_message VALUES (346, 0, 'Card 346 message 0', 0, 0, 0);
INSERT INTO m_card_message VALUES (346, 1, 'Card 346 message 1', 0, 0, 0);
INSERT INTO m_card_message VALUES (346, 2, 'Card 346 message 2', 0, 0, 0);
INSERT INTO m_card_message VALUES (346, 3, 'Card 346 message 3', 0, 0, 0);
INSERT INTO m_card_message VALUES (346, 4, 'Card 346 message 4', 0, 0, 0);
INSERT INTO m_card_message VALUES (346, 5, 'Card 346 message 5', 0, 0, 0);

CREATE TABLE m_card_type ("card_type_id" INTEGER, "type_name" TEXT, "description" TEXT, "class" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_card_type VALUES (1, 'Vocalist', 'Vocalist', 0, 0, 0, 0);
INSERT INTO m_card_type VALUES (2, 'VarietyIdol', 'VarietyIdol', 0, 0, 0, 0);
INSERT INTO m_card_type VALUES (3, 'Model', 'Model', 0, 0, 0, 0);
INSERT INTO m_card_type VALUES (4, 'Player', 'Player', 0, 0, 0, 0);
INSERT INTO m_card_type VALUES (5, 'Dancer', 'Dancer', 0, 0, 0, 0);
INSERT INTO m_card_type VALUES (6, 'GodVoice', 'GodVoice', 1, 0, 0, 0);
INSERT INTO m_card_type VALUES (7, 'Comedienne', 'Comedienne', 1, 0, 0, 0);
INSERT INTO m_card_type VALUES (8, 'Actress', 'Actress', 1, 0, 0, 0);
INSERT INTO m_card_type VALUES (9, 'StarPlayer', 'StarPlayer', 1, 0, 0, 0);
INSERT INTO m_card_type VALUES (10, 'Trickster', 'Trickster', 1, 0, 0, 0);
INSERT INTO m_card_type VALUES (11, 'NoType', 'NoType', 1, 0, 0, 0);

CREATE TABLE m_character ("character_id" INTEGER, "character_name" TEXT, "chara_normal_image_id" INTEGER, "chara_costume_image_id" INTEGER, "nickname" TEXT, "sort_name" TEXT, "age" INTEGER, "height" INTEGER, "weight" INTEGER, "bust" INTEGER, "waist" INTEGER, "hips" INTEGER, "cup" TEXT, "birth_month" INTEGER, "birthday" INTEGER, "constellation" INTEGER, "blood_type" INTEGER, "special_ability" TEXT, "favorite" TEXT, "affiliation" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_character VALUES (1, 'Character 1', 1, 1, 'Character 1', 'あいり', 17, 160, 45, 80, 60, 80, 'B', 1, 1, 1, 1, '', '', '', 0, 0, 0);
INSERT INTO m_character VALUES (2, 'Character 2', 2, 2, 'Character 2', 'かえで', 17, 160, 45, 80, 60, 80, 'B', 1, 2, 1, 1, '', '', '', 0, 0, 0);
INSERT INTO m_character VALUES (3, 'Character 3', 3, 3, 'Character 3', 'かりん', 17, 160, 45, 80, 60, 80, 'B', 1, 3, 1, 1, '', '', '', 0, 0, 0);

CREATE TABLE m_character_mail ("character_mail_id" INTEGER, "character_id" INTEGER, "mail_no" INTEGER, "mail_name" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_character_mail VALUES (1, 1, 1, 'Mail 1', 0, 0, 0);

CREATE TABLE m_character_message ("character_message_id" INTEGER, "character_id" INTEGER, "message_type" INTEGER, "message_no" INTEGER, "message" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_character_message VALUES (1, 1, 1, 1, 'Character 1 message 1', 0, 0, 0);

CREATE TABLE m_character_voice ("character_voice_id" INTEGER, "character_id" INTEGER, "type" INTEGER, "message" TEXT, "file_name" TEXT, "rate" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_character_voice VALUES (110, 1, 10, '', 'vo_001_10', 100, 0);
INSERT INTO m_character_voice VALUES (111, 1, 11, '', 'vo_001_11', 100, 0);
INSERT INTO m_character_voice VALUES (112, 1, 12, '', 'vo_001_12', 100, 0);
INSERT INTO m_character_voice VALUES (210, 2, 10, '', 'vo_002_10', 100, 0);
INSERT INTO m_character_voice VALUES (211, 2, 11, '', 'vo_002_11', 100, 0);
INSERT INTO m_character_voice VALUES (212, 2, 12, '', 'vo_002_12', 100, 0);
INSERT INTO m_character_voice VALUES (310, 3, 10, '', 'vo_003_10', 100, 0);
INSERT INTO m_character_voice VALUES (311, 3, 11, '', 'vo_003_11', 100, 0);
INSERT INTO m_character_voice VALUES (312, 3, 12, '', 'vo_003_12', 100, 0);

CREATE TABLE m_collection_item ("collection_item_id" INTEGER, "collection_set_id" INTEGER, "collection_item_name" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_collection_item VALUES (1, 1, 'Collection item 1', 0, 0, 0);
INSERT INTO m_collection_item VALUES (2, 1, 'Collection item 2', 0, 0, 0);
INSERT INTO m_collection_item VALUES (3, 1, 'Collection item 3', 0, 0, 0);

CREATE TABLE m_collection_reward ("collection_reward_id" INTEGER, "collection_set_id" INTEGER, "complete_count" INTEGER, "reward_type" INTEGER, "reward_id" INTEGER, "reward_num" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_collection_reward VALUES (1, 1, 1, 1, 5, 1, 0, 0, 0);

CREATE TABLE m_collection_set ("collection_set_id" INTEGER, "collection_set_name" TEXT, "reward_card_id" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_collection_set VALUES (1, 'Collection 1', 5, 0);

CREATE TABLE m_combo ("combo_id" INTEGER, "combo_name" TEXT, "description" TEXT, "effect" INTEGER, "effect_param_1" INTEGER, "effect_param_2" INTEGER, "condition" INTEGER, "card_num_1" INTEGER, "card_num_2" INTEGER, "kind" INTEGER, "priority" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_combo VALUES (1, 'Combo 1', 'Combo 1', 1, 10, 0, 1, 2, 0, 1, 1, 0, 0, 0);

CREATE TABLE m_connection_shop ("connection_shop_id" INTEGER, "item_name" TEXT, "description" TEXT, "price" INTEGER, "effect_type" INTEGER, "item_id" INTEGER, "exchange_num" INTEGER, "priority" INTEGER, "start_time" INTEGER, "end_time" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_connection_shop VALUES (1, 'Item 1', 'Item 1', 10, 1, 1, 1, 1, 0, 2000000000, 0, 0, 0);

CREATE TABLE m_event_contents ("event_id" INTEGER, "table_prefix" TEXT, "event_name" TEXT, "description" TEXT, "event_type" INTEGER, "event_start_time" INTEGER, "event_end_time" INTEGER, "end_time" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_event_contents VALUES (1, 'raid_001', 'Event 1', 'Event 1', 1, 0, 2000000000, 2000000000, 0, 0, 0);

CREATE TABLE m_evolution ("evolution_id" INTEGER, "base_card_id" INTEGER, "material_card_id" INTEGER, "evolution_card_id" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_evolution VALUES (1, 1, 1, 2, 0, 0, 0);
INSERT INTO m_evolution VALUES (2, 2, 1, 3, 0, 0, 0);

CREATE TABLE m_gacha ("gacha_id" INTEGER, "gacha_name" TEXT, "description" TEXT, "gacha_group_id" INTEGER, "second_gacha_group_id" INTEGER, "start_time" INTEGER, "end_time" INTEGER, "gacha_type" INTEGER, "ticket_item_id" INTEGER, "use_coin" INTEGER, "use_point" INTEGER, "use_ticket" INTEGER, "card_num" INTEGER, "second_card_num" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_gacha VALUES (1, 'Gacha 1', 'Gacha 1', 1, 0, 0, 2000000000, 1, 0, 250, 0, 0, 1, 0, 0, 0, 0);
INSERT INTO m_gacha VALUES (2, 'Gacha 2', 'Gacha 2', 2, 0, 0, 2000000000, 2, 0, 0, 200, 0, 1, 0, 0, 0, 0);
INSERT INTO m_gacha VALUES (3, 'Gacha 3', 'Gacha 3', 3, 0, 0, 2000000000, 3, 3, 0, 0, 1, 1, 0, 0, 0, 0);
INSERT INTO m_gacha VALUES (4, 'Tutorial Gacha', 'Tutorial Gacha', 1, 0, 0, 2000000000, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0);

CREATE TABLE m_image_parts_def ("id" INTEGER, "textureID" INTEGER, "x" INTEGER, "y" INTEGER, "width" INTEGER, "height" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
-- one blank part per sprite id 0..1999 (SpriteID values), all on atlas 0; no art ships
INSERT INTO m_image_parts_def WITH RECURSIVE n(i) AS (SELECT 0 UNION ALL SELECT i + 1 FROM n WHERE i < 1999)
  SELECT i, 0, 0, 0, 1, 1, 0, 0, 0 FROM n;

CREATE TABLE m_intimate_event ("intimate_event_id" INTEGER, "character_id" INTEGER, "intimate_level" INTEGER, "intimate_point" INTEGER, "intimate_title" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_intimate_event VALUES (1, 1, 1, 100, 'Intimate 1', 0, 0, 0);

CREATE TABLE m_item ("item_id" INTEGER, "item_name" TEXT, "description" TEXT, "max_num" INTEGER, "priority" INTEGER, "item_category" INTEGER, "effect_type" INTEGER, "effect_kind" INTEGER, "effect" INTEGER, "limit_time" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_item VALUES (1, 'Item 1', 'Item 1', 999, 1, 1, 1, 0, 100, 0, 0, 0, 0);
INSERT INTO m_item VALUES (2, 'Item 2', 'Item 2', 999, 2, 1, 2, 0, 100, 0, 0, 0, 0);
INSERT INTO m_item VALUES (3, 'Item 3', 'Item 3', 999, 3, 4, 1, 0, 1, 0, 0, 0, 0);
INSERT INTO m_item VALUES (4, 'Item 4', 'Item 4', 999, 4, 2, 3, 0, 10, 0, 0, 0, 0);
INSERT INTO m_item VALUES (5, 'Item 5', 'Item 5', 999, 5, 3, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO m_item VALUES (22, 'Dance lesson A(S)', 'Dance lesson A', 999, 22, 2, 3, 0, 10, 0, 0, 0, 0);
INSERT INTO m_item VALUES (23, 'Dance lesson B(S)', 'Dance lesson B', 999, 23, 2, 3, 0, 30, 0, 0, 0, 0);
INSERT INTO m_item VALUES (24, 'Dance lesson C(S)', 'Dance lesson C', 999, 24, 2, 3, 0, 50, 0, 0, 0, 0);
INSERT INTO m_item VALUES (25, 'Dance lesson D(S)', 'Dance lesson D', 999, 25, 2, 3, 0, 100, 0, 0, 0, 0);
INSERT INTO m_item VALUES (29, 'Item 29', 'Item 29', 999, 29, 0, 0, 0, 0, 0, 0, 0, 0);

INSERT INTO m_item VALUES (41, 'Item 41', 'Item 41', 999, 41, 0, 0, 0, 0, 0, 0, 0, 0);

CREATE TABLE m_legend ("legend_id" INTEGER, "legend_name" TEXT, "city_id" INTEGER, "open_scout_id" INTEGER, "open_legend_ids" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_legend VALUES (1, 'Legend 1', 2, 1, '0', 0, 0, 0);

CREATE TABLE m_legend_boss ("legend_boss_party_id" INTEGER, "boss_id" INTEGER, "boss_name" TEXT, "hp" INTEGER, "atk" INTEGER, "card_type_id" INTEGER, "member_skill_id" INTEGER, "leader_skill_id" INTEGER, "unit_group" INTEGER, "unit_position" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_legend_boss VALUES (1, 1, 'Boss 1', 100, 10, 1, 1, 1, 1, 1, 0, 0, 0);

CREATE TABLE m_legend_boss_party ("legend_boss_party_id" INTEGER, "legend_id" INTEGER, "level" INTEGER, "party_name" TEXT, "party_type" INTEGER, "bg_image_name" TEXT, "bgm_sound_name" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_legend_boss_party VALUES (1, 1, 1, 'Party 1', 1, 'bg_legend_001', 'bgm_legend_001', 0, 0, 0);

CREATE TABLE m_legend_boss_reward ("legend_boss_reward_id" INTEGER, "legend_boss_party_id" INTEGER, "reward_type" INTEGER, "reward_id" INTEGER, "reward_num" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_legend_boss_reward VALUES (1, 1, 1, 1, 1, 0, 0, 0);

CREATE TABLE m_legend_scenario ("legend_scenario_id" INTEGER, "legend_id" INTEGER, "scenario_name" TEXT, "scenario_type" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_legend_scenario VALUES (1, 1, 'Legend scenario 1', 1, 0);

CREATE TABLE m_limited_scout ("limited_scout_group_id" INTEGER, "scout_id" INTEGER, "city_id" INTEGER, "area_id" INTEGER, "city_name" TEXT, "area_name" TEXT, "scout_name" TEXT, "stamina_cost" INTEGER, "min_get_exp" INTEGER, "max_get_exp" INTEGER, "exp_magnification" REAL, "min_get_money" INTEGER, "max_get_money" INTEGER, "money_magnification" REAL, "push_count" INTEGER, "scout_boss_party_id" INTEGER, "play_user_level" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_limited_scout VALUES (1, 1, 1, 1, 'City 1', 'Area 1', 'Spot 1', 5, 10, 20, 1.0, 100, 200, 1.0, 5, 1, 1, 0, 0, 0);

CREATE TABLE m_limited_scout_boss ("scout_boss_party_id" INTEGER, "boss_id" INTEGER, "boss_name" TEXT, "hp" INTEGER, "atk" INTEGER, "card_type_id" INTEGER, "member_skill_id" INTEGER, "leader_skill_id" INTEGER, "unit_group" INTEGER, "unit_position" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_limited_scout_boss VALUES (1, 1, 'Boss 1', 100, 10, 1, 1, 1, 1, 1, 0, 0, 0);

CREATE TABLE m_limited_scout_drop ("limited_scout_group_id" INTEGER, "scout_id" INTEGER, "user_type_id" INTEGER, "drop_1_type" INTEGER, "drop_1_id" INTEGER, "drop_2_type" INTEGER, "drop_2_id" INTEGER, "drop_3_type" INTEGER, "drop_3_id" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_limited_scout_drop VALUES (1, 1, 1, 1, 1, 2, 1, 3, 0, 0, 0, 0);

CREATE TABLE m_limited_scout_episode ("scout_episode_id" INTEGER, "episode_number" TEXT, "episode_name" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_limited_scout_episode VALUES (1, '1', 'Episode 1', 0, 0, 0);

CREATE TABLE m_limited_scout_scenario ("scout_scenario_id" INTEGER, "scenario_number" TEXT, "scenario_name" TEXT, "episode_id" INTEGER, "city_id" INTEGER, "area_id" INTEGER, "scenario_type" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_limited_scout_scenario VALUES (1, '1-1', 'Scenario 1', 1, 1, 1, 1, 0, 0, 0);

CREATE TABLE m_live_chart ("music_id" INTEGER, "difficulty" INTEGER, "chart_name" TEXT, "difficulty_star" INTEGER, "type" INTEGER, "resource_type" INTEGER, "resource_num" INTEGER, "category" INTEGER, "category_sub1" INTEGER, "category_sub2" INTEGER, "open_level" INTEGER, "base_exp" INTEGER, "base_money" INTEGER, "event_note_rate" INTEGER, "base_event_point" INTEGER, "reward_card_id0" INTEGER, "reward_card_id1" INTEGER, "reward_card_id2" INTEGER, "reward_card_id3" INTEGER, "reward_card_id4" INTEGER, "reward_card_id5" INTEGER, "livepvp_rate" INTEGER, "start_time" INTEGER, "end_time" INTEGER, "length" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_live_chart VALUES (1, 1, 'm001_1', 1, 1, 1, 10, 1, 0, 0, 1, 10, 100, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 2000000000, 8, 0);
INSERT INTO m_live_chart VALUES (1, 2, 'm001_2', 2, 1, 1, 10, 1, 0, 0, 1, 10, 100, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 2000000000, 8, 0);
INSERT INTO m_live_chart VALUES (1, 3, 'm001_3', 3, 1, 1, 10, 1, 0, 0, 1, 10, 100, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 2000000000, 8, 0);
INSERT INTO m_live_chart VALUES (1, 4, 'm001_4', 4, 1, 1, 10, 1, 0, 0, 1, 10, 100, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 2000000000, 8, 0);

CREATE TABLE m_live_reward ("music_id" INTEGER, "difficulty" INTEGER, "achieve_type" INTEGER, "rank" INTEGER, "border" INTEGER, "reward_type" INTEGER, "reward_num" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_live_reward VALUES (1, 1, 1, 1, 5000, 2, 1, 0);

CREATE TABLE m_live_skill_leader ("live_leader_skill_id" INTEGER, "skill_name" TEXT, "description" TEXT, "type" INTEGER, "effect" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_live_skill_leader VALUES (1, 'Live leader skill 1', 'Live leader skill 1', 1, 10, 0, 0, 0);

CREATE TABLE m_live_skill_member ("live_member_skill_id" INTEGER, "skill_name" TEXT, "description" TEXT, "type" INTEGER, "effect" INTEGER, "invoke_rate" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_live_skill_member VALUES (1, 'Live skill 1', 'Live skill 1', 1, 10, 50, 0, 0, 0);

CREATE TABLE m_login_bonus_detail ("login_bonus_detail_id" INTEGER, "login_bonus_id" INTEGER, "bonus_day" INTEGER, "reward_type" INTEGER, "reward_id" INTEGER, "reward_num" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_login_bonus_detail VALUES (1, 1, 1, 2, 1, 1, 0, 0, 0);
INSERT INTO m_login_bonus_detail VALUES (2, 1, 2, 3, 0, 1000, 0, 0, 0);
INSERT INTO m_login_bonus_detail VALUES (3, 1, 3, 4, 0, 100, 0, 0, 0);

CREATE TABLE m_memory_scenario ("memory_scenario_id" INTEGER, "legend_id" INTEGER, "scenario_no" INTEGER, "scenario_name" TEXT, "open_legend_level" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_memory_scenario VALUES (1, 1, 1, 'Memory 1', 1, 0);

CREATE TABLE m_raid_001_scout ("scout_id" INTEGER, "city_id" INTEGER, "area_id" INTEGER, "city_name" TEXT, "area_name" TEXT, "scout_name" TEXT, "stamina_cost" INTEGER, "min_get_exp" INTEGER, "max_get_exp" INTEGER, "exp_magnification" REAL, "min_get_money" INTEGER, "max_get_money" INTEGER, "money_magnification" REAL, "push_count" INTEGER, "scout_boss_party_id" INTEGER, "play_user_level" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER, "scout_kind" INTEGER);
INSERT INTO m_raid_001_scout VALUES (1, 1, 1, 'City 1', 'Area 1', 'Spot 1', 5, 10, 20, 1.0, 100, 200, 1.0, 5, 1, 1, 0, 0, 0, 3);

CREATE TABLE m_raid_001_scout_drop ("scout_id" INTEGER, "user_type_id" INTEGER, "drop_1_type" INTEGER, "drop_1_id" INTEGER, "drop_2_type" INTEGER, "drop_2_id" INTEGER, "drop_3_type" INTEGER, "drop_3_id" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_raid_001_scout_drop VALUES (1, 1, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_raid_001_scout_drop VALUES (1, 2, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_raid_001_scout_drop VALUES (1, 3, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_raid_001_scout_drop VALUES (1, 4, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_raid_001_scout_drop VALUES (1, 5, 1, 1, 2, 1, 3, 0, 0, 0, 0);

CREATE TABLE m_rarity ("rarity_id" INTEGER, "rarity_name" TEXT, "exp_coefficient" REAL, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_rarity VALUES (1, 'Bronze', 1.0, 0, 0, 0);
INSERT INTO m_rarity VALUES (2, 'BronzeS', 1.0, 0, 0, 0);
INSERT INTO m_rarity VALUES (3, 'Silver', 1.0, 0, 0, 0);
INSERT INTO m_rarity VALUES (4, 'SilverS', 1.0, 0, 0, 0);
INSERT INTO m_rarity VALUES (5, 'Gold', 1.0, 0, 0, 0);
INSERT INTO m_rarity VALUES (6, 'GoldS', 1.0, 0, 0, 0);
INSERT INTO m_rarity VALUES (7, 'Platinum', 1.0, 0, 0, 0);
INSERT INTO m_rarity VALUES (8, 'PlatinumS', 1.0, 0, 0, 0);

CREATE TABLE m_scout ("scout_id" INTEGER, "city_id" INTEGER, "area_id" INTEGER, "city_name" TEXT, "area_name" TEXT, "scout_name" TEXT, "stamina_cost" INTEGER, "min_get_exp" INTEGER, "max_get_exp" INTEGER, "exp_magnification" REAL, "min_get_money" INTEGER, "max_get_money" INTEGER, "money_magnification" REAL, "push_count" INTEGER, "scout_boss_party_id" INTEGER, "play_user_level" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER, "scout_kind" INTEGER);
INSERT INTO m_scout VALUES (1, 1, 1, 'City 1', 'Area 1', 'Spot 1', 5, 10, 20, 1.0, 100, 200, 1.0, 5, 1, 1, 0, 0, 0, 1);
INSERT INTO m_scout VALUES (1000, 1, 1, 'City 1', 'Area 1', 'Spot 1000', 5, 10, 20, 1.0, 100, 200, 1.0, 5, 1, 1, 0, 0, 0, 1);
INSERT INTO m_scout VALUES (10001, 1, 2, 'City 1', 'Area 2', 'Spot 10001', 5, 10, 20, 1.0, 100, 200, 1.0, 5, 1, 1, 0, 0, 0, 1);
INSERT INTO m_scout VALUES (3, 3, 1, 'City 3', 'Area 1', 'Spot 3', 5, 10, 20, 1.0, 100, 200, 1.0, 5, 1, 1, 0, 0, 0, 1);

CREATE TABLE m_scout_anime_line ("id" INTEGER, "name" TEXT, "bottom_y" INTEGER, "scale" REAL, "is_midair" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_scout_anime_line VALUES (1, 'Line 1', 0, 1.0, 0, 0, 0, 0);

CREATE TABLE m_scout_anime_pict ("id" INTEGER, "name" TEXT, "image_name" TEXT, "step_frame" INTEGER, "min_speed" REAL, "max_speed" REAL, "is_in_midair" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_scout_anime_pict VALUES (1, 'Pict 1', 'scout_pict_001', 10, 1.0, 2.0, 0, 0, 0, 0);

CREATE TABLE m_scout_boss ("scout_boss_party_id" INTEGER, "boss_id" INTEGER, "boss_name" TEXT, "hp" INTEGER, "atk" INTEGER, "card_type_id" INTEGER, "member_skill_id" INTEGER, "leader_skill_id" INTEGER, "unit_group" INTEGER, "unit_position" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_scout_boss VALUES (1, 1, 'Boss 1', 100, 10, 1, 1, 1, 1, 1, 0, 0, 0);

CREATE TABLE m_scout_drop ("scout_id" INTEGER, "user_type_id" INTEGER, "drop_1_type" INTEGER, "drop_1_id" INTEGER, "drop_2_type" INTEGER, "drop_2_id" INTEGER, "drop_3_type" INTEGER, "drop_3_id" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_scout_drop VALUES (1, 1, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (1, 2, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (1, 3, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (1, 4, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (1, 5, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (3, 1, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (3, 2, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (3, 3, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (3, 4, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (3, 5, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (1000, 1, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (1000, 2, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (1000, 3, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (1000, 4, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (1000, 5, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (10001, 1, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (10001, 2, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (10001, 3, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (10001, 4, 1, 1, 2, 1, 3, 0, 0, 0, 0);
INSERT INTO m_scout_drop VALUES (10001, 5, 1, 1, 2, 1, 3, 0, 0, 0, 0);

CREATE TABLE m_scout_episode ("scout_episode_id" INTEGER, "episode_number" TEXT, "episode_name" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_scout_episode VALUES (1, '1', 'Episode 1', 0, 0, 0);

CREATE TABLE m_scout_map_icon ("city_id" INTEGER, "city_name" TEXT, "scout_kind" INTEGER, "coordinate_x" INTEGER, "coordinate_y" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_scout_map_icon VALUES (1, 'City 1', 1, 0, 0, 0);
INSERT INTO m_scout_map_icon VALUES (2, 'City 2', 4, 0, 0, 0);
INSERT INTO m_scout_map_icon VALUES (3, 'City 3', 1, 0, 0, 0);

CREATE TABLE m_scout_message ("scout_message_id" INTEGER, "scout_id" INTEGER, "message" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_scout_message VALUES (1, 1, 'Scout message 1', 0, 0, 0);

CREATE TABLE m_scout_scenario ("scout_scenario_id" INTEGER, "scenario_number" TEXT, "scenario_name" TEXT, "episode_id" INTEGER, "chapter_id" INTEGER, "city_id" INTEGER, "area_id" INTEGER, "scenario_type" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_scout_scenario VALUES (1, '1-1', 'Scenario 1', 1, 1, 1, 1, 1, 0, 0, 0);
INSERT INTO m_scout_scenario VALUES (2, '1-2', 'Scenario 2', 1, 1, 1, 1, 2, 0, 0, 0);
INSERT INTO m_scout_scenario VALUES (3, '1-3', 'Scenario 3', 1, 1, 1, 1, 3, 0, 0, 0);
INSERT INTO m_scout_scenario VALUES (4, '2-1', 'Scenario 4', 2, 2, 3, 1, 1, 0, 0, 0);

CREATE TABLE m_scout_setting ("city_id" INTEGER, "area_id" INTEGER, "bg_image_name" TEXT, "bgm_sound_name" TEXT, "anime_pict_max_count" INTEGER, "anime_pict_repop_rate" REAL, "anime_line_ids" TEXT, "anime_pict_ids" TEXT, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_scout_setting VALUES (1, 1, 'bg_scout_001', 'bgm_scout_001', 1, 1.0, '1', '1', 0, 0, 0);
INSERT INTO m_scout_setting VALUES (1, 2, 'bg_scout_001', 'bgm_scout_001', 1, 1.0, '1', '1', 0, 0, 0);
INSERT INTO m_scout_setting VALUES (3, 1, 'bg_scout_001', 'bgm_scout_001', 1, 1.0, '1', '1', 0, 0, 0);

CREATE TABLE m_set_item ("set_item_id" INTEGER, "set_item_name" TEXT, "description" TEXT, "price" INTEGER, "banner_image_path" TEXT, "menu_image_path" TEXT, "url" TEXT, "condition_type" INTEGER, "condition1" INTEGER, "condition2" INTEGER, "limit_num" INTEGER, "start_time" INTEGER, "end_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_set_item VALUES (1, 'Set 1', 'Set 1', 10, '', '', '', 0, 0, 0, 1, 0, 2000000000, 0);

CREATE TABLE m_shop_item ("shop_item_id" INTEGER, "shop_category" INTEGER, "sale_type" INTEGER, "item_id" INTEGER, "shop_item_name" TEXT, "description" TEXT, "price_type" INTEGER, "price" INTEGER, "priority" INTEGER, "start_time" INTEGER, "end_time" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_shop_item VALUES (1, 1, 1, 1, 'Item 1', 'Item 1', 1, 10, 1, 0, 2000000000, 0, 0, 0);
INSERT INTO m_shop_item VALUES (2, 1, 1, 2, 'Item 2', 'Item 2', 1, 10, 2, 0, 2000000000, 0, 0, 0);

CREATE TABLE m_shop_item_detail ("shop_item_detail_id" INTEGER, "shop_item_id" INTEGER, "sale_item_name" TEXT, "description" TEXT, "price" INTEGER, "sale_num" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_shop_item_detail VALUES (1, 1, 'Item 1', 'Item 1', 10, 1, 0, 0, 0);
INSERT INTO m_shop_item_detail VALUES (2, 2, 'Item 2', 'Item 2', 10, 1, 0, 0, 0);
INSERT INTO m_shop_item_detail VALUES (3, 1, 'Item 1 x10', 'Item 1 x10', 90, 10, 0, 0, 0);

CREATE TABLE m_skill_leader ("leader_skill_id" INTEGER, "skill_name" TEXT, "description" TEXT, "effect" INTEGER, "effect_param" INTEGER, "effect_target" INTEGER, "effect_range" INTEGER, "effect_limit" INTEGER, "turn_lag" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_skill_leader VALUES (1, 'Leader skill 1', 'Leader skill 1', 1, 10, 1, 1, 1, 0, 0, 0, 0);

CREATE TABLE m_skill_member ("member_skill_id" INTEGER, "skill_name" TEXT, "description" TEXT, "effect" INTEGER, "effect_param" INTEGER, "effect_target" INTEGER, "effect_range" INTEGER, "effect_limit" INTEGER, "trigger_turn" INTEGER, "trigger_action" INTEGER, "trigger_action_param" INTEGER, "turn_lag" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_skill_member VALUES (1, 'Skill 1', 'Skill 1', 1, 10, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0);

CREATE TABLE m_solo_music ("solo_music_id" INTEGER, "difficulty" INTEGER, "music_name" TEXT, "composer_name" TEXT, "bpm" INTEGER, "difficulty_star" INTEGER, "highest_score" INTEGER, "use_ticket_id" INTEGER, "use_ticket_num" INTEGER, "base_fan" INTEGER, "base_intimate" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_solo_music VALUES (1, 1, 'Music 1', '', 120, 1, 0, 3, 1, 10, 1, 0, 0, 0);

CREATE TABLE m_studio_rank ("studio_rank" INTEGER, "necessary_exp" INTEGER, "accumulate_exp" INTEGER, "max_card_num" INTEGER, "max_dormitory_card_num" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_studio_rank VALUES (1, 100, 0, 100, 100, 0, 0, 0);

CREATE TABLE m_user_level ("level" INTEGER, "necessary_exp" INTEGER, "accumulate_exp" INTEGER, "max_friend_num" INTEGER, "create_time" INTEGER, "update_time" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_user_level VALUES (1, 100, 0, 20, 0, 0, 0);
INSERT INTO m_user_level VALUES (2, 200, 100, 20, 0, 0, 0);
INSERT INTO m_user_level VALUES (3, 300, 300, 20, 0, 0, 0);
INSERT INTO m_user_level VALUES (4, 400, 600, 20, 0, 0, 0);
INSERT INTO m_user_level VALUES (5, 500, 1000, 20, 0, 0, 0);
INSERT INTO m_user_level VALUES (6, 600, 1500, 20, 0, 0, 0);
INSERT INTO m_user_level VALUES (7, 700, 2100, 20, 0, 0, 0);
INSERT INTO m_user_level VALUES (8, 800, 2800, 20, 0, 0, 0);
INSERT INTO m_user_level VALUES (9, 900, 3600, 20, 0, 0, 0);
INSERT INTO m_user_level VALUES (10, 1000, 4500, 20, 0, 0, 0);

CREATE TABLE m_voice_download ("type" INTEGER, "id" INTEGER, "size" INTEGER, "minutes_wifi" INTEGER, "minutes_3g" INTEGER, "delete_flg" INTEGER);
INSERT INTO m_voice_download VALUES (1, 0, 1024, 1, 1, 0);
INSERT INTO m_voice_download VALUES (3, 1, 1024, 1, 1, 0);

COMMIT;
