/*
 * Scene root that loads a stage at Start and connects the resulting grid to input, UI, mesh and
 * callback handling. Awake only gathers components and creates the cell container and helpers.
 * LoadStage then empties the old grid, builds a new stage, hands it to a fresh InputATM and
 * recreates labels for damaged units, loaded transporters and partly captured buildings. A failed
 * load falls back to an empty two-team map.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils;
using Warlord.Buildings;
using Warlord.Cells;
using Warlord.Control;
using Warlord.Extensions;
using Warlord.Hex;
using Warlord.Units;
using Warlord.UserInterface;
using Warlord.Utils;
using UnityEngine;

namespace Warlord.Stage
{
	public class StageManager : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake. If several instances exist, the last one to wake wins.
		/// </summary>
		public static StageManager Instance;

		public HexGrid hexGrid;
		public UiManager uiManager;

		public Assets Assets;
		public AssetsParticles AssetsParticles;

		private InputATM inputAtm;

		private HexMesh hexMesh;

		private GameObject cellsContainer;

		private Weather weather;

		private InputManager inputManager;

		private CellVisualization cellVisualization;

		private void Awake()
		{
			Instance = this;
			Assets = GetComponent<Assets>();
			AssetsParticles = GetComponent<AssetsParticles>();

			weather = GetComponent<Weather>();

			hexMesh = GetComponentInChildren<HexMesh>();

			cellsContainer = new GameObject("Cells");
			cellsContainer.transform.SetParent(transform);

			inputManager = InputManager.Instantiate(this.Assets.Selection);

			cellVisualization = CellVisualization.Create(this.transform, this.Assets.SimpleColorShader);
		}

		private void Start()
		{
			LoadStage(LocalSettings.Instance.LevelPath);
		}

		public void LoadStage(string path)
		{
			// The grid is emptied before the old cell objects are destroyed, so it never points at
			// destroyed cells.
			hexGrid.SetCells(new Dictionary<string, Cell>());
			cellsContainer.DestroyAllChildren();

			var stage = CreateStage(path);
			hexGrid.SetCells(stage.HexCellByCoordinate);

			inputAtm = new InputATM(hexGrid, stage.Teams, stage.CurrentTeam, weather, stage.NumDay, stage.LevelName);
			inputManager.SetInputATM(inputAtm);
			uiManager.SetInputManager(inputManager);

			// Tutorial mode is on only when the level name is exactly TUTORIAL. The new object is
			// not kept here, and the lines below go through CallbackManager.Instance.
			new CallbackManager(hexMesh, uiManager, cellVisualization, GetComponentInChildren<SoundManager>(), stage.LevelName == "TUTORIAL");

			CallbackManager.Instance.RecreateHexMesh(hexGrid.GetCells(), false);

			inputAtm.UpdateHud();

			// Energy 100 counts as undamaged and every other value gets a label. Below, the same
			// applies to any capture resistance other than 200.
			List<Unit> damagedUnits = hexGrid.GetCells().Where(c => c.HasUnit() && c.GetUnit().GetEnergy() != 100).Select(c => c.GetUnit()).ToList();
			damagedUnits.ForEach(u => CallbackManager.Instance.CreateOrDestroyOrUpdateEnergyLabel(u.transform, u.GetEnergy()));

			Dictionary<Unit, Unit> passengerByTransporter = hexGrid.GetCells().Where(c => c.HasUnit() && c.GetUnit().HasPassenger()).ToDictionary(c => c.GetUnit(), c => c.GetUnit().GetPassenger());
			passengerByTransporter.Keys.ToList().ForEach(transporter => CallbackManager.Instance.CreateOrDestroyTransportLabel(transporter.transform, passengerByTransporter[transporter]));

			List<Building> damagedBuildings = hexGrid.GetCells().Where(c => c.HasBuilding() && c.GetBuilding().GetCaptureResistance() != 200).Select(c => c.GetBuilding()).ToList();
			damagedBuildings.ForEach(b => CallbackManager.Instance.CreateOrDestroyCaptureLabel(b.transform, b.GetCaptureResistance(), b.GetCaptureResistance()));

			if (LocalSettings.Instance.ShowFastAiFight)
			{
				inputAtm.SetState(InputStateType.OnAiProcessing);
			}
		}

		private StageFactoryResult CreateStage(string path)
		{
			var stageFactory = new StageFactory(cellsContainer);
			var stage = stageFactory.LoadStage(path);

			if (stage == null)
			{
				// Fallback after a failed load: a 50 by 50 meadow disc with two playable teams.
				stage = stageFactory.CreateEmptyStage(2);
			}

			return stage;
		}

		public void CreateEnemyInfantryForTutorial()
		{
			// The last cell with a Headquarter, in GetCells order, is the spawn point. Last throws
			// if the map has none.
			var enemyHeadquarter = hexGrid.GetCells().Where(c => c.HasBuilding() && c.GetBuilding().GetBuildingType().GetType() == typeof(Headquarter)).Last();
			var team = inputAtm.GetTeamByTypeId(1);
			// The infantry goes to the team with type id 1, TeamBlue, starting inactive at energy
			// 100.
			Unit.Create(enemyHeadquarter, UnitTypeFactory.GetByName("Infantry"), team, false, 100);
		}
	}
}
