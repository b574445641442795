/*
 * Acts as the go-between for the game and its Unity UI. Game code calls in to show panels, HUD
 * values, cell labels and unit labels, and the panels reply through the callbacks handed to them.
 * UI buttons call the editor and turn methods, which pass straight on to the InputManager. The
 * only state kept here is the input manager, the pencil size and the team chosen for new
 * buildings. SetInputManager must run before any method that uses the input manager.
 */
using Assets.Scripts.UserInterface.Panels;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Warlord.AI.Validations;
using Warlord.ActionSelections;
using Warlord.Cells;
using Warlord.Control;
using Warlord.Extensions;
using Warlord.Stage;
using Warlord.Teams;
using Warlord.Units;
using Warlord.UserInterface;
using UnityEngine;
using UnityEngine.UI;

namespace Warlord.UserInterface
{
    public class UiManager : MonoBehaviour
    {
        public BuyUnitPanel buyUnitPanel;
        public SaveGamePanel saveGamePanel;
        public LoadGamePanel loadGamePanel;
        public ChooseActionPanel chooseActionPanel;
        public TextMeshProUGUI ShowNextRoundText;
        public UnitLabelManager UnitLabelManager;
        public ChooseAiValidationPanel ChooseAiValidationPanel;
        public TextMeshProUGUI LevelName;
        public TextMeshProUGUI TeamName;
        public TextMeshProUGUI TeamMoney;
        public TextMeshProUGUI NumDay;
        public TextMeshProUGUI MoneyPerDay;
        public TMP_InputField LevelNameInputField;
        public TextMeshProUGUI TutorialText;
        public Canvas CellLabelCanvas;
        public Text CellLabelPrefab;
        private InputManager inputManager;
        /// <summary>
        /// PencilSize is neither serialized nor shown in the inspector, so it starts at 0 and only
        /// SetPencilSize changes it at runtime.
        /// </summary>
        [NonSerialized]
        [HideInInspector]
        public int PencilSize;
        /// <summary>
        /// This holds the team that ActivateEditBuildingState gives new buildings. It starts as
        /// neutral until SetTeamId is called.
        /// </summary>
        private int currentTeamTypeId = TeamTypeId.Neutral;
        /// <summary>
        /// Until this runs, inputManager is null and every forwarding method below throws. The call
        /// also has the buy panel set up its sprites.
        /// </summary>
        public void SetInputManager(InputManager inputManager)
        {
            this.inputManager = inputManager;

            this.buyUnitPanel.InitSprites();
        }
        /// <summary>
        /// On the first call this turns on the text's parent panel. Later calls only replace the
        /// text, and nothing here hides the panel again.
        /// </summary>
        public void SetTutorialText(string text)
        {
            if (!TutorialText.transform.parent.gameObject.activeSelf)
            {
                TutorialText.transform.parent.gameObject.SetActive(true);
            }
            TutorialText.text = text;
        }
        /// <summary>
        /// For example, 250 money on day 3 shows "250 $" and "Day 3". A null level name clears the
        /// input field, while the LevelName label is given the null as is.
        /// </summary>
        public void UpdateHud(Team team, int numDay, string levelName, float moneyPerDay)
        {
            LevelName.text = levelName;
            TeamName.text = team.GetTeamType().GetName();
            TeamMoney.text = team.GetMoney() + " $";
            NumDay.text = "Day " + numDay;
            MoneyPerDay.text = moneyPerDay.ToString() + " $ / day";

            LevelNameInputField.text = levelName == null ? string.Empty : levelName;
        }
        public void SetPencilSize(int size)
        {
            PencilSize = size;
        }
        public void SetLevelName(string name)
        {
            this.inputManager.SetLevelName(name);
        }
        /// <summary>
        /// All existing children of the canvas are destroyed first, so each call replaces the whole
        /// set of labels. A cell missing from the dictionary gets no label.
        /// </summary>
        public void CreateHexCellLabels(Dictionary<Cell, string> labelTextByCell)
        {
            this.CellLabelCanvas.gameObject.DestroyAllChildren();
            foreach (Cell cell in labelTextByCell.Keys)
            {
                Text cellLabel = Instantiate<Text>(CellLabelPrefab);
                // Passing false keeps the prefab's local layout instead of holding its world
                // position under the new parent.
                cellLabel.rectTransform.SetParent(this.CellLabelCanvas.transform, false);

                // Strange, the mapping from cell to ui label is x|y-axis-crossed.
                // Otherwise the labels weren't right below the actual cell.
                cellLabel.rectTransform.anchoredPosition =
                    new Vector2(cell.transform.localPosition.x, cell.transform.localPosition.z);
                cellLabel.text = labelTextByCell[cell];
            }
        }
        /// <summary>
        /// The panel is shown only for a non-empty list. An empty list hides it, and this method
        /// never calls the callback.
        /// </summary>
        public void OnChooseAiValidationRequest(List<IAiValidation> validations, Action<IAiValidation> callback)
        {
            ChooseAiValidationPanel.gameObject.SetActive(validations.Any());
            if (validations.Any())
            {
                ChooseAiValidationPanel.OnChooseAiValidationRequest(validations, callback);
            }
        }
        public void CreateOrDestroyOrUpdateEnergyLabel(Transform transformToTrack, float energy)
        {
            this.UnitLabelManager.CreateOrDestroyOrUpdateEnergyLabel(transformToTrack, energy);
        }
        /// <summary>
        /// A null transportedUnit sends a null icon, which the label manager uses to remove an
        /// existing transport label.
        /// </summary>
        public void CreateOrDestroyTransportLabel(Transform transformToTrack, Unit transportedUnit)
        {
            Sprite unitIcon = null;
            if (transportedUnit != null)
            {
                unitIcon = this.buyUnitPanel.GetUnitIcon(transportedUnit.GetUnitType());
            }

            this.UnitLabelManager.CreateOrDestroyTransportLabel(transformToTrack, unitIcon, transportedUnit);
        }
        public void CreateOrDestroyCaptureLabel(Transform transformToTrack, float captureResistanceFrom, float captureResistanceTo)
        {
            this.UnitLabelManager.CreateOrDestroyCaptureLabel(transformToTrack, captureResistanceFrom, captureResistanceTo);
        }
        public void SetDamageLabels(Dictionary<Transform, int> damageByTransformToTrack)
        {
            this.UnitLabelManager.SetDamageLabels(damageByTransformToTrack);
        }
        /// <summary>
        /// The world position is turned into a screen point so the panel opens over that spot in
        /// the scene.
        /// </summary>
        public void ShowBuyUnitPanel(Vector3 worldPosition, Team team, List<IUnitType> unitTypes, Action<int> onRespondUnitId)
        {
            Vector3 position = Camera.main.WorldToScreenPoint(worldPosition);
            this.buyUnitPanel.transform.position = position;
            this.buyUnitPanel.Activate(unitTypes, team, onRespondUnitId);
        }
        public void OnChooseActionRequest(Vector3 worldPosition, List<IActionSelection> actions, Action<IActionSelection> onRespondAction)
        {
            Vector3 position = Camera.main.WorldToScreenPoint(worldPosition);
            this.chooseActionPanel.transform.position = position;
            this.chooseActionPanel.Activate(actions, onRespondAction);
        }
        public void OnChooseSavePathRequest(Action<string> onRespond)
        {
            saveGamePanel.Activate(onRespond);
        }
        public void OnChooseSavefileToLoadRequest(Action<string> onRespond)
        {
            loadGamePanel.Activate(onRespond);
        }
        /// <summary>
        /// The message appears at once. The coroutine hides it again after two seconds and only
        /// then calls onRequestFinished, so the caller's next step waits for the animation.
        /// </summary>
        public void ShowNextRoundAnimation(string message, Action onRequestFinished)
        {
            CallbackManager.Instance.PlaySound("NextRound", null);
            ShowNextRoundText.text = message;
            this.ShowNextRoundText.transform.parent.gameObject.SetActive(true);
            StartCoroutine(FinishShowNextRoundText(onRequestFinished));
        }
        private System.Collections.IEnumerator FinishShowNextRoundText(Action onRequestFinished)
        {
            yield return new WaitForSeconds(2.0f);
            this.ShowNextRoundText.transform.parent.gameObject.SetActive(false);
            onRequestFinished();
        }
        /// <summary>
        /// Only a true argument does anything. False leaves construction mode as it is.
        /// </summary>
        public void TurnOffConstructionMode(bool enabled)
        {
            if (enabled)
            {
                this.inputManager.TurnOffConstructionMode();
            }
        }
        public void ActivateEditTerrainState(int cellTypeId)
        {
            this.inputManager.ActivateEditTerrainState(cellTypeId);
        }
        public void ActivateEditBuildingState(int buildingTypeId)
        {
            // Uses the team set by SetTeamId, or the neutral team if none has been chosen yet.
            this.inputManager.ActivateEditBuildingState(buildingTypeId, currentTeamTypeId);
        }
        public void ActivateEditStreetState()
        {
            this.inputManager.ActivateStreetBuildingState();
        }
        public void SetTeamId(int teamId)
        {
            currentTeamTypeId = teamId;
        }
        /// <summary>
        /// The name saved is the text of the HUD label, which UpdateHud last set. It is not read
        /// from the input field.
        /// </summary>
        public void SaveMap()
        {
            this.inputManager.SaveMap(this.LevelName.text);
        }
        public void FinishTurn()
        {
            this.inputManager.FinishTurn();
        }
        public void AiTesting()
        {
            this.inputManager.SetAiTesting();
        }
        public void AiProcess()
        {
            this.inputManager.AiProcess();
        }
    }
}
