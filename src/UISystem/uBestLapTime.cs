using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// The new best lap time of a stage with its rank and the best it beat (times in milliseconds).
	/// </summary>
	public class uBestLapTime : MonoBehaviour
	{
		[SerializeField] private UILabel labRank_;
		[SerializeField] private UILabel labBestTime_;
		[SerializeField] private UILabel labOldBestTime_;

		public void Set(int _rank, int _bestTime, int _oldBestTime)
		{
			gameObject.SetActive(true);
			labRank_.text = _rank.ToString("#,0");
			labBestTime_.text = ToText(_bestTime);

			// An old best of 0 is the first record: there is nothing it beat.
			labOldBestTime_.gameObject.SetActive(_oldBestTime > 0);
			labOldBestTime_.text = ToText(_oldBestTime);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		// 83456 ms reads "01:23.45".
		private static string ToText(int _time)
		{
			return string.Format("{0:00}:{1:00}.{2:00}", _time / 60000, (_time / 1000) % 60, (_time % 1000) / 10);
		}
	}
}
