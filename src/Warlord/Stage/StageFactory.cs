/*
 * Builds the hex map, either from a saved level or as a generated fallback, and returns the cells,
 * teams, day and level name. Both paths fill one coordinate-keyed dictionary through
 * CreateHexCell, then call CreateNeighbors, which needs every cell to exist first. LoadStage turns
 * any failure into null. The result holds this factory's dictionary itself, so a later build on
 * the same factory clears it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Warlord.Buildings;
using Warlord.Cells;
using Warlord.Extensions;
using Warlord.Hex;
using Warlord.Teams;
using Warlord.Units;
using Warlord.Utils;
using UnityEngine;

namespace Warlord.Stage
{
	public class StageFactory
	{
		private readonly GameObject cellsContainer;

		/// <summary>
		/// Keys are HexCoordinates.ToString(). Saved building and unit positions must use the same
		/// string form to be found.
		/// </summary>
		private Dictionary<string, Cell> hexCellByCoordinate;

		public StageFactory(GameObject cellsContainer)
		{
			this.cellsContainer = cellsContainer;
			this.hexCellByCoordinate = new Dictionary<string, Cell>();
		}

		public StageFactoryResult CreateEmptyStage(int numberOfTeams)
		{
			var teamsWithUnset = new List<Team>();
			// The neutral team is at index 0 and is not AI. The playable teams follow it, so index
			// 1 is the first playable team and becomes the current one. Every team starts with
			// 50000.
			teamsWithUnset.Add(new Team(TeamTypeFactory.GetById(TeamTypeId.Neutral), 50000f, false));

			for (int i = 0; i < numberOfTeams; i++)
			{
				// The loop index is used directly as a team type id. An index with no registered
				// type makes GetById throw IndexOutOfRangeException.
				teamsWithUnset.Add(new Team(TeamTypeFactory.GetById(i), 50000f, true));
			}

			hexCellByCoordinate.Clear();

			for (int z = 0; z < 50; z++)
			{
				for (int x = 0; x < 50; x++)
				{
					ICellType type;
					// Cells closer than 22 to (25,25) become meadow. For example, (25,25) is 0
					// away, while (25,3) is exactly 22 away and so becomes water, as do all four
					// corners.
					if (Mathf.Sqrt(Mathf.Pow(z - 25, 2) + Mathf.Pow(x - 25, 2)) < 22f)
					{
						type = new Meadow();
					}
					else
					{
						type = new Water();
					}

					CreateHexCell(z, x, type, false);
				}
			}

			CreateNeighbors();

			var stageFactoryResult = new StageFactoryResult(teamsWithUnset, teamsWithUnset[1], 0, string.Empty, hexCellByCoordinate);

			return stageFactoryResult;
		}

		/// <summary>
		/// Any exception, such as an unknown position or an ambiguous team id in ParseLoadedData,
		/// is logged and yields null.
		/// </summary>
		public StageFactoryResult LoadStage(string path)
		{
			hexCellByCoordinate.Clear();

			try
			{
				var data = GameFileIo.LoadLevel(path);

				var stage = ParseLoadedData(data);

				return stage;
			}
			catch (Exception e)
			{
				Debug.LogError("ERROR loading level " + e.Message + " " + e.InnerException + " " + e.StackTrace);
				// Cells made before the failure go, with their buildings and units.
				cellsContainer.DestroyAllChildren();
				return null;
			}
		}

		private StageFactoryResult ParseLoadedData(GameFileIo.TotalData data)
		{
			Camera.main.transform.position = new Vector3(data.CameraPosition.X, data.CameraPosition.Y, data.CameraPosition.Z);
			Camera.main.transform.eulerAngles = new Vector3(data.CameraEuler.X, data.CameraEuler.Y, data.CameraEuler.Z);

			foreach (var cellData in data.CellData)
			{
				// Saved cells hold hex coordinates. They are turned into offset form here, and
				// CreateHexCell turns them back into hex coordinates.
				Vector2 localOffsetCoordinates = HexCoordinates.ToOffsetCoordinates(cellData.X, cellData.Z);

				CreateHexCell((int) localOffsetCoordinates.x, (int) localOffsetCoordinates.y, CellTypeFactory.GetByName(cellData.CellType), cellData.HasStreet);
			}

			CreateNeighbors();

			var teams = new List<Team>();
			foreach (var teamData in data.TeamData)
			{
				var teamType = TeamTypeFactory.GetById(teamData.Id);
				// Only the red team is player-controlled by default. Every other team, neutral
				// included, is AI.
				var isAi = teamType.GetType() == typeof(TeamRed) ? false : true;

				if (LocalSettings.Instance.ShowFastAiFight)
				{
					isAi = true;
				}

				// On day 0 every team starts with 6000 and its saved money is ignored. A dev
				// environment forces 6000 on any day.
				float amountOfMoney = data.NumDay == 0 ? 6000 : teamData.AmountOfMoney;
				if (GlobalSettings.Instance.IsDevEnvironment)
				{
					amountOfMoney = 6000;
				}

				teams.Add(new Team(teamType, amountOfMoney, isAi));
			}

			foreach (var buildingData in data.BuildingData)
			{
				// The indexer throws for an unknown position, and Single throws when zero or
				// several teams match. Either one aborts the load.
				var cell = hexCellByCoordinate[buildingData.Position];
				var team = teams.Single(t => t.GetTeamTypeId() == buildingData.TeamId);
				cell.SetBuilding(BuildingTypeFactory.GetByName(buildingData.BuildingTypeName), team);
				// A resistance of 0 or 200 keeps the value that SetBuilding gave the building. Any
				// other saved value is applied.
				if (buildingData.CaptureResistance != 0 && buildingData.CaptureResistance != 200)
				{
					cell.GetBuilding().SetCaptureResistance(buildingData.CaptureResistance);
				}
			}

			foreach (var unitData in data.UnitData)
			{
				var cell = hexCellByCoordinate[unitData.Position];
				var team = teams.Single(t => t.GetTeamTypeId() == unitData.TeamId);
				// A second unit on an occupied cell is loaded as a passenger, so the file must
				// list the transporter before the unit it carries.
				if (cell.HasUnit() == false)
				{
					var unit = Unit.Create(cell, UnitTypeFactory.GetByName(unitData.UnitTypeName), team, unitData.IsActive, unitData.Energy);
					unit.transform.localEulerAngles = new Vector3(0, unitData.Rotation, 0);
				}
				else
				{
					if (cell.GetUnit().GetUnitType().GetUnitTypesThatCanBeTransported().Any() == false)
					{
						Debug.LogError("this unit can not transport another unit");
					}
					else
					{
						var unit = Unit.CreateTransportedUnit(cell.GetUnit(), UnitTypeFactory.GetByName(unitData.UnitTypeName), team, unitData.IsActive, unitData.Energy);
						// Passengers are hidden, and their mesh colliders are disabled so raycasts
						// do not hit them.
						unit.GetComponentsInChildren<MeshRenderer>().ToList().ForEach(mr => mr.enabled = false);
						unit.GetComponentsInChildren<SkinnedMeshRenderer>().ToList().ForEach(mr => mr.enabled = false);
						unit.GetComponentsInChildren<MeshCollider>().ToList().ForEach(mc => mc.enabled = false);
					}
				}
			}

			// teams[1] is the second team in file order. A file with fewer than two teams throws
			// here, and the load fails.
			var stage = new StageFactoryResult(teams, teams[1], data.NumDay, data.LevelName, hexCellByCoordinate);

			return stage;
		}

		private Cell CreateHexCell(int x, int z, ICellType cellType, bool hasStreet)
		{
			var cellObject = new GameObject();
			cellObject.transform.SetParent(cellsContainer.transform);

			var cell = cellObject.AddComponent<Cell>();
			cell.Instantiate(cellType, hasStreet);

			// Odd rows shift by one inner radius. For example, x=3, z=1 gives 3*2 + 1 = 7 inner
			// radii along x, and each row adds 1.5 outer radii along z.
			var oddRowOffset = (Math.Abs(z) % 2) * HexMetrics.InnerRadius;
			cell.transform.localPosition = new Vector3(x * HexMetrics.InnerRadius * 2f + oddRowOffset, cellType.GetHeight(), z * HexMetrics.OuterRadius * 1.5f);

			cell.HexCoordinates = HexCoordinates.FromOffsetCoordinates(x, z);

			cell.name = "Cell " + cell.HexCoordinates;
			// A repeated coordinate makes Add throw, which also aborts a load.
			hexCellByCoordinate.Add(cell.HexCoordinates.ToString(), cell);

			return cell;
		}

		/// <summary>
		/// Cells at the map edge get no link for directions that fall outside the map.
		/// </summary>
		private void CreateNeighbors()
		{
			var cells = hexCellByCoordinate.Values.ToList();
			foreach (var cell in cells)
			{
				for (int i = 0; i < 6; i++)
				{
					HexDirection direction = (HexDirection) i;
					var deltaPosition = direction.DeltaPosition();
					var neighborCoordinates = new HexCoordinates(cell.HexCoordinates.X + (int) deltaPosition.x, cell.HexCoordinates.Z + (int) deltaPosition.z);

					if (hexCellByCoordinate.ContainsKey(neighborCoordinates.ToString()))
					{
						var neighbor = hexCellByCoordinate[neighborCoordinates.ToString()];
						cell.SetNeighbor(direction, neighbor);
					}
				}
			}
		}
	}

	public class StageFactoryResult
	{
		public readonly List<Team> Teams;

		public readonly Team CurrentTeam;

		public readonly int NumDay;

		public readonly string LevelName;

		public readonly Dictionary<string, Cell> HexCellByCoordinate;

		public StageFactoryResult(List<Team> teams, Team currentTeam, int numDay, string levelName, Dictionary<string, Cell> hexCellByCoordinate)
		{
			Teams = teams;
			CurrentTeam = currentTeam;
			NumDay = numDay;
			LevelName = levelName;
			HexCellByCoordinate = hexCellByCoordinate;
		}
	}
}
