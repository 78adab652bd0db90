using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using MyData.Data;
using UISystem;

namespace Revolt3.Mode
{
	/// <summary>
	/// Multiplayer: the season info the multi screens show, the room the player joined
	/// (NetworkManager.ReqMultiRoomJoin hands it here) and its users, polled from the server until
	/// matching ends, and during the race the relay of the cars' states.
	/// </summary>
	public class MultiMgr : Revolt3.Library.Singleton< MultiMgr >
	{
		public enum eSTATE
		{
			None,
			Matching,
			MatchingEnd,
			Race,
		}

		public class Info
		{
			public int		TodaySeasonNum;
			public float	ToDayEndTime;
			public float	SeasionEndTime;
			public int		TrackID;
			public int		Lap;
			public int		CurrentLP;
			public int		CurrentBP;
			public int		MyPos;
			public int		RaceCount;
			public int		TodayBP;
			public int		TodayLP;

			public void FromJsonObject( JSONObject _json )
			{
				JSONObject multi = _json.GetObject( "multi" );
				TodaySeasonNum = ( int )multi.GetNumber( "today_season_num" );
				// Server durations become realtimeSinceStartup deadlines, as the grand prix info does.
				ToDayEndTime = ( float )multi.GetNumber( "today_end_time" ) + Time.realtimeSinceStartup;
				SeasionEndTime = ( float )multi.GetNumber( "season_end_time" ) + Time.realtimeSinceStartup;
				TrackID = ( int )multi.GetNumber( "track" );
				Lap = ( int )multi.GetNumber( "lap" );
				CurrentLP = ( int )multi.GetNumber( "current_lp" );
				CurrentBP = ( int )multi.GetNumber( "current_bp" );
				MyPos = ( int )multi.GetNumber( "my_pos" );
				RaceCount = ( int )multi.GetNumber( "race_count" );
				TodayBP = ( int )multi.GetNumber( "today_bp" );
				TodayLP = ( int )multi.GetNumber( "today_lp" );
			}
		}

		public class User
		{
			public ulong				uuid;
			public string				name;
			public string				nationflag;
			public string				pic_url;
			public int[]				RaceItemGroupLevel = new int[ 3 ];
			public Car.CarParts			carinfo;
			public Car.MultiControl		InputControl;

			public void FromJsonObject( JSONObject _json )
			{
				uuid = ( ulong )_json.GetNumber( "uuid" );
				name = _json.GetString( "nickname" );
				nationflag = _json.GetString( "country" );
				pic_url = _json.ContainsKey( "pic_url" ) ? _json.GetString( "pic_url" ) : string.Empty;
				for ( int i = 0; i < RaceItemGroupLevel.Length; i++ )
				{
					RaceItemGroupLevel[ i ] = ( int )_json.GetNumber( "race_item_group" + ( i + 1 ) );
				}
				carinfo = Revolt3.User.Data.ToCarParts( _json.GetObject( "carinfo" ) );
			}
		}

		public Info			Info_		= null;
		public List< User >	UserList	= new List< User >( );
		public eSTATE		State_		= eSTATE.None;

		/// <summary>
		/// The last race's end: the place in the room's finish order and its finishers so far, the LP
		/// and BP it won.
		/// </summary>
		public Race.RaceInfo		MyRaceInfo_	= null;
		public GPMgr.ResultInfo		Result_		= new GPMgr.ResultInfo( );
		public int					ResultLP	= 0;
		public int					ResultBP	= 0;

		private StateObject	room_		= null;
		private float		nextSend_	= 0f;
		private bool		isWaiting_	= false;

		// Seconds between room polls while matching, and between state relays in the race.
		private const float ROOM_INTERVAL = 0.5f;
		private const float RELAY_INTERVAL = 0.1f;

		/// <summary>
		/// Asks the server for the season info, then opens the multiplayer popup.
		/// </summary>
		public void SendInfo()
		{
			GameManager.Instance.ShowLoading(true);
			NetworkManager.Instance.SendMultiInfo( ( _err, _json ) =>
			{
				GameManager.Instance.ShowLoading(false);
				if ( _err != NetworkManager.HttpResult.Success )
				{
					UIManager.OpenErrorPopup( _err );
					return;
				}

				if ( Info_ == null ) Info_ = new Info( );
				Info_.FromJsonObject( _json );

				UIManager.Instance.OpenSubUI( eSubUI.SU_POPUP_MULTI_MAIN, new uMultiMain.Value( uMultiMain.eTYPE.Main ) );
			} );
		}

		/// <summary>
		/// The room the server placed the player in: matching starts with no users known.
		/// </summary>
		public void JoinRoom( StateObject _room )
		{
			room_ = _room;
			UserList.Clear( );
			State_ = eSTATE.Matching;
			nextSend_ = 0f;
		}

		/// <summary>
		/// Leaves the room on the server and forgets it.
		/// </summary>
		public void ExitRoom( )
		{
			if ( room_ != null )
			{
				NetworkManager.Instance.SendMulti_ExitRoom( );
			}
			room_ = null;
			UserList.Clear( );
			State_ = eSTATE.None;
		}

		/// <summary>
		/// Goes to the race loader once matching has ended; later calls do nothing.
		/// </summary>
		public void StartMultiRace( )
		{
			if ( State_ != eSTATE.MatchingEnd )
			{
				return;
			}
			State_ = eSTATE.Race;

			GameManager.Instance.CurrentGameMode = eGameMode.MULTIPLAY;

			LobbyToRaceValue value = new LobbyToRaceValue( );
			value.GameMode_ = eGameMode.MULTIPLAY;
			value.raceMode_ = ePlayType.Speed;
			value.trackID_ = Info_.TrackID;
			value.LoadingType = uLobbyToRace.eTYPE.Multi;
			UIManager.Instance.OpenMainUI( eMainUI.MU_LOBBY_TO_RACE, value );
		}

		/// <summary>
		/// The local player's race is over and relays stop: a finish goes to the server for its place
		/// and rewards, a give-up leaves the room. Either way the result shows.
		/// </summary>
		public void SendRaceEnd( Race.RaceInfo _myRaceInfo )
		{
			MyRaceInfo_ = _myRaceInfo;
			Result_.Release( );
			ResultLP = 0;
			ResultBP = 0;

			if ( ReplayMgr.Ins.Recording_ )
				ReplayMgr.Ins.SetRecording( false );

			if ( GameManager.Instance.RaceManager.IsRetire( ) || room_ == null )
			{
				ExitRoom( );
				if ( uStage.UI != null ) uStage.UI.MultiResult( );
				return;
			}

			State_ = eSTATE.None;
			NetworkManager.Instance.SendMultiRaceEnd( room_.RoomKey, ( int )( _myRaceInfo.FinishLapTime * 1000f ), ReceiveRaceEnd );
		}

		void ReceiveRaceEnd( NetworkManager.HttpResult _err, JSONObject _json )
		{
			room_ = null;
			if ( _err == NetworkManager.HttpResult.Success )
			{
				Info_.FromJsonObject( _json );
				GameManager.Instance.UserData.FromJsonObjectUserData( _json );

				JSONObject result = _json.GetObject( "multi_result" );
				Result_.MyRank = ( int )result.GetNumber( "rank" );
				ResultLP = ( int )result.GetNumber( "lp" );
				ResultBP = ( int )result.GetNumber( "bp" );
				Result_.FromJsonObjectRankList( _json );
			}

			if ( uStage.UI != null ) uStage.UI.MultiResult( );
		}

		void Update( )
		{
			if ( room_ == null || isWaiting_ || Time.realtimeSinceStartup < nextSend_ )
			{
				return;
			}

			if ( State_ == eSTATE.Matching )
			{
				nextSend_ = Time.realtimeSinceStartup + ROOM_INTERVAL;
				isWaiting_ = true;
				NetworkManager.Instance.SendMultiRoom( room_.RoomKey, ReceiveRoom );
			}
			else if ( State_ == eSTATE.Race && GameManager.Instance.RaceManager.IsRaceStart( ) && PlayerManager.Instance.LocalPlayer != null )
			{
				nextSend_ = Time.realtimeSinceStartup + RELAY_INTERVAL;
				isWaiting_ = true;

				Car.CarController car = PlayerManager.Instance.LocalPlayer;
				JSONObject state = new JSONObject( );
				state.Add( "rate", car.CurRate );
				state.Add( "lateral", car.Lateral );
				state.Add( "speed", car.CurrentSpeed / 3.6f );
				state.Add( "steer", car.InputSteering );
				state.Add( "accel", car.InputAccel );
				state.Add( "brake", car.InputBrake );
				state.Add( "drift", car.InputDrift );
				state.Add( "nitro", car.NitroPressed );
				state.Add( "item", car.ItemPressed );
				state.Add( "flip", car.FlipPressed );
				car.NitroPressed = car.ItemPressed = car.FlipPressed = false;
				NetworkManager.Instance.SendMultiRelay( room_.RoomKey, state, ReceiveRelay );
			}
		}

		void ReceiveRoom( NetworkManager.HttpResult _err, JSONObject _json )
		{
			isWaiting_ = false;
			if ( _err != NetworkManager.HttpResult.Success || State_ != eSTATE.Matching )
			{
				return;
			}

			JSONArray users = _json.GetArray( "users" );
			UserList.Clear( );
			for ( int i = 0; i < users.Length; i++ )
			{
				User user = new User( );
				user.FromJsonObject( users[ i ].Obj );
				UserList.Add( user );
			}

			if ( _json.GetBoolean( "matching_end" ) )
			{
				State_ = eSTATE.MatchingEnd;
			}
		}

		/// <summary>
		/// Each other user's relayed state goes to the MultiControl that drives its car.
		/// </summary>
		void ReceiveRelay( NetworkManager.HttpResult _err, JSONObject _json )
		{
			isWaiting_ = false;
			if ( _err != NetworkManager.HttpResult.Success || State_ != eSTATE.Race )
			{
				return;
			}

			JSONArray states = _json.GetArray( "states" );
			for ( int i = 0; i < states.Length; i++ )
			{
				JSONObject state = states[ i ].Obj;
				ulong uuid = ( ulong )state.GetNumber( "uuid" );
				User user = UserList.Find( _user => _user.uuid == uuid );
				if ( user != null && user.InputControl != null )
				{
					user.InputControl.Receive( state );
				}
			}
		}
	}
}
