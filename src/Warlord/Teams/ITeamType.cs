/*
 * Contract for a team kind: its color, numeric id and name.
 */
using UnityEngine;

namespace Warlord.Teams
{
	public interface ITeamType
	{
		Color GetColor();

		int GetId();

		string GetName();
	}
}
