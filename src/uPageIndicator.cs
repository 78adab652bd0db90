/*
 * Builds a row of page dots by cloning a hidden template, centers the row on this object's
 * parent-space origin, and highlights one page by swapping sprite names or by color. Init destroys
 * dots from an earlier call before building new ones, and CurrentPage_ turns the old page off
 * before turning the new one on.
 */
using System.Collections.Generic;
using UnityEngine;

public class uPageIndicator : MonoBehaviour
{
	public int pageSize_ = 3;
	public int spaceSize_ = 15;
	[SerializeField] private GameObject objIndicator_ = null;
	[SerializeField] private bool changeSprite_ = false; // On, Off이미지로 변경할건지.
	[SerializeField] private string onSpriteName_ = null;
	[SerializeField] private string offSpriteName_ = null;

	private List<UISprite> indicators_;
	private Vector3 objPos_ = Values.vector3Zero_;
	private Vector3 initSize_ = Values.vector3One_;
	private Color colorSelect_ = Color.white;
	private Color colorOff_ = new Color32(85, 85, 85, 255);
	private int currentPage_;



	/// <summary>
	/// Setter only; the new value must be a valid index or the list lookup throws, while an
	/// out-of-range old page is skipped.
	/// </summary>
	public int CurrentPage_
	{
		set {
			if (currentPage_ > -1 && currentPage_ < indicators_.Count) {
				if (changeSprite_) {
					indicators_[currentPage_].spriteName = offSpriteName_;
				}
				else {
					indicators_[currentPage_].color = colorOff_;
				}
			}
			if (changeSprite_) {
				indicators_[value].spriteName = onSpriteName_;
			}
			else {
				indicators_[value].color = colorSelect_;
			}

			currentPage_ = value;
		}
	}



	public void Init(int _pageSize, int _startPage)
	{
		objIndicator_.SetActive(false);

		if (indicators_ != null) {
			foreach (var l_old in indicators_) {
				Destroy(l_old.gameObject);
			}
		}
		indicators_ = new List<UISprite>();
		objPos_ = Values.vector3Zero_;
		for (var i = 0; i < _pageSize; ++i) {
			var l_dot = Instantiate(objIndicator_).transform;
			l_dot.parent = transform;
			l_dot.localScale = initSize_;
			l_dot.localPosition = objPos_;
			l_dot.gameObject.SetActive(true);
			var l_sprite = l_dot.GetComponent<UISprite>();
			if (changeSprite_) {
				l_sprite.spriteName = offSpriteName_;
			}
			else {
				l_sprite.color = colorOff_;
			}
			indicators_.Add(l_sprite);
			// Each dot adds its width plus spaceSize_, so objPos_.x ends with one trailing gap.
			objPos_.x += (l_sprite.width + spaceSize_);
		}

		var l_pos = transform.localPosition;
		// Dropping that gap and halving centers the row; e.g. three 10-wide dots with spacing 15
		// give 75, then 60, so this object moves to x = -30.
		l_pos.x = ((objPos_.x - spaceSize_) * 0.5f) * -1.0f;
		transform.localPosition = l_pos;

		// A page index left from an earlier Init that is in range only turns an already-off dot
		// off.
		CurrentPage_ = _startPage;
	}
}
