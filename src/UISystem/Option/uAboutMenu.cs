using UnityEngine;
using Revolt3;

namespace UISystem.Option
{
	/// <summary>
	/// The about page of the option popup: the terms of service and the personal information
	/// terms the player agreed to, in a scroll view drawn above the popup.
	/// </summary>
	public class uAboutMenu : MonoBehaviour
	{
		[SerializeField] private UIPanel		panelScroll_;
		[SerializeField] private UIScrollBar	scrollBar_;
		[SerializeField] private UILabel		labTerms_;
		[SerializeField] private UILabel		labCollect_;

		public void Init()
		{
			panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;

			// Each set of terms is 20 lines in the string table.
			string[] terms = new string[20];
			string[] collect = new string[20];
			for (int i = 0; i < 20; ++i)
			{
				terms[i] = Constants.STR.GetAgreeDesc(i);
				collect[i] = Constants.STR.GetCollectDesc(i);
			}
			labTerms_.text = string.Join("\n", terms);
			labCollect_.text = string.Join("\n", collect);

			scrollBar_.value = 0f;
		}
	}
}
