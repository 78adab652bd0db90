using MyData.Data;
using Revolt3;
using Revolt3.Car;
using UnityEngine;

namespace UISystem.Customize
{
	/// <summary>
	/// The decal and part rows of the customize screen for the selected car. The decal rows show
	/// the body's decal group (applied, owned or priced); a row tap selects it for preview.
	/// </summary>
	public class uSetCustomize : MonoBehaviour
	{
		[SerializeField] private uSelectDecal[] decals_;
		[SerializeField] private uSelectPart[] parts_;

		public static uSetCustomize Instance { get; private set; }

		public int selectDecal_ { get; private set; }
		public int selectPart_ { get; private set; }

		/// <summary>
		/// A decal other than the applied one is selected.
		/// </summary>
		public bool IsChanged
		{
			get { return selectDecal_ != GameManager.Instance.UserData.SelectedCarTableData.decalSlot; }
		}

		void Awake()
		{
			Instance = this;
		}

		void OnDestroy()
		{
			if (Instance == this)
				Instance = null;
		}

		/// <summary>
		/// Rebuilds the rows from the selected car; the selection goes back to the applied decal.
		/// </summary>
		public void Init()
		{
			selectDecal_ = GameManager.Instance.UserData.SelectedCarTableData.decalSlot;

			for (int i = 0; i < decals_.Length; ++i)
			{
				if (GetDecalTable(i) == null)
				{
					decals_[i].SetActive(false);
					continue;
				}
				decals_[i].SetActive(true);
				decals_[i].Set(i, OnSelectDecal);
				decals_[i].SetSelect(i == selectDecal_);
			}

			for (int i = 0; i < parts_.Length; ++i)
			{
				parts_[i].SetActive(true);
				parts_[i].Set(i, OnSelectPart);
				parts_[i].SetSelect(i == selectPart_);
			}
		}

		/// <summary>
		/// The decal row _index of the selected car's decal group, or null past its decals.
		/// </summary>
		public RV3_CarDecalTable GetDecalTable(int _index)
		{
			RV3_CarDecalGroupTable group = GameManager.Instance.UserData.SelectedCarTableData.DecalGroupTable;
			int[] ids = { group.Index1, group.Index2, group.Index3, group.Index4, group.Index5 };
			if (_index < 0 || _index >= ids.Length || ids[_index] == 0)
				return null;
			return DataManager.GetRV3_CarDecalTable(ids[_index]);
		}

		private void OnSelectDecal(int _index)
		{
			selectDecal_ = _index;
			for (int i = 0; i < decals_.Length; ++i)
			{
				decals_[i].SetSelect(i == _index);
			}
		}

		private void OnSelectPart(int _index)
		{
			selectPart_ = _index;
			for (int i = 0; i < parts_.Length; ++i)
			{
				parts_[i].SetSelect(i == _index);
			}
		}
	}
}
