/*
 * Colours a card's background from a card type and picks one of two shadow objects from a shadow
 * type. Set stores both types, toggles the shadows, tints the four background sprites and the
 * outline from the per-type colour tables, then passes a premium, VIP or normal colour to
 * SetGradationColor, which paints every gradation sprite.
 */
using UnityEngine;

namespace Revolt3
{
	/// <summary>
	/// 背景カード
	/// </summary>
	namespace UI.Card
	{
		public class BackBG : MonoBehaviour
		{
			public enum eSHADOW_TYPE
			{
				UI,
				RACE,
			}

			// タイプ
			eTYPE		Type_;
			// 影タイプ
			eSHADOW_TYPE ShadowType_ = eSHADOW_TYPE.UI;

			// 外周ライン
			public UISprite		Sprite_OutLine;
			// グラデーション
			public UISprite[]	Sprite_Gradation;

			// 影
			public GameObject[] goShadow = new GameObject[2]{ null, null };
			// 背景
			public UISprite[]	Sprite_BG = new UISprite[4]{ null, null, null, null };

			/// <summary>
			/// (int)_Type indexes both Constants.Col.CardBackBG and CardBackOutLineBG, so each
			/// eTYPE value used here needs an entry in both tables. Null slots in goShadow or
			/// Sprite_BG are skipped rather than touched.
			/// </summary>
			public void Set( eTYPE _Type, eSHADOW_TYPE _ShadowType )
			{
				// タイプ
				Type_ = _Type;
				// 影タイプ
				ShadowType_ = _ShadowType;
					
				// 影
				if( ShadowType_ == eSHADOW_TYPE.UI )
				{
					if( goShadow[0] )	goShadow[0].SetActive(true);
					if( goShadow[1] )	goShadow[1].SetActive(false);
				}
				else
				{
					if( goShadow[0] )	goShadow[0].SetActive(false);
					if( goShadow[1] )	goShadow[1].SetActive(true);
				}

				// 背景
				int i;
				for( i = 0; i < 4; i++ ){
					if( Sprite_BG[i] )	Sprite_BG[i].color = Constants.Col.CardBackBG[(int)Type_];
				}

				// 背景外周ライン
				if( Sprite_OutLine )	Sprite_OutLine.color = Constants.Col.CardBackOutLineBG[(int)Type_];

				// グラデーション
				if( Type_ == eTYPE.Premium )		SetGradationColor( Values.premiumCardColor_ );
				else if( Type_ == eTYPE.Vip )		SetGradationColor( Values.vipCardColor_ );
				else								SetGradationColor( Values.normalCardColor_ );
			}

			/// <summary>
			/// カードの色設定
			/// </summary>
			/// <param name="_color">色</param>
			private void SetGradationColor( Color _color )
			{
				//枠組みが指定されていなかったらスルー
				if( Sprite_Gradation.Length < 1 )
					return;

				for( int i = 0; i < Sprite_Gradation.Length; i++ )
				{
					//カードの色設定
					Sprite_Gradation[i].color = _color;
				}
			}
		}
	}
}
