namespace Revolt3
{
	public class Constants
	{
		/// <summary>
		/// String list: ids into RV3_StringTable. Members passed to GameManager.GetString are ids;
		/// members the code uses as text read their row in the player's language on each use.
		/// </summary>
		public static class STR
		{
			/// <summary>
			/// A string id that reads as its text, and as its id when cast to int.
			/// </summary>
			public struct TextId
			{
				readonly int id_;

				public TextId(int _id) { id_ = _id; }

				public static explicit operator int(TextId _text) { return _text.id_; }
				public static implicit operator string(TextId _text) { return GameManager.GetString(_text.id_); }
			}

			// Ids passed to GameManager.GetString
			public const int AccAuto = 10001;
			public const int AccBoth = 10002;
			public const int AccLeft = 10003;
			public const int AccRight = 10004;
			public const int Acceleration = 10005;
			public const int BATTERY_REFILL = 10006;
			public const int BattingAverage = 10007;
			public const int BreakBoth = 10008;
			public const int BreakLeft = 10009;
			public const int BreakRight = 10010;
			public const int ButtonA = 10011;
			public const int ButtonB = 10012;
			public const int ButtonC = 10013;
			public const int ButtonD = 10014;
			public const int BuyIt = 10015;
			public const int CARSELECT = 10016;
			public const int CHAPTER_UNLOCKED = 10017;
			public const int CampaignModeDesc = 10018;
			public const int Chapter_ = 10019;
			public const int Completion_comma = 10020;
			public const int ControllerAuto = 10021;
			public const int ControllerOff = 10022;
			public const int ControllerOn = 10023;
			public const int Current_Rewards = 10024;
			public const int Daily_Pos_Comma_Rewards = 10025;
			public const int Direction = 10026;
			public const int Distance = 10027;
			public const int Done = 10028;
			public const int Handling = 10029;
			public const int HandlingBoth = 10030;
			public const int HandlingCarSliding = 10031;
			public const int HandlingLeft = 10032;
			public const int HandlingPanelAll = 10033;
			public const int HandlingRight = 10034;
			public const int HandlingTilt = 10035;
			public const int HandlingWheelSliding = 10036;
			public const int IN = 10037;
			public const int Joining_players = 10038;
			public const int LEADER_POINT_REWARDS = 10039;
			public const int Laps = 10040;
			public const int MULTIPLAYRACE = 10041;
			public const int MYCAR = 10042;
			public const int MYPOS = 10043;
			public const int Matching_players = 10044;
			public const int MissionNum = 10045;
			public const int Multiplay = 10046;
			public const int MyCURRENTREWARD = 10047;
			public const int ND = 10048;
			public const int Nitro = 10049;
			public const int NumberNo = 10050;
			public const int Offroad = 10051;
			public const int Onroad = 10052;
			public const int Option_Default = 10053;
			public const int Option_Flipped = 10054;
			public const int PLAYERMATCH = 10055;
			public const int PLAYERS = 10056;
			public const int PLAYERS_comma = 10057;
			public const int Qualify_within_the_top = 10058;
			public const int RACEENDS = 10059;
			public const int RACE_ENDS_LEADERBOARDR_EWARDS = 10060;
			public const int RD = 10061;
			public const int REWARDS = 10062;
			public const int Race = 10063;
			public const int Receipt_Total = 10064;
			public const int RefreshMsg = 10065;
			public const int ST = 10066;
			public const int Sliding = 10067;
			public const int TODAYREWARD = 10068;
			public const int TOP = 10069;
			public const int TRACKINFO = 10070;
			public const int TRACK_comma = 10071;
			public const int TiltA = 10072;
			public const int TiltB = 10073;
			public const int TopSpeed = 10074;
			public const int UNAVAILBLE = 10075;
			public const int UnableToPurchase = 10076;
			public const int UnableToPurchase_Msg_Coin = 10077;
			public const int UnableToPurchase_Msg_Gem = 10078;
			public const int WAITING = 10079;
			public const int Wheel = 10080;

			// Texts
			public static string BuyCount { get { return GameManager.GetString(10081); } }
			public static string BuyIt_Msg_Car { get { return GameManager.GetString(10082); } }
			public static string BuyIt_Msg_Coin { get { return GameManager.GetString(10083); } }
			public static string BuyIt_Msg_Gem { get { return GameManager.GetString(10084); } }
			public static string Cancel { get { return GameManager.GetString(10085); } }
			public static string CarChange { get { return GameManager.GetString(10086); } }
			public static string CarInfo_NewCar_OpenMsg { get { return GameManager.GetString(10087); } }
			public static string CarInfo_Upgrade_OpenMsg { get { return GameManager.GetString(10088); } }
			public static string CarUpgrade { get { return GameManager.GetString(10089); } }
			public static string CheckServer { get { return GameManager.GetString(10090); } }
			public static string ClearedMsg_Msg { get { return GameManager.GetString(10091); } }
			public static string ClearedMsg_Title { get { return GameManager.GetString(10092); } }
			public static string CompareValue { get { return GameManager.GetString(10093); } }
			public static string ConditionItem_Lock_Campaign_Msg { get { return GameManager.GetString(10094); } }
			public static string ConditionItem_Lock_Campaign_Title { get { return GameManager.GetString(10095); } }
			public static string ConditionItem_Lock_Limit_Msg { get { return GameManager.GetString(10096); } }
			public static string ConditionItem_Lock_Limit_Title { get { return GameManager.GetString(10097); } }
			public static string Condition_AfterMarket { get { return GameManager.GetString(10098); } }
			public static string Condition_BpShop { get { return GameManager.GetString(10099); } }
			public static string Condition_Campaign { get { return GameManager.GetString(10100); } }
			public static string Condition_Drawing { get { return GameManager.GetString(10101); } }
			public static string Condition_Limit { get { return GameManager.GetString(10102); } }
			public static string Condition_OnlyEvent { get { return GameManager.GetString(10103); } }
			public static string Confirm { get { return GameManager.GetString(10104); } }
			public static string DISTANCE_LONG { get { return GameManager.GetString(10105); } }
			public static string DISTANCE_MIDDLE { get { return GameManager.GetString(10106); } }
			public static string DISTANCE_SHORT { get { return GameManager.GetString(10107); } }
			public static string DownloadUpdate { get { return GameManager.GetString(10108); } }
			public static string Error { get { return GameManager.GetString(10109); } }
			public static string ErrorMsg_DoNotAgree { get { return GameManager.GetString(10110); } }
			public static string FBShare_CampaignRaceTime_Desc { get { return GameManager.GetString(10111); } }
			public static string FBShare_LimitRaceTime_Desc { get { return GameManager.GetString(10112); } }
			public static string FBShare_RaceReport_Desc { get { return GameManager.GetString(10113); } }
			public static string FBShare_Showroom_Desc { get { return GameManager.GetString(10114); } }
			public static string FBShare_Success { get { return GameManager.GetString(10115); } }
			public static string GetVipExp { get { return GameManager.GetString(10116); } }
			public static string GiveUp_GoToLobby { get { return GameManager.GetString(10117); } }
			public static string GiveUp_GoToSelect { get { return GameManager.GetString(10118); } }
			public static string GiveUp_Title { get { return GameManager.GetString(10119); } }
			public static string Guide_DailyMission_Msg { get { return GameManager.GetString(10120); } }
			public static string Guide_DailyMission_Title { get { return GameManager.GetString(10121); } }
			public static string Guide_FreeGacha_Msg { get { return GameManager.GetString(10122); } }
			public static string Guide_FreeGacha_Title { get { return GameManager.GetString(10123); } }
			public static string Guide_Upgrade_Msg { get { return GameManager.GetString(10124); } }
			public static string Info { get { return GameManager.GetString(10125); } }
			public static string Invalid_Character { get { return GameManager.GetString(10126); } }
			public static string Invalid_Email { get { return GameManager.GetString(10127); } }
			public static string Invalid_Password { get { return GameManager.GetString(10128); } }
			public static string LimitMode_ChangeCarErr_Msg { get { return GameManager.GetString(10129); } }
			public static string LimitMode_ChangeCarErr_Title { get { return GameManager.GetString(10130); } }
			public static string Max { get { return GameManager.GetString(10131); } }
			public static string MaxCount_InviteFBFriend_Desc { get { return GameManager.GetString(10132); } }
			public static string MaxCount_InviteFBFriend_Title { get { return GameManager.GetString(10133); } }
			public static string MaxLevel { get { return GameManager.GetString(10134); } }
			public static string Msg_ExitGame { get { return GameManager.GetString(10135); } }
			public static string Msg_NotOpenGP { get { return GameManager.GetString(10136); } }
			public static string Msg_NotOpenLimit { get { return GameManager.GetString(10137); } }
			public static string NO { get { return GameManager.GetString(10138); } }
			public static string NeedMoreMsg_Coin { get { return GameManager.GetString(10139); } }
			public static string NeedMoreMsg_Gem { get { return GameManager.GetString(10140); } }
			public static string NeedMore_Bp { get { return GameManager.GetString(10141); } }
			public static string NeedMore_Coin { get { return GameManager.GetString(10142); } }
			public static string NeedMore_Gem { get { return GameManager.GetString(10143); } }
			public static string NewUpdate_Market { get { return GameManager.GetString(10144); } }
			public static string NewUpdate_Market2 { get { return GameManager.GetString(10145); } }
			public static string OpenConditionLevel { get { return GameManager.GetString(10146); } }
			public static string POINT { get { return GameManager.GetString(10147); } }
			public static string POS_comma { get { return GameManager.GetString(10148); } }
			public static string PlayerID { get { return GameManager.GetString(10149); } }
			public static string PleaseConnectInternet { get { return GameManager.GetString(10150); } }
			public static string PushNotification_FreeGachaTitle { get { return GameManager.GetString(10151); } }
			public static string PushNotification_FreePremiumGacha { get { return GameManager.GetString(10152); } }
			public static string PushNotification_FreeStandardGacha { get { return GameManager.GetString(10153); } }
			public static string PushNotification_FullBattery { get { return GameManager.GetString(10154); } }
			public static string PushNotification_FullBatteryTitle { get { return GameManager.GetString(10155); } }
			public static string RefreshOver_Msg { get { return GameManager.GetString(10156); } }
			public static string RefreshOver_Title { get { return GameManager.GetString(10157); } }
			public static string Result_CampaignMode { get { return GameManager.GetString(10158); } }
			public static string Result_LimitMode { get { return GameManager.GetString(10159); } }
			public static string SEASON_RANKING { get { return GameManager.GetString(10160); } }
			public static string SaleMsg_Discount { get { return GameManager.GetString(10161); } }
			public static string SaleMsg_More { get { return GameManager.GetString(10162); } }
			public static string Social_LoggedIn { get { return GameManager.GetString(10163); } }
			public static string Social_NotLoggedIn { get { return GameManager.GetString(10164); } }
			public static string Sold { get { return GameManager.GetString(10165); } }
			public static string StepUpParts_Normal { get { return GameManager.GetString(10166); } }
			public static string StepUpParts_Special { get { return GameManager.GetString(10167); } }
			public static string TODAY_RANKING { get { return GameManager.GetString(10168); } }
			public static string TOP_100_RANKING { get { return GameManager.GetString(10169); } }
			public static string TimeD { get { return GameManager.GetString(10170); } }
			public static string TimeH { get { return GameManager.GetString(10171); } }
			public static string TimeM { get { return GameManager.GetString(10172); } }
			public static string TimeS { get { return GameManager.GetString(10173); } }
			public static string Title_FaceBookPlatformBind { get { return GameManager.GetString(10174); } }
			public static string Title_Grand { get { return GameManager.GetString(10175); } }
			public static string Title_Internal { get { return GameManager.GetString(10176); } }
			public static string Title_Prix { get { return GameManager.GetString(10177); } }
			public static string Title_World { get { return GameManager.GetString(10178); } }
			public static string VipLv { get { return GameManager.GetString(10179); } }
			public static string YES { get { return GameManager.GetString(10180); } }

			// Texts also indexed by id
			public static readonly TextId BonusMission_Jump = new TextId(10181);
			public static readonly TextId BonusMission_NearMiss = new TextId(10182);
			public static readonly TextId BonusMission_Nitro = new TextId(10183);
			public static readonly TextId BonusMission_PerfectRace = new TextId(10184);
			public static readonly TextId CARBON = new TextId(10185);
			public static readonly TextId IRON = new TextId(10186);
			public static readonly TextId Mission_BossTop3 = new TextId(10187);
			public static readonly TextId Mission_BossWin = new TextId(10188);
			public static readonly TextId PLASTIC = new TextId(10189);
			public static readonly TextId RUBBER = new TextId(10190);
			public static readonly TextId TITANIUM = new TextId(10191);

			/// <summary>Line _index (0 to 19) of the terms of service.</summary>
			public static string GetAgreeDesc(int _index) { return GameManager.GetString(10300 + _index); }

			/// <summary>Line _index (0 to 19) of the personal information collection terms.</summary>
			public static string GetCollectDesc(int _index) { return GameManager.GetString(10400 + _index); }
		}
	}
}
