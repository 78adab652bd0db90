using UnityEngine;
using Data = MyData.Data;

namespace UISystem
{
	/// <summary>
	/// The row of body type icons (types_ indexed by eBodyType - 1: on-road, monster, buggy) with
	/// the car's own type lit and the others greyed.
	/// </summary>
	public class uSetBodyType : MonoBehaviour
	{
		[SerializeField] private uCarBodyType[] types_;

		public void Init(Data.eBodyType _type)
		{
			for (int i = 0; i < types_.Length; ++i)
			{
				Data.eBodyType type = (Data.eBodyType)(i + 1);
				types_[i].Init(type);
				if (type != _type)
					types_[i].Disable();
			}
		}
	}
}
