using MyData.Data;
using UnityEngine;

namespace UISystem.Mode
{
	/// <summary>
	/// The track panel of the mode popups: the track's details and a mark when the stage has been
	/// played (cleared) before.
	/// </summary>
	public class uTrackInfo : MonoBehaviour
	{
		[SerializeField] private uSelectTrackInfo	info_;
		[SerializeField] private GameObject			objClear_;

		public void Set(RV3_TrackTable _track, int _lap, bool _clear)
		{
			info_.SetInfo(_track, _lap);
			objClear_.SetActive(_clear);
		}
	}
}
