/*
 * Drives a rank-type dropdown. OnClick_Select highlights the button for the stored type and scales
 * the type panel open. A rank click stores the type in the static selectType_, updates the label,
 * scales the panel shut and hides it once the tween ends, switches the matching tab on topUI, then
 * calls ListSort_. Because selectType_ is static, every instance shares one selection.
 */
using UnityEngine; 
using Revolt3.UI;

namespace Revolt3.UI.Ranking
{
public class uSelectCarRank : MonoBehaviour {

	[SerializeField] private UIPanel panelType_;
	[SerializeField] private TweenScale twScale_;
	[SerializeField] private UISystem.Btn_NGUIEvent[] btn_;
	[SerializeField] private UILabel labSelectType_;
	public static MyData.Data.eCarRankType selectType_ = MyData.Data.eCarRankType.D;
	[SerializeField] private Top topUI;

	// interface
	public DelegateDefault ListSort_;

	void Start()
	{
		// Three above the parent panel's depth, so the type panel draws over it.
		panelType_.depth = GetComponentInParent<UIPanel>().depth + 3;
	}

	// event handler
	public void OnClick_Select()
	{
		SetButton((int)selectType_);
		panelType_.cachedGameObject.SetActive(true);
		// Drops a TweenFinished callback left by SetType, which would otherwise hide the panel
		// when this forward tween ends.
		twScale_.onFinished.Clear();
		twScale_.PlayForward();
	}

	public void OnClick_Rank_D() { 
		SetType(MyData.Data.eCarRankType.D); 
		topUI.OnClick_D_ClassTab();
	}
	public void OnClick_Rank_C(){ 
		SetType(MyData.Data.eCarRankType.C); 
		topUI.OnClick_C_ClassTab();
	}
	public void OnClick_Rank_B(){ 
		SetType(MyData.Data.eCarRankType.B); 
		topUI.OnClick_B_ClassTab();
	}

	private void TweenFinished()
	{
		twScale_.onFinished.Clear();
		panelType_.cachedGameObject.SetActive(false);
	}

	// private
	private void SetType(MyData.Data.eCarRankType _type)
	{
		selectType_ = _type;

		SetSelectedLabel (_type);

		twScale_.SetOnFinished(new EventDelegate.Callback(TweenFinished));
		twScale_.PlayReverse();

		if(ListSort_ != null) {
			ListSort_();
		}
	}

	public void SetType()
	{
		SetType (selectType_);
	}

	private void SetButton(int _index)
	{
		// An enum value of N highlights btn_[N-1], so a value of 0 highlights no button.
		_index--;

		for(int i=0; i<btn_.Length; ++i){
			if(i == _index){
				btn_[i].SetCurColor(Values.menuBgOnColor_);
			}
			else{
				btn_[i].SetCurColor(Values.menuBgOffColor_);
			}
		}
	}

	public void SetSelectedLabel(MyData.Data.eCarRankType _type)
	{
		if (_type == MyData.Data.eCarRankType.D) {
			labSelectType_.text = GameManager.GetString(10774);
		} else if (_type == MyData.Data.eCarRankType.C) {
			labSelectType_.text = GameManager.GetString(10887);
		} else if (_type == MyData.Data.eCarRankType.B) {
			labSelectType_.text = GameManager.GetString(10890);
		}
	}

}
}
