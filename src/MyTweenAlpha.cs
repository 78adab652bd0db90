using System.Collections.Generic;

/// <summary>
/// The blinking of the upgrade marks. TotalReset restarts every live one together, so the marks
/// on screen blink in step.
/// </summary>
public class MyTweenAlpha : TweenAlpha
{
	static List<MyTweenAlpha> list_ = new List<MyTweenAlpha>();

	void Awake()
	{
		list_.Add(this);
	}

	void OnDestroy()
	{
		list_.Remove(this);
	}

	public static void TotalReset()
	{
		for (int i = 0; i < list_.Count; ++i)
		{
			list_[i].ResetToBeginning();
			list_[i].PlayForward();
		}
	}
}
