-- The game's static data: schema and rows of every RV3_ table, built into the SQLite database at load.

-- Strings table, string enums, languages, nations, word filter, tips,
-- scenarios, global weights, attendance and achievements, and their English strings (ids 40000-49999).

-- Strings by ID and Language (the engine's SystemLanguage number: English 10, Korean 23); rows in English only.
CREATE TABLE RV3_StringTable (ID INTEGER, Language INTEGER, Desc TEXT);

-- Texts looked up by a string key: chapter names ("Chapter" + number), enum names (GameManager.GetEnumString).
CREATE TABLE RV3_StringEnumTable (ID TEXT, Desc TEXT);
INSERT INTO RV3_StringEnumTable VALUES ('Chapter1', 'Town Alley Rookies');
INSERT INTO RV3_StringEnumTable VALUES ('Chapter2', 'Supermarket Sprint');
INSERT INTO RV3_StringEnumTable VALUES ('Chapter3', 'Mountain Pass');
-- eOpenSystem (level-up rewards)
INSERT INTO RV3_StringEnumTable VALUES ('Customize', 'Customize unlocked');
INSERT INTO RV3_StringEnumTable VALUES ('LimitMode', 'Limit Mode unlocked');
INSERT INTO RV3_StringEnumTable VALUES ('WGP', 'World Grand Prix unlocked');
INSERT INTO RV3_StringEnumTable VALUES ('Multiplay', 'Multiplayer unlocked');
-- NetworkManager.HttpResult names shown by UIManager.OpenErrorPopup
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_ENOUGH_BP', 'You do not have enough BP.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_ENOUGH_BATTERY', 'You do not have enough battery.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_ENOUGH_VEHICLE_CONDITION_TO_CAMPAIGN', 'Your car does not meet the condition of this stage.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_ENTER_CAMPAING_LEVEL', 'Your level is too low for this stage.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NETWORK', 'Could not reach the server. Please check your connection.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_INVALID_REQUEST', 'The request could not be processed.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_FOUND_USER', 'No account was found.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_PASSWORD_FAIL', 'The password is not valid.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_DUPLICATED_ID', 'This account is already registered.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_DUPLICATED_NICKNAME', 'This name is already taken.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_ENOUGH_GOLD', 'You do not have enough coins.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_ENOUGH_GEM', 'You do not have enough gems.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_ENOUGH_TICKET', 'You do not have enough tickets.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_ENOUGH_MATERIAL', 'You do not have enough materials.');
INSERT INTO RV3_StringEnumTable VALUES ('HTTP_RESULT_DUPLICATED_ORDER_ID', 'This purchase has already been processed.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_INVALID_TOKEN', 'The purchase could not be verified.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_SOLD_OUT', 'This item is sold out.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_ENOUGH_REFRESH', 'You have no refreshes left today.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_OPEN_STAGE', 'This stage is not open yet.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_MAX_LEVEL', 'This is already at the maximum level.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_NOT_HAVE_CAR', 'You do not own this car.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_ALREADY_HAVE_CAR', 'You already own this car.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_INVALID_COUPON', 'This coupon code is not valid.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_USED_COUPON', 'This coupon has already been used.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_ALREADY_BIND', 'This account is already linked.');
INSERT INTO RV3_StringEnumTable VALUES ('ERR_FREE_DRAW_NOT_READY', 'The free draw is not ready yet.');
-- eMapNameType and eDirectionType (RV3_TrackTable.MapName / Direction)
INSERT INTO RV3_StringEnumTable VALUES ('TownAlley', 'Town Alley');
INSERT INTO RV3_StringEnumTable VALUES ('TownAlleySunset', 'Town Alley Sunset');
INSERT INTO RV3_StringEnumTable VALUES ('Mart', 'Supermarket');
INSERT INTO RV3_StringEnumTable VALUES ('Mountain', 'Mountain');
INSERT INTO RV3_StringEnumTable VALUES ('Normal', 'Normal');
INSERT INTO RV3_StringEnumTable VALUES ('Reverse', 'Reverse');

-- Languages by SystemLanguage number; Alpha2 is eLanguageType (KR 0, EN 1).
CREATE TABLE RV3_LanguageTable (ID INTEGER, Alpha2 INTEGER, LanguageName TEXT);
INSERT INTO RV3_LanguageTable VALUES (10, 1, 'English');
INSERT INTO RV3_LanguageTable VALUES (23, 0, 'Korean');

-- Nations by eNationType (KOR 0, USA 1, GBR 2, JPN 3, CHN 4, TWN 5, DEU 6, FRA 7, CAN 8, AUS 9).
CREATE TABLE RV3_NationTable (ID INTEGER, NationName TEXT);
INSERT INTO RV3_NationTable VALUES (0, 'Korea');
INSERT INTO RV3_NationTable VALUES (1, 'United States');
INSERT INTO RV3_NationTable VALUES (2, 'United Kingdom');
INSERT INTO RV3_NationTable VALUES (3, 'Japan');
INSERT INTO RV3_NationTable VALUES (4, 'China');
INSERT INTO RV3_NationTable VALUES (5, 'Taiwan');
INSERT INTO RV3_NationTable VALUES (6, 'Germany');
INSERT INTO RV3_NationTable VALUES (7, 'France');
INSERT INTO RV3_NationTable VALUES (8, 'Canada');
INSERT INTO RV3_NationTable VALUES (9, 'Australia');

-- Words a nickname may not contain (case-sensitive substring match).
CREATE TABLE RV3_FilterLanguage (ID INTEGER, FilterLanguage TEXT);
INSERT INTO RV3_FilterLanguage VALUES (1, 'admin');
INSERT INTO RV3_FilterLanguage VALUES (2, 'Admin');
INSERT INTO RV3_FilterLanguage VALUES (3, 'moderator');
INSERT INTO RV3_FilterLanguage VALUES (4, 'fuck');
INSERT INTO RV3_FilterLanguage VALUES (5, 'shit');

-- Loading tips: string ids.
CREATE TABLE RV3_TipTable (ID INTEGER, TipStringID INTEGER);
INSERT INTO RV3_TipTable VALUES (1, 40101);
INSERT INTO RV3_TipTable VALUES (2, 40102);
INSERT INTO RV3_TipTable VALUES (3, 40103);
INSERT INTO RV3_TipTable VALUES (4, 40104);
INSERT INTO RV3_TipTable VALUES (5, 40105);

-- Scenario talk steps by scenario ID and Step (from 1). CharName is eCharName (Kate 0, Max 1, Doc 2).
-- NickName 1: Talk has {0} for the player's nickname. The new-car guide (1001) has {0} car name, {1} body type.
CREATE TABLE RV3_ScenarioTable (ID INTEGER, Step INTEGER, CharName INTEGER, NickName INTEGER, Talk TEXT);
-- 1: lobby, chapter 1 stage 1 (ends with the mode select hint)
INSERT INTO RV3_ScenarioTable VALUES (1, 1, 0, 1, 'Welcome to the team, {0}! I am Kate, your crew chief.');
INSERT INTO RV3_ScenarioTable VALUES (1, 2, 2, 0, 'Doc here. I keep your car in one piece. Try not to make that hard.');
INSERT INTO RV3_ScenarioTable VALUES (1, 3, 0, 0, 'Your first races wait in the campaign. Tap Mode Select to begin!');
-- 2: chapter select, chapter 1 stage 1
INSERT INTO RV3_ScenarioTable VALUES (2, 1, 0, 0, 'Chapter 1 starts in the town alleys. Win races to open the next stages.');
INSERT INTO RV3_ScenarioTable VALUES (2, 2, 0, 1, 'Clear every stage and the next chapter opens. Good luck, {0}!');
-- 3: lobby, chapter 1 stage 5
INSERT INTO RV3_ScenarioTable VALUES (3, 1, 1, 0, 'So you are the new racer everyone talks about. I am Max.');
INSERT INTO RV3_ScenarioTable VALUES (3, 2, 1, 1, 'Beat me at the end of this chapter, {0}, if you can.');
-- 4: lobby, chapter 2 stage 1
INSERT INTO RV3_ScenarioTable VALUES (4, 1, 0, 0, 'You beat Max! The supermarket league has heard of you.');
INSERT INTO RV3_ScenarioTable VALUES (4, 2, 2, 0, 'Faster tracks ahead. Upgrade your parts before you go.');
-- 5: chapter select, chapter 2 stage 1
INSERT INTO RV3_ScenarioTable VALUES (5, 1, 0, 0, 'Chapter 2: narrow supermarket aisles and sharp turns. Watch your handling.');
-- 6: chapter select, chapter 3 stage 1
INSERT INTO RV3_ScenarioTable VALUES (6, 1, 0, 0, 'Chapter 3: the mountain pass. Mind the cliffs!');
INSERT INTO RV3_ScenarioTable VALUES (6, 2, 1, 0, 'This time I will not lose.');
-- 101..104: level-up scenarios (levels 2, 3, 5, 7: Customize, Limit, WGP, Multiplay open)
INSERT INTO RV3_ScenarioTable VALUES (101, 1, 0, 1, 'Level up, {0}! You can now customize your car.');
INSERT INTO RV3_ScenarioTable VALUES (101, 2, 2, 0, 'Pick decals and parts in the Customize screen to stand out.');
INSERT INTO RV3_ScenarioTable VALUES (102, 1, 0, 0, 'Limit Mode is open: race with the cars of each group.');
INSERT INTO RV3_ScenarioTable VALUES (102, 2, 1, 1, 'See you there, {0}.');
INSERT INTO RV3_ScenarioTable VALUES (103, 1, 0, 1, 'The World Grand Prix is open, {0}! Race for the best time of the day.');
INSERT INTO RV3_ScenarioTable VALUES (104, 1, 1, 0, 'Multiplayer is open. Now you can race real rivals.');
-- 1001..1005: guides (read at step 1)
INSERT INTO RV3_ScenarioTable VALUES (1001, 1, 2, 0, 'A new car! The {0} joins your garage. It is a fine {1}.');
INSERT INTO RV3_ScenarioTable VALUES (1002, 1, 2, 1, '{0}, stronger parts make a faster car. Let us visit the upgrade shop.');
INSERT INTO RV3_ScenarioTable VALUES (1003, 1, 0, 0, 'You have a free draw of exclusive items. Go and try your luck!');
INSERT INTO RV3_ScenarioTable VALUES (1004, 1, 0, 1, '{0}, clear daily missions for extra rewards every day.');
INSERT INTO RV3_ScenarioTable VALUES (1005, 1, 0, 0, 'Link your account so you never lose your progress.');

-- Scenario to play at a chapter, stage and eScenarioPosition (Lobby 0, Chapter 1).
CREATE TABLE RV3_ScenarioChapterTable (Chapter INTEGER, Stage INTEGER, Position INTEGER, ScenarioID INTEGER);
INSERT INTO RV3_ScenarioChapterTable VALUES (1, 1, 0, 1);
INSERT INTO RV3_ScenarioChapterTable VALUES (1, 1, 1, 2);
INSERT INTO RV3_ScenarioChapterTable VALUES (1, 5, 0, 3);
INSERT INTO RV3_ScenarioChapterTable VALUES (2, 1, 0, 4);
INSERT INTO RV3_ScenarioChapterTable VALUES (2, 1, 1, 5);
INSERT INTO RV3_ScenarioChapterTable VALUES (3, 1, 1, 6);

-- Scenario to play on reaching a user level (ID = level).
CREATE TABLE RV3_ScenarioLevelTable (ID INTEGER, ScenarioID INTEGER);
INSERT INTO RV3_ScenarioLevelTable VALUES (2, 101);
INSERT INTO RV3_ScenarioLevelTable VALUES (3, 102);
INSERT INTO RV3_ScenarioLevelTable VALUES (5, 103);
INSERT INTO RV3_ScenarioLevelTable VALUES (7, 104);

-- Global weights by id (the constants class names them).
CREATE TABLE RV3_GlobalWeightTable_REAL (ID INTEGER, Value REAL);
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (1, 0.5); -- RaceAssistanceAngleRate
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (2, 1.0); -- RaceAssistanceDelayTime
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (3, 10.0); -- TiltMinAngle
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (4, 35.0); -- TiltMaxAngle
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (5, 90.0); -- WheelControlMaxAngleReal
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (6, 100.0); -- SlidingControlMaxPixel
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (7, 5.0); -- ReturnToCenterSpeed
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (8, 20.0); -- TopSpeedMin
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (9, 80.0); -- TopSpeedMax
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (10, 0.5); -- AccelerationMin
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (11, 3.0); -- AccelerationMax
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (12, 0.5); -- HandlingMin
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (13, 3.0); -- HandlingMax
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (14, 1.0); -- NitroMin
INSERT INTO RV3_GlobalWeightTable_REAL VALUES (15, 10.0); -- NitroMax

CREATE TABLE RV3_GlobalWeightTable_INT (ID INTEGER, Value INTEGER);
INSERT INTO RV3_GlobalWeightTable_INT VALUES (1, 3); -- CampaignChapterCount
INSERT INTO RV3_GlobalWeightTable_INT VALUES (2, 10); -- StageCount
INSERT INTO RV3_GlobalWeightTable_INT VALUES (3, 10); -- PartsMaxLevel
INSERT INTO RV3_GlobalWeightTable_INT VALUES (4, 5); -- VipMaxLevel
INSERT INTO RV3_GlobalWeightTable_INT VALUES (5, 100); -- AccountCreateBonus (gems)
INSERT INTO RV3_GlobalWeightTable_INT VALUES (6, 10); -- SecondLotteryCost (gems)
-- read by the server stand-in only
INSERT INTO RV3_GlobalWeightTable_INT VALUES (101, 5); -- BatteryMax
INSERT INTO RV3_GlobalWeightTable_INT VALUES (102, 600); -- BatteryChargeSeconds
INSERT INTO RV3_GlobalWeightTable_INT VALUES (103, 5); -- TicketMax
INSERT INTO RV3_GlobalWeightTable_INT VALUES (104, 1800); -- TicketChargeSeconds
INSERT INTO RV3_GlobalWeightTable_INT VALUES (105, 5); -- TokenMax
INSERT INTO RV3_GlobalWeightTable_INT VALUES (106, 3600); -- TokenChargeSeconds
INSERT INTO RV3_GlobalWeightTable_INT VALUES (107, 20); -- ShopRefreshPrice (gems)
INSERT INTO RV3_GlobalWeightTable_INT VALUES (108, 10800); -- ShopRestockSeconds

CREATE TABLE RV3_GlobalWeightTable_TEXT (ID INTEGER, Value TEXT);
INSERT INTO RV3_GlobalWeightTable_TEXT VALUES (1, 'https://play.google.com/store/apps/details?id=com.dorsaren.revolt3'); -- StoreURL

-- Daily attendance rewards, ID = day 1..30. RewardType is eAttendanceRewardType (Coin 0, Gem 1, BP 2, Item 3);
-- RewardIndex is the item id for Item; VIPDoubleLevel: the VIP level from which the reward is doubled (0 = never).
CREATE TABLE RV3_AttendanceTable (ID INTEGER, RewardType INTEGER, RewardIndex INTEGER, RewardValue REAL, RewardIcon TEXT, VIPDoubleLevel INTEGER);
INSERT INTO RV3_AttendanceTable VALUES (1, 0, 0, 1000, 'icon_big-coins', 1);
INSERT INTO RV3_AttendanceTable VALUES (2, 3, 5001, 2, 'mat_iron_1', 0);
INSERT INTO RV3_AttendanceTable VALUES (3, 0, 0, 1500, 'icon_big-coins', 1);
INSERT INTO RV3_AttendanceTable VALUES (4, 2, 0, 50, 'icon_big-battle-points', 0);
INSERT INTO RV3_AttendanceTable VALUES (5, 1, 0, 10, 'icon_big-gems', 2);
INSERT INTO RV3_AttendanceTable VALUES (6, 3, 5004, 2, 'mat_gum_1', 0);
INSERT INTO RV3_AttendanceTable VALUES (7, 0, 0, 2000, 'icon_big-coins', 1);
INSERT INTO RV3_AttendanceTable VALUES (8, 3, 5007, 2, 'mat_carbon_1', 0);
INSERT INTO RV3_AttendanceTable VALUES (9, 0, 0, 2000, 'icon_big-coins', 1);
INSERT INTO RV3_AttendanceTable VALUES (10, 1, 0, 20, 'icon_big-gems', 2);
INSERT INTO RV3_AttendanceTable VALUES (11, 3, 5010, 2, 'mat_plastic_1', 0);
INSERT INTO RV3_AttendanceTable VALUES (12, 0, 0, 2500, 'icon_big-coins', 1);
INSERT INTO RV3_AttendanceTable VALUES (13, 2, 0, 100, 'icon_big-battle-points', 0);
INSERT INTO RV3_AttendanceTable VALUES (14, 3, 5013, 2, 'mat_titanium_1', 0);
INSERT INTO RV3_AttendanceTable VALUES (15, 1, 0, 30, 'icon_big-gems', 2);
INSERT INTO RV3_AttendanceTable VALUES (16, 0, 0, 3000, 'icon_big-coins', 1);
INSERT INTO RV3_AttendanceTable VALUES (17, 3, 5002, 2, 'mat_iron_2', 0);
INSERT INTO RV3_AttendanceTable VALUES (18, 0, 0, 3000, 'icon_big-coins', 1);
INSERT INTO RV3_AttendanceTable VALUES (19, 2, 0, 150, 'icon_big-battle-points', 0);
INSERT INTO RV3_AttendanceTable VALUES (20, 1, 0, 40, 'icon_big-gems', 2);
INSERT INTO RV3_AttendanceTable VALUES (21, 3, 5005, 2, 'mat_gum_2', 0);
INSERT INTO RV3_AttendanceTable VALUES (22, 0, 0, 3500, 'icon_big-coins', 1);
INSERT INTO RV3_AttendanceTable VALUES (23, 3, 5008, 2, 'mat_carbon_2', 0);
INSERT INTO RV3_AttendanceTable VALUES (24, 0, 0, 4000, 'icon_big-coins', 1);
INSERT INTO RV3_AttendanceTable VALUES (25, 1, 0, 50, 'icon_big-gems', 2);
INSERT INTO RV3_AttendanceTable VALUES (26, 3, 5011, 2, 'mat_plastic_2', 0);
INSERT INTO RV3_AttendanceTable VALUES (27, 2, 0, 200, 'icon_big-battle-points', 0);
INSERT INTO RV3_AttendanceTable VALUES (28, 3, 5014, 2, 'mat_titanium_2', 0);
INSERT INTO RV3_AttendanceTable VALUES (29, 0, 0, 5000, 'icon_big-coins', 1);
INSERT INTO RV3_AttendanceTable VALUES (30, 1, 0, 100, 'icon_big-gems', 2);

-- Achievements reported to the native game service. AchieveType is eAchieveType (Level 0, Car 1);
-- AchieveCount is the user level or owned car count that clears it; AchieveName is a string id.
CREATE TABLE RV3_AchieveTable (ID INTEGER, Desc TEXT, AchieveType INTEGER, AchieveID TEXT, AchieveCount INTEGER, AchieveLevel INTEGER, AchieveExp INTEGER, AchieveName INTEGER);
INSERT INTO RV3_AchieveTable VALUES (1, 'Reach level 5', 0, 'achievement_level_5', 5, 1, 10, 40001);
INSERT INTO RV3_AchieveTable VALUES (2, 'Reach level 10', 0, 'achievement_level_10', 10, 2, 20, 40002);
INSERT INTO RV3_AchieveTable VALUES (3, 'Reach level 20', 0, 'achievement_level_20', 20, 3, 40, 40003);
INSERT INTO RV3_AchieveTable VALUES (4, 'Own 3 cars', 1, 'achievement_car_3', 3, 1, 10, 40004);
INSERT INTO RV3_AchieveTable VALUES (5, 'Own 5 cars', 1, 'achievement_car_5', 5, 2, 20, 40005);
INSERT INTO RV3_AchieveTable VALUES (6, 'Own 10 cars', 1, 'achievement_car_10', 10, 3, 40, 40006);

-- English strings of the ids above.
INSERT INTO RV3_StringTable VALUES (40001, 10, 'Rising Star');
INSERT INTO RV3_StringTable VALUES (40002, 10, 'Seasoned Racer');
INSERT INTO RV3_StringTable VALUES (40003, 10, 'Track Legend');
INSERT INTO RV3_StringTable VALUES (40004, 10, 'Collector');
INSERT INTO RV3_StringTable VALUES (40005, 10, 'Car Enthusiast');
INSERT INTO RV3_StringTable VALUES (40006, 10, 'Full Garage');
INSERT INTO RV3_StringTable VALUES (40101, 10, 'Tip: Fill the nitro gauge by driving and use it on long straights.');
INSERT INTO RV3_StringTable VALUES (40102, 10, 'Tip: Upgrade your parts in the garage to raise your RC score.');
INSERT INTO RV3_StringTable VALUES (40103, 10, 'Tip: Battery refills over time. Check back later for more races.');
INSERT INTO RV3_StringTable VALUES (40104, 10, 'Tip: Collect car kits to build new cars.');
INSERT INTO RV3_StringTable VALUES (40105, 10, 'Tip: Tap the screen at the start for a start boost.');

-- Tracks, campaign and limit stages, limit groups, modes, WGP and
-- multiplayer rewards, nitro charge steps, daily challenges, user level-ups, AI car groups,
-- AI settings and AI item-use probabilities, and their English strings (ids 30000-39999).
-- Enum columns are stored as the enum's number (see src/MyData/Data/e*.cs).

-- Tracks: MapName eMapNameType (TownAlley 0, TownAlleySunset 1, Mart 2, Mountain 3), Direction eDirectionType
-- (Normal 0, Reverse 1), TrackLength eTrackLengthType (Short 0, Middle 1, Long 2), TrackType eTrackType (Onroad 0, Offroad 1).
CREATE TABLE RV3_TrackTable (ID INTEGER, MapName INTEGER, Direction INTEGER, TrackLength INTEGER, TrackType INTEGER, TrackImage TEXT, MinimapImageWidth REAL, MinimapImageHeight REAL);
INSERT INTO RV3_TrackTable VALUES (101, 0, 0, 0, 0, 'track_101', 256.0, 256.0);
INSERT INTO RV3_TrackTable VALUES (102, 0, 1, 1, 0, 'track_102', 256.0, 256.0);
INSERT INTO RV3_TrackTable VALUES (103, 1, 0, 1, 0, 'track_103', 256.0, 256.0);
INSERT INTO RV3_TrackTable VALUES (104, 1, 1, 2, 0, 'track_104', 256.0, 256.0);
INSERT INTO RV3_TrackTable VALUES (105, 2, 0, 0, 0, 'track_105', 256.0, 256.0);
INSERT INTO RV3_TrackTable VALUES (106, 2, 1, 2, 0, 'track_106', 256.0, 256.0);
INSERT INTO RV3_TrackTable VALUES (201, 3, 0, 0, 1, 'track_201', 256.0, 256.0);
INSERT INTO RV3_TrackTable VALUES (202, 3, 1, 1, 1, 'track_202', 256.0, 256.0);
INSERT INTO RV3_TrackTable VALUES (203, 3, 0, 2, 1, 'track_203', 256.0, 256.0);

-- AI settings: 101-104 onroad, 201-204 buggy, 301-304 monster (easy, normal, hard, boss); CarManager uses
-- 101/201/301 as the defaults. AINation is eNationType, AIName a string id.
CREATE TABLE RV3_AICarSettingTable (ID INTEGER, Desc TEXT, AINation INTEGER, AIName INTEGER, AICarDriftUseRate INTEGER, AICarNitroUseRate INTEGER, AICarItem1GroupLevel INTEGER, AICarItem2GroupLevel INTEGER, AICarItem3GroupLevel INTEGER, AICarFrontCrashArea REAL, AICarCrashAvoidDistance REAL, AICarCrashAvoidSpeedRate REAL, AICarWrongWayFlipTime REAL, AICarCrashStopFlipTime REAL);
INSERT INTO RV3_AICarSettingTable VALUES (101, 'Onroad easy', 1, 30201, 25, 25, 1, 1, 1, 2.0, 9.0, 0.85, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (102, 'Onroad normal', 2, 30202, 40, 40, 2, 2, 2, 2.0, 10.0, 0.8, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (103, 'Onroad hard', 3, 30203, 55, 55, 3, 3, 3, 2.0, 11.0, 0.75, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (104, 'Onroad boss', 0, 30204, 70, 70, 3, 3, 3, 2.0, 12.0, 0.7, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (201, 'Buggy easy', 9, 30205, 25, 25, 1, 1, 1, 2.0, 9.0, 0.85, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (202, 'Buggy normal', 8, 30206, 40, 40, 2, 2, 2, 2.0, 10.0, 0.8, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (203, 'Buggy hard', 6, 30207, 55, 55, 3, 3, 3, 2.0, 11.0, 0.75, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (204, 'Buggy boss', 7, 30208, 70, 70, 3, 3, 3, 2.0, 12.0, 0.7, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (301, 'Monster easy', 4, 30209, 25, 25, 1, 1, 1, 2.0, 9.0, 0.85, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (302, 'Monster normal', 5, 30210, 40, 40, 2, 2, 2, 2.0, 10.0, 0.8, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (303, 'Monster hard', 1, 30211, 55, 55, 3, 3, 3, 2.0, 11.0, 0.75, 3.0, 4.0);
INSERT INTO RV3_AICarSettingTable VALUES (304, 'Monster boss', 0, 30212, 70, 70, 3, 3, 3, 2.0, 12.0, 0.7, 3.0, 4.0);

-- AI item-use probabilities (AICarGroupTable.AIItemSetting*): 1 easy, 2 normal, 3 hard.
CREATE TABLE RV3_AIItemUseProbTable (ID INTEGER, Desc TEXT, CoolTime REAL, FireworkUserTargetRate REAL, FireworkAITargetRate REAL, FireworkNonTargetRate REAL, WaterbombUserTargetRate REAL, WaterbombAITargetRate REAL, WaterbombNonTargetRate REAL, StarRate REAL, PowerRocketUserTargetRate REAL, PowerRocketAITargetRate REAL, PowerRocketNonTargetRate REAL, ShockwaveRate REAL, ElectropulseRate REAL, IceBulletRate REAL, MagneticBombRate REAL, ButterRate REAL, ShieldRate REAL, SuperBoosterRate REAL, NitroRate REAL);
INSERT INTO RV3_AIItemUseProbTable VALUES (1, 'Easy', 6.0, 0.2, 0.1, 0.06, 0.2, 0.1, 0.06, 0.16, 0.2, 0.1, 0.06, 0.12, 0.12, 0.12, 0.12, 0.12, 0.14, 0.16, 0.2);
INSERT INTO RV3_AIItemUseProbTable VALUES (2, 'Normal', 4.0, 0.4, 0.2, 0.12, 0.4, 0.2, 0.12, 0.32, 0.4, 0.2, 0.12, 0.24, 0.24, 0.24, 0.24, 0.24, 0.28, 0.32, 0.4);
INSERT INTO RV3_AIItemUseProbTable VALUES (3, 'Hard', 2.5, 0.6, 0.3, 0.18, 0.6, 0.3, 0.18, 0.48, 0.6, 0.3, 0.18, 0.36, 0.36, 0.36, 0.36, 0.36, 0.42, 0.48, 0.6);

-- AI car groups: 1 tutorial, chapter c: c1 onroad, c2 offroad, c3 middle boss, c4 boss (slot 1 is the boss),
-- 41/42 limit onroad/offroad, 51-53 WGP D/C/B. Joints are RV3_CarJointTable ids.
CREATE TABLE RV3_AICarGroupTable (ID INTEGER, AICarCount INTEGER, AICarPartsJoint1 INTEGER, AICarSetting1 INTEGER, AIItemSetting1 INTEGER, AICarPartsJoint2 INTEGER, AICarSetting2 INTEGER, AIItemSetting2 INTEGER, AICarPartsJoint3 INTEGER, AICarSetting3 INTEGER, AIItemSetting3 INTEGER, AICarPartsJoint4 INTEGER, AICarSetting4 INTEGER, AIItemSetting4 INTEGER, AICarPartsJoint5 INTEGER, AICarSetting5 INTEGER, AIItemSetting5 INTEGER, AICarPartsJoint6 INTEGER, AICarSetting6 INTEGER, AIItemSetting6 INTEGER, AICarPartsJoint7 INTEGER, AICarSetting7 INTEGER, AIItemSetting7 INTEGER, AICarPartsJoint8 INTEGER, AICarSetting8 INTEGER, AIItemSetting8 INTEGER, AICarPartsJoint9 INTEGER, AICarSetting9 INTEGER, AIItemSetting9 INTEGER);
INSERT INTO RV3_AICarGroupTable VALUES (1, 4, 1102, 101, 1, 1105, 301, 1, 1107, 201, 1, 1101, 101, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- tutorial: slot 4 is the player (LoadTutorialCar)
INSERT INTO RV3_AICarGroupTable VALUES (11, 3, 1101, 101, 1, 1102, 101, 1, 1101, 101, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 1 onroad
INSERT INTO RV3_AICarGroupTable VALUES (12, 3, 1107, 201, 1, 1105, 301, 1, 1107, 201, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 1 offroad
INSERT INTO RV3_AICarGroupTable VALUES (13, 3, 1108, 204, 3, 1105, 302, 2, 1107, 202, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 1 middle boss (offroad)
INSERT INTO RV3_AICarGroupTable VALUES (14, 3, 1103, 104, 3, 1102, 102, 2, 1101, 102, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 1 boss (onroad)
INSERT INTO RV3_AICarGroupTable VALUES (21, 3, 1102, 102, 2, 1103, 102, 2, 1102, 102, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 2 onroad
INSERT INTO RV3_AICarGroupTable VALUES (22, 3, 1108, 202, 2, 1106, 302, 2, 1108, 202, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 2 offroad
INSERT INTO RV3_AICarGroupTable VALUES (23, 3, 1203, 104, 3, 1103, 103, 3, 1102, 103, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 2 middle boss (onroad)
INSERT INTO RV3_AICarGroupTable VALUES (24, 3, 1209, 204, 3, 1106, 303, 3, 1108, 203, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 2 boss (offroad)
INSERT INTO RV3_AICarGroupTable VALUES (31, 3, 1203, 103, 3, 1104, 103, 3, 1103, 103, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 3 onroad
INSERT INTO RV3_AICarGroupTable VALUES (32, 3, 1109, 203, 3, 1110, 303, 3, 1109, 203, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 3 offroad
INSERT INTO RV3_AICarGroupTable VALUES (33, 3, 1204, 104, 3, 1104, 103, 3, 1103, 103, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 3 middle boss (onroad)
INSERT INTO RV3_AICarGroupTable VALUES (34, 3, 1204, 104, 3, 1104, 103, 3, 1103, 103, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- chapter 3 boss (onroad)
INSERT INTO RV3_AICarGroupTable VALUES (41, 3, 1103, 102, 2, 1104, 102, 2, 1102, 102, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- limit onroad
INSERT INTO RV3_AICarGroupTable VALUES (42, 3, 1108, 202, 2, 1106, 302, 2, 1109, 202, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- limit offroad
INSERT INTO RV3_AICarGroupTable VALUES (51, 3, 1101, 102, 2, 1102, 102, 2, 1107, 202, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- WGP class D
INSERT INTO RV3_AICarGroupTable VALUES (52, 3, 1103, 102, 2, 1106, 302, 2, 1108, 202, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- WGP class C
INSERT INTO RV3_AICarGroupTable VALUES (53, 3, 1104, 103, 3, 1109, 203, 3, 1110, 303, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0); -- WGP class B

-- Campaign and limit stages. Campaign ids chapter*1000+stage (stage 5 middle boss, stage 10 boss); id 1 is the
-- tutorial (chapter 0). Limit ids 10000+group*100+stage (stages 1-7). CampaignModeType 0 Campaign 1 Limit;
-- StageType 0 Normal 1 MiddleBoss 2 Boss; DefaultRaceSelect eRaceType (1 SpeedRace, 2 ItemRace);
-- StageClearBaseType 0 Ranking 1 Top3 2 Boss; StageClearSubType 0 None 1 PerfectRace 2 NearMiss 3 NitroMaxUse 4 Jump 5 Drift;
-- ClearReward*Icon are item ids (0 = coin); ClearRewardCoin/Exp are the clear rewards the server grants; BossImage eCharName.
CREATE TABLE RV3_CampaignModeTable (ID INTEGER, StageID INTEGER, CampaignModeType INTEGER, ChapterNum INTEGER, StageNum INTEGER, GroupNum INTEGER, StageType INTEGER, TrackIDSpeed INTEGER, TrackIDItem INTEGER, LapCount INTEGER, TrackDifficulty REAL, DefaultRaceSelect INTEGER, EnterLevel INTEGER, EnterRC REAL, EnterBattery INTEGER, StageClearBaseType INTEGER, StageClearBaseValue INTEGER, StageClearSubType1 INTEGER, StageClearSubValue1 INTEGER, StageClearSubType2 INTEGER, StageClearSubValue2 INTEGER, ClearRewardFirstIcon1 INTEGER, ClearRewardFirstIcon2 INTEGER, ClearRewardFirstIcon3 INTEGER, ClearRewardRetryIcon1 INTEGER, ClearRewardRetryIcon2 INTEGER, ClearRewardRetryIcon3 INTEGER, ClearRewardCoin INTEGER, ClearRewardExp INTEGER, AICarGroupSetting INTEGER, BossImage INTEGER);
INSERT INTO RV3_CampaignModeTable VALUES (1, 1, 0, 0, 1, 0, 0, 101, 101, 2, 0.8, 1, 1, 0.0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0); -- tutorial
INSERT INTO RV3_CampaignModeTable VALUES (1001, 1001, 0, 1, 1, 0, 0, 106, 101, 2, 1.0, 1, 1, 0.0, 1, 0, 3, 1, 1, 3, 2, 5001, 5011, 5101, 5001, 0, 0, 600, 35, 11, 0);
INSERT INTO RV3_CampaignModeTable VALUES (1002, 1002, 0, 1, 2, 0, 0, 201, 202, 3, 1.05, 1, 1, 0.0, 1, 1, 3, 2, 3, 4, 3, 5002, 5007, 5102, 5004, 0, 0, 700, 40, 12, 0);
INSERT INTO RV3_CampaignModeTable VALUES (1003, 1003, 0, 1, 3, 0, 0, 102, 103, 3, 1.1, 2, 1, 0.0, 1, 0, 3, 3, 2, 5, 5, 5008, 5013, 5103, 5007, 0, 0, 800, 45, 11, 0);
INSERT INTO RV3_CampaignModeTable VALUES (1004, 1004, 0, 1, 4, 0, 0, 103, 104, 3, 1.15, 1, 1, 0.0, 1, 1, 3, 4, 3, 1, 1, 5004, 5014, 5104, 5010, 0, 0, 900, 50, 11, 0);
INSERT INTO RV3_CampaignModeTable VALUES (1005, 1005, 0, 1, 5, 0, 1, 201, 202, 3, 1.2, 1, 1, 0.0, 2, 2, 1, 5, 5, 2, 3, 5105, 5005, 5010, 5013, 0, 0, 2000, 110, 13, 0);
INSERT INTO RV3_CampaignModeTable VALUES (1006, 1006, 0, 1, 6, 0, 0, 105, 106, 3, 1.25, 1, 1, 0.0, 1, 1, 3, 1, 1, 3, 2, 5001, 5007, 0, 5001, 0, 0, 1100, 60, 11, 0);
INSERT INTO RV3_CampaignModeTable VALUES (1007, 1007, 0, 1, 7, 0, 0, 106, 101, 2, 1.3, 2, 1, 0.0, 1, 0, 2, 2, 3, 4, 3, 5004, 5010, 0, 5004, 0, 0, 1200, 65, 11, 0);
INSERT INTO RV3_CampaignModeTable VALUES (1008, 1008, 0, 1, 8, 0, 0, 201, 202, 3, 1.35, 1, 1, 0.0, 1, 1, 3, 3, 2, 5, 5, 5007, 5013, 0, 5007, 0, 0, 1300, 70, 12, 0);
INSERT INTO RV3_CampaignModeTable VALUES (1009, 1009, 0, 1, 9, 0, 0, 102, 103, 3, 1.4, 1, 1, 0.0, 1, 0, 2, 4, 3, 1, 1, 5010, 5001, 0, 5010, 0, 0, 1400, 75, 11, 0);
INSERT INTO RV3_CampaignModeTable VALUES (1010, 1010, 0, 1, 10, 0, 2, 103, 104, 3, 1.45, 1, 1, 0.0, 2, 2, 1, 5, 5, 2, 3, 5103, 5001, 0, 5013, 0, 0, 3000, 160, 14, 1);
INSERT INTO RV3_CampaignModeTable VALUES (2001, 2001, 0, 2, 1, 0, 0, 201, 202, 3, 1.2, 1, 4, 0.0, 1, 0, 3, 1, 1, 3, 2, 5106, 5003, 0, 5001, 0, 0, 1100, 55, 22, 0);
INSERT INTO RV3_CampaignModeTable VALUES (2002, 2002, 0, 2, 2, 0, 0, 105, 106, 3, 1.25, 1, 4, 0.0, 1, 1, 3, 2, 3, 4, 3, 5107, 5006, 0, 5004, 0, 0, 1200, 60, 21, 0);
INSERT INTO RV3_CampaignModeTable VALUES (2003, 2003, 0, 2, 3, 0, 0, 106, 101, 2, 1.3, 2, 4, 0.0, 1, 0, 3, 3, 2, 5, 5, 5108, 5009, 0, 5007, 0, 0, 1300, 65, 21, 0);
INSERT INTO RV3_CampaignModeTable VALUES (2004, 2004, 0, 2, 4, 0, 0, 201, 202, 3, 1.35, 1, 4, 0.0, 1, 1, 3, 4, 3, 1, 1, 5109, 5012, 0, 5010, 0, 0, 1400, 70, 22, 0);
INSERT INTO RV3_CampaignModeTable VALUES (2005, 2005, 0, 2, 5, 0, 1, 102, 103, 3, 1.4, 1, 4, 0.0, 2, 2, 1, 5, 5, 2, 3, 5110, 5015, 0, 5013, 0, 0, 3000, 150, 23, 2);
INSERT INTO RV3_CampaignModeTable VALUES (2006, 2006, 0, 2, 6, 0, 0, 103, 104, 3, 1.45, 1, 4, 0.0, 1, 1, 3, 1, 1, 3, 2, 5002, 5008, 0, 5001, 0, 0, 1600, 80, 21, 0);
INSERT INTO RV3_CampaignModeTable VALUES (2007, 2007, 0, 2, 7, 0, 0, 201, 202, 3, 1.5, 2, 4, 0.0, 1, 0, 2, 2, 3, 4, 3, 5005, 5011, 0, 5004, 0, 0, 1700, 85, 22, 0);
INSERT INTO RV3_CampaignModeTable VALUES (2008, 2008, 0, 2, 8, 0, 0, 105, 106, 3, 1.55, 1, 4, 0.0, 1, 1, 3, 3, 2, 5, 5, 5008, 5014, 0, 5007, 0, 0, 1800, 90, 21, 0);
INSERT INTO RV3_CampaignModeTable VALUES (2009, 2009, 0, 2, 9, 0, 0, 106, 101, 2, 1.6, 1, 4, 0.0, 1, 0, 2, 4, 3, 1, 1, 5011, 5002, 0, 5010, 0, 0, 1900, 95, 21, 0);
INSERT INTO RV3_CampaignModeTable VALUES (2010, 2010, 0, 2, 10, 0, 2, 201, 202, 3, 1.65, 1, 4, 0.0, 2, 2, 1, 5, 5, 2, 3, 5104, 5002, 0, 5013, 0, 0, 4000, 200, 24, 1);
INSERT INTO RV3_CampaignModeTable VALUES (3001, 3001, 0, 3, 1, 0, 0, 102, 103, 3, 1.4, 1, 8, 32.0, 1, 0, 3, 1, 1, 3, 2, 5003, 5009, 0, 5002, 0, 0, 1600, 75, 31, 0);
INSERT INTO RV3_CampaignModeTable VALUES (3002, 3002, 0, 3, 2, 0, 0, 103, 104, 3, 1.45, 1, 8, 34.0, 1, 1, 3, 2, 3, 4, 3, 5006, 5012, 0, 5005, 0, 0, 1700, 80, 31, 0);
INSERT INTO RV3_CampaignModeTable VALUES (3003, 3003, 0, 3, 3, 0, 0, 201, 202, 3, 1.5, 2, 8, 36.0, 1, 0, 3, 3, 2, 5, 5, 5009, 5015, 0, 5008, 0, 0, 1800, 85, 32, 0);
INSERT INTO RV3_CampaignModeTable VALUES (3004, 3004, 0, 3, 4, 0, 0, 105, 106, 3, 1.55, 1, 8, 38.0, 1, 1, 3, 4, 3, 1, 1, 5012, 5003, 0, 5011, 0, 0, 1900, 90, 31, 0);
INSERT INTO RV3_CampaignModeTable VALUES (3005, 3005, 0, 3, 5, 0, 1, 106, 101, 2, 1.6, 1, 8, 40.0, 2, 2, 1, 5, 5, 2, 3, 5109, 5003, 0, 5014, 0, 0, 4000, 190, 33, 0);
INSERT INTO RV3_CampaignModeTable VALUES (3006, 3006, 0, 3, 6, 0, 0, 201, 202, 3, 1.65, 1, 8, 42.0, 1, 1, 3, 1, 1, 3, 2, 5003, 5009, 0, 5002, 0, 0, 2100, 100, 32, 0);
INSERT INTO RV3_CampaignModeTable VALUES (3007, 3007, 0, 3, 7, 0, 0, 102, 103, 3, 1.7, 2, 8, 44.0, 1, 0, 2, 2, 3, 4, 3, 5006, 5012, 0, 5005, 0, 0, 2200, 105, 31, 0);
INSERT INTO RV3_CampaignModeTable VALUES (3008, 3008, 0, 3, 8, 0, 0, 103, 104, 3, 1.75, 1, 8, 46.0, 1, 1, 3, 3, 2, 5, 5, 5009, 5015, 0, 5008, 0, 0, 2300, 110, 31, 0);
INSERT INTO RV3_CampaignModeTable VALUES (3009, 3009, 0, 3, 9, 0, 0, 201, 202, 3, 1.8, 1, 8, 48.0, 1, 0, 2, 4, 3, 1, 1, 5012, 5003, 0, 5011, 0, 0, 2400, 115, 32, 0);
INSERT INTO RV3_CampaignModeTable VALUES (3010, 3010, 0, 3, 10, 0, 2, 105, 106, 3, 1.85, 1, 8, 50.0, 2, 2, 1, 5, 5, 2, 3, 5110, 5003, 0, 5014, 0, 0, 5000, 240, 34, 2);
INSERT INTO RV3_CampaignModeTable VALUES (10101, 10101, 1, 0, 1, 1, 0, 103, 104, 3, 1.15, 1, 3, 0.0, 1, 0, 2, 3, 2, 5, 5, 5008, 5011, 0, 5007, 0, 0, 900, 45, 41, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10102, 10102, 1, 0, 2, 1, 0, 104, 105, 2, 1.2, 1, 3, 0.0, 1, 1, 3, 4, 3, 1, 1, 5011, 5014, 0, 5010, 0, 0, 1000, 50, 41, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10103, 10103, 1, 0, 3, 1, 0, 105, 106, 3, 1.25, 2, 3, 0.0, 1, 0, 2, 5, 5, 2, 3, 5014, 5002, 0, 5013, 0, 0, 1100, 55, 41, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10104, 10104, 1, 0, 4, 1, 0, 106, 101, 2, 1.3, 1, 3, 0.0, 1, 1, 3, 1, 1, 3, 2, 5002, 5005, 0, 5001, 0, 0, 1200, 60, 41, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10105, 10105, 1, 0, 5, 1, 0, 101, 102, 3, 1.35, 1, 3, 0.0, 1, 0, 2, 2, 3, 4, 3, 5006, 5009, 0, 5004, 0, 0, 1300, 65, 41, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10106, 10106, 1, 0, 6, 1, 0, 102, 103, 3, 1.4, 2, 3, 0.0, 1, 1, 3, 3, 2, 5, 5, 5009, 5012, 0, 5007, 0, 0, 1400, 70, 41, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10107, 10107, 1, 0, 7, 1, 0, 103, 104, 3, 1.45, 1, 3, 0.0, 1, 0, 1, 4, 3, 1, 1, 5012, 5015, 0, 5010, 0, 0, 1500, 75, 41, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10201, 10201, 1, 0, 1, 2, 0, 201, 202, 3, 1.15, 1, 3, 0.0, 1, 0, 2, 4, 3, 1, 1, 5011, 5014, 0, 5010, 0, 0, 900, 45, 42, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10202, 10202, 1, 0, 2, 2, 0, 202, 203, 3, 1.2, 1, 3, 0.0, 1, 1, 3, 5, 5, 2, 3, 5014, 5002, 0, 5013, 0, 0, 1000, 50, 42, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10203, 10203, 1, 0, 3, 2, 0, 203, 201, 2, 1.25, 2, 3, 0.0, 1, 0, 2, 1, 1, 3, 2, 5002, 5005, 0, 5001, 0, 0, 1100, 55, 42, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10204, 10204, 1, 0, 4, 2, 0, 201, 202, 3, 1.3, 1, 3, 0.0, 1, 1, 3, 2, 3, 4, 3, 5005, 5008, 0, 5004, 0, 0, 1200, 60, 42, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10205, 10205, 1, 0, 5, 2, 0, 202, 203, 3, 1.35, 1, 3, 0.0, 1, 0, 2, 3, 2, 5, 5, 5009, 5012, 0, 5007, 0, 0, 1300, 65, 42, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10206, 10206, 1, 0, 6, 2, 0, 203, 201, 2, 1.4, 2, 3, 0.0, 1, 1, 3, 4, 3, 1, 1, 5012, 5015, 0, 5010, 0, 0, 1400, 70, 42, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10207, 10207, 1, 0, 7, 2, 0, 201, 202, 3, 1.45, 1, 3, 0.0, 1, 0, 1, 5, 5, 2, 3, 5015, 5003, 0, 5013, 0, 0, 1500, 75, 42, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10301, 10301, 1, 0, 1, 3, 0, 105, 106, 3, 1.15, 1, 3, 0.0, 1, 0, 2, 5, 5, 2, 3, 5014, 5002, 0, 5013, 0, 0, 900, 45, 41, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10302, 10302, 1, 0, 2, 3, 0, 203, 201, 2, 1.2, 1, 3, 0.0, 1, 1, 3, 1, 1, 3, 2, 5002, 5005, 0, 5001, 0, 0, 1000, 50, 42, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10303, 10303, 1, 0, 3, 3, 0, 101, 102, 3, 1.25, 2, 3, 0.0, 1, 0, 2, 2, 3, 4, 3, 5005, 5008, 0, 5004, 0, 0, 1100, 55, 41, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10304, 10304, 1, 0, 4, 3, 0, 202, 203, 3, 1.3, 1, 3, 0.0, 1, 1, 3, 3, 2, 5, 5, 5008, 5011, 0, 5007, 0, 0, 1200, 60, 42, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10305, 10305, 1, 0, 5, 3, 0, 103, 104, 3, 1.35, 1, 3, 0.0, 1, 0, 2, 4, 3, 1, 1, 5012, 5015, 0, 5010, 0, 0, 1300, 65, 41, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10306, 10306, 1, 0, 6, 3, 0, 201, 202, 3, 1.4, 2, 3, 0.0, 1, 1, 3, 5, 5, 2, 3, 5015, 5003, 0, 5013, 0, 0, 1400, 70, 42, 0);
INSERT INTO RV3_CampaignModeTable VALUES (10307, 10307, 1, 0, 7, 3, 0, 105, 106, 3, 1.45, 1, 3, 0.0, 1, 0, 1, 1, 1, 3, 2, 5003, 5006, 0, 5001, 0, 0, 1500, 75, 41, 0);

-- Limit groups: EnterCar* are joint ids (-1 empty; EnterCar5 -1 = four-car layout); StartID the first stage id.
CREATE TABLE RV3_LimitGroupTable (ID INTEGER, StageID INTEGER, GroupString INTEGER, GroupImg TEXT, StartID INTEGER, EnterCar1 INTEGER, EnterCar2 INTEGER, EnterCar3 INTEGER, EnterCar4 INTEGER, EnterCar5 INTEGER, EnterCar6 INTEGER);
INSERT INTO RV3_LimitGroupTable VALUES (1, 1, 30001, 'limit_group_1', 10101, 1101, 1102, 1103, 1104, -1, -1);
INSERT INTO RV3_LimitGroupTable VALUES (2, 2, 30002, 'limit_group_2', 10201, 1105, 1106, 1107, 1108, 1109, 1110);
INSERT INTO RV3_LimitGroupTable VALUES (3, 3, 30003, 'limit_group_3', 10301, 1104, 1109, 1110, -1, -1, -1);

-- Modes by (int)eGameMode: 1 CAMPAIGN, 2 WGP, 3 IGP, 4 LIMIT, 5 MULTIPLAY (uWGPRace reads row 2 for WGP).
-- ERType eTicketType (0 Battery, 1 Ticket, 2 Token).
CREATE TABLE RV3_ModeTable (ID INTEGER, ModeOpenLevel INTEGER, ERType INTEGER);
INSERT INTO RV3_ModeTable VALUES (1, 1, 0); -- CAMPAIGN
INSERT INTO RV3_ModeTable VALUES (2, 5, 1); -- WGP
INSERT INTO RV3_ModeTable VALUES (3, 5, 1); -- IGP
INSERT INTO RV3_ModeTable VALUES (4, 3, 0); -- LIMIT
INSERT INTO RV3_ModeTable VALUES (5, 7, 1); -- MULTIPLAY

-- WGP: one row per car rank (RankType eCarRankType D 1, C 2, B 3); TrackID/Lap/MaxTime (ms)/AICarGroupID are what
-- the server sends in gpmode.
CREATE TABLE RV3_WGPTable (ID INTEGER, RankType INTEGER, TrackNum INTEGER, TrackStringID INTEGER, TrackID INTEGER, Lap INTEGER, MaxTime INTEGER, AICarGroupID INTEGER);
INSERT INTO RV3_WGPTable VALUES (1, 1, 1, 30101, 101, 3, 300000, 51);
INSERT INTO RV3_WGPTable VALUES (2, 2, 2, 30102, 202, 3, 300000, 52);
INSERT INTO RV3_WGPTable VALUES (3, 3, 3, 30103, 104, 2, 300000, 53);

-- WGP rewards: per rank and RaceDayType (0 Daily, 1 Weekly), rows sorted by RankStart; RewardType1 eRewardType (3 BP).
CREATE TABLE RV3_WGPRewardTable (ID INTEGER, RankType INTEGER, RaceDayType INTEGER, RankStart INTEGER, RankEnd INTEGER, RewardType1 INTEGER, RewardValue1 INTEGER);
INSERT INTO RV3_WGPRewardTable VALUES (101, 1, 0, 1, 1, 3, 300);
INSERT INTO RV3_WGPRewardTable VALUES (102, 1, 0, 2, 2, 3, 200);
INSERT INTO RV3_WGPRewardTable VALUES (103, 1, 0, 3, 3, 3, 150);
INSERT INTO RV3_WGPRewardTable VALUES (104, 1, 0, 4, 10, 3, 100);
INSERT INTO RV3_WGPRewardTable VALUES (105, 1, 0, 11, 100, 3, 50);
INSERT INTO RV3_WGPRewardTable VALUES (151, 1, 1, 1, 1, 3, 900);
INSERT INTO RV3_WGPRewardTable VALUES (152, 1, 1, 2, 2, 3, 600);
INSERT INTO RV3_WGPRewardTable VALUES (153, 1, 1, 3, 3, 3, 450);
INSERT INTO RV3_WGPRewardTable VALUES (154, 1, 1, 4, 10, 3, 300);
INSERT INTO RV3_WGPRewardTable VALUES (155, 1, 1, 11, 100, 3, 150);
INSERT INTO RV3_WGPRewardTable VALUES (201, 2, 0, 1, 1, 3, 600);
INSERT INTO RV3_WGPRewardTable VALUES (202, 2, 0, 2, 2, 3, 400);
INSERT INTO RV3_WGPRewardTable VALUES (203, 2, 0, 3, 3, 3, 300);
INSERT INTO RV3_WGPRewardTable VALUES (204, 2, 0, 4, 10, 3, 200);
INSERT INTO RV3_WGPRewardTable VALUES (205, 2, 0, 11, 100, 3, 100);
INSERT INTO RV3_WGPRewardTable VALUES (251, 2, 1, 1, 1, 3, 1800);
INSERT INTO RV3_WGPRewardTable VALUES (252, 2, 1, 2, 2, 3, 1200);
INSERT INTO RV3_WGPRewardTable VALUES (253, 2, 1, 3, 3, 3, 900);
INSERT INTO RV3_WGPRewardTable VALUES (254, 2, 1, 4, 10, 3, 600);
INSERT INTO RV3_WGPRewardTable VALUES (255, 2, 1, 11, 100, 3, 300);
INSERT INTO RV3_WGPRewardTable VALUES (301, 3, 0, 1, 1, 3, 900);
INSERT INTO RV3_WGPRewardTable VALUES (302, 3, 0, 2, 2, 3, 600);
INSERT INTO RV3_WGPRewardTable VALUES (303, 3, 0, 3, 3, 3, 450);
INSERT INTO RV3_WGPRewardTable VALUES (304, 3, 0, 4, 10, 3, 300);
INSERT INTO RV3_WGPRewardTable VALUES (305, 3, 0, 11, 100, 3, 150);
INSERT INTO RV3_WGPRewardTable VALUES (351, 3, 1, 1, 1, 3, 2700);
INSERT INTO RV3_WGPRewardTable VALUES (352, 3, 1, 2, 2, 3, 1800);
INSERT INTO RV3_WGPRewardTable VALUES (353, 3, 1, 3, 3, 3, 1350);
INSERT INTO RV3_WGPRewardTable VALUES (354, 3, 1, 4, 10, 3, 900);
INSERT INTO RV3_WGPRewardTable VALUES (355, 3, 1, 11, 100, 3, 450);

-- Multiplayer: LP tiers and season rank rewards (reward types eRewardType: 2 Gem, 3 BP).
CREATE TABLE RV3_MultiplayLPRewardTable (ID INTEGER, LPValue INTEGER, LPRewardType INTEGER, LPRewardValue INTEGER);
INSERT INTO RV3_MultiplayLPRewardTable VALUES (1, 100, 3, 50);
INSERT INTO RV3_MultiplayLPRewardTable VALUES (2, 300, 3, 100);
INSERT INTO RV3_MultiplayLPRewardTable VALUES (3, 600, 3, 150);
INSERT INTO RV3_MultiplayLPRewardTable VALUES (4, 1000, 3, 200);
INSERT INTO RV3_MultiplayLPRewardTable VALUES (5, 1500, 2, 50);
INSERT INTO RV3_MultiplayLPRewardTable VALUES (6, 2100, 3, 300);
INSERT INTO RV3_MultiplayLPRewardTable VALUES (7, 2800, 3, 350);
INSERT INTO RV3_MultiplayLPRewardTable VALUES (8, 3600, 3, 400);
INSERT INTO RV3_MultiplayLPRewardTable VALUES (9, 4500, 3, 450);
INSERT INTO RV3_MultiplayLPRewardTable VALUES (10, 5500, 2, 50);
CREATE TABLE RV3_MultiplayRankRewardTable (ID INTEGER, RankStart INTEGER, RankEnd INTEGER, RankRewardType INTEGER, RankRewardValue INTEGER);
INSERT INTO RV3_MultiplayRankRewardTable VALUES (1, 1, 1, 2, 500);
INSERT INTO RV3_MultiplayRankRewardTable VALUES (2, 2, 2, 2, 300);
INSERT INTO RV3_MultiplayRankRewardTable VALUES (3, 3, 3, 2, 200);
INSERT INTO RV3_MultiplayRankRewardTable VALUES (4, 4, 10, 3, 3000);
INSERT INTO RV3_MultiplayRankRewardTable VALUES (5, 11, 50, 3, 2000);
INSERT INTO RV3_MultiplayRankRewardTable VALUES (6, 51, 100, 3, 1000);
INSERT INTO RV3_MultiplayRankRewardTable VALUES (7, 101, 500, 3, 500);

-- Nitro charge steps, read in id order by GameManager.SetRaceTable (index = step).
CREATE TABLE RV3_NitroChargeSpeedTable (ID INTEGER, ChargeSpeed REAL);
INSERT INTO RV3_NitroChargeSpeedTable VALUES (1, 1.0);
INSERT INTO RV3_NitroChargeSpeedTable VALUES (2, 1.25);
INSERT INTO RV3_NitroChargeSpeedTable VALUES (3, 1.5);
INSERT INTO RV3_NitroChargeSpeedTable VALUES (4, 1.75);
INSERT INTO RV3_NitroChargeSpeedTable VALUES (5, 2.0);
CREATE TABLE RV3_NitroChargeTimeTable (ID INTEGER, ChargeTime REAL);
INSERT INTO RV3_NitroChargeTimeTable VALUES (1, 5.0);
INSERT INTO RV3_NitroChargeTimeTable VALUES (2, 4.5);
INSERT INTO RV3_NitroChargeTimeTable VALUES (3, 4.0);
INSERT INTO RV3_NitroChargeTimeTable VALUES (4, 3.5);
INSERT INTO RV3_NitroChargeTimeTable VALUES (5, 3.0);

-- Daily challenges (the monthly card shows the last rows): RewardType1 eRewardType (1 Coin, 2 Gem, 3 BP).
CREATE TABLE RV3_DailyChallangeTable (ID INTEGER, RewardType1 INTEGER, RewardCount1 INTEGER);
INSERT INTO RV3_DailyChallangeTable VALUES (1, 1, 2000);
INSERT INTO RV3_DailyChallangeTable VALUES (2, 3, 30);
INSERT INTO RV3_DailyChallangeTable VALUES (3, 2, 30);
INSERT INTO RV3_DailyChallangeTable VALUES (4, 1, 5000);

-- Event missions (the mission popup's event tab; only the server reads them): Kind is what it counts (race, win,
-- draw), Goal the count over the event that completes one, RewardType1 eRewardType (1 Coin, 2 Gem, 3 BP).
CREATE TABLE RV3_EventMissionTable (ID INTEGER, Kind TEXT, Goal INTEGER, Desc TEXT, RewardType1 INTEGER, RewardCount1 INTEGER);
INSERT INTO RV3_EventMissionTable VALUES (101, 'race', 5, 'Event: finish 5 races', 2, 50);
INSERT INTO RV3_EventMissionTable VALUES (102, 'win', 3, 'Event: win 3 races', 3, 100);
INSERT INTO RV3_EventMissionTable VALUES (103, 'draw', 2, 'Event: draw 2 exclusive items', 1, 10000);

-- User level-ups: ID = level; NextEXP = exp from this level to the next; TotalEXP = exp summed up to the next level;
-- OpenSystem eOpenSystem (1 Customize, 2 LimitMode, 3 WGP, 4 Multiplay), OpenChapter, reward on reaching the level.
CREATE TABLE RV3_UserLevelUpTable (ID INTEGER, NextEXP INTEGER, TotalEXP INTEGER, OpenSystem INTEGER, OpenChapter INTEGER, RewardType INTEGER, RewardValue INTEGER);
INSERT INTO RV3_UserLevelUpTable VALUES (1, 100, 100, 0, 0, 0, 0);
INSERT INTO RV3_UserLevelUpTable VALUES (2, 150, 250, 1, 0, 2, 20);
INSERT INTO RV3_UserLevelUpTable VALUES (3, 200, 450, 2, 0, 1, 3000);
INSERT INTO RV3_UserLevelUpTable VALUES (4, 250, 700, 0, 2, 2, 20);
INSERT INTO RV3_UserLevelUpTable VALUES (5, 300, 1000, 3, 0, 1, 5000);
INSERT INTO RV3_UserLevelUpTable VALUES (6, 350, 1350, 0, 0, 2, 25);
INSERT INTO RV3_UserLevelUpTable VALUES (7, 400, 1750, 4, 0, 1, 7000);
INSERT INTO RV3_UserLevelUpTable VALUES (8, 450, 2200, 0, 3, 2, 25);
INSERT INTO RV3_UserLevelUpTable VALUES (9, 500, 2700, 0, 0, 1, 9000);
INSERT INTO RV3_UserLevelUpTable VALUES (10, 550, 3250, 0, 0, 2, 30);
INSERT INTO RV3_UserLevelUpTable VALUES (11, 600, 3850, 0, 0, 1, 11000);
INSERT INTO RV3_UserLevelUpTable VALUES (12, 650, 4500, 0, 0, 2, 30);
INSERT INTO RV3_UserLevelUpTable VALUES (13, 700, 5200, 0, 0, 1, 13000);
INSERT INTO RV3_UserLevelUpTable VALUES (14, 750, 5950, 0, 0, 2, 30);
INSERT INTO RV3_UserLevelUpTable VALUES (15, 800, 6750, 0, 0, 1, 15000);
INSERT INTO RV3_UserLevelUpTable VALUES (16, 850, 7600, 0, 0, 2, 35);
INSERT INTO RV3_UserLevelUpTable VALUES (17, 900, 8500, 0, 0, 1, 17000);
INSERT INTO RV3_UserLevelUpTable VALUES (18, 950, 9450, 0, 0, 2, 35);
INSERT INTO RV3_UserLevelUpTable VALUES (19, 1000, 10450, 0, 0, 1, 19000);
INSERT INTO RV3_UserLevelUpTable VALUES (20, 0, 10450, 0, 0, 2, 40);

-- English strings (Language 10) for the ids above.
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30001, 10, 'Onroad Cup'); -- limit group 1
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30002, 10, 'Offroad Cup'); -- limit group 2
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30003, 10, 'Class B Challenge'); -- limit group 3
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30101, 10, 'Town Alley Sprint'); -- WGP track 1
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30102, 10, 'Mountain Rally'); -- WGP track 2
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30103, 10, 'Sunset Boulevard'); -- WGP track 3
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30201, 10, 'Rusty'); -- AI name 101
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30202, 10, 'Sparky'); -- AI name 102
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30203, 10, 'Blaze'); -- AI name 103
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30204, 10, 'Viper'); -- AI name 104
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30205, 10, 'Dusty'); -- AI name 201
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30206, 10, 'Gravel'); -- AI name 202
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30207, 10, 'Rocket'); -- AI name 203
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30208, 10, 'Cyclone'); -- AI name 204
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30209, 10, 'Boulder'); -- AI name 301
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30210, 10, 'Crusher'); -- AI name 302
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30211, 10, 'Goliath'); -- AI name 303
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (30212, 10, 'Titan'); -- AI name 304

-- Car bodies, joints, decals, class upgrades, items, item sets, gacha,
-- shops and goods, VIP levels, boosters, and their English strings (ids 20000-29999).

CREATE TABLE RV3_CarBodyTable (ID INTEGER, BodyType INTEGER, CarBodyName INTEGER, CarBodyIcon TEXT, CarGrade INTEGER, BodyStartGrade INTEGER, BodyEndGrade INTEGER, CarKitID INTEGER, CarKitValue INTEGER, DecalGroup INTEGER);
INSERT INTO RV3_CarBodyTable VALUES (101, 1, 20001, 'icon_car_101', 0, 1, 2, 5101, 20, 201);
INSERT INTO RV3_CarBodyTable VALUES (102, 1, 20002, 'icon_car_102', 0, 1, 2, 5102, 20, 202);
INSERT INTO RV3_CarBodyTable VALUES (103, 1, 20003, 'icon_car_103', 1, 2, 2, 5103, 40, 203);
INSERT INTO RV3_CarBodyTable VALUES (104, 1, 20004, 'icon_car_104', 2, 3, 2, 5104, 60, 204);
INSERT INTO RV3_CarBodyTable VALUES (105, 2, 20005, 'icon_car_105', 0, 1, 2, 5105, 20, 205);
INSERT INTO RV3_CarBodyTable VALUES (106, 2, 20006, 'icon_car_106', 1, 2, 2, 5106, 40, 206);
INSERT INTO RV3_CarBodyTable VALUES (107, 3, 20007, 'icon_car_107', 0, 1, 2, 5107, 20, 207);
INSERT INTO RV3_CarBodyTable VALUES (108, 3, 20008, 'icon_car_108', 1, 2, 2, 5108, 40, 208);
INSERT INTO RV3_CarBodyTable VALUES (109, 3, 20009, 'icon_car_109', 2, 3, 2, 5109, 60, 209);
INSERT INTO RV3_CarBodyTable VALUES (110, 2, 20010, 'icon_car_110', 2, 3, 2, 5110, 60, 210);

CREATE TABLE RV3_CarDecalGroupTable (ID INTEGER, Prefab TEXT, Index1 INTEGER, Index2 INTEGER, Index3 INTEGER, Index4 INTEGER, Index5 INTEGER);
INSERT INTO RV3_CarDecalGroupTable VALUES (201, 'Car_Volt', 3011, 3012, 3013, 3014, 3015);
INSERT INTO RV3_CarDecalGroupTable VALUES (202, 'Car_Flash', 3021, 3022, 3023, 3024, 3025);
INSERT INTO RV3_CarDecalGroupTable VALUES (203, 'Car_Phantom', 3031, 3032, 3033, 3034, 3035);
INSERT INTO RV3_CarDecalGroupTable VALUES (204, 'Car_Zenith', 3041, 3042, 3043, 3044, 3045);
INSERT INTO RV3_CarDecalGroupTable VALUES (205, 'Car_Crusher', 3051, 3052, 3053, 3054, 3055);
INSERT INTO RV3_CarDecalGroupTable VALUES (206, 'Car_Titan', 3061, 3062, 3063, 3064, 3065);
INSERT INTO RV3_CarDecalGroupTable VALUES (207, 'Car_DuneRat', 3071, 3072, 3073, 3074, 3075);
INSERT INTO RV3_CarDecalGroupTable VALUES (208, 'Car_Sandstorm', 3081, 3082, 3083, 3084, 3085);
INSERT INTO RV3_CarDecalGroupTable VALUES (209, 'Car_Scorpion', 3091, 3092, 3093, 3094, 3095);
INSERT INTO RV3_CarDecalGroupTable VALUES (210, 'Car_Mammoth', 3101, 3102, 3103, 3104, 3105);

CREATE TABLE RV3_CarDecalTable (ID INTEGER, CostType INTEGER, CostValue INTEGER);
INSERT INTO RV3_CarDecalTable VALUES (3011, 1, 0);
INSERT INTO RV3_CarDecalTable VALUES (3012, 1, 5000);
INSERT INTO RV3_CarDecalTable VALUES (3013, 1, 10000);
INSERT INTO RV3_CarDecalTable VALUES (3014, 2, 50);
INSERT INTO RV3_CarDecalTable VALUES (3015, 2, 100);
INSERT INTO RV3_CarDecalTable VALUES (3021, 1, 0);
INSERT INTO RV3_CarDecalTable VALUES (3022, 1, 5000);
INSERT INTO RV3_CarDecalTable VALUES (3023, 1, 10000);
INSERT INTO RV3_CarDecalTable VALUES (3024, 2, 50);
INSERT INTO RV3_CarDecalTable VALUES (3025, 2, 100);
INSERT INTO RV3_CarDecalTable VALUES (3031, 1, 0);
INSERT INTO RV3_CarDecalTable VALUES (3032, 1, 5000);
INSERT INTO RV3_CarDecalTable VALUES (3033, 1, 10000);
INSERT INTO RV3_CarDecalTable VALUES (3034, 2, 50);
INSERT INTO RV3_CarDecalTable VALUES (3035, 2, 100);
INSERT INTO RV3_CarDecalTable VALUES (3041, 1, 0);
INSERT INTO RV3_CarDecalTable VALUES (3042, 1, 5000);
INSERT INTO RV3_CarDecalTable VALUES (3043, 1, 10000);
INSERT INTO RV3_CarDecalTable VALUES (3044, 2, 50);
INSERT INTO RV3_CarDecalTable VALUES (3045, 2, 100);
INSERT INTO RV3_CarDecalTable VALUES (3051, 1, 0);
INSERT INTO RV3_CarDecalTable VALUES (3052, 1, 5000);
INSERT INTO RV3_CarDecalTable VALUES (3053, 1, 10000);
INSERT INTO RV3_CarDecalTable VALUES (3054, 2, 50);
INSERT INTO RV3_CarDecalTable VALUES (3055, 2, 100);
INSERT INTO RV3_CarDecalTable VALUES (3061, 1, 0);
INSERT INTO RV3_CarDecalTable VALUES (3062, 1, 5000);
INSERT INTO RV3_CarDecalTable VALUES (3063, 1, 10000);
INSERT INTO RV3_CarDecalTable VALUES (3064, 2, 50);
INSERT INTO RV3_CarDecalTable VALUES (3065, 2, 100);
INSERT INTO RV3_CarDecalTable VALUES (3071, 1, 0);
INSERT INTO RV3_CarDecalTable VALUES (3072, 1, 5000);
INSERT INTO RV3_CarDecalTable VALUES (3073, 1, 10000);
INSERT INTO RV3_CarDecalTable VALUES (3074, 2, 50);
INSERT INTO RV3_CarDecalTable VALUES (3075, 2, 100);
INSERT INTO RV3_CarDecalTable VALUES (3081, 1, 0);
INSERT INTO RV3_CarDecalTable VALUES (3082, 1, 5000);
INSERT INTO RV3_CarDecalTable VALUES (3083, 1, 10000);
INSERT INTO RV3_CarDecalTable VALUES (3084, 2, 50);
INSERT INTO RV3_CarDecalTable VALUES (3085, 2, 100);
INSERT INTO RV3_CarDecalTable VALUES (3091, 1, 0);
INSERT INTO RV3_CarDecalTable VALUES (3092, 1, 5000);
INSERT INTO RV3_CarDecalTable VALUES (3093, 1, 10000);
INSERT INTO RV3_CarDecalTable VALUES (3094, 2, 50);
INSERT INTO RV3_CarDecalTable VALUES (3095, 2, 100);
INSERT INTO RV3_CarDecalTable VALUES (3101, 1, 0);
INSERT INTO RV3_CarDecalTable VALUES (3102, 1, 5000);
INSERT INTO RV3_CarDecalTable VALUES (3103, 1, 10000);
INSERT INTO RV3_CarDecalTable VALUES (3104, 2, 50);
INSERT INTO RV3_CarDecalTable VALUES (3105, 2, 100);

-- A joint is one car as owned or raced: its body and its parts set (part step serial ids and class level).
CREATE TABLE RV3_CarJointTable (ID INTEGER, BodyID INTEGER, OperationLV INTEGER, ControlLV INTEGER, TireLV INTEGER, UpgradeLV INTEGER);
INSERT INTO RV3_CarJointTable VALUES (1101, 101, 101, 201, 301, 0);
INSERT INTO RV3_CarJointTable VALUES (1102, 102, 101, 201, 301, 0);
INSERT INTO RV3_CarJointTable VALUES (1103, 103, 101, 201, 301, 0);
INSERT INTO RV3_CarJointTable VALUES (1104, 104, 101, 201, 301, 0);
INSERT INTO RV3_CarJointTable VALUES (1105, 105, 101, 201, 301, 0);
INSERT INTO RV3_CarJointTable VALUES (1106, 106, 101, 201, 301, 0);
INSERT INTO RV3_CarJointTable VALUES (1107, 107, 101, 201, 301, 0);
INSERT INTO RV3_CarJointTable VALUES (1108, 108, 101, 201, 301, 0);
INSERT INTO RV3_CarJointTable VALUES (1109, 109, 101, 201, 301, 0);
INSERT INTO RV3_CarJointTable VALUES (1110, 110, 101, 201, 301, 0);
INSERT INTO RV3_CarJointTable VALUES (1201, 101, 103, 203, 303, 1);
INSERT INTO RV3_CarJointTable VALUES (1202, 102, 103, 203, 303, 1);
INSERT INTO RV3_CarJointTable VALUES (1203, 103, 103, 203, 303, 1);
INSERT INTO RV3_CarJointTable VALUES (1204, 104, 103, 203, 303, 1);
INSERT INTO RV3_CarJointTable VALUES (1205, 105, 103, 203, 303, 1);
INSERT INTO RV3_CarJointTable VALUES (1206, 106, 103, 203, 303, 1);
INSERT INTO RV3_CarJointTable VALUES (1207, 107, 103, 203, 303, 1);
INSERT INTO RV3_CarJointTable VALUES (1208, 108, 103, 203, 303, 1);
INSERT INTO RV3_CarJointTable VALUES (1209, 109, 103, 203, 303, 1);
INSERT INTO RV3_CarJointTable VALUES (1210, 110, 103, 203, 303, 1);

-- Class upgrade rows, ID = upgrade level: kits (the body's CarKitID) and coins needed for the next level.
CREATE TABLE RV3_CarUpgradeTable (ID INTEGER, NextLv INTEGER, CarUpgradeValue INTEGER, CarUpgradeCostValue INTEGER);
INSERT INTO RV3_CarUpgradeTable VALUES (0, 1, 30, 10000);
INSERT INTO RV3_CarUpgradeTable VALUES (1, 2, 60, 30000);
INSERT INTO RV3_CarUpgradeTable VALUES (2, 0, 0, 0);

CREATE TABLE RV3_ItemTable (ID INTEGER, MaterialType INTEGER, MaterialName INTEGER, MaterialIcon TEXT, MaterialGrade INTEGER, CarConnect INTEGER, GetCondition1 INTEGER, DetailCondition1 INTEGER, GetCondition2 INTEGER, DetailCondition2 INTEGER, GetCondition3 INTEGER, DetailCondition3 INTEGER, GetCondition4 INTEGER, DetailCondition4 INTEGER);
INSERT INTO RV3_ItemTable VALUES (5001, 1, 20101, 'mat_iron_1', 1, 0, 1, 1001, 4, 0, 3, 0, 5, 0);
INSERT INTO RV3_ItemTable VALUES (5002, 1, 20102, 'mat_iron_2', 2, 0, 1, 1002, 4, 0, 3, 0, 5, 0);
INSERT INTO RV3_ItemTable VALUES (5003, 1, 20103, 'mat_iron_3', 3, 0, 5, 0, 3, 0, 6, 0, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5004, 2, 20104, 'mat_gum_1', 1, 0, 1, 1004, 4, 0, 3, 0, 5, 0);
INSERT INTO RV3_ItemTable VALUES (5005, 2, 20105, 'mat_gum_2', 2, 0, 1, 1005, 4, 0, 3, 0, 5, 0);
INSERT INTO RV3_ItemTable VALUES (5006, 2, 20106, 'mat_gum_3', 3, 0, 5, 0, 3, 0, 6, 0, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5007, 3, 20107, 'mat_carbon_1', 1, 0, 1, 1002, 4, 0, 3, 0, 5, 0);
INSERT INTO RV3_ItemTable VALUES (5008, 3, 20108, 'mat_carbon_2', 2, 0, 1, 1003, 4, 0, 3, 0, 5, 0);
INSERT INTO RV3_ItemTable VALUES (5009, 3, 20109, 'mat_carbon_3', 3, 0, 5, 0, 3, 0, 6, 0, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5010, 4, 20110, 'mat_plastic_1', 1, 0, 1, 1005, 4, 0, 3, 0, 5, 0);
INSERT INTO RV3_ItemTable VALUES (5011, 4, 20111, 'mat_plastic_2', 2, 0, 1, 1001, 4, 0, 3, 0, 5, 0);
INSERT INTO RV3_ItemTable VALUES (5012, 4, 20112, 'mat_plastic_3', 3, 0, 5, 0, 3, 0, 6, 0, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5013, 5, 20113, 'mat_titanium_1', 1, 0, 1, 1003, 4, 0, 3, 0, 5, 0);
INSERT INTO RV3_ItemTable VALUES (5014, 5, 20114, 'mat_titanium_2', 2, 0, 1, 1004, 4, 0, 3, 0, 5, 0);
INSERT INTO RV3_ItemTable VALUES (5015, 5, 20115, 'mat_titanium_3', 3, 0, 5, 0, 3, 0, 6, 0, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5101, 0, 20201, 'kit_101', 1, 1101, 5, 0, 4, 0, 1, 1001, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5102, 0, 20202, 'kit_102', 1, 1102, 5, 0, 4, 0, 1, 1002, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5103, 0, 20203, 'kit_103', 2, 1103, 5, 0, 4, 0, 1, 1003, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5104, 0, 20204, 'kit_104', 3, 1104, 5, 0, 4, 0, 1, 1004, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5105, 0, 20205, 'kit_105', 1, 1105, 5, 0, 4, 0, 1, 1005, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5106, 0, 20206, 'kit_106', 2, 1106, 5, 0, 4, 0, 1, 2001, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5107, 0, 20207, 'kit_107', 1, 1107, 5, 0, 4, 0, 1, 2002, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5108, 0, 20208, 'kit_108', 2, 1108, 5, 0, 4, 0, 1, 2003, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5109, 0, 20209, 'kit_109', 3, 1109, 5, 0, 4, 0, 1, 2004, 0, 0);
INSERT INTO RV3_ItemTable VALUES (5110, 0, 20210, 'kit_110', 3, 1110, 5, 0, 4, 0, 1, 2005, 0, 0);

-- Item sets (packages, coin packs, monthly card, and the single items of the BP/aftermarket goods).
CREATE TABLE RV3_ItemSET (ID INTEGER, String1 INTEGER, String2 INTEGER, String3 INTEGER, ItemID1 INTEGER, ItemCount1 INTEGER, ItemID2 INTEGER, ItemCount2 INTEGER, ItemID3 INTEGER, ItemCount3 INTEGER, ItemID4 INTEGER, ItemCount4 INTEGER, ItemID5 INTEGER, ItemCount5 INTEGER, ItemID6 INTEGER, ItemCount6 INTEGER, ItemID7 INTEGER, ItemCount7 INTEGER, ItemID8 INTEGER, ItemCount8 INTEGER, Coin INTEGER);
INSERT INTO RV3_ItemSET VALUES (6001, 20301, 20302, 20303, 5102, 20, 5001, 10, 5004, 10, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 20000);
INSERT INTO RV3_ItemSET VALUES (6002, 20304, 20305, 20306, 5103, 40, 5002, 10, 5005, 10, 5008, 10, 5011, 10, 0, 0, 0, 0, 0, 0, 50000);
INSERT INTO RV3_ItemSET VALUES (6003, 20307, 20308, 20309, 5104, 60, 5109, 60, 5003, 10, 5006, 10, 5009, 10, 5012, 10, 5015, 10, 5014, 10, 100000);
INSERT INTO RV3_ItemSET VALUES (6004, 20310, 20311, 20312, 5001, 5, 5004, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6005, 20313, 20314, 20315, 5007, 5, 5010, 5, 5002, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6006, 20316, 20317, 20318, 5013, 5, 5014, 3, 5003, 2, 5006, 2, 0, 0, 0, 0, 0, 0, 0, 0, 5000);
INSERT INTO RV3_ItemSET VALUES (6007, 20319, 20320, 20321, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 10000);
INSERT INTO RV3_ItemSET VALUES (6101, 0, 0, 0, 5105, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6102, 0, 0, 0, 5107, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6103, 0, 0, 0, 5002, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6104, 0, 0, 0, 5005, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6105, 0, 0, 0, 5008, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6106, 0, 0, 0, 5011, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6107, 0, 0, 0, 5106, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6108, 0, 0, 0, 5108, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6109, 0, 0, 0, 5003, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6110, 0, 0, 0, 5009, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6111, 0, 0, 0, 5012, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO RV3_ItemSET VALUES (6112, 0, 0, 0, 5015, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);

CREATE TABLE RV3_DrawingTable (ID INTEGER, DrawingType INTEGER, BasicDrawingPriceType INTEGER, BaiscDrawingPrice INTEGER, BundleDrawingCount INTEGER, BundleDrawingPriceType INTEGER, BundleDrawingPrice INTEGER, FreeDrawingDailyCount INTEGER, FreeDrawingTime INTEGER);
INSERT INTO RV3_DrawingTable VALUES (1, 0, 1, 10000, 10, 1, 90000, 5, 10);
INSERT INTO RV3_DrawingTable VALUES (2, 1, 2, 100, 10, 2, 900, 1, 480);
INSERT INTO RV3_DrawingTable VALUES (3, 2, 2, 300, 10, 2, 2700, 0, 0);

-- Shops: ShopRefreshCount is the daily refresh limit of the BP and aftermarket shops.
CREATE TABLE RV3_ShopTable (ID INTEGER, ShopType INTEGER, ShopRefreshCount INTEGER);
INSERT INTO RV3_ShopTable VALUES (1, 1, 0);
INSERT INTO RV3_ShopTable VALUES (2, 2, 0);
INSERT INTO RV3_ShopTable VALUES (3, 3, 5);
INSERT INTO RV3_ShopTable VALUES (4, 4, 5);
INSERT INTO RV3_ShopTable VALUES (5, 5, 0);
INSERT INTO RV3_ShopTable VALUES (6, 6, 0);

-- Shop goods. GoodsCount: gems/coins given for gem and coin goods; the RV3_ItemSET id for package,
-- monthly, BP and aftermarket goods. GoodsPrice of cash goods is in dollars.
CREATE TABLE RV3_ShopGoodsTable (ID INTEGER, ShopType INTEGER, GoodsType INTEGER, GoodsSlot INTEGER, GoodsPriceType INTEGER, GoodsPrice INTEGER, GoodsCount INTEGER, GoodsIcon INTEGER, GoodsSubIcon INTEGER, VIPPoint INTEGER, GoodsAndroidID TEXT);
INSERT INTO RV3_ShopGoodsTable VALUES (101, 2, 2, 1, 4, 1, 60, 0, 1, 10, 'rv3_gem_01');
INSERT INTO RV3_ShopGoodsTable VALUES (102, 2, 2, 2, 4, 5, 300, 0, 1, 50, 'rv3_gem_02');
INSERT INTO RV3_ShopGoodsTable VALUES (103, 2, 2, 3, 4, 10, 700, 0, 2, 100, 'rv3_gem_03');
INSERT INTO RV3_ShopGoodsTable VALUES (104, 2, 2, 4, 4, 20, 1500, 0, 2, 200, 'rv3_gem_04');
INSERT INTO RV3_ShopGoodsTable VALUES (105, 2, 2, 5, 4, 50, 3500, 0, 3, 500, 'rv3_gem_05');
INSERT INTO RV3_ShopGoodsTable VALUES (106, 2, 2, 6, 4, 100, 8000, 0, 3, 1000, 'rv3_gem_06');
INSERT INTO RV3_ShopGoodsTable VALUES (201, 1, 1, 1, 2, 10, 10000, 2, 1, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (202, 1, 1, 2, 2, 50, 55000, 2, 1, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (203, 1, 1, 3, 2, 100, 120000, 1, 2, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (204, 1, 1, 4, 2, 200, 260000, 1, 2, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (205, 1, 1, 5, 2, 500, 700000, 3, 3, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (206, 1, 1, 6, 2, 1000, 1500000, 3, 3, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (301, 5, 3, 1, 4, 5, 6001, 0, 0, 50, 'rv3_package_01');
INSERT INTO RV3_ShopGoodsTable VALUES (302, 5, 3, 2, 4, 10, 6002, 0, 0, 100, 'rv3_package_02');
INSERT INTO RV3_ShopGoodsTable VALUES (303, 5, 3, 3, 4, 30, 6003, 0, 0, 300, 'rv3_package_03');
INSERT INTO RV3_ShopGoodsTable VALUES (311, 5, 3, 1, 1, 20000, 6004, 1, 1, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (312, 5, 3, 2, 1, 50000, 6005, 2, 2, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (313, 5, 3, 3, 1, 100000, 6006, 3, 3, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (401, 6, 4, 1, 4, 5, 6007, 0, 0, 50, 'rv3_monthly_01');
INSERT INTO RV3_ShopGoodsTable VALUES (501, 3, 5, 1, 3, 600, 6101, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (502, 3, 5, 2, 3, 600, 6102, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (503, 3, 5, 3, 3, 300, 6103, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (504, 3, 5, 4, 3, 300, 6104, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (505, 3, 5, 5, 3, 400, 6105, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (506, 3, 5, 6, 3, 400, 6106, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (601, 4, 5, 1, 1, 30000, 6107, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (602, 4, 5, 2, 1, 30000, 6108, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (603, 4, 5, 3, 1, 15000, 6109, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (604, 4, 5, 4, 2, 30, 6110, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (605, 4, 5, 5, 2, 40, 6111, 0, 0, 0, '0');
INSERT INTO RV3_ShopGoodsTable VALUES (606, 4, 5, 6, 3, 500, 6112, 0, 0, 0, '0');

-- VIP levels (ID = VIPLevel). VIPGuideDesc strings hold benefit lines split on a literal \n.
CREATE TABLE RV3_VIPTable (ID INTEGER, VIPLevel INTEGER, VIPType INTEGER, VIPNextExp INTEGER, VIPLimitRetryCount INTEGER, VIPGuideTitle INTEGER, VIPGuideDesc INTEGER);
INSERT INTO RV3_VIPTable VALUES (0, 0, 0, 100, 1, 20400, 20450);
INSERT INTO RV3_VIPTable VALUES (1, 1, 0, 500, 1, 20401, 20451);
INSERT INTO RV3_VIPTable VALUES (2, 2, 1, 1500, 2, 20402, 20452);
INSERT INTO RV3_VIPTable VALUES (3, 3, 1, 4000, 2, 20403, 20453);
INSERT INTO RV3_VIPTable VALUES (4, 4, 2, 10000, 3, 20404, 20454);
INSERT INTO RV3_VIPTable VALUES (5, 5, 2, 0, 3, 20405, 20455);

CREATE TABLE RV3_BoosterTable (ID INTEGER, Desc TEXT, BoosterType INTEGER, SpeedRate REAL, Duration REAL, DecelationTime REAL);
INSERT INTO RV3_BoosterTable VALUES (1, 'Excellent start booster', 0, 1.5, 2.0, 0.5);
INSERT INTO RV3_BoosterTable VALUES (2, 'Good start booster', 1, 1.25, 1.5, 0.5);
INSERT INTO RV3_BoosterTable VALUES (3, 'Nitro booster', 2, 1.3, 3.0, 1.0);

-- English strings (Language 10) of the ids above.
INSERT INTO RV3_StringTable VALUES (20001, 10, 'Volt');
INSERT INTO RV3_StringTable VALUES (20002, 10, 'Flash');
INSERT INTO RV3_StringTable VALUES (20003, 10, 'Phantom');
INSERT INTO RV3_StringTable VALUES (20004, 10, 'Zenith');
INSERT INTO RV3_StringTable VALUES (20005, 10, 'Crusher');
INSERT INTO RV3_StringTable VALUES (20006, 10, 'Titan');
INSERT INTO RV3_StringTable VALUES (20007, 10, 'Dune Rat');
INSERT INTO RV3_StringTable VALUES (20008, 10, 'Sandstorm');
INSERT INTO RV3_StringTable VALUES (20009, 10, 'Scorpion');
INSERT INTO RV3_StringTable VALUES (20010, 10, 'Mammoth');
INSERT INTO RV3_StringTable VALUES (20101, 10, 'Scrap Iron');
INSERT INTO RV3_StringTable VALUES (20102, 10, 'Iron Plate');
INSERT INTO RV3_StringTable VALUES (20103, 10, 'Forged Iron');
INSERT INTO RV3_StringTable VALUES (20104, 10, 'Rubber Scrap');
INSERT INTO RV3_StringTable VALUES (20105, 10, 'Rubber Sheet');
INSERT INTO RV3_StringTable VALUES (20106, 10, 'Racing Rubber');
INSERT INTO RV3_StringTable VALUES (20107, 10, 'Carbon Fiber');
INSERT INTO RV3_StringTable VALUES (20108, 10, 'Carbon Panel');
INSERT INTO RV3_StringTable VALUES (20109, 10, 'Carbon Weave');
INSERT INTO RV3_StringTable VALUES (20110, 10, 'Plastic Parts');
INSERT INTO RV3_StringTable VALUES (20111, 10, 'ABS Plastic');
INSERT INTO RV3_StringTable VALUES (20112, 10, 'Reinforced Plastic');
INSERT INTO RV3_StringTable VALUES (20113, 10, 'Titanium Bolt');
INSERT INTO RV3_StringTable VALUES (20114, 10, 'Titanium Plate');
INSERT INTO RV3_StringTable VALUES (20115, 10, 'Titanium Alloy');
INSERT INTO RV3_StringTable VALUES (20201, 10, 'Volt Kit');
INSERT INTO RV3_StringTable VALUES (20202, 10, 'Flash Kit');
INSERT INTO RV3_StringTable VALUES (20203, 10, 'Phantom Kit');
INSERT INTO RV3_StringTable VALUES (20204, 10, 'Zenith Kit');
INSERT INTO RV3_StringTable VALUES (20205, 10, 'Crusher Kit');
INSERT INTO RV3_StringTable VALUES (20206, 10, 'Titan Kit');
INSERT INTO RV3_StringTable VALUES (20207, 10, 'Dune Rat Kit');
INSERT INTO RV3_StringTable VALUES (20208, 10, 'Sandstorm Kit');
INSERT INTO RV3_StringTable VALUES (20209, 10, 'Scorpion Kit');
INSERT INTO RV3_StringTable VALUES (20210, 10, 'Mammoth Kit');
INSERT INTO RV3_StringTable VALUES (20301, 10, 'Starter Package');
INSERT INTO RV3_StringTable VALUES (20302, 10, 'For new racers');
INSERT INTO RV3_StringTable VALUES (20303, 10, 'A Flash kit set, basic materials and coins.');
INSERT INTO RV3_StringTable VALUES (20304, 10, 'Racer Package');
INSERT INTO RV3_StringTable VALUES (20305, 10, 'Class C power');
INSERT INTO RV3_StringTable VALUES (20306, 10, 'A Phantom kit set, upgrade materials and coins.');
INSERT INTO RV3_StringTable VALUES (20307, 10, 'Champion Package');
INSERT INTO RV3_StringTable VALUES (20308, 10, 'Everything for the top');
INSERT INTO RV3_StringTable VALUES (20309, 10, 'Kits for two class B cars and top materials.');
INSERT INTO RV3_StringTable VALUES (20310, 10, 'Coin Pack S');
INSERT INTO RV3_StringTable VALUES (20311, 10, 'Iron & Rubber');
INSERT INTO RV3_StringTable VALUES (20312, 10, 'Basic materials for coins.');
INSERT INTO RV3_StringTable VALUES (20313, 10, 'Coin Pack M');
INSERT INTO RV3_StringTable VALUES (20314, 10, 'Carbon & Plastic');
INSERT INTO RV3_StringTable VALUES (20315, 10, 'Mid-grade materials for coins.');
INSERT INTO RV3_StringTable VALUES (20316, 10, 'Coin Pack L');
INSERT INTO RV3_StringTable VALUES (20317, 10, 'Titanium');
INSERT INTO RV3_StringTable VALUES (20318, 10, 'Rare materials for coins.');
INSERT INTO RV3_StringTable VALUES (20319, 10, 'Monthly Card');
INSERT INTO RV3_StringTable VALUES (20320, 10, '30 days of rewards');
INSERT INTO RV3_StringTable VALUES (20321, 10, 'Gems every day for 30 days.');
INSERT INTO RV3_StringTable VALUES (20400, 10, 'VIP 0');
INSERT INTO RV3_StringTable VALUES (20450, 10, 'Limit mode: 1 retry per stage');
INSERT INTO RV3_StringTable VALUES (20401, 10, 'VIP 1');
INSERT INTO RV3_StringTable VALUES (20451, 10, 'Limit mode: 1 retry per stage\nDouble attendance rewards (VIP 1 days)');
INSERT INTO RV3_StringTable VALUES (20402, 10, 'VIP 2');
INSERT INTO RV3_StringTable VALUES (20452, 10, 'Limit mode: 2 retries per stage\nDouble attendance rewards\nVIP exclusive draw');
INSERT INTO RV3_StringTable VALUES (20403, 10, 'VIP 3');
INSERT INTO RV3_StringTable VALUES (20453, 10, 'Limit mode: 2 retries per stage\nDouble attendance rewards\nVIP exclusive draw\n+5% race coins');
INSERT INTO RV3_StringTable VALUES (20404, 10, 'VIP 4');
INSERT INTO RV3_StringTable VALUES (20454, 10, 'Limit mode: 3 retries per stage\nDouble attendance rewards\nVIP exclusive draw\n+10% race coins');
INSERT INTO RV3_StringTable VALUES (20405, 10, 'VIP 5');
INSERT INTO RV3_StringTable VALUES (20455, 10, 'Limit mode: 3 retries per stage\nDouble attendance rewards\nVIP exclusive draw\n+15% race coins\nExtra shop refresh');

-- RV3_StringTable rows (English, Language 10) for Constants.STR and the literal ids in the code.
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10001, 10, 'Auto'); -- STR.AccAuto
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10002, 10, 'Both sides'); -- STR.AccBoth
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10003, 10, 'Left'); -- STR.AccLeft
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10004, 10, 'Right'); -- STR.AccRight
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10005, 10, 'Acceleration'); -- STR.Acceleration
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10006, 10, 'Battery refilled'); -- STR.BATTERY_REFILL
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10007, 10, '{0}% cleared'); -- STR.BattingAverage
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10008, 10, 'Both sides'); -- STR.BreakBoth
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10009, 10, 'Left'); -- STR.BreakLeft
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10010, 10, 'Right'); -- STR.BreakRight
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10011, 10, 'Button A'); -- STR.ButtonA
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10012, 10, 'Button B'); -- STR.ButtonB
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10013, 10, 'Button C'); -- STR.ButtonC
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10014, 10, 'Button D'); -- STR.ButtonD
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10015, 10, 'Purchase'); -- STR.BuyIt
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10016, 10, 'CAR SELECT'); -- STR.CARSELECT
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10017, 10, 'Chapter {0} unlocked'); -- STR.CHAPTER_UNLOCKED
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10018, 10, 'Chapter {0} - Stage {1}'); -- STR.CampaignModeDesc
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10019, 10, 'Chapter'); -- STR.Chapter_
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10020, 10, 'Completion:'); -- STR.Completion_comma
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10021, 10, 'AUTO'); -- STR.ControllerAuto
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10022, 10, 'OFF'); -- STR.ControllerOff
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10023, 10, 'ON'); -- STR.ControllerOn
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10024, 10, 'Current Rewards'); -- STR.Current_Rewards
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10025, 10, 'Daily Position Rewards'); -- STR.Daily_Pos_Comma_Rewards
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10026, 10, 'Direction'); -- STR.Direction
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10027, 10, 'Distance'); -- STR.Distance
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10028, 10, 'Done'); -- STR.Done
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10029, 10, 'Handling'); -- STR.Handling
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10030, 10, 'Both sides'); -- STR.HandlingBoth
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10031, 10, 'Slide the car'); -- STR.HandlingCarSliding
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10032, 10, 'Left side'); -- STR.HandlingLeft
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10033, 10, 'Whole screen'); -- STR.HandlingPanelAll
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10034, 10, 'Right side'); -- STR.HandlingRight
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10035, 10, 'Tilt the device'); -- STR.HandlingTilt
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10036, 10, 'Slide the wheel'); -- STR.HandlingWheelSliding
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10037, 10, 'IN'); -- STR.IN
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10038, 10, 'Joining players...'); -- STR.Joining_players
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10039, 10, 'LEADER POINT REWARDS'); -- STR.LEADER_POINT_REWARDS
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10040, 10, 'Laps'); -- STR.Laps
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10041, 10, 'MULTIPLAY RACE'); -- STR.MULTIPLAYRACE
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10042, 10, 'MY CAR'); -- STR.MYCAR
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10043, 10, 'MY POS.'); -- STR.MYPOS
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10044, 10, 'Matching players {0}/{1}'); -- STR.Matching_players
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10045, 10, 'Mission {0}'); -- STR.MissionNum
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10046, 10, 'Multiplay'); -- STR.Multiplay
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10047, 10, 'MY CURRENT REWARD'); -- STR.MyCURRENTREWARD
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10048, 10, 'nd'); -- STR.ND
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10049, 10, 'Nitro'); -- STR.Nitro
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10050, 10, 'No.'); -- STR.NumberNo
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10051, 10, 'Off-road'); -- STR.Offroad
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10052, 10, 'On-road'); -- STR.Onroad
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10053, 10, 'Default'); -- STR.Option_Default
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10054, 10, 'Flipped'); -- STR.Option_Flipped
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10055, 10, 'PLAYER MATCH'); -- STR.PLAYERMATCH
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10056, 10, 'PLAYERS'); -- STR.PLAYERS
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10057, 10, 'PLAYERS:'); -- STR.PLAYERS_comma
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10058, 10, 'Qualify within the top {0}'); -- STR.Qualify_within_the_top
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10059, 10, 'RACE ENDS'); -- STR.RACEENDS
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10060, 10, 'RACE ENDS LEADERBOARD REWARDS'); -- STR.RACE_ENDS_LEADERBOARDR_EWARDS
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10061, 10, 'rd'); -- STR.RD
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10062, 10, 'REWARDS'); -- STR.REWARDS
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10063, 10, 'RACE'); -- STR.Race
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10064, 10, 'Total {0}'); -- STR.Receipt_Total
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10065, 10, 'Refresh the list? Refreshes left today: {0}/{1}'); -- STR.RefreshMsg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10066, 10, 'st'); -- STR.ST
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10067, 10, 'Sliding'); -- STR.Sliding
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10068, 10, 'TODAY REWARD'); -- STR.TODAYREWARD
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10069, 10, 'TOP'); -- STR.TOP
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10070, 10, 'TRACK INFO'); -- STR.TRACKINFO
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10071, 10, 'TRACK:'); -- STR.TRACK_comma
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10072, 10, 'Tilt A'); -- STR.TiltA
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10073, 10, 'Tilt B'); -- STR.TiltB
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10074, 10, 'Top Speed'); -- STR.TopSpeed
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10075, 10, 'UNAVAILABLE'); -- STR.UNAVAILBLE
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10076, 10, 'Unable to Purchase'); -- STR.UnableToPurchase
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10077, 10, 'The coin purchase could not be completed. Please try again.'); -- STR.UnableToPurchase_Msg_Coin
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10078, 10, 'The gem purchase could not be completed. Please try again.'); -- STR.UnableToPurchase_Msg_Gem
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10079, 10, 'WAITING'); -- STR.WAITING
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10080, 10, 'Wheel'); -- STR.Wheel
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10081, 10, 'Draw x{0}'); -- STR.BuyCount
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10082, 10, 'Buy {0}?'); -- STR.BuyIt_Msg_Car
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10083, 10, 'Buy this coin pack?'); -- STR.BuyIt_Msg_Coin
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10084, 10, 'Buy these gems?'); -- STR.BuyIt_Msg_Gem
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10085, 10, 'Cancel'); -- STR.Cancel
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10086, 10, 'Change your car to {0}?'); -- STR.CarChange
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10087, 10, 'Collect enough kits to build this car.'); -- STR.CarInfo_NewCar_OpenMsg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10088, 10, 'Collect enough kits to raise this car''s class.'); -- STR.CarInfo_Upgrade_OpenMsg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10089, 10, 'Car Upgrade'); -- STR.CarUpgrade
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10090, 10, 'The server is under maintenance. Please try again later.'); -- STR.CheckServer
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10091, 10, 'You have already cleared this stage.'); -- STR.ClearedMsg_Msg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10092, 10, 'Stage Cleared'); -- STR.ClearedMsg_Title
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10093, 10, '{0}/{1}'); -- STR.CompareValue
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10094, 10, 'Clear the earlier campaign stages to open this stage.'); -- STR.ConditionItem_Lock_Campaign_Msg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10095, 10, 'Stage Locked'); -- STR.ConditionItem_Lock_Campaign_Title
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10096, 10, 'Own a car of this limit group to open it.'); -- STR.ConditionItem_Lock_Limit_Msg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10097, 10, 'Group Locked'); -- STR.ConditionItem_Lock_Limit_Title
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10098, 10, 'Aftermarket'); -- STR.Condition_AfterMarket
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10099, 10, 'BP Shop'); -- STR.Condition_BpShop
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10100, 10, 'Campaign {0}-{1}'); -- STR.Condition_Campaign
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10101, 10, 'Exclusive Items'); -- STR.Condition_Drawing
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10102, 10, 'Limit {0} - Stage {1}'); -- STR.Condition_Limit
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10103, 10, 'Events only'); -- STR.Condition_OnlyEvent
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10104, 10, 'Confirm'); -- STR.Confirm
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10105, 10, 'Long'); -- STR.DISTANCE_LONG
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10106, 10, 'Middle'); -- STR.DISTANCE_MIDDLE
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10107, 10, 'Short'); -- STR.DISTANCE_SHORT
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10108, 10, 'New data to download: {0} MB.'); -- STR.DownloadUpdate
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10109, 10, 'Error'); -- STR.Error
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10110, 10, 'Please agree to both terms to continue.'); -- STR.ErrorMsg_DoNotAgree
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10111, 10, '{2} cleared campaign stage {0} on {1} with a lap time of {3}!'); -- STR.FBShare_CampaignRaceTime_Desc
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10112, 10, '{2} cleared {0} stage {1} with a lap time of {3}!'); -- STR.FBShare_LimitRaceTime_Desc
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10113, 10, '{0} reached level {1}!'); -- STR.FBShare_RaceReport_Desc
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10114, 10, '{0} is showing off the {1} car {2}!'); -- STR.FBShare_Showroom_Desc
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10115, 10, 'Shared on Facebook.'); -- STR.FBShare_Success
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10116, 10, '+{0} VIP EXP'); -- STR.GetVipExp
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10117, 10, 'Give up the race and go to the lobby?'); -- STR.GiveUp_GoToLobby
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10118, 10, 'Give up the race and go back?'); -- STR.GiveUp_GoToSelect
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10119, 10, 'Give Up'); -- STR.GiveUp_Title
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10120, 10, 'Complete daily missions to earn rewards.'); -- STR.Guide_DailyMission_Msg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10121, 10, 'Daily Missions'); -- STR.Guide_DailyMission_Title
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10122, 10, 'You have a free draw of exclusive items. Try it now!'); -- STR.Guide_FreeGacha_Msg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10123, 10, 'Free Draw'); -- STR.Guide_FreeGacha_Title
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10124, 10, 'Upgrade your car''s parts to make it faster.'); -- STR.Guide_Upgrade_Msg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10125, 10, 'Info'); -- STR.Info
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10126, 10, 'This name cannot be used.'); -- STR.Invalid_Character
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10127, 10, 'Please enter a valid email address.'); -- STR.Invalid_Email
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10128, 10, 'The password is not valid.'); -- STR.Invalid_Password
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10129, 10, 'Your car does not meet this group''s conditions. Choose another car.'); -- STR.LimitMode_ChangeCarErr_Msg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10130, 10, 'Car Not Allowed'); -- STR.LimitMode_ChangeCarErr_Title
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10131, 10, 'MAX'); -- STR.Max
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10132, 10, 'You cannot select more friends to invite.'); -- STR.MaxCount_InviteFBFriend_Desc
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10133, 10, 'Invite Limit'); -- STR.MaxCount_InviteFBFriend_Title
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10134, 10, 'Max level'); -- STR.MaxLevel
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10135, 10, 'Exit the game?'); -- STR.Msg_ExitGame
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10136, 10, 'The World Grand Prix is not open yet.'); -- STR.Msg_NotOpenGP
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10137, 10, 'This mode is not open yet.'); -- STR.Msg_NotOpenLimit
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10138, 10, 'No'); -- STR.NO
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10139, 10, 'You need more coins. Go to the shop?'); -- STR.NeedMoreMsg_Coin
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10140, 10, 'You need more gems. Go to the shop?'); -- STR.NeedMoreMsg_Gem
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10141, 10, 'Not Enough BP'); -- STR.NeedMore_Bp
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10142, 10, 'Not Enough Coins'); -- STR.NeedMore_Coin
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10143, 10, 'Not Enough Gems'); -- STR.NeedMore_Gem
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10144, 10, 'Version {0} is available. Update now?'); -- STR.NewUpdate_Market
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10145, 10, 'A new version is required. Please update from the store.'); -- STR.NewUpdate_Market2
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10146, 10, 'Opens at level {0}'); -- STR.OpenConditionLevel
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10147, 10, 'POINT'); -- STR.POINT
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10148, 10, 'POS:'); -- STR.POS_comma
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10149, 10, 'Player ID:'); -- STR.PlayerID
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10150, 10, 'Please connect to the internet.'); -- STR.PleaseConnectInternet
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10151, 10, 'Free Draw Ready'); -- STR.PushNotification_FreeGachaTitle
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10152, 10, 'Your free premium draw is ready!'); -- STR.PushNotification_FreePremiumGacha
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10153, 10, 'Your free standard draw is ready!'); -- STR.PushNotification_FreeStandardGacha
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10154, 10, 'Your battery is full. Time to race!'); -- STR.PushNotification_FullBattery
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10155, 10, 'Battery Full'); -- STR.PushNotification_FullBatteryTitle
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10156, 10, 'You have used all refreshes for today.'); -- STR.RefreshOver_Msg
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10157, 10, 'No Refreshes Left'); -- STR.RefreshOver_Title
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10158, 10, 'Chapter {0} - Stage {1}'); -- STR.Result_CampaignMode
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10159, 10, 'Limit {0} - Stage {1}'); -- STR.Result_LimitMode
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10160, 10, 'SEASON RANKING'); -- STR.SEASON_RANKING
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10161, 10, '{0}% OFF'); -- STR.SaleMsg_Discount
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10162, 10, '{0}% MORE'); -- STR.SaleMsg_More
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10163, 10, 'Logged in'); -- STR.Social_LoggedIn
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10164, 10, 'Not logged in'); -- STR.Social_NotLoggedIn
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10165, 10, 'SOLD'); -- STR.Sold
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10166, 10, 'Install all the materials to step up this part.'); -- STR.StepUpParts_Normal
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10167, 10, 'Special part: install all the materials to step it up.'); -- STR.StepUpParts_Special
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10168, 10, 'TODAY RANKING'); -- STR.TODAY_RANKING
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10169, 10, 'TOP 100 RANKING'); -- STR.TOP_100_RANKING
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10170, 10, 'd'); -- STR.TimeD
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10171, 10, 'h'); -- STR.TimeH
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10172, 10, 'm'); -- STR.TimeM
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10173, 10, 's'); -- STR.TimeS
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10174, 10, 'Facebook'); -- STR.Title_FaceBookPlatformBind
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10175, 10, 'Grand'); -- STR.Title_Grand
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10176, 10, 'International'); -- STR.Title_Internal
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10177, 10, 'Prix'); -- STR.Title_Prix
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10178, 10, 'World'); -- STR.Title_World
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10179, 10, 'VIP {0}'); -- STR.VipLv
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10180, 10, 'Yes'); -- STR.YES
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10181, 10, 'Jump'); -- STR.BonusMission_Jump
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10182, 10, 'Near Miss'); -- STR.BonusMission_NearMiss
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10183, 10, 'Nitro'); -- STR.BonusMission_Nitro
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10184, 10, 'Perfect Race'); -- STR.BonusMission_PerfectRace
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10185, 10, 'Carbon'); -- STR.CARBON
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10186, 10, 'Iron'); -- STR.IRON
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10187, 10, 'Finish in the top 3'); -- STR.Mission_BossTop3
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10188, 10, 'Beat the boss'); -- STR.Mission_BossWin
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10189, 10, 'Plastic'); -- STR.PLASTIC
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10190, 10, 'Rubber'); -- STR.RUBBER
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10191, 10, 'Titanium'); -- STR.TITANIUM
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10300, 10, 'Terms of Service'); -- STR.GetAgreeDesc(0)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10301, 10, '1. These terms apply to your use of the game and its services.'); -- STR.GetAgreeDesc(1)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10302, 10, '2. By using the game you agree to these terms.'); -- STR.GetAgreeDesc(2)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10303, 10, '3. You must keep your account details safe.'); -- STR.GetAgreeDesc(3)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10304, 10, '4. Do not share, sell or trade your account.'); -- STR.GetAgreeDesc(4)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10305, 10, '5. Do not use cheats, bots or modified clients.'); -- STR.GetAgreeDesc(5)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10306, 10, '6. Items and currency in the game have no cash value.'); -- STR.GetAgreeDesc(6)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10307, 10, '7. Purchases are final unless the law says otherwise.'); -- STR.GetAgreeDesc(7)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10308, 10, '8. We may update the game and these terms at any time.'); -- STR.GetAgreeDesc(8)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10309, 10, '9. We will tell you about important changes in the game.'); -- STR.GetAgreeDesc(9)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10310, 10, '10. We may suspend accounts that break these terms.'); -- STR.GetAgreeDesc(10)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10311, 10, '11. Respect other players; no abusive names or messages.'); -- STR.GetAgreeDesc(11)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10312, 10, '12. Game content belongs to the developer.'); -- STR.GetAgreeDesc(12)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10313, 10, '13. The service may stop for maintenance.'); -- STR.GetAgreeDesc(13)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10314, 10, '14. We are not liable for losses caused by your device or network.'); -- STR.GetAgreeDesc(14)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10315, 10, '15. Minors need a parent''s consent to make purchases.'); -- STR.GetAgreeDesc(15)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10316, 10, '16. Refunds follow the rules of the store you bought from.'); -- STR.GetAgreeDesc(16)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10317, 10, '17. You may stop using the game and delete your account at any time.'); -- STR.GetAgreeDesc(17)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10318, 10, '18. Questions go to customer support.'); -- STR.GetAgreeDesc(18)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10319, 10, '19. These terms take effect on the day they are posted.'); -- STR.GetAgreeDesc(19)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10400, 10, 'Collection of Personal Information'); -- STR.GetCollectDesc(0)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10401, 10, '1. We collect your email address, nickname and country.'); -- STR.GetCollectDesc(1)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10402, 10, '2. We collect your device model and operating system.'); -- STR.GetCollectDesc(2)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10403, 10, '3. We collect game records such as progress and purchases.'); -- STR.GetCollectDesc(3)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10404, 10, '4. This data is used to run the game and your account.'); -- STR.GetCollectDesc(4)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10405, 10, '5. It is also used for customer support.'); -- STR.GetCollectDesc(5)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10406, 10, '6. It helps us fix problems and improve the game.'); -- STR.GetCollectDesc(6)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10407, 10, '7. We do not sell your personal information.'); -- STR.GetCollectDesc(7)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10408, 10, '8. Data is shared only when the law requires it.'); -- STR.GetCollectDesc(8)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10409, 10, '9. Data is kept while your account exists.'); -- STR.GetCollectDesc(9)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10410, 10, '10. It is deleted when you delete your account.'); -- STR.GetCollectDesc(10)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10411, 10, '11. You can ask to see or correct your data.'); -- STR.GetCollectDesc(11)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10412, 10, '12. You can refuse, but some services may not work.'); -- STR.GetCollectDesc(12)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10413, 10, '13. Push notifications can be turned off in the options.'); -- STR.GetCollectDesc(13)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10414, 10, '14. Sign-in services keep their own data under their own terms.'); -- STR.GetCollectDesc(14)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10415, 10, '15. Payment data is handled by the store, not by us.'); -- STR.GetCollectDesc(15)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10416, 10, '16. We protect your data with reasonable security.'); -- STR.GetCollectDesc(16)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10417, 10, '17. We will tell you about changes to this policy.'); -- STR.GetCollectDesc(17)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10418, 10, '18. Questions go to customer support.'); -- STR.GetCollectDesc(18)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10419, 10, '19. This policy takes effect on the day it is posted.'); -- STR.GetCollectDesc(19)
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10774, 10, 'D Class');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10887, 10, 'C Class');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10890, 10, 'B Class');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10980, 10, 'Link Your Account');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10981, 10, 'You are playing as a guest. Link your account to keep your progress safe.');
-- Korean (Language 23): what the lobby and the option popup show.
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10001, 23, '자동');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10002, 23, '양쪽');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10003, 23, '왼쪽');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10004, 23, '오른쪽');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10005, 23, '가속');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10008, 23, '양쪽');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10009, 23, '왼쪽');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10010, 23, '오른쪽');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10011, 23, '버튼 A');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10012, 23, '버튼 B');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10013, 23, '버튼 C');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10014, 23, '버튼 D');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10029, 23, '핸들링');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10030, 23, '양쪽');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10031, 23, '차를 밀기');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10032, 23, '왼쪽');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10033, 23, '화면 전체');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10034, 23, '오른쪽');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10035, 23, '기기 기울이기');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10036, 23, '핸들 밀기');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10049, 23, '니트로');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10053, 23, '기본');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10054, 23, '반전');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10067, 23, '슬라이딩');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10072, 23, '틸트 A');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10073, 23, '틸트 B');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10074, 23, '최고 속도');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10080, 23, '핸들');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10120, 23, '일일 미션을 완료하고 보상을 받으세요.');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10121, 23, '일일 미션');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10122, 23, '익스클루시브 아이템을 무료로 뽑을 수 있습니다. 지금 뽑아 보세요!');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10123, 23, '무료 뽑기');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10149, 23, '플레이어 ID:');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10980, 23, '계정 연동');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (10981, 23, '게스트로 플레이 중입니다. 계정을 연동하면 진행 상황을 안전하게 지킬 수 있습니다.');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (11296, 10, 'Off-road Track');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (11297, 10, 'Your on-road car is not suited to this off-road track. Race anyway?');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (11298, 10, 'Pick Another Card');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (11299, 10, 'Pick another card for {0}?');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (11326, 10, 'Wrong Car Class');
INSERT INTO RV3_StringTable (ID, Language, Desc) VALUES (11327, 10, 'Choose a car of this Grand Prix''s class to race.');

-- Part steps and car stats.
-- Part steps, ID = part * 100 + step (operation 1, control 2, tire 3; steps 1..10 = GlobalWeight_INT PartsMaxLevel).
-- Slots 1-3 must be filled (MaxStepCount) before the step-up (StepUpCost coins); slot 4 is the jump part.
-- Material = RV3_ItemTable id, MaterialCost = count used, CoinCost = coins per install; the stat columns are
-- what the part adds to the car at this step (Acceleration is a time: negative is better).
CREATE TABLE RV3_CarPartsStepTable (ID INTEGER, Step INTEGER, NextID INTEGER, MaxStepCount INTEGER, StepUpCost INTEGER, Material1 INTEGER, MaterialCost1 INTEGER, CoinCost1 INTEGER, Material2 INTEGER, MaterialCost2 INTEGER, CoinCost2 INTEGER, Material3 INTEGER, MaterialCost3 INTEGER, CoinCost3 INTEGER, Material4 INTEGER, MaterialCost4 INTEGER, CoinCost4 INTEGER, TopSpeed REAL, Acceleration REAL, Handling REAL, Nitro REAL);
INSERT INTO RV3_CarPartsStepTable VALUES (101, 1, 102, 3, 1000, 5001, 1, 200, 5007, 1, 200, 5010, 1, 200, 5013, 2, 500, 0.00, 0.00, 0.00, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (102, 2, 103, 3, 2000, 5001, 2, 400, 5007, 2, 400, 5010, 2, 400, 5013, 4, 1000, 2.00, 0.00, 0.00, 0.25);
INSERT INTO RV3_CarPartsStepTable VALUES (103, 3, 104, 3, 3000, 5001, 3, 600, 5007, 3, 600, 5010, 3, 600, 5013, 6, 1500, 4.00, 0.00, 0.00, 0.50);
INSERT INTO RV3_CarPartsStepTable VALUES (104, 4, 105, 3, 4000, 5002, 1, 800, 5008, 1, 800, 5011, 1, 800, 5014, 2, 2000, 6.00, 0.00, 0.00, 0.75);
INSERT INTO RV3_CarPartsStepTable VALUES (105, 5, 106, 3, 5000, 5002, 2, 1000, 5008, 2, 1000, 5011, 2, 1000, 5014, 4, 2500, 8.00, 0.00, 0.00, 1.00);
INSERT INTO RV3_CarPartsStepTable VALUES (106, 6, 107, 3, 6000, 5002, 3, 1200, 5008, 3, 1200, 5011, 3, 1200, 5014, 6, 3000, 10.00, 0.00, 0.00, 1.25);
INSERT INTO RV3_CarPartsStepTable VALUES (107, 7, 108, 3, 7000, 5003, 1, 1400, 5009, 1, 1400, 5012, 1, 1400, 5015, 2, 3500, 12.00, 0.00, 0.00, 1.50);
INSERT INTO RV3_CarPartsStepTable VALUES (108, 8, 109, 3, 8000, 5003, 2, 1600, 5009, 2, 1600, 5012, 2, 1600, 5015, 4, 4000, 14.00, 0.00, 0.00, 1.75);
INSERT INTO RV3_CarPartsStepTable VALUES (109, 9, 110, 3, 9000, 5003, 3, 1800, 5009, 3, 1800, 5012, 3, 1800, 5015, 6, 4500, 16.00, 0.00, 0.00, 2.00);
INSERT INTO RV3_CarPartsStepTable VALUES (110, 10, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 18.00, 0.00, 0.00, 2.25);
INSERT INTO RV3_CarPartsStepTable VALUES (201, 1, 202, 3, 1000, 5004, 1, 200, 5010, 1, 200, 5007, 1, 200, 5013, 2, 500, 0.00, -0.00, 0.00, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (202, 2, 203, 3, 2000, 5004, 2, 400, 5010, 2, 400, 5007, 2, 400, 5013, 4, 1000, 0.00, -0.03, 0.08, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (203, 3, 204, 3, 3000, 5004, 3, 600, 5010, 3, 600, 5007, 3, 600, 5013, 6, 1500, 0.00, -0.06, 0.16, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (204, 4, 205, 3, 4000, 5005, 1, 800, 5011, 1, 800, 5008, 1, 800, 5014, 2, 2000, 0.00, -0.09, 0.24, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (205, 5, 206, 3, 5000, 5005, 2, 1000, 5011, 2, 1000, 5008, 2, 1000, 5014, 4, 2500, 0.00, -0.12, 0.32, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (206, 6, 207, 3, 6000, 5005, 3, 1200, 5011, 3, 1200, 5008, 3, 1200, 5014, 6, 3000, 0.00, -0.15, 0.40, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (207, 7, 208, 3, 7000, 5006, 1, 1400, 5012, 1, 1400, 5009, 1, 1400, 5015, 2, 3500, 0.00, -0.18, 0.48, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (208, 8, 209, 3, 8000, 5006, 2, 1600, 5012, 2, 1600, 5009, 2, 1600, 5015, 4, 4000, 0.00, -0.21, 0.56, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (209, 9, 210, 3, 9000, 5006, 3, 1800, 5012, 3, 1800, 5009, 3, 1800, 5015, 6, 4500, 0.00, -0.24, 0.64, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (210, 10, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0.00, -0.27, 0.72, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (301, 1, 302, 3, 1000, 5004, 1, 200, 5001, 1, 200, 5010, 1, 200, 5013, 2, 500, 0.00, -0.00, 0.00, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (302, 2, 303, 3, 2000, 5004, 2, 400, 5001, 2, 400, 5010, 2, 400, 5013, 4, 1000, 0.00, -0.06, 0.05, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (303, 3, 304, 3, 3000, 5004, 3, 600, 5001, 3, 600, 5010, 3, 600, 5013, 6, 1500, 0.00, -0.12, 0.10, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (304, 4, 305, 3, 4000, 5005, 1, 800, 5002, 1, 800, 5011, 1, 800, 5014, 2, 2000, 0.00, -0.18, 0.15, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (305, 5, 306, 3, 5000, 5005, 2, 1000, 5002, 2, 1000, 5011, 2, 1000, 5014, 4, 2500, 0.00, -0.24, 0.20, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (306, 6, 307, 3, 6000, 5005, 3, 1200, 5002, 3, 1200, 5011, 3, 1200, 5014, 6, 3000, 0.00, -0.30, 0.25, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (307, 7, 308, 3, 7000, 5006, 1, 1400, 5003, 1, 1400, 5012, 1, 1400, 5015, 2, 3500, 0.00, -0.36, 0.30, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (308, 8, 309, 3, 8000, 5006, 2, 1600, 5003, 2, 1600, 5012, 2, 1600, 5015, 4, 4000, 0.00, -0.42, 0.35, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (309, 9, 310, 3, 9000, 5006, 3, 1800, 5003, 3, 1800, 5012, 3, 1800, 5015, 6, 4500, 0.00, -0.48, 0.40, 0.00);
INSERT INTO RV3_CarPartsStepTable VALUES (310, 10, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0.00, -0.54, 0.45, 0.00);

-- Base stats of a car by body and class-ups done (RV3_CarUpgradeTable ID 0..BodyEndGrade).
CREATE TABLE RV3_CarBodyStatTable (BodyID INTEGER, UpgradeLV INTEGER, TopSpeed REAL, Acceleration REAL, Handling REAL, Nitro REAL);
INSERT INTO RV3_CarBodyStatTable VALUES (101, 0, 40.00, 2.40, 1.10, 3.00);
INSERT INTO RV3_CarBodyStatTable VALUES (101, 1, 44.00, 2.20, 1.25, 3.50);
INSERT INTO RV3_CarBodyStatTable VALUES (101, 2, 48.00, 2.00, 1.40, 4.00);
INSERT INTO RV3_CarBodyStatTable VALUES (102, 0, 38.00, 2.30, 1.20, 3.20);
INSERT INTO RV3_CarBodyStatTable VALUES (102, 1, 42.00, 2.10, 1.35, 3.70);
INSERT INTO RV3_CarBodyStatTable VALUES (102, 2, 46.00, 1.90, 1.50, 4.20);
INSERT INTO RV3_CarBodyStatTable VALUES (103, 0, 46.00, 2.10, 1.30, 3.60);
INSERT INTO RV3_CarBodyStatTable VALUES (103, 1, 50.00, 1.90, 1.45, 4.10);
INSERT INTO RV3_CarBodyStatTable VALUES (103, 2, 54.00, 1.70, 1.60, 4.60);
INSERT INTO RV3_CarBodyStatTable VALUES (104, 0, 52.00, 1.80, 1.40, 4.20);
INSERT INTO RV3_CarBodyStatTable VALUES (104, 1, 56.00, 1.60, 1.55, 4.70);
INSERT INTO RV3_CarBodyStatTable VALUES (104, 2, 60.00, 1.40, 1.70, 5.20);
INSERT INTO RV3_CarBodyStatTable VALUES (105, 0, 34.00, 2.50, 1.30, 3.40);
INSERT INTO RV3_CarBodyStatTable VALUES (105, 1, 38.00, 2.30, 1.45, 3.90);
INSERT INTO RV3_CarBodyStatTable VALUES (105, 2, 42.00, 2.10, 1.60, 4.40);
INSERT INTO RV3_CarBodyStatTable VALUES (106, 0, 40.00, 2.20, 1.50, 4.00);
INSERT INTO RV3_CarBodyStatTable VALUES (106, 1, 44.00, 2.00, 1.65, 4.50);
INSERT INTO RV3_CarBodyStatTable VALUES (106, 2, 48.00, 1.80, 1.80, 5.00);
INSERT INTO RV3_CarBodyStatTable VALUES (107, 0, 36.00, 2.20, 1.40, 3.00);
INSERT INTO RV3_CarBodyStatTable VALUES (107, 1, 40.00, 2.00, 1.55, 3.50);
INSERT INTO RV3_CarBodyStatTable VALUES (107, 2, 44.00, 1.80, 1.70, 4.00);
INSERT INTO RV3_CarBodyStatTable VALUES (108, 0, 42.00, 1.90, 1.60, 3.60);
INSERT INTO RV3_CarBodyStatTable VALUES (108, 1, 46.00, 1.70, 1.75, 4.10);
INSERT INTO RV3_CarBodyStatTable VALUES (108, 2, 50.00, 1.50, 1.90, 4.60);
INSERT INTO RV3_CarBodyStatTable VALUES (109, 0, 48.00, 1.60, 1.80, 4.20);
INSERT INTO RV3_CarBodyStatTable VALUES (109, 1, 52.00, 1.40, 1.95, 4.70);
INSERT INTO RV3_CarBodyStatTable VALUES (109, 2, 56.00, 1.20, 2.10, 5.20);
INSERT INTO RV3_CarBodyStatTable VALUES (110, 0, 46.00, 1.90, 1.70, 4.60);
INSERT INTO RV3_CarBodyStatTable VALUES (110, 1, 50.00, 1.70, 1.85, 5.10);
INSERT INTO RV3_CarBodyStatTable VALUES (110, 2, 54.00, 1.50, 2.00, 5.60);
