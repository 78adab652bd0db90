/*
 * Drives one reward card: it shows a car, an item or a cost depending on the reward type and
 * index, and plays a two-stage flip. Set(type, index, count) stores the reward and resets both
 * faces; Set(bool) chooses which info panel is visible. StartTweenRotation shows the starting face
 * and plays FTweenRot_; EndFTweenRotation then swaps faces and plays BTweenRot_, and
 * EndBTweenRotation fires the finish callback. EnableBtn(true) arms a flag that VisibleFront
 * passes to Set once and then clears.
 */
using UnityEngine;
using Revolt3.UI.Card;
using MyData.Data;
using UISystem;

namespace Revolt3
{
	namespace UI
	{
		namespace Card
		{
			public class Main : MonoBehaviour
			{
				[UnityEngine.SerializeField] protected BackBG		Back;							//背面
				[UnityEngine.SerializeField] protected BackBG		Front;							//表面

				[UnityEngine.SerializeField] private Car			CarInfo;						//自動車情報
				[UnityEngine.SerializeField] private Item			ItemInfo;						//アイテム情報
				[UnityEngine.SerializeField] private uReward		CostInfo;						//コスト情報

				[UnityEngine.SerializeField] private MyUIButton		Btn;							//ボタン
				[UnityEngine.SerializeField] private MyTweenAni		EF;								//エフェクト
				[UnityEngine.SerializeField] private GameObject		ClickEF;						//クリックしたときのエフェクト

				private MyData.Data.eRewardType		Type_;											//種類
				private int							Index_		= 0;								//要素番号
				private int							Count_		= 0;								//数

				private EventDelegate.Callback	OnFinish		= null;
				private float Duration_ = 0.5f;
				[UnityEngine.SerializeField] private TweenRotation	FTweenRot_;						//Foront回転
				[UnityEngine.SerializeField] private TweenRotation	BTweenRot_;						//Back回転

				private bool						IsFrontRotation_	= false;						//Foront回転フラグ
				private bool						IsStartRotation_	= false;						//回転スタートフラグ

				/// <summary>
				/// Set by EnableBtn(true) and consumed by the next VisibleFront, which passes it to
				/// Set as _Select and then clears it; EnableBtn(false) leaves it unchanged.
				/// </summary>
				private bool						isSelectAni = false;							//選択時限定アニメ再生フラグ

				public void EnableBtn( bool _IsEnable )
				{
					if( Btn )	Btn.enabled = _IsEnable;

					//ボタンが押せる=回したカードなのでアニメーション
					if( _IsEnable )
					{
						//選択時限定フラグON
						isSelectAni = true;

						if( EF )	EF.SetActive(true);		//使わなくなったエフェクトなので生成自体は残し、SetActiveのみで再生のON/OFF切替
					}
					else
					{
						if( EF )	EF.SetActive(false);	//使わなくなったエフェクトなので生成自体は残し、SetActiveのみで再生のON/OFF切替
					}
				}

				public bool Set( eRewardType _Type, int _Index, int _Count )
				{
					//クリックエフェクト
					if( ClickEF )	ClickEF.SetActive( false );

					//コストの種類取得
					Type_	= _Type;

					//C2S から来る値
					Index_	= _Index;
					Count_	= _Count;

					//背景
					Back.Set(   eTYPE.Standard, BackBG.eSHADOW_TYPE.RACE );
					// Both faces are reset to the Standard type with the RACE shadow on every
					// call, whatever the reward type.
					Front.Set(  eTYPE.Standard, BackBG.eSHADOW_TYPE.RACE );

					//表示
					Set( false );

					return true;
				}
					
				//---------------------------------------------------------
				// 表示設定
				//---------------------------------------------------------
				public bool Set( bool _Select = false )
				{
					// Stays true unless CarInfo.Set reports failure; a missing item table instead
					// returns false at once and deactivates the whole card.
					bool	Ret = true;

					//アイテムに応じて表示を分ける
					if( Type_ == eRewardType.Item )
					{
						RV3_ItemTable Table = DataManager.GetRV3_ItemTable( Index_ );
						if( Table == null )
						{
							Debug.LogError("Not Find ItemTable : ID = " + Index_ );
							gameObject.SetActive( false );
							return false;
						}

						// Piece materials are shown through CarInfo using the item index, every
						// other material through ItemInfo with its table row.
						if( Table.MaterialType != eMaterialType.Piece )	//通常アイテムだったら
						{
							CarInfo.Hide();
							ItemInfo.Set( Table, Count_ );
						}
						else
						{
							ItemInfo.Hide();
							if( !CarInfo.Set( Index_, Count_,_Select ) )	//車
							{
								Ret = false;
							}
						}

						CostInfo.Hide();
					}else
					{
						CarInfo.Hide();
						ItemInfo.Hide();
						CostInfo.Set( Type_, Count_, true );
					}

					return Ret;
				}

				//---------------------------------------------------------
				// 背面設定
				//---------------------------------------------------------
				public void VisibleBack()
				{
					Back.gameObject.SetActive(  true );
					Front.gameObject.SetActive( false );
				}

				//---------------------------------------------------------
				// 前面設定
				//---------------------------------------------------------
				public void VisibleFront()
				{
					Back.gameObject.SetActive(  false );
					Front.gameObject.SetActive( true );

					Set( isSelectAni );

					//選択時, 面張り替えたタイミングで専用フラグをオフにする
					if( isSelectAni ) isSelectAni = false;
				}

				//---------------------------------------------------------
				// カードが選択された
				public void OnClick_Select()
				{
					if( ClickEF )	ClickEF.SetActive(true);
					// Invoke finds the method by its name string, so this must match
					// DisibleClickEF exactly or the click effect stays on.
					Invoke("DisibleClickEF",  0.5f );
					SoundMgr.PlayUISound( SoundMgr.eUISound.End_Card );
				}

				//---------------------------------------------------------
				// クリックエフェクト非表示
				private void DisibleClickEF()
				{
					if( ClickEF )	ClickEF.SetActive( false );
				}

				/// <summary>
				/// With _IsFrontRotation true the card starts on its back and ends on its front;
				/// with false it starts on the front and ends on the back. IsStartRotation_ marks
				/// that the first half of the flip is running.
				/// </summary>
				public void StartTweenRotation( float _Duration, bool _IsFrontRotation, EventDelegate.Callback _Finish = null )
				{
					Duration_ = _Duration;

					OnFinish = _Finish;
					IsFrontRotation_ = _IsFrontRotation;

					if( IsFrontRotation_ )	VisibleBack();
					else					VisibleFront();


					IsStartRotation_ = true;

					FTweenRot_.duration = _Duration;
					FTweenRot_.ResetToBeginning();
					FTweenRot_.PlayForward();
				}

				public void EndFTweenRotation()
				{
					if( IsStartRotation_ )
					{
						IsStartRotation_ = false;
						if( IsFrontRotation_ ) 	VisibleFront();
						else					VisibleBack();

						// The second half reuses the first tween's duration, so both halves last
						// _Duration.
						BTweenRot_.duration = FTweenRot_.duration;
						BTweenRot_.ResetToBeginning();
						BTweenRot_.PlayForward();
					}else
					{
						// Reached when no flip is in progress, so the callback fires straight away
						// instead of after a second tween.
						if( OnFinish != null )	OnFinish.Invoke();
					}
				}

				public void EndBTweenRotation()
				{
					if( OnFinish != null )	OnFinish.Invoke();
				}				
			}
		}
	}
}
