using UnityEngine;
using System.Collections.Generic;

using Revolt3.Library.Input;

namespace UISystem.Stage
{
	/// <summary>
	/// An on-screen race button: a press presses the input manager's button of that name (setting
	/// its axis first, for the steering buttons), a release lets it go. While two buttons of one name
	/// are held (left and right steering), the name stays down with the axis of the one still held.
	/// </summary>
	public class uRaceButton : MonoBehaviour
	{
		static readonly List<uRaceButton> held_ = new List<uRaceButton>();

		[SerializeField] string input_ = string.Empty;	// a Constants.Input name
		[SerializeField] float axis_ = 0.0f;			// the axis while held; 0 leaves the axis alone

		void OnPress(bool _press)
		{
			if (_press)
			{
				Press();
			}
			else
			{
				Release();
			}
		}

		void OnDisable()
		{
			Release();
		}

		/// <summary>
		/// The steering axis falls back to 0 once the input manager no longer reads the button as
		/// held, so a quick tap still steers for the physics step that sees it.
		/// </summary>
		void Update()
		{
			if (axis_ != 0.0f && !CrossPlatformInputManager.GetButton(input_))
			{
				CrossPlatformInputManager.SetAxis(input_, 0.0f);
			}
		}

		void Press()
		{
			if (held_.Contains(this))
			{
				return;
			}

			held_.Add(this);
			if (axis_ != 0.0f)
			{
				CrossPlatformInputManager.SetAxis(input_, axis_);
			}
			CrossPlatformInputManager.SetButtonDown(input_);
		}

		void Release()
		{
			if (!held_.Remove(this))
			{
				return;
			}

			for (int i = held_.Count - 1; i >= 0; --i)
			{
				if (held_[i].input_ == input_)
				{
					if (held_[i].axis_ != 0.0f)
					{
						CrossPlatformInputManager.SetAxis(input_, held_[i].axis_);
					}
					return;
				}
			}
			CrossPlatformInputManager.SetButtonUp(input_);
		}
	}
}
