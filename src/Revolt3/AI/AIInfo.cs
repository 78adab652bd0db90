/*
 * Picks an AI car's driving setting and item-use chances from one slot of a car group, then
 * answers how likely the car is to use a given race item. Set must run first. Until it does, or
 * when the slot's ids have no rows, ItemUseProb is null and every rate is 0. Set also passes the
 * setting's three item group levels, together with the caller's _RaceItemLevel array by ref, on to
 * CarManager.
 */
using UnityEngine;
using MyData.Data;
using Revolt3.Car;

namespace Revolt3.AI
{
	/// <summary>
	/// An AI car's settings from its car group slot: the driving setting, the item-use chances and
	/// the race item levels.
	/// </summary>
	public class AIInfo : MonoBehaviour
	{
		public RV3_AICarSettingTable CarSetting { get; private set; }
		public RV3_AIItemUseProbTable ItemUseProb { get; private set; }

		/// <summary>
		/// _Index is the 1-based slot in the group.
		/// </summary>
		public void Set(RV3_AICarGroupTable _Group, int _Index, ref int[] _RaceItemLevel)
		{
			// An index outside 1 to 9 leaves both ids at 0, so both lookups get the row with ID 0,
			// or null if there is none.
			int settingID = 0;
			int itemID = 0;
			switch (_Index)
			{
				case 1: settingID = _Group.AICarSetting1; itemID = _Group.AIItemSetting1; break;
				case 2: settingID = _Group.AICarSetting2; itemID = _Group.AIItemSetting2; break;
				case 3: settingID = _Group.AICarSetting3; itemID = _Group.AIItemSetting3; break;
				case 4: settingID = _Group.AICarSetting4; itemID = _Group.AIItemSetting4; break;
				case 5: settingID = _Group.AICarSetting5; itemID = _Group.AIItemSetting5; break;
				case 6: settingID = _Group.AICarSetting6; itemID = _Group.AIItemSetting6; break;
				case 7: settingID = _Group.AICarSetting7; itemID = _Group.AIItemSetting7; break;
				case 8: settingID = _Group.AICarSetting8; itemID = _Group.AIItemSetting8; break;
				case 9: settingID = _Group.AICarSetting9; itemID = _Group.AIItemSetting9; break;
			}

			CarSetting = DataManager.GetRV3_AICarSettingTable(settingID);
			ItemUseProb = DataManager.GetRV3_AIItemUseProbTable(itemID);

			// Without a setting row, the caller's item level array is not passed on at all.
			if (CarSetting != null)
			{
				int[] group = new int[] { CarSetting.AICarItem1GroupLevel, CarSetting.AICarItem2GroupLevel, CarSetting.AICarItem3GroupLevel };
				CarManager.Instance.SetRaceItemLevel(group, ref _RaceItemLevel);
			}
		}

		/// <summary>
		/// The chance (0..1) of using _Item now; attack items take the rate for their target: the
		/// player, an AI car or nobody ahead.
		/// </summary>
		public float GetItemUseRate(CarInfo.RaceItem _Item, CarController _Target)
		{
			if (ItemUseProb == null)
			{
				return 0.0f;
			}

			// 0 is any non-AI target (the player), 1 an AI car and 2 no target; Pick reads them in
			// that order. For example, a Waterbomb aimed at an AI car returns
			// WaterbombAITargetRate.
			int target = _Target == null ? 2 : (_Target.Control == CarInfo.Control.AI ? 1 : 0);
			switch (_Item)
			{
				case CarInfo.RaceItem.Firework: return Pick(target, ItemUseProb.FireworkUserTargetRate, ItemUseProb.FireworkAITargetRate, ItemUseProb.FireworkNonTargetRate);
				case CarInfo.RaceItem.Waterbomb: return Pick(target, ItemUseProb.WaterbombUserTargetRate, ItemUseProb.WaterbombAITargetRate, ItemUseProb.WaterbombNonTargetRate);
				case CarInfo.RaceItem.PowerRocket: return Pick(target, ItemUseProb.PowerRocketUserTargetRate, ItemUseProb.PowerRocketAITargetRate, ItemUseProb.PowerRocketNonTargetRate);
				// Non-attack items ignore the target and use a single rate.
				case CarInfo.RaceItem.Star: return ItemUseProb.StarRate;
				case CarInfo.RaceItem.Shockwave: return ItemUseProb.ShockwaveRate;
				case CarInfo.RaceItem.Electropulse: return ItemUseProb.ElectropulseRate;
				case CarInfo.RaceItem.IceBullet: return ItemUseProb.IceBulletRate;
				case CarInfo.RaceItem.MagneticBomb: return ItemUseProb.MagneticBombRate;
				case CarInfo.RaceItem.Butter: return ItemUseProb.ButterRate;
				case CarInfo.RaceItem.Shield: return ItemUseProb.ShieldRate;
				case CarInfo.RaceItem.SuperBooster: return ItemUseProb.SuperBoosterRate;
				case CarInfo.RaceItem.Nitro: return ItemUseProb.NitroRate;
			}
			// Items not listed above always get a rate of 0.
			return 0.0f;
		}

		static float Pick(int _Target, float _User, float _AI, float _None)
		{
			return _Target == 0 ? _User : (_Target == 1 ? _AI : _None);
		}
	}
}
