/*
 * A message row that Set labels and then places by index, with each index step moving it 60 units
 * higher and raising its draw depth.
 */
using UnityEngine;

namespace UISystem
{
	public class uTopMsgBox : MonoBehaviour 
	{
		//Method
		private void SetPos(int _index)
		{
			this.transform.localPosition = new Vector3(0, _index * 60, 0);
			// Depth advances in steps of 5, and the label sits one above its own background: index
			// 2 gives the background 10 and the label 11.
			bg_.depth = _index * 5;
			labValue_.depth = bg_.depth + 1;
		}
		public void SetActive(bool _active)
		{
			this.gameObject.SetActive(_active);
		}
		public void Set(int _index, string _value)
		{
			labValue_.text = _value;
			SetPos(_index);
		}
		//Custom Inspector
		[SerializeField] private UILabel labValue_;
		[SerializeField] private UISprite bg_;
	}
}
