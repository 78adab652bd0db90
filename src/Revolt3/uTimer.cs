/*
 * Counts down to an end time and writes the remaining time into three label pairs. SetEndTime
 * stores the end time and draws at once; Update then redraws every 0.5 s of Time.time until
 * SetTime finds the time has passed, sets UpdateTime_ to 0 to stop the redraws, shows zeros and
 * calls onFinished. SetTimeTitle switches the title labels between hour/minute/second and
 * day/hour/minute, rewriting them only when that mode changes.
 */
namespace Revolt3
{
	namespace UI
	{
		public class uTimer : UnityEngine.MonoBehaviour
		{
			public enum eTYPE
			{
				Remain = 0, //あと
			}

			public eTYPE	Type = eTYPE.Remain;			//種類


			public UILabel	Label_H_Title;					//ラベル：時
			public UILabel	Label_M_Title;					//ラベル：分
			public UILabel	Label_S_Title;					//ラベル：秒

			public UILabel	Label_H;						//ラベル：時
			public UILabel	Label_M;						//ラベル：分
			public UILabel	Label_S;						//ラベル：秒

			private float	UpdateTime_       = 0;			//描画更新
			private float	EndTime_          = 0;			//終了時間

			private bool	CheckDay = false;					//日付フラグ

			public DelegateDefault onFinished;

			void OnDestroy()
			{
				onFinished = null;
			}




			//--------------------------------------------
			// 終了時間設定
			//--------------------------------------------
			public void SetEndTime( float _EndTime )
			{
				EndTime_    = _EndTime;					//終了時間保持
				UpdateTime_ = UnityEngine.Time.time + 0.5f;	//0.5秒後を更新時間にする
				SetTime();
			}

			//--------------------------------------------
			// 終了時間設定
			//--------------------------------------------
			public void SetEndTime( long _Tick )
			{
				System.TimeSpan TimeSpan = new System.TimeSpan( _Tick );	//時間の取得
				// A TimeSpan tick is 100 ns, so 50,000,000 ticks become 5 seconds here.
				SetEndTime( (float)TimeSpan.TotalSeconds );					//時間設定
			}

			//--------------------------------------------
			// 表示設定
			//--------------------------------------------
			private void SetTimeTitle( bool _Check )
			{
				// On the first call the titles are always written, even when _Check equals
				// CheckDay's initial false, so the labels start from the Constants text and
				// colours.
				if( IsFirst )	IsFirst = false;						//FirstならFirstフラグ解除
				else			if( CheckDay == _Check )	return;		//通常フローで、日付フラグと比較して同じだったらスルー

				CheckDay = _Check;										//渡ってきた値を保持

				if( CheckDay )											//日付の値が渡ってきていたら
				{
					Label_H_Title.text	= Constants.STR.TimeD;			//ラベル：時を日に
					Label_H_Title.color	= Constants.Col.StringTimeD;

					Label_M_Title.text	= Constants.STR.TimeH;			//ラベル：分を時に
					Label_M_Title.color	= Constants.Col.StringTimeH;

					Label_S_Title.text	= Constants.STR.TimeM;			//ラベル：秒を分に
					Label_S_Title.color	= Constants.Col.StringTimeM;

				}else													//渡ってきていなかったら
				{
					Label_H_Title.text	= Constants.STR.TimeH;			//通常
					Label_H_Title.color	= Constants.Col.StringTimeH;

					Label_M_Title.text	= Constants.STR.TimeM;
					Label_M_Title.color	= Constants.Col.StringTimeM;

					Label_S_Title.text	= Constants.STR.TimeS;
					Label_S_Title.color	= Constants.Col.StringTimeS;
				}
			}
			//IsFirst
			private bool IsFirst = true;

			//--------------------------------------------
			// 残り時間表示
			//--------------------------------------------
			private void SetTime()
			{
				float	RestSec = EndTime_ - UnityEngine.Time.realtimeSinceStartup;	//残り時間取得
				// The cast truncates toward zero: a RestSec of -0.4 becomes 0, so the display
				// shows 00 00 00 and the finish branch is taken only once RestSec reaches -1 or
				// less.
				int	RestInt = (int)RestSec;	//残り時間　秒

				if( RestInt < 0 )												//残り時間が0秒未満になったら
				{
					UpdateTime_ = 0;											//更新時間がいらなくなったので0に
					SetTimeTitle( false );										//実際の時間を書いているラベルの更新
					Label_H.text = "00";										//00になっている
					Label_M.text = "00";
					Label_S.text = "00";

					if( onFinished != null )	onFinished();					// ここで終了のコールバックから呼んでいるので、カウント終了時の処理をハンドラに登録しましょう

					return;
				}

				// Example: 90061 seconds gives 1 day with 3661 left, then 1 hour with 61 left,
				// then 1 minute and 1 second.
				int RestDay  =   RestInt / 86400; RestInt %= 86400;	//残り日数
				int RestHour =   RestInt / 3600;  RestInt %= 3600;	//残り時間
				int RestMin  =   RestInt / 60;    RestInt %= 60;	//残り分数
				int RestSec2 =   RestInt;

				//--------------------------------------------
				if( RestDay > 0 )							// ここで残りの日数があるか調べている
				{											// もし、日数があったら
					// With at least one day left, seconds are dropped and the three labels show
					// days, hours and minutes.
					SetTimeTitle( true );					// 表記を日時分に
					Label_H.text = RestDay. ToString("00");	// 日
					Label_M.text = RestHour.ToString("00");	// 時
					Label_S.text = RestMin. ToString("00");	// 分

				// 残りの日数がなかったら
				}else										//無かったら
				{
					SetTimeTitle( false );					//３つのラベルを時分秒に
					Label_H.text = RestHour.ToString("00");	//時
					Label_M.text = RestMin. ToString("00");	//分
					Label_S.text = RestSec2.ToString("00");	//秒
				}
			}

			void Update()
			{
				// An UpdateTime_ of 0 means the countdown has finished or no end time was set, so
				// nothing is redrawn.
				if( UpdateTime_ == 0 || UpdateTime_ > UnityEngine.Time.time )
					return;

				UpdateTime_ = UnityEngine.Time.time + 0.5f;
				SetTime();
			}
		}
	}
}
