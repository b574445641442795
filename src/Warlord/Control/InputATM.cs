using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Services;
using Warlord.Buildings;
using Warlord.Cells;
using Warlord.Hex;
using Warlord.Services;
using Warlord.Teams;
using Warlord.Units;
using Warlord.Utils;
using UnityEngine;

namespace Warlord.Control {
    /// <summary>
    /// The turn's state machine: every click and hover goes to the current input state. It also
    /// holds the teams, whose turn it is, the day and the level name.
    /// </summary>
    public class InputATM {
        private HexGrid hexGrid;
        // Slot 0 is the unset owner of neutral buildings; it is kept for saving and the editor.
        private List<Team> teams;
        private Team currentTeam;
        private Weather weather;
        private int numDay;
        private string levelName;
        private InputStateFactory inputStateFactory;
        private IInputState currentState;

        public InputATM(HexGrid hexGrid, List<Team> teams, Team currentTeam, Weather weather, int numDay, string levelName) {
            this.hexGrid = hexGrid;
            this.teams = teams;
            this.currentTeam = currentTeam;
            this.weather = weather;
            this.numDay = numDay;
            this.levelName = levelName;
            inputStateFactory = new InputStateFactory(this);
            currentState = inputStateFactory.GetState(InputStateType.OnEmptySelection);
        }

        public void SetState(InputStateType inputStateType) {
            SetState(inputStateFactory.GetState(inputStateType));
        }

        /// <summary>
        /// The new state is current before it activates, so its Activate may set the next state
        /// itself.
        /// </summary>
        public void SetState(IInputState inputState) {
            // A human turn starts where the next turn hands over to the empty selection.
            bool humanTurnStarts = currentState is OnNextTurn && inputState is OnEmptySelection;
            currentState.CleanUp();
            currentState = inputState;
            if (humanTurnStarts && !CallbackManager.Instance.IsTutorial()) {
                SaveGame(Application.persistentDataPath + "/autosave_" + levelName + ".dat");
            }
            currentState.Activate();
        }

        public void Execute(Cell cell) {
            currentState.ProcessCellClick(cell);
        }

        public void OnCellHover(Cell cell) {
            currentState.OnCellHover(cell);
        }

        public void UpdateHud() {
            var moneyPerDayCalculationService = new MoneyPerDayCalculationService();
            CallbackManager.Instance.UpdateHud(currentTeam, numDay, levelName, moneyPerDayCalculationService.GetMoneyPerDay(GetCells(), currentTeam));
        }

        public Weather GetWeather() {
            return weather;
        }

        public List<Cell> GetCells() {
            return hexGrid.GetCells();
        }

        /// <summary>
        /// The playing teams only, without the unset owner of neutral buildings.
        /// </summary>
        public List<Team> GetTeams() {
            return teams.Where(t => t.GetTeamTypeId() != TeamTypeId.Neutral).ToList();
        }

        public Team GetTeamByTypeId(int teamTypeId) {
            return teams.Single(t => t.GetTeamTypeId() == teamTypeId);
        }

        public Team GetCurrentTeam() {
            return currentTeam;
        }

        public int GetCurrentDayNumber() {
            return numDay;
        }

        /// <summary>
        /// Hands the turn to the next playing team; the day advances once every team has played.
        /// Returns the text of the next turn banner.
        /// </summary>
        public string NextRound() {
            List<Team> playingTeams = GetTeams();
            int nextIndex = (playingTeams.IndexOf(currentTeam) + 1) % playingTeams.Count;
            if (nextIndex == 0) {
                numDay++;
            }
            currentTeam = playingTeams[nextIndex];
            return currentTeam.GetTeamType().GetName() + " - Day " + numDay;
        }

        public void SetLevelName(string levelName) {
            this.levelName = levelName;
            UpdateHud();
        }

        /// <summary>
        /// The board is read now; the file is written once the screenshot is taken, a frame later.
        /// </summary>
        public void SaveGame(string path) {
            var data = new GameFileIo.TotalData();
            Transform cameraTransform = Camera.main.transform;
            data.CameraPosition = new GameFileIo.Vector3Data { X = cameraTransform.position.x, Y = cameraTransform.position.y, Z = cameraTransform.position.z };
            data.CameraEuler = new GameFileIo.Vector3Data { X = cameraTransform.eulerAngles.x, Y = cameraTransform.eulerAngles.y, Z = cameraTransform.eulerAngles.z };
            foreach (Team team in teams) {
                data.TeamData.Add(new GameFileIo.TeamData { Id = team.GetTeamTypeId(), AmountOfMoney = team.GetMoney() });
            }
            foreach (Cell cell in GetCells()) {
                string position = cell.HexCoordinates.ToString();
                data.CellData.Add(new GameFileIo.CellData { X = cell.HexCoordinates.X, Z = cell.HexCoordinates.Z, CellType = cell.CellType.GetName(), HasStreet = cell.HasStreet() });
                if (cell.HasBuilding()) {
                    Building building = cell.GetBuilding();
                    data.BuildingData.Add(new GameFileIo.BuildingData { Position = position, BuildingTypeName = building.GetBuildingType().GetName(), TeamId = building.GetTeam().GetTeamTypeId(), CaptureResistance = building.GetCaptureResistance() });
                }
                if (cell.HasUnit()) {
                    data.UnitData.Add(GetUnitData(position, cell.GetUnit()));
                    if (cell.GetUnit().HasPassenger()) {
                        data.UnitData.Add(GetUnitData(position, cell.GetUnit().GetPassenger()));
                    }
                }
            }
            data.NumDay = numDay;
            data.LevelName = levelName;
            data.DateTime = DateTime.Now;
            ScreenshotService.Create(bytes => {
                data.Screenshot = bytes;
                GameFileIo.SaveData(path, data);
            });
        }

        private GameFileIo.UnitData GetUnitData(string position, Unit unit) {
            return new GameFileIo.UnitData { Position = position, UnitTypeName = unit.GetUnitType().GetName(), TeamId = unit.GetTeam().GetTeamTypeId(), IsActive = unit.IsActive(), Energy = unit.GetEnergy(), Rotation = unit.transform.localEulerAngles.y };
        }

        public void SaveMap(string levelName) {
            SetLevelName(levelName);
            SaveGame(Path.Combine(Application.streamingAssetsPath, GameFileIo.LevelsFolder, levelName + GameFileIo.LevelExtension));
        }

        public void ActivateEditTerrainState(int cellTypeId) {
            SetState(new OnEditTerrain(CellTypeFactory.GetById(cellTypeId)));
        }

        public void ActivateEditBuildingState(int buildingTypeId, int teamTypeId) {
            SetState(new OnEditBuilding(hexGrid, BuildingTypeFactory.GetById(buildingTypeId), GetTeamByTypeId(teamTypeId)));
        }

        public void ActivateStreetBuildingState() {
            SetState(new OnEditStreet(hexGrid));
        }

        public void SetAiTesting() {
            SetState(new OnAiTesting(this, inputStateFactory.GetAiService()));
        }
    }
}
