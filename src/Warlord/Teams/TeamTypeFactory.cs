/*
 * Maps team type ids to single shared instances of the three team types.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Warlord.Teams
{
	public static class TeamTypeFactory
	{
		private static Dictionary<int, ITeamType> teamTypesById;


		static TeamTypeFactory()
		{
			var indexableTeamTypes = new List<ITeamType>
			{
				new TeamUnset(),
				new TeamRed(),
				new TeamBlue()
			};

			// ToDictionary throws if two types share an id. GetById throws
			// IndexOutOfRangeException for any id that is not registered.
			teamTypesById = indexableTeamTypes.ToDictionary(tt => tt.GetId(), tt => tt);
		}

		public static ITeamType GetById(int id)
		{
			if (teamTypesById.ContainsKey(id) == false)
			{
				throw new IndexOutOfRangeException();
			}
			return teamTypesById[id];
		}
	}
}
