using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Nodes = System.Text.Json.Nodes;

using Boomlagoon.JSON;
using MyData.Data;
using Revolt3.Car;

namespace Revolt3.User
{
	/// <summary>
	/// The player's data, on the GameObject the game finds by its tag. Everything the server owns
	/// comes in through the FromJsonObject... intake, each reading one block of a reply by its key
	/// ("user", "battery", "inven", "car", ...); Save writes the same blocks to a file so Load can
	/// rebuild the player offline. Scenario and guide progress stay on the device, per player.
	/// </summary>
	public class Data : MonoBehaviour
	{
		#region Nested types
		/// <summary>
		/// One kind of ticket. The server's count holds at the given time; below Max one more is
		/// charged every ChargeTime seconds after it.
		/// </summary>
		public class Battery
		{
			public int		Max;
			public int		ChargeTime;

			private int		count_;
			private long	time_;

			public Battery( eTicketType _type )
			{
				// Global weights 101/102 hold the battery's max and charge seconds, 103/104 the
				// ticket's, 105/106 the token's.
				Max = DataManager.GetRV3_GlobalWeightTable_INT( 101 + ( int )_type * 2 ).Value;
				ChargeTime = DataManager.GetRV3_GlobalWeightTable_INT( 102 + ( int )_type * 2 ).Value;
			}

			public void Set( int _count, long _time )
			{
				count_ = _count;
				time_ = _time;
			}

			private double Elapsed
			{
				get { return ( DateClass.Now - DateClass.ToDateTime( time_ ) ).TotalSeconds; }
			}

			public int Count
			{
				get
				{
					if ( count_ >= Max || ChargeTime <= 0 ) return count_;
					return Math.Min( Max, count_ + ( int )( Elapsed / ChargeTime ) );
				}
			}

			/// <summary>
			/// Seconds until Count reaches Max; 0 when it is there.
			/// </summary>
			public long FullChargeTime
			{
				get
				{
					if ( Count >= Max ) return 0;
					return ( long )Math.Ceiling( ( Max - count_ ) * ( double )ChargeTime - Elapsed );
				}
			}

			public Nodes.JsonObject ToJson( eTicketType _type )
			{
				return new Nodes.JsonObject { [ "type" ] = _type.ToString( ), [ "count" ] = count_, [ "time" ] = time_ };
			}
		}

		public class Info
		{
			public ulong	uuid;
			public string	nickname = string.Empty;
			public int		level;
			public int		exp;
			public int		vip_level;
			public int		vip_exp;
			public int		coin;
			public int		gem;
			public int		bp;
			public int		progressChapter;
			public int		progressStage;
			public DateTime	monthlyDate;
			public bool		isLevelUp;

			public Dictionary< eTicketType, Battery >	battery = new Dictionary< eTicketType, Battery >( );

			public void CopyUserData( ref Info _info )
			{
				_info = ( Info )MemberwiseClone( );
				_info.battery = new Dictionary< eTicketType, Battery >( battery );
			}

			/// <summary>
			/// The level-up scenario has been shown.
			/// </summary>
			public void SetLevelChapterComplete( )
			{
				isLevelUp = false;
			}
		}

		/// <summary>
		/// What others see of a player.
		/// </summary>
		public class DescInfo
		{
			public ulong	uuid;
			public string	nickname = string.Empty;
			public string	country = string.Empty;
			public string	pic_url = string.Empty;
			public int		level;

			public void FromJsonObject( JSONObject _json )
			{
				uuid = ( ulong )_json.GetNumber( "uuid" );
				nickname = _json.GetString( "nickname" );
				country = _json.GetString( "country" );
				pic_url = _json.ContainsKey( "pic_url" ) ? _json.GetString( "pic_url" ) : string.Empty;
				level = ( int )_json.GetNumber( "level" );
			}
		}

		public class Friend
		{
			public DescInfo	DescInfo_ = new DescInfo( );
		}

		/// <summary>
		/// A Facebook friend who can be invited; the picture is fetched on demand.
		/// </summary>
		public class FBFriend
		{
			public string		id;
			public string		nickname;
			public string		pic_url;
			public Texture2D	tex_pic;
			public bool			IsSelected;

			public IEnumerator ResetPicture( DelegateDefault _callback )
			{
				if ( tex_pic == null && string.IsNullOrEmpty( pic_url ) == false )
				{
					WWW www = new WWW( pic_url );
					yield return www;

					if ( string.IsNullOrEmpty( www.error ) )
					{
						tex_pic = www.texture;
					}
				}

				if ( _callback != null ) _callback( );
			}
		}

		public class RankInfo
		{
			public int		rank;
			public ulong	uuid;
			public string	nickname;
			public string	country;
			public string	pic_url;
			public int		level;
			public int		point;
			public bool		IsMe;
		}

		public class AttendenceInfo
		{
			/// <summary>
			/// Today's attendance reward (RV3_AttendanceTable ID); 0 when none is waiting.
			/// </summary>
			public int	key;
		}

		/// <summary>
		/// Free draws left today and the time of the last free draw, per draw type.
		/// </summary>
		public class ExclusiveItemInfo
		{
			public int		standardCount_;
			public DateTime	refreshTime_Standard_;
			public int		premiumCount_;
			public DateTime	refreshTine_Premium_;
		}

		public class ShopCoinItem
		{
			public int			id_;
			public int			qty_;
			public eGoodsIcon	icon_;
			public eGoodsSubIcon	subIcon_;
			public eCostType	priceType_;
			public int			price_;
			public float		discountRate_;
			public float		moreRate_;
			public bool			isNew_;
			public bool			isBest_;
		}

		/// <summary>
		/// Goods bought with cash (gems, monthly card); id_ is also the store's product id.
		/// </summary>
		public class ShopGemItem
		{
			public int			id_;
			public int			qty_;
			public eGoodsSubIcon	icon_;
			public eCostType	priceType_;
			public int			price_;
			public float		discountRate_;
			public float		moreRate_;
			public bool			isNew_;
			public bool			isBest_;
		}

		/// <summary>
		/// One slot of the rotating BP or aftermarket stock.
		/// </summary>
		public class ShopRandomItem
		{
			public int			id_;
			public int			itemId_;
			public int			count_;
			public eCostType	priceType_;
			public int			price_;
			public bool			sold_;
		}

		/// <summary>
		/// Restock time (unix seconds) and the paid refresh of a rotating shop.
		/// </summary>
		public class ShopRandomSet
		{
			public long			refreshTime_;
			public int			refreshCount_;
			public eCostType	priceType_;
			public int			price_;
		}

		private class StageInfo
		{
			public int	state = -1;
			public int	count;
		}
		#endregion

		public static Data Instance { get; private set; }

		const string SaveFileName = "UserData.json";
		const string KeyScenario = "ScenarioProgress_";
		const string KeyGuide = "GuideProgress_";

		public event DelegateDefault onChangeSelectedMyCar;
		public event DelegateDefault OnChangeInventoryMaterials;

		public Info MyInfo { get; private set; }

		public List< CarTableData >		CarTableDataList { get; private set; }
		public List< CarTableData >		buyNewCarTableData = new List< CarTableData >( );
		public List< CarTableData >		fullKitList_ = new List< CarTableData >( );

		public int[]					RaceItemGroupLevel = new int[ 3 ];

		public ExclusiveItemInfo		exclusiveItemInfo_;
		public AttendenceInfo			AttendenceInfo_;

		public ShopCoinItem[]			shopCoinList_;
		public ShopGemItem[]			shopGemList_;
		public ShopGemItem[]			shopMonthlyList_;
		public List< ShopRandomItem >	shopBpList_;
		public List< ShopRandomItem >	shopAfterList_;
		public ShopRandomSet			shopBpSet_;
		public ShopRandomSet			shopAfterSet_;

		public List< RankInfo >			RankList = new List< RankInfo >( );
		public List< Friend >			FriendList = new List< Friend >( );
		public List< FBFriend >			InviteFBFriendList = new List< FBFriend >( );

		public int						LastPlayChapterNum;
		public int						LastPlayStageNum;

		private int								selectedMyCarJoint_;
		private Dictionary< int, int >			inven_ = new Dictionary< int, int >( );
		private Dictionary< int, StageInfo >	stage_ = new Dictionary< int, StageInfo >( );
		private HashSet< string >				scenario_ = new HashSet< string >( );
		private HashSet< int >					guide_ = new HashSet< int >( );

		#region MonoBehaviour
		void Awake( )
		{
			Instance = this;
			DontDestroyOnLoad( gameObject );
			InitData( );
		}

		void OnDestroy( )
		{
			if ( Instance == this ) Instance = null;
		}
		#endregion

		/// <summary>
		/// Forgets the player (logout); the saved copy stays.
		/// </summary>
		public void InitData( )
		{
			MyInfo = new Info( );
			CarTableDataList = new List< CarTableData >( );
			buyNewCarTableData.Clear( );
			fullKitList_.Clear( );
			RaceItemGroupLevel = new int[ 3 ];
			selectedMyCarJoint_ = 0;

			exclusiveItemInfo_ = new ExclusiveItemInfo( );
			AttendenceInfo_ = null;

			shopCoinList_ = new ShopCoinItem[ 0 ];
			shopGemList_ = new ShopGemItem[ 0 ];
			shopMonthlyList_ = new ShopGemItem[ 0 ];
			shopBpList_ = new List< ShopRandomItem >( );
			shopAfterList_ = new List< ShopRandomItem >( );
			shopBpSet_ = new ShopRandomSet( );
			shopAfterSet_ = new ShopRandomSet( );

			RankList.Clear( );
			FriendList.Clear( );
			InviteFBFriendList.Clear( );

			LastPlayChapterNum = 0;
			LastPlayStageNum = 0;

			inven_.Clear( );
			stage_.Clear( );
			scenario_.Clear( );
			guide_.Clear( );
		}

		#region User
		public ulong	UUID			{ get { return MyInfo.uuid; } }
		public string	MyID			{ get { return MyInfo.uuid.ToString( ); } }
		public string	Nickname		{ get { return MyInfo.nickname; } }
		public int		Level			{ get { return MyInfo.level; } }
		public int		Exp				{ get { return MyInfo.exp; } }
		public int		Vip_level		{ get { return MyInfo.vip_level; } }
		public int		Vip_exp			{ get { return MyInfo.vip_exp; } }
		public int		Coin			{ get { return MyInfo.coin; } }
		public int		Gem				{ get { return MyInfo.gem; } }
		public int		Bp				{ get { return MyInfo.bp; } }
		public int		MailCount		{ get; private set; }
		public bool		IsLevelUp		{ get { return MyInfo.isLevelUp; } }

		/// <summary>
		/// The last cleared campaign chapter and stage.
		/// </summary>
		public int		ProgressChapterNum	{ get { return MyInfo.progressChapter; } }
		public int		ProgressStageNum	{ get { return MyInfo.progressStage; } }

		public bool CheckBattery( eTicketType _type, int _count )
		{
			Battery battery;
			return MyInfo.battery.TryGetValue( _type, out battery ) && battery.Count >= _count;
		}

		/// <summary>
		/// Seconds until the tickets of this type are full again; 0 when they are.
		/// </summary>
		public long BatteryFullChargeTime( eTicketType _type )
		{
			Battery battery;
			return MyInfo.battery.TryGetValue( _type, out battery ) ? battery.FullChargeTime : 0;
		}
		#endregion

		#region Cars
		public int MyCarCount { get { return CarTableDataList.Count; } }

		/// <summary>
		/// The selected car's joint id; setting it tells onChangeSelectedMyCar.
		/// </summary>
		public int SelectedMyCarJoint
		{
			get { return selectedMyCarJoint_; }
			set
			{
				selectedMyCarJoint_ = value;
				NotifySelectedCar( );
			}
		}

		/// <summary>
		/// Tells onChangeSelectedMyCar, once there is a car to show.
		/// </summary>
		private void NotifySelectedCar( )
		{
			if ( onChangeSelectedMyCar != null && SelectedCarTableData != null ) onChangeSelectedMyCar( );
		}

		/// <summary>
		/// The owned car with the selected joint, else the first owned car; null with no car.
		/// </summary>
		public CarTableData SelectedCarTableData
		{
			get
			{
				CarTableData car = GetHaveCarTable( selectedMyCarJoint_ );
				if ( car == null && CarTableDataList.Count > 0 ) car = CarTableDataList[ 0 ];
				return car;
			}
		}

		public string	SelectedCarBodyPrefabName	{ get { return SelectedCarTableData.DecalGroupTable.Prefab; } }
		public int		SelectedCarOperationLV		{ get { return SelectedCarTableData.OperationLV; } }
		public int		SelectedCarControlLV		{ get { return SelectedCarTableData.ControlLV; } }
		public int		SelectedCarTireLV			{ get { return SelectedCarTableData.TireLV; } }

		public bool CheckHaveCar( int _jointID )
		{
			return GetHaveCarTable( _jointID ) != null;
		}

		/// <summary>
		/// True when any of these cars is owned.
		/// </summary>
		public bool CheckHaveCar( int[] _jointIDs )
		{
			return Array.Exists( _jointIDs, CheckHaveCar );
		}

		public CarTableData GetHaveCarTable( int _jointID )
		{
			return CarTableDataList.Find( _car => _car.CarJointID == _jointID );
		}

		/// <summary>
		/// The owned car with this joint, else the car as the tables make it.
		/// </summary>
		public CarTableData GetCarTable( int _jointID )
		{
			CarTableData car = GetHaveCarTable( _jointID );
			if ( car == null ) car = new CarTableData( 0, DataManager.GetRV3_CarJointTable( _jointID ) );
			return car;
		}

		/// <summary>
		/// Class-ups done on the car (its RV3_CarUpgradeTable ID), from the owned copy when there is one.
		/// </summary>
		public int GetUpgradeLevel( CarTableData _table )
		{
			CarTableData car = GetHaveCarTable( _table.CarJointID );
			return ( car != null ? car : _table ).UpgradeLV;
		}

		/// <summary>
		/// Kits needed for the next step: a new car needs the body's kit value, an owned one its next
		/// class-up; none once the car is at its end grade.
		/// </summary>
		public int GetNextPieceCount( CarTableData _table, out bool _isMax )
		{
			_isMax = false;
			if ( CheckHaveCar( _table.CarJointID ) == false ) return _table.BodyTable.CarKitValue;

			int level = GetUpgradeLevel( _table );
			if ( level >= _table.BodyTable.BodyEndGrade )
			{
				_isMax = true;
				return 0;
			}
			return DataManager.GetRV3_CarUpgradeTable( level ).CarUpgradeValue;
		}

		/// <summary>
		/// The joint of every car a player can own: the car each body's kit builds.
		/// </summary>
		private List< int > PlayerCarJoints( )
		{
			List< int > joints = new List< int >( );
			foreach ( RV3_CarBodyTable body in DataManager.GetRV3_CarBodyTables( ) )
			{
				joints.Add( DataManager.GetRV3_ItemTable( body.CarKitID ).CarConnect );
			}
			return joints;
		}

		/// <summary>
		/// Refreshes the cars that can be built now: not owned, with enough kits.
		/// </summary>
		public void InitCargoList( )
		{
			fullKitList_.Clear( );
			foreach ( int joint in PlayerCarJoints( ) )
			{
				if ( CheckHaveCar( joint ) ) continue;

				CarTableData car = GetCarTable( joint );
				if ( GetInvenCount( car.BodyTable.CarKitID ) >= car.BodyTable.CarKitValue )
				{
					fullKitList_.Add( car );
				}
			}
		}

		/// <summary>
		/// Owned cars of a body type (None: all), those reaching _enterRC first; the garage also
		/// lists the cars not owned yet, after them.
		/// </summary>
		public List< CarTableData > GetCargoList( eBodyType _type, bool _isGarage, float _enterRC = -1 )
		{
			List< CarTableData > list = CarTableDataList.FindAll( _car => _type == eBodyType.None || _car.BodyTable.BodyType == _type );
			if ( _enterRC > 0 )
			{
				List< CarTableData > below = list.FindAll( _car => _car.MajorStatWithReinforce.TotalScore < _enterRC );
				list.RemoveAll( below.Contains );
				list.AddRange( below );
			}

			if ( _isGarage )
			{
				foreach ( int joint in PlayerCarJoints( ) )
				{
					if ( CheckHaveCar( joint ) ) continue;

					CarTableData car = GetCarTable( joint );
					if ( _type == eBodyType.None || car.BodyTable.BodyType == _type ) list.Add( car );
				}
			}
			return list;
		}

		/// <summary>
		/// The cars a limit group lets in: owned ones, and in the garage the others too.
		/// </summary>
		public List< CarTableData > GetCargoList( RV3_LimitGroupTable _table, bool _isGarage )
		{
			int[] joints = { _table.EnterCar1, _table.EnterCar2, _table.EnterCar3, _table.EnterCar4, _table.EnterCar5, _table.EnterCar6 };
			List< CarTableData > list = new List< CarTableData >( );
			List< CarTableData > others = new List< CarTableData >( );
			foreach ( int joint in joints )
			{
				if ( joint <= 0 ) continue;

				if ( CheckHaveCar( joint ) ) list.Add( GetHaveCarTable( joint ) );
				else if ( _isGarage ) others.Add( GetCarTable( joint ) );
			}
			list.AddRange( others );
			return list;
		}

		/// <summary>
		/// Owned cars that start in a class (the GP classes), of a body type (None: all).
		/// </summary>
		public List< CarTableData > GetCargoList( eCarRankType _rank, eBodyType _type )
		{
			return CarTableDataList.FindAll( _car => _car.BodyTable.BodyStartGrade == ( int )_rank
				&& ( _type == eBodyType.None || _car.BodyTable.BodyType == _type ) );
		}

		/// <summary>
		/// Editor tool: gives the player every car there is, as the tables make it.
		/// </summary>
		public void SetAllCar( )
		{
			foreach ( int joint in PlayerCarJoints( ) )
			{
				if ( CheckHaveCar( joint ) == false ) CarTableDataList.Add( GetCarTable( joint ) );
			}
			InitCargoList( );
		}
		#endregion

		#region Inventory
		public int GetInvenCount( int _itemID )
		{
			int count;
			return inven_.TryGetValue( _itemID, out count ) ? count : 0;
		}

		public int GetTotalInvenCount( )
		{
			int total = 0;
			foreach ( int count in inven_.Values ) total += count;
			return total;
		}
		#endregion

		#region Stages
		/// <summary>
		/// -1 locked, 0 open, 1 cleared.
		/// </summary>
		public int GetCampaignClearState( int _stageID )
		{
			StageInfo stage;
			return stage_.TryGetValue( _stageID, out stage ) ? stage.state : -1;
		}

		/// <summary>
		/// Plays left today on a limit stage.
		/// </summary>
		public int GetCampaignClearPlayCount( int _stageID )
		{
			StageInfo stage;
			return stage_.TryGetValue( _stageID, out stage ) ? stage.count : 0;
		}
		#endregion

		#region Scenario and guide progress
		private static string ScenarioKey( int _chapter, int _stage, eScenarioPosition _position )
		{
			return _chapter + "_" + _stage + "_" + ( int )_position;
		}

		public bool IsProgressedScenario( int _chapter, int _stage, eScenarioPosition _position )
		{
			return scenario_.Contains( ScenarioKey( _chapter, _stage, _position ) );
		}

		public void AddToProgressScenario( int _chapter, int _stage, eScenarioPosition _position )
		{
			scenario_.Add( ScenarioKey( _chapter, _stage, _position ) );
			PlayerPrefs.SetString( KeyScenario + MyInfo.uuid, string.Join( ",", scenario_ ) );
		}

		public bool IsProgressedGuide( int _id )
		{
			return guide_.Contains( _id );
		}

		public void AddToProgressGuide( int _id )
		{
			guide_.Add( _id );
			PlayerPrefs.SetString( KeyGuide + MyInfo.uuid, string.Join( ",", guide_ ) );
		}

		private void LoadProgress( )
		{
			scenario_.Clear( );
			guide_.Clear( );
			foreach ( string key in PlayerPrefs.GetString( KeyScenario + MyInfo.uuid ).Split( ',', StringSplitOptions.RemoveEmptyEntries ) )
			{
				scenario_.Add( key );
			}
			foreach ( string id in PlayerPrefs.GetString( KeyGuide + MyInfo.uuid ).Split( ',', StringSplitOptions.RemoveEmptyEntries ) )
			{
				guide_.Add( int.Parse( id ) );
			}
		}
		#endregion

		#region JSON intake
		/// <summary>
		/// Every block the reply carries (a login reply, or the saved copy). The cars come before the
		/// inventory, so what the inventory's change refreshes shows the cars as they are now.
		/// </summary>
		public void FromJsonObject( JSONObject _json )
		{
			FromJsonObjectUserData( _json );
			FromJsonObjectBattery( _json );
			FromJsonObjectCar( _json );
			FromJsonObjectInven( _json );
			FromJsonObjectSinglestage( _json );
			FromJsonObjectExclusiveItem( _json );
			FromJsonObjectAttendance( _json );
			FromJsonObjectShop( _json );
			UISystem.DailyMission.MissionInfo.FromJsonObject( _json );
			FromJsonObjectMail( _json );
		}

		public void FromJsonObjectUserData( JSONObject _json )
		{
			if ( _json.ContainsKey( "user" ) == false ) return;

			JSONObject user = _json.GetObject( "user" );
			ulong uuid = ( ulong )user.GetNumber( "uuid" );
			int oldLevel = MyInfo.level;
			int oldVipLevel = MyInfo.vip_level;

			MyInfo.nickname = user.GetString( "nickname" );
			MyInfo.level = ( int )user.GetNumber( "level" );
			MyInfo.exp = ( int )user.GetNumber( "exp" );
			MyInfo.vip_level = ( int )user.GetNumber( "vip_level" );
			MyInfo.vip_exp = ( int )user.GetNumber( "vip_exp" );
			MyInfo.coin = ( int )user.GetNumber( "coin" );
			MyInfo.gem = ( int )user.GetNumber( "gem" );
			MyInfo.bp = ( int )user.GetNumber( "bp" );
			MyInfo.progressChapter = ( int )user.GetNumber( "progress_chapter" );
			MyInfo.progressStage = ( int )user.GetNumber( "progress_stage" );
			MyInfo.monthlyDate = DateClass.ToDateTime( ( long )user.GetNumber( "monthly_date" ) );
			for ( int i = 0; i < RaceItemGroupLevel.Length; i++ )
			{
				RaceItemGroupLevel[ i ] = ( int )user.GetNumber( "race_item_group" + ( i + 1 ) );
			}
			int selectedCar = ( int )user.GetNumber( "selected_car" );

			// Only the saved copy carries the last played stage.
			if ( user.ContainsKey( "last_chapter" ) )
			{
				LastPlayChapterNum = ( int )user.GetNumber( "last_chapter" );
				LastPlayStageNum = ( int )user.GetNumber( "last_stage" );
			}

			// A rise over a known level waits for the lobby's level-up scenario.
			if ( uuid == MyInfo.uuid && oldLevel > 0 && MyInfo.level > oldLevel )
			{
				MyInfo.isLevelUp = true;
			}

			// A VIP level reached in a server answer opens the level-up box.
			if ( uuid == MyInfo.uuid && MyInfo.vip_level > oldVipLevel )
			{
				UISystem.UIManager.Instance.OpenSubUI( eSubUI.SU_MSGBOX_VIP_LEVELUP, new UISystem.uMsgBox_VipLevelUp.Value( oldVipLevel, MyInfo.vip_level ) );
			}

			if ( uuid != MyInfo.uuid )
			{
				MyInfo.uuid = uuid;
				LoadProgress( );
			}

			if ( selectedCar != selectedMyCarJoint_ ) SelectedMyCarJoint = selectedCar;
		}

		/// <summary>
		/// The unread mail count, for the top bar's mail mark.
		/// </summary>
		public void FromJsonObjectMail( JSONObject _json )
		{
			if ( _json.ContainsKey( "mail" ) == false ) return;

			MailCount = ( int )_json.GetObject( "mail" ).GetNumber( "count" );
		}

		public void FromJsonObjectChangeMoney( JSONObject _json )
		{
			if ( _json.ContainsKey( "money" ) == false ) return;

			JSONObject money = _json.GetObject( "money" );
			MyInfo.coin = ( int )money.GetNumber( "coin" );
			MyInfo.gem = ( int )money.GetNumber( "gem" );
			MyInfo.bp = ( int )money.GetNumber( "bp" );
		}

		public void FromJsonObjectBattery( JSONObject _json )
		{
			if ( _json.ContainsKey( "battery" ) == false ) return;

			JSONArray list = _json.GetArray( "battery" );
			for ( int i = 0; i < list.Length; i++ )
			{
				JSONObject item = list[ i ].Obj;
				eTicketType type = ( eTicketType )Enum.Parse( typeof( eTicketType ), item.GetString( "type" ) );

				Battery battery;
				if ( MyInfo.battery.TryGetValue( type, out battery ) == false )
				{
					battery = new Battery( type );
					MyInfo.battery.Add( type, battery );
				}
				battery.Set( ( int )item.GetNumber( "count" ), ( long )item.GetNumber( "time" ) );
			}
		}

		/// <summary>
		/// Sets the count of each item listed (0 removes it). False when the reply has no inventory.
		/// </summary>
		public bool FromJsonObjectInven( JSONObject _json )
		{
			if ( _json.ContainsKey( "inven" ) == false ) return false;

			JSONArray list = _json.GetArray( "inven" );
			for ( int i = 0; i < list.Length; i++ )
			{
				JSONObject item = list[ i ].Obj;
				int id = ( int )item.GetNumber( "id" );
				int count = ( int )item.GetNumber( "count" );

				if ( count > 0 ) inven_[ id ] = count;
				else inven_.Remove( id );
			}

			if ( OnChangeInventoryMaterials != null ) OnChangeInventoryMaterials( );
			return true;
		}

		/// <summary>
		/// Adds each car listed, or updates the owned one in place (so the screens holding it see the
		/// change). A car that comes after the first list is new to the player and marked so until
		/// the garage is closed.
		/// </summary>
		public void FromJsonObjectCar( JSONObject _json )
		{
			if ( _json.ContainsKey( "car" ) == false ) return;

			bool first = CarTableDataList.Count == 0;
			JSONArray list = _json.GetArray( "car" );
			for ( int i = 0; i < list.Length; i++ )
			{
				CarParts parts = ToCarParts( list[ i ].Obj );

				CarTableData car = GetHaveCarTable( parts.jointid );
				if ( car != null )
				{
					car.Set( parts );
				}
				else
				{
					car = new CarTableData( parts );
					CarTableDataList.Add( car );
					if ( first == false )
					{
						car.NewCar_ = true;
						buyNewCarTableData.Add( car );
					}
				}
			}

			InitCargoList( );
			NotifySelectedCar( );
		}

		public void FromJsonObjectSinglestage( JSONObject _json )
		{
			if ( _json.ContainsKey( "singlestage" ) == false ) return;

			JSONArray list = _json.GetArray( "singlestage" );
			for ( int i = 0; i < list.Length; i++ )
			{
				JSONObject item = list[ i ].Obj;
				int id = ( int )item.GetNumber( "id" );

				StageInfo stage;
				if ( stage_.TryGetValue( id, out stage ) == false )
				{
					stage = new StageInfo( );
					stage_.Add( id, stage );
				}
				stage.state = ( int )item.GetNumber( "state" );
				stage.count = ( int )item.GetNumber( "count" );
			}
		}

		public void FromJsonObjectExclusiveItem( JSONObject _json )
		{
			if ( _json.ContainsKey( "exclusive" ) == false ) return;

			JSONObject item = _json.GetObject( "exclusive" );
			exclusiveItemInfo_ = new ExclusiveItemInfo( );
			exclusiveItemInfo_.standardCount_ = ( int )item.GetNumber( "standard_count" );
			exclusiveItemInfo_.refreshTime_Standard_ = DateClass.ToDateTime( ( long )item.GetNumber( "standard_time" ) );
			exclusiveItemInfo_.premiumCount_ = ( int )item.GetNumber( "premium_count" );
			exclusiveItemInfo_.refreshTine_Premium_ = DateClass.ToDateTime( ( long )item.GetNumber( "premium_time" ) );
		}

		public void FromJsonObjectAttendance( JSONObject _json )
		{
			if ( _json.ContainsKey( "attendance" ) == false ) return;

			AttendenceInfo_ = new AttendenceInfo( );
			AttendenceInfo_.key = ( int )_json.GetObject( "attendance" ).GetNumber( "key" );
		}

		/// <summary>
		/// Replaces each shop list (and rotating shop's refresh data) the reply carries.
		/// </summary>
		public void FromJsonObjectShop( JSONObject _json )
		{
			if ( _json.ContainsKey( "shop_coin" ) )
			{
				JSONArray list = _json.GetArray( "shop_coin" );
				shopCoinList_ = new ShopCoinItem[ list.Length ];
				for ( int i = 0; i < list.Length; i++ )
				{
					JSONObject item = list[ i ].Obj;
					ShopCoinItem coin = new ShopCoinItem( );
					coin.id_ = ( int )item.GetNumber( "id" );
					coin.qty_ = ( int )item.GetNumber( "qty" );
					coin.icon_ = ParseEnum< eGoodsIcon >( item, "icon" );
					coin.subIcon_ = ParseEnum< eGoodsSubIcon >( item, "sub_icon" );
					coin.priceType_ = ParseEnum< eCostType >( item, "price_type" );
					coin.price_ = ( int )item.GetNumber( "price" );
					coin.discountRate_ = ( float )item.GetNumber( "discount_rate" );
					coin.moreRate_ = ( float )item.GetNumber( "more_rate" );
					coin.isNew_ = item.GetBoolean( "is_new" );
					coin.isBest_ = item.GetBoolean( "is_best" );
					shopCoinList_[ i ] = coin;
				}
			}

			if ( _json.ContainsKey( "shop_gem" ) ) shopGemList_ = GemItems( _json.GetArray( "shop_gem" ) );
			if ( _json.ContainsKey( "shop_monthly" ) ) shopMonthlyList_ = GemItems( _json.GetArray( "shop_monthly" ) );
			if ( _json.ContainsKey( "shop_bp" ) ) RandomItems( _json.GetArray( "shop_bp" ), shopBpList_ );
			if ( _json.ContainsKey( "shop_after" ) ) RandomItems( _json.GetArray( "shop_after" ), shopAfterList_ );
			if ( _json.ContainsKey( "shop_bp_set" ) ) shopBpSet_ = RandomSet( _json.GetObject( "shop_bp_set" ) );
			if ( _json.ContainsKey( "shop_after_set" ) ) shopAfterSet_ = RandomSet( _json.GetObject( "shop_after_set" ) );
		}

		public void FromJsonObjectRankList( JSONObject _json )
		{
			RankList.Clear( );
			if ( _json.ContainsKey( "rank" ) == false ) return;

			JSONArray list = _json.GetArray( "rank" );
			for ( int i = 0; i < list.Length; i++ )
			{
				JSONObject item = list[ i ].Obj;
				RankInfo rank = new RankInfo( );
				rank.rank = ( int )item.GetNumber( "rank" );
				rank.uuid = ( ulong )item.GetNumber( "uuid" );
				rank.nickname = item.GetString( "nickname" );
				rank.country = item.GetString( "country" );
				rank.pic_url = item.ContainsKey( "pic_url" ) ? item.GetString( "pic_url" ) : string.Empty;
				rank.level = ( int )item.GetNumber( "level" );
				rank.point = ( int )item.GetNumber( "point" );
				rank.IsMe = rank.uuid == MyInfo.uuid;
				RankList.Add( rank );
			}
		}

		public void FromJsonObjectFriendList( JSONObject _json )
		{
			FriendList.Clear( );
			if ( _json.ContainsKey( "friend" ) == false ) return;

			JSONArray list = _json.GetArray( "friend" );
			for ( int i = 0; i < list.Length; i++ )
			{
				Friend friend = new Friend( );
				friend.DescInfo_.FromJsonObject( list[ i ].Obj );
				FriendList.Add( friend );
			}
		}

		public static CarParts ToCarParts( JSONObject _json )
		{
			CarParts parts = new CarParts( );
			parts.jointid = ( int )_json.GetNumber( "jointid" );
			parts.OperationLV = ( int )_json.GetNumber( "operation_lv" );
			parts.operationStep = ToInts( _json.GetArray( "operation_step" ) );
			parts.ControlLV = ( int )_json.GetNumber( "control_lv" );
			parts.controlStep = ToInts( _json.GetArray( "control_step" ) );
			parts.TireLV = ( int )_json.GetNumber( "tire_lv" );
			parts.tireStep = ToInts( _json.GetArray( "tire_step" ) );
			parts.UpgradeLV = ( int )_json.GetNumber( "upgrade_lv" );
			parts.decalSlot = ( int )_json.GetNumber( "decal_slot" );
			parts.decalBuyInfo = ToInts( _json.GetArray( "decal_buy" ) );
			return parts;
		}

		private static int[] ToInts( JSONArray _list )
		{
			int[] values = new int[ _list.Length ];
			for ( int i = 0; i < _list.Length; i++ ) values[ i ] = ( int )_list[ i ].Number;
			return values;
		}

		private static T ParseEnum< T >( JSONObject _json, string _key ) where T : struct
		{
			return ( T )Enum.Parse( typeof( T ), _json.GetString( _key ) );
		}

		private static ShopGemItem[] GemItems( JSONArray _list )
		{
			ShopGemItem[] items = new ShopGemItem[ _list.Length ];
			for ( int i = 0; i < _list.Length; i++ )
			{
				JSONObject item = _list[ i ].Obj;
				ShopGemItem gem = new ShopGemItem( );
				gem.id_ = ( int )item.GetNumber( "id" );
				gem.qty_ = ( int )item.GetNumber( "qty" );
				gem.icon_ = ParseEnum< eGoodsSubIcon >( item, "icon" );
				gem.priceType_ = ParseEnum< eCostType >( item, "price_type" );
				gem.price_ = ( int )item.GetNumber( "price" );
				gem.discountRate_ = ( float )item.GetNumber( "discount_rate" );
				gem.moreRate_ = ( float )item.GetNumber( "more_rate" );
				gem.isNew_ = item.GetBoolean( "is_new" );
				gem.isBest_ = item.GetBoolean( "is_best" );
				items[ i ] = gem;
			}
			return items;
		}

		/// <summary>
		/// Refills the list in place: the BP and aftermarket tabs keep the list they read at Init.
		/// </summary>
		private static void RandomItems( JSONArray _list, List< ShopRandomItem > _items )
		{
			_items.Clear( );
			for ( int i = 0; i < _list.Length; i++ )
			{
				JSONObject item = _list[ i ].Obj;
				ShopRandomItem slot = new ShopRandomItem( );
				slot.id_ = ( int )item.GetNumber( "id" );
				slot.itemId_ = ( int )item.GetNumber( "item_id" );
				slot.count_ = ( int )item.GetNumber( "count" );
				slot.priceType_ = ParseEnum< eCostType >( item, "price_type" );
				slot.price_ = ( int )item.GetNumber( "price" );
				slot.sold_ = item.GetBoolean( "sold" );
				_items.Add( slot );
			}
		}

		private static ShopRandomSet RandomSet( JSONObject _json )
		{
			ShopRandomSet set = new ShopRandomSet( );
			set.refreshTime_ = ( long )_json.GetNumber( "refresh_time" );
			set.refreshCount_ = ( int )_json.GetNumber( "refresh_count" );
			set.priceType_ = ParseEnum< eCostType >( _json, "price_type" );
			set.price_ = ( int )_json.GetNumber( "price" );
			return set;
		}
		#endregion

		#region Offline copy
		private static string SavePath
		{
			get { return Path.Combine( Application.persistentDataPath, SaveFileName ); }
		}

		private static long ToUnixTime( DateTime _time )
		{
			return ( long )( _time - DateClass.ToDateTime( 0 ) ).TotalSeconds;
		}

		private static Nodes.JsonArray ToJson( int[] _values )
		{
			Nodes.JsonArray list = new Nodes.JsonArray( );
			foreach ( int value in _values ) list.Add( value );
			return list;
		}

		/// <summary>
		/// Writes the player's blocks (user, battery, inven, car, singlestage) in the server's shape.
		/// </summary>
		public void Save( )
		{
			Nodes.JsonObject user = new Nodes.JsonObject
			{
				[ "uuid" ] = MyInfo.uuid,
				[ "nickname" ] = MyInfo.nickname,
				[ "level" ] = MyInfo.level,
				[ "exp" ] = MyInfo.exp,
				[ "vip_level" ] = MyInfo.vip_level,
				[ "vip_exp" ] = MyInfo.vip_exp,
				[ "coin" ] = MyInfo.coin,
				[ "gem" ] = MyInfo.gem,
				[ "bp" ] = MyInfo.bp,
				[ "progress_chapter" ] = MyInfo.progressChapter,
				[ "progress_stage" ] = MyInfo.progressStage,
				[ "monthly_date" ] = ToUnixTime( MyInfo.monthlyDate ),
				[ "selected_car" ] = selectedMyCarJoint_,
				[ "last_chapter" ] = LastPlayChapterNum,
				[ "last_stage" ] = LastPlayStageNum,
			};
			for ( int i = 0; i < RaceItemGroupLevel.Length; i++ )
			{
				user[ "race_item_group" + ( i + 1 ) ] = RaceItemGroupLevel[ i ];
			}

			Nodes.JsonArray battery = new Nodes.JsonArray( );
			foreach ( KeyValuePair< eTicketType, Battery > pair in MyInfo.battery )
			{
				battery.Add( pair.Value.ToJson( pair.Key ) );
			}

			Nodes.JsonArray inven = new Nodes.JsonArray( );
			foreach ( KeyValuePair< int, int > pair in inven_ )
			{
				inven.Add( new Nodes.JsonObject { [ "id" ] = pair.Key, [ "count" ] = pair.Value } );
			}

			Nodes.JsonArray car = new Nodes.JsonArray( );
			foreach ( CarTableData table in CarTableDataList )
			{
				car.Add( new Nodes.JsonObject
				{
					[ "jointid" ] = table.CarJointID,
					[ "operation_lv" ] = table.OperationLV,
					[ "operation_step" ] = ToJson( table.operationStep ),
					[ "control_lv" ] = table.ControlLV,
					[ "control_step" ] = ToJson( table.controlStep ),
					[ "tire_lv" ] = table.TireLV,
					[ "tire_step" ] = ToJson( table.tireStep ),
					[ "upgrade_lv" ] = table.UpgradeLV,
					[ "decal_slot" ] = table.decalSlot,
					[ "decal_buy" ] = ToJson( table.decalBuyInfo ),
				} );
			}

			Nodes.JsonArray stage = new Nodes.JsonArray( );
			foreach ( KeyValuePair< int, StageInfo > pair in stage_ )
			{
				stage.Add( new Nodes.JsonObject { [ "id" ] = pair.Key, [ "state" ] = pair.Value.state, [ "count" ] = pair.Value.count } );
			}

			Nodes.JsonObject root = new Nodes.JsonObject
			{
				[ "user" ] = user,
				[ "battery" ] = battery,
				[ "inven" ] = inven,
				[ "car" ] = car,
				[ "singlestage" ] = stage,
			};

			Directory.CreateDirectory( Application.persistentDataPath );
			File.WriteAllText( SavePath, root.ToJsonString( ) );
		}

		/// <summary>
		/// Rebuilds the player from the saved copy; false when there is none.
		/// </summary>
		public bool Load( )
		{
			if ( File.Exists( SavePath ) == false ) return false;

			InitData( );
			FromJsonObject( JSONObject.Parse( File.ReadAllText( SavePath ) ) );
			return true;
		}
		#endregion
	}
}
