/*
 * Team type with id 1, which the tutorial code in StageManager looks up by that id.
 */
using UnityEngine;

namespace Warlord.Teams
{
	public class TeamBlue : ITeamType
	{
		public Color GetColor()
		{
			return new Color(0f, 0f, 0.78f);
		}

		public int GetId()
		{
			return 1;
		}

		public string GetName()
		{
			return "Team Blue";
		}
	}
}
