/*
 * Shows the level-up effect sub-UI and closes it by itself 2.5 seconds after opening. OnOpen keeps
 * the passed Value and starts the timer coroutine; on close, a stored callback is handed to
 * UIManager.CloseSubUI, otherwise the base close runs.
 */
using System.Collections;
using UnityEngine;

namespace UISystem
{
	namespace Effect
	{
		/// <summary>
		/// アイテムレベルアップエフェクト
		/// </summary>
		public class uLevelUp : SubUIBase
		{
			public class Value : UIValueBase
			{
				public DelegateDefault	OnCallback;

				public Value( DelegateDefault _Call )
				{
					OnCallback	= _Call;
				}
			}

			private Value value_;

			///------------------------------------
			/// サブUIタイプ取得
			///------------------------------------
			public override eSubUI GetUIType()
			{
				return eSubUI.SU_EFFECT_LEVELUP;
			}

			///------------------------------------
			/// Open
			/// @param _value 値渡し
			///------------------------------------
			public override IEnumerator OnOpen(UIValueBase _value)
			{
				// The cast throws if _value is another UIValueBase type; a null _value is kept as
				// null, and OnBtnClose then takes the base close.
				value_	= (Value)_value;

				// 2.5秒後にクローズする
				StartCoroutine(SetEffect());

				return base.OnOpen( _value );
			}

			///------------------------------------
			/// Close
			///------------------------------------
			public override void OnBtnClose()
			{
				if( value_ != null && value_.OnCallback != null )	UIManager.Instance.CloseSubUI( value_.OnCallback, 1 );
				else												base.OnBtnClose();
			}

			///------------------------------------
			/// 演出
			///------------------------------------
			private IEnumerator SetEffect()
			{
				yield return new WaitForSeconds( 2.5f );

				OnBtnClose();
			}
		}
	}
}
