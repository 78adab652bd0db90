/*
 * Parses the mission block of a server reply into MissionInfo objects kept in the static List,
 * which every reader shares. Each array element must be an object with id, type, desc, count,
 * goal, reward_type, reward_value and clear. The type and reward_type fields arrive as enum member
 * names in strings.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;
using MyData.Data;

namespace UISystem.DailyMission
{
	/// <summary>
	/// One mission of the server's list: its text, progress and reward. The list is replaced
	/// whenever a reply carries the "mission" block.
	/// </summary>
	public class MissionInfo
	{
		public enum eTYPE
		{
			Daily,
			Event,
		}

		public static List<MissionInfo> List = new List<MissionInfo>();

		public int			id;
		public eTYPE		type;
		public string		desc;
		public int			count;
		public int			goal;
		public eRewardType	rewardType;
		public int			rewardValue;
		public bool			clear;

		public static void FromJsonObject(JSONObject _json)
		{
			if (_json.ContainsKey("mission") == false) return;

			List.Clear();
			foreach (JSONValue value in _json.GetArray("mission"))
			{
				JSONObject mission = value.Obj;
				MissionInfo info = new MissionInfo();
				info.id = (int)mission.GetNumber("id");
				// Enum.Parse is case-sensitive and throws on a string that names no member. The
				// loop then stops after List was cleared, so List keeps only the missions added so
				// far.
				info.type = (eTYPE)System.Enum.Parse(typeof(eTYPE), mission.GetString("type"));
				info.desc = mission.GetString("desc");
				info.count = (int)mission.GetNumber("count");
				info.goal = (int)mission.GetNumber("goal");
				info.rewardType = (eRewardType)System.Enum.Parse(typeof(eRewardType), mission.GetString("reward_type"));
				info.rewardValue = (int)mission.GetNumber("reward_value");
				info.clear = mission.GetBoolean("clear");
				List.Add(info);
			}
		}
	}
}
