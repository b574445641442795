/*
 * Neutral team type, with a shared light grey colour and id TeamTypeId.Neutral.
 */
using System;
using UnityEngine;

namespace Warlord.Teams
{
	public class TeamUnset : ITeamType
	{
		static readonly Color color = new Color(0.7f, 0.7f, 0.7f);

		public Color GetColor()
		{
			return color;
		}

		public int GetId()
		{
			return TeamTypeId.Neutral;
		}

		public string GetName()
		{
			throw new NotImplementedException();
		}
	}
}
