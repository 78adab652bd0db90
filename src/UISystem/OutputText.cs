using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// The debug output line on the UI root: shows the last code or message given.
	/// </summary>
	public class OutputText : MonoBehaviour
	{
		[SerializeField] private UILabel labText_;

		public void SetText(string _text)
		{
			labText_.text = _text;
		}
	}
}
