/*
 * Fills a track information panel from a track table and a lap count: localized name, direction,
 * distance class, an on-road or off-road badge and the lap number, plus two images. The track
 * image loads asynchronously from an asset bundle in a coroutine on this component, while the
 * minimap texture loads directly and takes its size from the table. The column titles are
 * localized again each time the object is enabled.
 */
using UnityEngine;
using MyData.Data;
using Revolt3;

namespace UISystem
{
	public class uSelectTrackInfo : MonoBehaviour
	{
		[SerializeField] private UILabel labTitle_Direction_ = null;
		[SerializeField] private UILabel labTitle_Distance_ = null;
		[SerializeField] private UILabel labTitle_Laps_ = null;

		[SerializeField] private UILabel labDirection_ = null;
		[SerializeField] private UILabel labDistance_ = null;
		[SerializeField] private UILabel labLaps_ = null;
		[SerializeField] private UILabel labTrackName_ = null;
		[SerializeField] private MyUITexture texCar_ = null;
		[SerializeField] private MyUITexture texMinimap_ = null;

		[SerializeField] private UISprite trackTypeBg_ = null;
		[SerializeField] private UILabel labTrackType_ = null;

		public void SetInfo(RV3_TrackTable _trackTable, int _lap)
		{
			labTrackName_.text = GameManager.GetEnumString(_trackTable.MapName.ToString());

			// 방향
			labDirection_.text = GameManager.GetEnumString(_trackTable.Direction.ToString());

			// 거리.
			if (_trackTable.TrackLength == eTrackLengthType.Short) labDistance_.text = Constants.STR.DISTANCE_SHORT;
			else if (_trackTable.TrackLength == eTrackLengthType.Middle) labDistance_.text = Constants.STR.DISTANCE_MIDDLE;
			else labDistance_.text = Constants.STR.DISTANCE_LONG;

			string l_path = Constants.PrefabPath.TrackImg + _trackTable.TrackImage;
			// SetInfo has to run while this object is active, because Unity cannot start a
			// coroutine on an inactive one.
			StartCoroutine(
				BundleMgr.Ins.LoadAssetAsync(
					l_path,
					(request) => {
						texCar_.mainTexture = request.GetAsset<Texture>();
						// UnloadAssetBundle is called for the same path right after the texture is
						// assigned.
						BundleMgr.UnloadAssetBundle(l_path, true);
					}, typeof(Texture)
				)
			);

			// Any track type other than Onroad gets the off-road badge.
			if (_trackTable.TrackType == eTrackType.Onroad) {
				trackTypeBg_.spriteName = "onload_box";
				labTrackType_.text = GameManager.GetString(Constants.STR.Onroad);
			}
			else {
				trackTypeBg_.spriteName = "offload_box";
				labTrackType_.text = GameManager.GetString(Constants.STR.Offroad);
			}

			// 랩수 텍스트
			labLaps_.text = _lap.ToString("0");

			// The minimap key joins the map name and the length type with an underscore, e.g. map
			// X with Short length gives X_Short.
			texMinimap_.mainTexture = ResourceManager.Instance.LoadMinimapTexture(Values.MakeString(_trackTable.MapName.ToString(), "_", _trackTable.TrackLength.ToString()));
			texMinimap_.width = (int)_trackTable.MinimapImageWidth;
			texMinimap_.height = (int)_trackTable.MinimapImageHeight;
			// The minimap is drawn at the table's pixel size and scaled to 60 percent.
			texMinimap_.cachedTransform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		}

		void OnEnable()
		{
			// Titles are read from the string table again each time the panel is enabled.
			labTitle_Direction_.text = GameManager.GetString(Constants.STR.Direction);
			labTitle_Distance_.text = GameManager.GetString(Constants.STR.Distance);
			labTitle_Laps_.text = GameManager.GetString(Constants.STR.Laps);
		}
	}
}
