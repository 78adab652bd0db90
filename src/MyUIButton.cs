using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button that runs its onClick list when tapped, and only while it is enabled.
/// </summary>
public class MyUIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		// Messages reach disabled components too, so a disabled button must ignore the tap itself.
		if (enabled)
			EventDelegate.Execute(onClick);
	}
}
