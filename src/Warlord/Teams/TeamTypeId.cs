namespace Warlord.Teams
{
	/// <summary>
	/// Team ids that have a meaning of their own, as returned by ITeamType.GetId.
	/// </summary>
	public static class TeamTypeId
	{
		public const int Neutral = -1;
	}
}
