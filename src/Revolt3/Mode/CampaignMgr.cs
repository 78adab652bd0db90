/*
 * Holds campaign race results and the calls around a campaign race. ResultReward turns reward
 * names into enum values, and ResultLotteryReward reads a three-entry box. SendCampaignRaceStart
 * stores the stage ID that restart and end reuse. SendCampaignRaceEnd sets IsMissionSuccess_,
 * which ReceiveRaceResultReward later reads for analytics and the result screen. Result.Release
 * snapshots the user data before new server data is merged, so it must run first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Revolt3.Mode
{
	public class ResultReward
	{
		public eResultRewardType	RewardType ;
		public MyData.Data.eRewardType				Type ;
		public int								Value ;
		public int								Index ;
		public MyData.Data.eStageClearSubType				SubType ;

		/// <summary>
		/// Enum.Parse throws on names that are not members. The default SubType "None" is parsed
		/// like any other name.
		/// </summary>
		public ResultReward( eResultRewardType _RewardType, string _Type, int _Value, int _Index = 0, string _SubType = "None" )
		{
			RewardType = _RewardType ;
			Type = ( MyData.Data.eRewardType )System.Enum.Parse( typeof( MyData.Data.eRewardType ), _Type );
			Value = _Value ;
			Index = _Index ;
			SubType = ( MyData.Data.eStageClearSubType )System.Enum.Parse( typeof( MyData.Data.eStageClearSubType ), _SubType );

		}
	}

	public class ResultLotteryReward
	{
		public int Index;
		public int GroupNum;

		public List<ResultReward>	Reward	= new List<ResultReward>( );

		public ResultLotteryReward( )
		{
		}

		/// <summary>
		/// Reward is cleared first. Without an "rndbox" key the list stays empty, while Index and
		/// GroupNum keep their earlier values.
		/// </summary>
		public void FromJsonObject( Boomlagoon.JSON.JSONObject json )
		{
			Reward.Clear( );
			if( json.ContainsKey( "rndbox" ) )
			{
				Boomlagoon.JSON.JSONObject rndbox = json.GetObject( "rndbox" );
				Index = ( int )rndbox.GetNumber( "id" );
				GroupNum = ( int )rndbox.GetNumber( "groupNum" );


				// Reads exactly three entries from keys numbered 1 to 3. RewardID goes into Index,
				// and SubType takes its default.
				ResultReward reward1 = new ResultReward( eResultRewardType.Lottery, rndbox.GetString( "RewardType1" ), ( int )rndbox.GetNumber( "RewardValue1" ), ( int )rndbox.GetNumber( "RewardID1" ) ) ;
				Reward.Add( reward1 );
				ResultReward reward2 = new ResultReward( eResultRewardType.Lottery, rndbox.GetString( "RewardType2" ), ( int )rndbox.GetNumber( "RewardValue2" ), ( int )rndbox.GetNumber( "RewardID2" ) ) ;
				Reward.Add( reward2 );
				ResultReward reward3 = new ResultReward( eResultRewardType.Lottery, rndbox.GetString( "RewardType3" ), ( int )rndbox.GetNumber( "RewardValue3" ), ( int )rndbox.GetNumber( "RewardID3" ) ) ;
				Reward.Add( reward3 );

			}

		}
	}

	public class CampaignMgr : Revolt3.Library.Singleton< CampaignMgr >
	{
		public class ResultInfo
		{
			/// <summary>
			/// Written before Release in ReceiveRaceResultReward, so Release does not reset it.
			/// </summary>
			public int	err ;
			public int	MyRank ;
			public int	MyBestTime ;
			public int	MyOldBestTime ;
			public int	TotalRewardValue;

			public List<ResultReward>				MainReward	= new List<ResultReward>( );
			public List<ResultReward>				SubReward	= new List<ResultReward>( );
			public List<ResultReward>				RndReward	= new List<ResultReward>( );
			public List<ResultReward>				BoxReward	= new List<ResultReward>( );

			public ResultLotteryReward				LotteryReward = new ResultLotteryReward( );

			public Revolt3.User.Data.Info			OldMyInfo = new Revolt3.User.Data.Info( );

			/// <summary>
			/// One slot per player. The elements are structs, so Set writes into the array element
			/// in place.
			/// </summary>
			public PlayerInfo[]						RaceInfoList = new PlayerInfo[Constants.MaxPlayer];

			public struct PlayerInfo
			{
				public int FinalRanking;
				public string pic_url;
				public string country;
				public string nickname;
				public float FinishLapTime;
				public int PlayerType;

				/// <summary>
				/// PlayerType becomes -1 for an empty slot, 1 for the player, 2 for a boss and 0
				/// otherwise. IsPlayer is checked first, so it wins if both flags are set.
				/// </summary>
				public void Set( Revolt3.Race.RaceInfo _Info )
				{
					if ( _Info == null )
					{
						PlayerType = -1;
						return ;
					}

					FinalRanking = _Info.FinalRanking;
					pic_url = _Info.DescInfo.pic_url;
					country = _Info.DescInfo.country;
					nickname = _Info.DescInfo.nickname;
					FinishLapTime = _Info.FinishLapTime;
					if (_Info.IsPlayer)
					{
						PlayerType = 1;
					}
					else if (_Info.IsBoss)
					{
						PlayerType = 2;
					}
					else
					{
						PlayerType = 0;
					}
				}
			}

			/// <summary>
			/// Compares the level snapshot taken in Release with the current level.
			/// </summary>
			public bool IsLevelUp { get { if ( OldMyInfo.level < GameManager.Instance.UserData.Level ) return true; return false; } }


			/// <summary>
			/// Copies the current user data into OldMyInfo before server data overwrites it, which
			/// is what IsLevelUp and IsGetExp compare against. LotteryReward, RaceInfoList and err
			/// are left as they are.
			/// </summary>
			public void Release( )
			{
				GameManager.Instance.UserData.MyInfo.CopyUserData( ref OldMyInfo );

				MyRank = 1;
				MyBestTime = 0;
				MyOldBestTime = 0;
				TotalRewardValue = 0;
				MainReward.Clear( );
				SubReward.Clear( );
				RndReward.Clear( );
				BoxReward.Clear( );

			}

			/// <summary>
			/// A stored old time of 0 counts as no record, so the result is true. Example: 61000
			/// against 62000 is true; equal times are false.
			/// </summary>
			public bool IsBestTime
			{
				get
				{
					if ( MyOldBestTime == 0 ) return true;
					if ( MyBestTime < MyOldBestTime ) return true;

					return false;

				}
			}
		}

		public Revolt3.Race.RaceInfo				MyRaceInfo_ ;

		public int									CurrentStageID_ ;

		public bool									IsMissionSuccess_;

		public ResultInfo							Result = new ResultInfo( );

		public int									room_key;


		/// <summary>
		/// A change in either level or exp since the Release snapshot counts as experience gained.
		/// </summary>
		private bool IsGetExp
		{
			get
			{
				if ( GameManager.Instance.UserData.Level == Result.OldMyInfo.level &&
				    GameManager.Instance.UserData.Exp == Result.OldMyInfo.exp )
				{
					return false;
				}
				return true ;
			}
		}

		/// <summary>
		/// Passes the level-rewards sub UI when experience changed and the finish sub UI otherwise,
		/// and returns what CloseSubUI returns.
		/// </summary>
		public bool OpenRaceResult_LevelRewards(UISystem.UIRaceRsultValue _value)
		{
			if ( IsGetExp )
			{
				return UISystem.UIManager.Instance.CloseSubUI( 1 , new UISystem.OpenSubUIValue(eSubUI.SU_RACE_RESULT_LEVEL_REWARDS,	_value) ) ;

			}
			return UISystem.UIManager.Instance.CloseSubUI( 1 , new UISystem.OpenSubUIValue(eSubUI.SU_RACE_RESULT_FINISH, _value) );

		}


		/// <summary>
		/// The stage ID is kept so SendCampaignRaceReStart and SendCampaignRaceEnd send the same
		/// stage.
		/// </summary>
		public void SendCampaignRaceStart( int _StageID, NetworkManager.onCallBack _CallBack )
		{
			CurrentStageID_ = _StageID ;

			NetworkManager.Instance.SendCampaignRaceStart( CurrentStageID_, _CallBack );

		}

		public void SendCampaignRaceReStart( NetworkManager.onCallBack _CallBack )
		{
			NetworkManager.Instance.SendCampaignRaceStart( CurrentStageID_, _CallBack );

		}

		public void SendCampaignRaceEnd( Revolt3.Race.RaceInfo _raceInfo, int _BossRanking )
		{
			// Starts false, so a retire or an unmet condition reports failure.
			IsMissionSuccess_ = false ;
			MyRaceInfo_ = _raceInfo ;

			// リプレイ記録終了
			if(ReplayMgr.Ins.Recording_)
				ReplayMgr.Ins.SetRecording(false);

			if ( GameManager.Instance.RaceManager.IsRetire() == false )
			{
				MyData.Data.RV3_CampaignModeTable table = GameManager.Instance.GetCurrentCampaignModeTable( );
				if ( table.StageClearBaseType == MyData.Data.eStageClearType.Boss )
				{
					// Success needs a final ranking strictly below the boss's. Example: 2 against
					// 3 succeeds, while 3 against 3 fails.
					if ( _raceInfo.FinalRanking < _BossRanking )	IsMissionSuccess_ = true;

				}
				else
				{
					// Other stage types pass when Ranking is at most StageClearBaseValue. Example:
					// with a value of 3, ranking 3 passes.
					if ( _raceInfo.Ranking <= table.StageClearBaseValue )	IsMissionSuccess_ = true;

				}

			}

			// A replay shows its own result without the server. Online, the result is sent to the
			// server. Offline, a local result is built from the race alone.
			if ( ReplayMgr.Ins.IsReplayMode_ )
			{
				if ( UISystem.uStage.UI != null )	UISystem.uStage.UI.ShowReplayResult( );

			}
			else if( NetworkManager.Instance.connectServer_ )
			{
				NetworkManager.Instance.SendCampaignRaceEnd( CurrentStageID_, _raceInfo, IsMissionSuccess_ ) ;
			}
			else
			{
				Result.Release( );
				Result.MyRank = _raceInfo.FinalRanking ;

				if ( UISystem.uStage.UI != null )
				{
					UISystem.uStage.UI.ShowCampaignResult( IsMissionSuccess_ );

				}
			}
		}

		public void SendLotteryCost( bool _IsFirst, NetworkManager.onCallBack _CallBack )
		{
			// Index and GroupNum come from the last LotteryReward.FromJsonObject, so this only
			// makes sense after a result has been received.
			NetworkManager.Instance.SendLotteryCost( Result.LotteryReward.Index, Result.LotteryReward.GroupNum, _IsFirst, _CallBack );

		}

		public void ReceiveRaceResultReward( int _err, Boomlagoon.JSON.JSONObject _json )
		{
			Result.err = _err;
			Result.Release( );

			if ( _err == ( int )NetworkManager.HttpResult.Success )
			{
				string category = string.Empty;
				switch (GameManager.Instance.CurrentGameMode)
				{
				case eGameMode.CAMPAIGN:	category = Constants.Ananlytics.Action_CampaignMode;	break;
				case eGameMode.LIMIT:		category = Constants.Ananlytics.Action_LimitMode;		break;
				default:	break;
				}
				
				// Game modes other than CAMPAIGN and LIMIT leave category empty, and no analytics
				// event is sent.
				if (!category.Length.Equals(0))
				{
					// The label is the success or fail prefix, then "_", chapter, "_", stage.
					// Example: chapter 2, stage 5 gives prefix_2_5.
					string label = IsMissionSuccess_ ? Values.MakeString(new string[] { Constants.Ananlytics.Label_StageResult_Success, "_", GameManager.Instance.CurrentChapterNum.ToString(), "_", GameManager.Instance.CurrentStageNum.ToString() }) 
						: Values.MakeString(new string[] { Constants.Ananlytics.Label_StageResult_Fail, "_", GameManager.Instance.CurrentChapterNum.ToString(), "_", GameManager.Instance.CurrentStageNum.ToString() });
					AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, category, label, Constants.Ananlytics.Value_Count);
				}

				GameManager.Instance.UserData.FromJsonObjectUserData( _json ) ;
				GameManager.Instance.UserData.FromJsonObjectBattery( _json );
				// The cargo list is rebuilt only when FromJsonObjectInven returns true.
				if ( GameManager.Instance.UserData.FromJsonObjectInven( _json ) )
				{
					GameManager.Instance.UserData.InitCargoList( );
					
				}
				GameManager.Instance.UserData.FromJsonObjectSinglestage( _json );

				// Slots with no RaceInfo become PlayerType -1.
				for ( int i = 0; i < Constants.MaxPlayer; i++ )
				{
					Result.RaceInfoList[i].Set( GameManager.Instance.RaceManager.GetRaceInfo( i ) );

				}

				Result.LotteryReward.FromJsonObject( _json );

				// Without this block the values keep what Release set: rank 1 and both times 0.
				// IsBestTime then reports true.
				if ( _json.ContainsKey( "race_best_time" ) )
				{
					Boomlagoon.JSON.JSONObject race_best_time = _json.GetObject( "race_best_time" );

					Result.MyRank = ( int )race_best_time.GetNumber( "rank" );
					Result.MyBestTime = ( int )race_best_time.GetNumber( "best_time" );
					Result.MyOldBestTime = ( int )race_best_time.GetNumber( "old_best_time" );

				}

				if ( _json.ContainsKey( "reward" ) )
				{
					Boomlagoon.JSON.JSONArray reward = _json.GetArray( "reward" );
					for ( int i = 0 ; i < reward.Length ; ++i )
					{
						// Entries without "rewardtype" are skipped. Unknown names make Enum.Parse
						// throw.
						if ( reward[ i ].Obj.ContainsKey( "rewardtype" ) )
						{
							eResultRewardType rewardType = ( eResultRewardType )System.Enum.Parse( typeof( eResultRewardType ), reward[ i ].Obj.GetString( "rewardtype" ) );

							if ( rewardType == eResultRewardType.mainreward )
							{
								ResultReward rr = new ResultReward( eResultRewardType.mainreward, reward[i].Obj.GetString( "key" ), ( int )reward[i].Obj.GetNumber( "value" ) ) ;
								// Only main and sub rewards add to TotalRewardValue; for example,
								// main 100 plus sub 50 gives 150. Random items and boxes keep
								// their id in Index and are not summed.
								Result.TotalRewardValue += rr.Value ;
								Result.MainReward.Add( rr );

							}
							else if ( rewardType == eResultRewardType.subreward )
							{
								ResultReward rr = new ResultReward( eResultRewardType.subreward, reward[i].Obj.GetString( "key" ), ( int )reward[i].Obj.GetNumber( "value" ), 0, reward[i].Obj.GetString( "type" ) ) ;
								Result.TotalRewardValue += rr.Value ;
								Result.SubReward.Add( rr );

							}
							else if ( rewardType == eResultRewardType.rndItem )
							{
								ResultReward rr = new ResultReward( eResultRewardType.rndItem, reward[i].Obj.GetString( "key" ), ( int )reward[i].Obj.GetNumber( "value" ), ( int )reward[i].Obj.GetNumber( "id" ) ) ;
								Result.RndReward.Add( rr );

							}
							else if ( rewardType == eResultRewardType.rndbox )
							{
								ResultReward rr = new ResultReward( eResultRewardType.rndbox, reward[i].Obj.GetString( "key" ), ( int )reward[i].Obj.GetNumber( "value" ), ( int )reward[i].Obj.GetNumber( "id" ) ) ;
								Result.BoxReward.Add( rr );
							}
						}
					}
				}
				// Saves once, after all user data sections have been merged.
				GameManager.Instance.UserData.Save( );
			}

			// The result screen is shown even when _err is non-zero, with the reward lists left
			// empty by Release.
			if ( ( UISystem.UIManager.Instance.GetCurMainUIType() == eMainUI.MU_STAGE )&& UISystem.uStage.UI != null )
			{
				UISystem.uStage.UI.ShowCampaignResult( IsMissionSuccess_ );

			}
		}
	}
}
