/*
 * Team type with id 0, the only type that a loaded stage makes human by default.
 */
using UnityEngine;

namespace Warlord.Teams
{
	public class TeamRed : ITeamType
	{
		public Color GetColor()
		{
			return Color.red;
		}

		public int GetId()
		{
			return 0;
		}

		public string GetName()
		{
			return "Team Red";
		}
	}
}
