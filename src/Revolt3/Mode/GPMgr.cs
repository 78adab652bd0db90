/*
 * Keeps two Info records, IGPInfo_ and WGPInfo_, each filled from server JSON whose key blocks may
 * overwrite one another. The send methods pass their IDs, track and key on to NetworkManager. Race
 * end resets Result_ and either shows the result at once on a retire or sends the lap time. The
 * receive callbacks record the old rank and time, merge the response, record the new values and
 * show the result. CheckClassUnlock is a coroutine that scans owned cars across frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Revolt3.Mode
{
	public class GPMgr : Revolt3.Library.Singleton< GPMgr >
	{
		/// <summary>
		/// Each key block below overwrites only its own fields; a block that is absent leaves the
		/// older values in place.
		/// </summary>
		[System.Serializable]
		public class Info
		{
			public int  SeasonPos;
			public int  SeasonP;
			public float SeasonEndTime;
			public int  TodayPos;
			public int  BestLapTime;
			public float ToDayEndTime;

			public int  TrackNum;

			public int  TrackID;
			public int  Lap;
			public int  SeasonId;
			public int	Id;
			public int	MaxTime;
			public int	AICarGroupID;
			public string	SecurityKey;

			public void FromJsonObject( Boomlagoon.JSON.JSONObject json )
			{
				if ( json.ContainsKey( "gpmode" ) )
				{
					Boomlagoon.JSON.JSONObject gpmode = json.GetObject( "gpmode" );
					TodayPos = ( int )gpmode.GetNumber( "today_rank" );
					BestLapTime = ( int )gpmode.GetNumber( "besttime" );
					SeasonPos = ( int )gpmode.GetNumber( "seasonRank" );
					SeasonP = ( int )gpmode.GetNumber( "seasonPoint" );

					Id = ( int )gpmode.GetNumber( "id" );
					TrackID = ( int )gpmode.GetNumber( "trackID" );
					Lap = ( int )gpmode.GetNumber( "lab" );
					MaxTime = ( int )gpmode.GetNumber( "maxTime" );
					AICarGroupID = ( int )gpmode.GetNumber( "aICarGroupID" );

					// Looks the table up by the singleton's WGPInfo_.Id. When this instance is
					// WGPInfo_, that is the Id read just above.
					TrackNum = MyData.Data.DataManager.GetRV3_WGPTable( GPMgr.Instance.WGPInfo_.Id ).TrackNum;
				}

				if ( json.ContainsKey( "igpinfo" ) )
				{
					Boomlagoon.JSON.JSONObject igpinfo = json.GetObject( "igpinfo" );
					SeasonPos = ( int )igpinfo.GetNumber( "seasion_rank" );
					SeasonP = ( int )igpinfo.GetNumber( "current_p" );
					// The server value is added to realtimeSinceStartup, so the stored value is a
					// point on that clock. Example: 3600 read at 120 gives 3720.
					SeasonEndTime = ( int )igpinfo.GetNumber( "seasion_end_time" ) + Time.realtimeSinceStartup;
					TodayPos = ( int )igpinfo.GetNumber( "today_rank" );
					BestLapTime = ( int )igpinfo.GetNumber( "besttime" );
					ToDayEndTime = ( int )igpinfo.GetNumber( "today_end_time" ) + Time.realtimeSinceStartup;
					TrackNum = ( int )igpinfo.GetNumber( "trackNum" );
					TrackID = ( int )igpinfo.GetNumber( "track" );
					Lap = ( int )igpinfo.GetNumber( "lap" );
					SeasonId = ( int )igpinfo.GetNumber( "seasonId" );
					AICarGroupID = ( int )igpinfo.GetNumber( "aICarGroupID" );
				}

				// This block runs after "igpinfo", so its rank and lap time win when both are
				// present.
				if ( json.ContainsKey( "igp_info" ) )
				{
					Boomlagoon.JSON.JSONObject igpinfo = json.GetObject( "igp_info" );
					TodayPos = ( int )igpinfo.GetNumber( "rank" );
					BestLapTime = ( int )igpinfo.GetNumber( "laptime" );
				}

				// The key is replaced only when present, and it is sent back by SendWGPRaceStart
				// and SendWGPRaceEnd.
				if ( json.ContainsKey( "key" ) )
				{
					SecurityKey = json.GetString( "key" );
				}

			}
			
			/// <summary>
			/// Example: at 18:30:00, 66600 seconds have passed, which leaves 86400 - 66600 = 19800.
			/// </summary>
			public float GetSecUntilTodaysEnd() {
				System.DateTime date = DateClass.Now;
				float todayTime = date.Hour*60*60 + date.Minute*60 + date.Second;
				return 24*60*60 - todayTime;
			}
			
			/// <summary>
			/// Whole days left after today until the end of Sunday, with Monday 6 and Sunday 0.
			/// Example: Friday at 22:00 gives 2*86400 + 7200 = 180000.
			/// </summary>
			public float GetSecUntilSeasonsEnd() {
				int restDay = 7;
				switch (DateClass.Now.DayOfWeek) {
				case System.DayOfWeek.Tuesday:	restDay = 5;	break;
				case System.DayOfWeek.Wednesday:	restDay = 4;	break;
				case System.DayOfWeek.Thursday:	restDay = 3;	break;
				case System.DayOfWeek.Friday:	restDay = 2;	break;
				case System.DayOfWeek.Saturday:	restDay = 1;	break;
				case System.DayOfWeek.Sunday:	restDay = 0;	break;
				case System.DayOfWeek.Monday:	restDay = 6;	break;
				}
				
				return restDay*24*60*60+GetSecUntilTodaysEnd();
			}
		}

		public Info IGPInfo_ = new Info( );
		public Info WGPInfo_ = new Info( );

		public class ResultRank
		{
			public int	rank ;
			public string pic_url;
			public ulong uuid ;
			public string nickname ;
			public string country ;
			public int	laptime ;
			public int	level ;

			/// <summary>
			/// pic_url falls back to an empty string; every other key is read whether present or
			/// not.
			/// </summary>
			public void FromJsonObject( Boomlagoon.JSON.JSONObject _json )
			{
				rank = ( int )_json.GetNumber( "rank" );
				if (_json.ContainsKey("pic_url"))
				{
					pic_url = _json.GetString("pic_url");
				}
				else
				{
					pic_url = string.Empty;
				}
				uuid = ( ulong )_json.GetNumber( "uuid" );
				nickname = _json.GetString( "nickname" );
				country = _json.GetString( "country" );
				laptime = ( int )_json.GetNumber( "laptime" );
				level = ( int )_json.GetNumber( "level" );

			}
		}

		public class ResultInfo
		{
			public int	err ;
			public int	MyOldRank ;
			public int	MyRank ;
			public int	MyBestTime ;
			public int	MyOldBestTime ;

			public List< ResultRank >				RankList	= new List< ResultRank >( );


			public void Release( )
			{
				MyOldRank = 1;
				MyRank = 1;
				MyBestTime = 0;
				MyOldBestTime = 0;
				RankList.Clear( );
			}

			/// <summary>
			/// There is no special case for 0, so an old time of 0 gives false for any non-negative
			/// new time.
			/// </summary>
			public bool IsBestTime
			{
				get
				{
					if ( MyBestTime < MyOldBestTime ) return true ;

					return false ;
				}
			}

			/// <summary>
			/// Returns the difference, not a flag. Example: moving from 8 to 5 gives -3.
			/// </summary>
			public int IsRankUp
			{
				get
				{
					return ( MyRank - MyOldRank ) ;
				}
			}

			/// <summary>
			/// Adds one entry per element of "playrank"; if the key is absent the list stays empty.
			/// </summary>
			public void FromJsonObjectRankList( Boomlagoon.JSON.JSONObject json )
			{
				RankList.Clear( );
				if ( json.ContainsKey( "playrank" ) )
				{
					Boomlagoon.JSON.JSONArray playrank = json.GetArray( "playrank" );

					for ( int i = 0; i < playrank.Length; i++ )
					{
						ResultRank rr = new ResultRank( ) ;
						rr.FromJsonObject( playrank[i].Obj );
						RankList.Add( rr );

					}
				}
			}
		}

		public Revolt3.Race.RaceInfo				MyRaceInfo_ ;

		public ResultInfo							Result_ = new ResultInfo( );
		public MyData.Data.eCarRankType curGpxCarRank;

		public bool unlockedClassC = false;
		public bool unlockedClassB = false;

		public void SendWGPInfo( string carRankType, NetworkManager.onCallBack _CallBack )
		{
			NetworkManager.Instance.SendWGPInfo( carRankType, _CallBack );

		}

		public void SendWGPRaceStart( NetworkManager.onCallBack _CallBack )
		{
			NetworkManager.Instance.SendWGPRaceStart( WGPInfo_.Id, WGPInfo_.SecurityKey, _CallBack );

		}

		/// <summary>
		/// Release runs first, so a retire shows reset values. The lap time goes in milliseconds
		/// truncated by the cast; for example, 83.4567 becomes 83456.
		/// </summary>
		public void SendWGPRaceEnd( float _Distance, Revolt3.Race.RaceInfo _MyRaceInfo )
		{
			MyRaceInfo_ = _MyRaceInfo ;
			Result_.Release( );

			// リプレイ記録終了
			if(ReplayMgr.Ins.Recording_)
				ReplayMgr.Ins.SetRecording(false);

			if ( GameManager.Instance.RaceManager.IsRetire() )
			{
				if ( UISystem.uStage.UI != null )
				{
					UISystem.uStage.UI.WGPResult( );
				}
			}
			else
			{
				NetworkManager.Instance.SendWGPRaceEnd( WGPInfo_.Id, 
					_Distance,
					( int )( MyRaceInfo_.FinishLapTime * 1000f ),
					WGPInfo_.SecurityKey,
					new NetworkManager.onCallBack( ReceiveWGPRaceEnd ) ) ;
			}

			Debug.Log( "SendWGPRaceEnd IsRetire: " + GameManager.Instance.RaceManager.IsRetire() );
		}

		private void ReceiveWGPRaceEnd( NetworkManager.HttpResult _err, Boomlagoon.JSON.JSONObject _json )
		{
			if ( _err == NetworkManager.HttpResult.Success )
			{
				// The old values must be captured before FromJsonObject overwrites WGPInfo_, or
				// old and new would be equal.
				Result_.MyOldRank = WGPInfo_.TodayPos;
				Result_.MyOldBestTime = WGPInfo_.BestLapTime;

				WGPInfo_.FromJsonObject( _json );

				Result_.MyRank = WGPInfo_.TodayPos;
				Result_.MyBestTime = WGPInfo_.BestLapTime;
				Result_.FromJsonObjectRankList( _json );

			}
			else
			{
				Debug.LogError( "ReceiveWGPRaceEnd error: " + _err.ToString( ) );
				UISystem.UIManager.OpenErrorPopup( _err );
			}

			// The result screen opens on failure too, under the error box, showing the values
			// reset by Release.
			if ( UISystem.uStage.UI != null )
			{
				UISystem.uStage.UI.WGPResult( );
			}
		}

		/// <summary>
		/// Yields one frame per car, so N cars take N frames. The flags only ever change from false
		/// to true. The callback runs at the end, or at once when both classes are already
		/// unlocked.
		/// </summary>
		public IEnumerator CheckClassUnlock(DelegateDefault onFinishedCheck = null)
		{
			bool _unlockedClassB = GPMgr.Instance.unlockedClassB ;
			bool _unlockedClassC = GPMgr.Instance.unlockedClassC ;

			// all with a B or C class start grade are unlocked
			if (_unlockedClassB && _unlockedClassC)
			{
				if (onFinishedCheck != null)
				{
					onFinishedCheck.Invoke();
				}
				yield break;
			}
			
			int cnt_startGradeC = 0;
			int cnt_startGradeB = 0;
			//N: specific case, class S & A cars not considered
			for(int i = 0; i < GameManager.Instance.UserData.CarTableDataList.Count; ++i)
			{
				Revolt3.Car.CarTableData tableData = GameManager.Instance.UserData.CarTableDataList[i];
				// BodyStartGrade is an int, so the enum is cast for the comparison.
				if(tableData.BodyTable.BodyStartGrade.Equals((int)MyData.Data.eCarRankType.C))
				{
					++cnt_startGradeC;
				}
				else if(tableData.BodyTable.BodyStartGrade.Equals((int)MyData.Data.eCarRankType.B))
				{
					++cnt_startGradeB;
				}
				
				yield return null;
			}
			if (!_unlockedClassB && cnt_startGradeB > 0)
				GPMgr.Instance.unlockedClassB = true ;
			if (!_unlockedClassC && cnt_startGradeC > 0)
				GPMgr.Instance.unlockedClassC = true ;
			
			if (onFinishedCheck != null)
			{
				onFinishedCheck.Invoke();
			}
		}

		public void SendIGPInfo( NetworkManager.onCallBack _CallBack )
		{
			NetworkManager.Instance.SendIGPInfo( _CallBack );

		}

		public void SendIGPRaceStart( NetworkManager.onCallBack _CallBack )
		{
			// SeasonId and TrackNum come from the "igpinfo" block of an earlier response.
			NetworkManager.Instance.SendIGPRaceStart( IGPInfo_.SeasonId, IGPInfo_.TrackNum, _CallBack );

		}

		public void SendIGPRaceEnd( float _Distance, Revolt3.Race.RaceInfo _MyRaceInfo )
		{
			MyRaceInfo_ = _MyRaceInfo ;
			Result_.Release( );

			// リプレイ記録終了
			if(ReplayMgr.Ins.Recording_)
				ReplayMgr.Ins.SetRecording(false);
			// A retire skips the server and shows the values reset by Release.
			if ( GameManager.Instance.RaceManager.IsRetire() )
			{
				if ( UISystem.uStage.UI != null )
				{
					UISystem.uStage.UI.IGPResult( );
				}
			}
			else
			{
				NetworkManager.Instance.SendIGPRaceEnd( IGPInfo_.SeasonId,
													IGPInfo_.TrackNum,
													_Distance,
													( int )( MyRaceInfo_.FinishLapTime * 1000f ),
													new NetworkManager.onCallBack( ReceiveIGPRaceEnd ) ) ;
			}
		}

		private void ReceiveIGPRaceEnd( NetworkManager.HttpResult _err, Boomlagoon.JSON.JSONObject _json )
		{
			if ( _err == NetworkManager.HttpResult.Success )
			{
				// Same order as the world version: the old values are captured, IGPInfo_ is
				// merged, then the new ones are captured. A failure opens an error popup and still
				// shows the result.
				Result_.MyOldRank = IGPInfo_.TodayPos;
				Result_.MyOldBestTime = IGPInfo_.BestLapTime;

				IGPInfo_.FromJsonObject( _json );

				Result_.MyRank = IGPInfo_.TodayPos;
				Result_.MyBestTime = IGPInfo_.BestLapTime;
				Result_.FromJsonObjectRankList( _json );
			}
			else
			{
				Debug.LogError( "ReceiveIGPRaceEnd error: " + _err.ToString( ) );
				UISystem.UIManager.OpenErrorPopup( _err );
			}

			if ( UISystem.uStage.UI != null )
			{
				UISystem.uStage.UI.IGPResult( );
			}
		}
	}
}
