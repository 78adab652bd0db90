using UnityEngine;

/// <summary>
/// An effect made of tweens: switching it on shows it and plays every tween under it from the
/// start; switching it off hides it.
/// </summary>
public class MyTweenAni : MonoBehaviour
{
	public void SetActive(bool _active)
	{
		gameObject.SetActive(_active);

		if (_active == false)
			return;

		UITweener[] tweens = GetComponentsInChildren<UITweener>(true);
		for (int i = 0; i < tweens.Length; ++i)
		{
			tweens[i].ResetToBeginning();
			tweens[i].PlayForward();
		}
	}
}
