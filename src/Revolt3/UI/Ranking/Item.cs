using UnityEngine;

namespace Revolt3.UI.Ranking
{
	/// <summary>
	/// One leaderboard row: rank, player (name, level, nation flag sprite named by the country
	/// code), points, and a mark on the player's own row.
	/// </summary>
	public class Item : MonoBehaviour
	{
		[SerializeField] private UILabel	labRank_;
		[SerializeField] private UILabel	labName_;
		[SerializeField] private UILabel	labLevel_;
		[SerializeField] private UILabel	labPoint_;
		[SerializeField] private UISprite	flag_;
		[SerializeField] private GameObject	objMe_;

		public void Set(eTAB_TYPE _type, eRANK_TYPE _subType, User.Data.RankInfo _info)
		{
			gameObject.SetActive(true);
			labRank_.text = _info.rank.ToString("#,0");
			labName_.text = _info.nickname;
			labLevel_.text = string.Format("{0:00}", _info.level);
			// A class board's today list ranks lap times (ms): 44732 reads "00:44.73"; the others rank points.
			if (_type != eTAB_TYPE.Multi && _subType == eRANK_TYPE.Today)
				labPoint_.text = UISystem.uStage.FormatTime(_info.point);
			else
				labPoint_.text = _info.point.ToString("#,0");
			flag_.spriteName = _info.country;
			objMe_.SetActive(_info.IsMe);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
