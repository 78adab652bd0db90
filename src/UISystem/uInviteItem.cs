/*
 * Shows one invitable friend row bound to a slot of the user's InviteFBFriendList, loading the
 * photo through a coroutine and toggling its selected check. Selection changes are reported to the
 * uPopupInviteFBFriend instance, which decides whether more friends may be chosen and keeps the
 * selected count.
 */
using UnityEngine;
using Revolt3;
using static Revolt3.User.Data;

namespace UISystem
{
	namespace Friend
	{
		public class uInviteItem : MonoBehaviour
		{
			[SerializeField]	private UILabel Label_Name = null;
			[SerializeField]	private UISystem.UserInfo.uUserPhoto Photo = null;
			[SerializeField]	private GameObject goCheck = null;
			[SerializeField]	private GameObject[] goBG = new GameObject[2]{ null, null };

			public int		Slot	= -1;

			private FBFriend	data	= null;

			private Coroutine	pictureRoutine_	= null;

			public void Set( int _Slot )
			{
				gameObject.SetActive(true);

				Slot = _Slot;
				// Slot must be a valid index into InviteFBFriendList. The picture coroutine
				// started below runs on GameManager, so stopping the previous one, here and in
				// Hide, also goes through GameManager.
				data = GameManager.Instance.UserData.InviteFBFriendList[Slot];

				Label_Name.text = data.nickname;

				// 現在のコルーチンを止める
				if( pictureRoutine_ != null )	GameManager.Instance.StopCoroutine( pictureRoutine_ );
				// 新しく開始する
				pictureRoutine_ = GameManager.Instance.StartCoroutine( data.ResetPicture( CallBackLoadPicture ) );

				goCheck.SetActive( data.IsSelected );
			}

			private void CallBackLoadPicture()
			{
				Photo.Set( data.tex_pic );
			}

			public void Hide()
			{
				if( data != null )
				{
					if( pictureRoutine_ != null )
					{
						GameManager.Instance.StopCoroutine( pictureRoutine_ );
						pictureRoutine_ = null;
					}
					data = null;
				}
				gameObject.SetActive(false);
			}

			public void OnClick_Select()
			{
				if( !data.IsSelected )
				{
					// CheckCount decides whether another friend may be selected; when it refuses,
					// the row stays unchecked and a max-count popup opens.
					if( uPopupInviteFBFriend.Ins.CheckCount() )
					{
						data.IsSelected = true;
						goCheck.SetActive(true);

						uPopupInviteFBFriend.Ins.SetAddCount( 1 );
					}
					else
					{
						UIManager.OpenPopup( Constants.STR.MaxCount_InviteFBFriend_Title, Constants.STR.MaxCount_InviteFBFriend_Desc,null );
					}
				}
				else
				{
					data.IsSelected = false;
					goCheck.SetActive(false);

					// Deselecting calls NoneAllCheck on the popup before lowering the selected
					// count by one.
					uPopupInviteFBFriend.Ins.NoneAllCheck();
					uPopupInviteFBFriend.Ins.SetAddCount( -1 );

				}
			}

			public void AllCheck( bool _IsCheck )
			{
				// Unlike OnClick_Select, this changes no count on the popup, so the caller has to
				// keep the popup's count in step.
				data.IsSelected = _IsCheck;
				goCheck.SetActive( data.IsSelected );

			}

			public void OnHoverOverEvent()
			{
				goBG[0].SetActive( false );
				goBG[1].SetActive( true );
			}
			public void OnHoverOutEvent()
			{
				goBG[0].SetActive( true );
				goBG[1].SetActive( false );
			}
		}
	}
}
