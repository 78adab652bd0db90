using System.Collections.Generic;
using UnityEngine;

namespace Revolt3.Library.Input
{
	/// <summary>
	/// Named buttons and axes shared by every control type. The on-screen buttons press and
	/// release them (SetButtonDown/SetButtonUp/SetAxis), the engine's keys come in through
	/// UpdateUnityInput, and the game reads them by name. A button's click event is raised when
	/// it goes down.
	/// </summary>
	public static class CrossPlatformInputManager
	{
		class VirtualButton
		{
			public bool Pressed;
			// Pressed since the last physics step, which has not yet seen it.
			public bool Fresh;
			// Let go before any physics step saw it; released after the next step.
			public bool ReleasePending;
			public float Axis;
			public DelegateDefault OnClick;
		}

		static readonly Dictionary<string, VirtualButton> buttons_ = new Dictionary<string, VirtualButton>();

		// Engine keys that stand for named buttons: the device's back key is the Cancel button.
		static readonly Dictionary<KeyCode, string> keys_ = new Dictionary<KeyCode, string>
		{
			{ KeyCode.Escape, Constants.Input.Cancel },
		};

		static VirtualButton Get(string _name)
		{
			VirtualButton button;
			if (!buttons_.TryGetValue(_name, out button))
			{
				button = new VirtualButton();
				buttons_.Add(_name, button);
			}
			return button;
		}

		public static void SetClickEvent(string _name, DelegateDefault _onClick)
		{
			VirtualButton button = Get(_name);
			button.OnClick += _onClick;
		}

		/// <summary>Removes the given handler, or every handler of the button when it is null.</summary>
		public static void DeleteClickEvent(string _name, DelegateDefault _onClick)
		{
			VirtualButton button = Get(_name);
			if (_onClick == null)
				button.OnClick = null;
			else
				button.OnClick -= _onClick;
		}

		public static bool GetButton(string _name)
		{
			VirtualButton button;
			return buttons_.TryGetValue(_name, out button) && button.Pressed;
		}

		public static float GetAxis(string _name)
		{
			VirtualButton button;
			return buttons_.TryGetValue(_name, out button) ? button.Axis : 0f;
		}

		public static void SetButtonDown(string _name)
		{
			VirtualButton button = Get(_name);
			bool wasPressed = button.Pressed && !button.ReleasePending;
			button.Pressed = true;
			button.ReleasePending = false;
			if (wasPressed)
				return;
			button.Fresh = true;
			if (button.OnClick != null)
				button.OnClick();
		}

		/// <summary>
		/// A button let go before a physics step has seen it (a quick tap) still reads as pressed
		/// for the next step, so the car reacts to it.
		/// </summary>
		public static void SetButtonUp(string _name)
		{
			VirtualButton button = Get(_name);
			if (button.Fresh)
				button.ReleasePending = true;
			else
				button.Pressed = false;
		}

		public static void SetAxis(string _name, float _value)
		{
			Get(_name).Axis = _value;
		}

		/// <summary>Per frame: the engine's key presses and releases become button presses.</summary>
		public static void UpdateUnityInput()
		{
			foreach (KeyValuePair<KeyCode, string> key in keys_)
			{
				if (UnityEngine.Input.GetKeyDown(key.Key))
					SetButtonDown(key.Value);
				if (UnityEngine.Input.GetKeyUp(key.Key))
					SetButtonUp(key.Value);
			}
		}

		/// <summary>Per physics step: buttons pressed before it are now seen; pending releases apply.</summary>
		public static void FixedUpdateUnityInput()
		{
			foreach (VirtualButton button in buttons_.Values)
			{
				if (button.ReleasePending && !button.Fresh)
				{
					button.Pressed = false;
					button.ReleasePending = false;
				}
				button.Fresh = false;
			}
		}
	}
}
