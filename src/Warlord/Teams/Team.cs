/*
 * Holds one side's team type, money and AI flag. The colour and id come from the team type.
 */
using UnityEngine;

namespace Warlord.Teams
{
	public class Team
	{
		public ITeamType teamType;

		private float money;

		private bool isAi;

		public Team(ITeamType teamType, float money, bool isAi)
		{
			this.teamType = teamType;

			this.money = money;
			this.isAi = isAi;
		}

		public bool IsAi()
		{
			return isAi;
		}

		public void SetAi(bool isOn)
		{
			isAi = isOn;
		}

		public Color GetColor()
		{
			return teamType.GetColor();
		}

		public int GetTeamTypeId()
		{
			return teamType.GetId();
		}

		public ITeamType GetTeamType()
		{
			return teamType;
		}

		public float GetMoney()
		{
			return money;
		}

		public bool CanAfford(float amount)
		{
			// The check is inclusive, so a balance of 6000 can afford exactly 6000.
			return amount <= money;
		}

		public void SpendMoney(float amount)
		{
			// An unaffordable amount is logged but still subtracted, so the money can go below
			// zero.
			if (CanAfford(amount) == false)
			{
				Debug.LogError("can not spend more money than availabe");
			}
			money -= amount;
		}
	}
}
