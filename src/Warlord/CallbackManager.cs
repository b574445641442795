/*
 * Gives game logic one object, reached through the static Instance, for screen, sound and mesh
 * requests. Each method forwards to the hex mesh, UI manager, cell visualization or sound manager
 * passed to the constructor. Requests that need a player's answer take an Action callback and hand
 * it to the UI manager, so the answer arrives later through that callback and is not returned. A
 * tutorial manager exists only when the constructor is asked to activate it, and IsTutorial
 * reports whether it exists.
 */
using Assets.Scripts.Tutorial;
using Assets.Scripts.Utils;
using Warlord.AI.Validations;
using Warlord.ActionSelections;
using Warlord.Cells;
using Warlord.Hex;
using Warlord.Stage;
using Warlord.Teams;
using Warlord.UserInterface;
using Warlord.Units;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Warlord
{
    public class CallbackManager : ICallback
    {
        /// <summary>
        /// Each constructor call overwrites this, so the most recently built instance is the one
        /// everyone reaches. Before any construction it is null.
        /// </summary>
        public static CallbackManager Instance; // Super ugly static stuff. But on the other hand it does not need register functions
        private HexMesh hexMesh;
        private UiManager uiManager;
        private CellVisualization cellVisualization;
        private SoundManager soundManager;
        /// <summary>
        /// Stays null unless the tutorial was activated in the constructor; UpdateTutorial and
        /// IsTutorial both depend on that null check.
        /// </summary>
        private TutorialManager tutorialManager;

        public CallbackManager(HexMesh hexMesh, UiManager uiManager, CellVisualization cellVisualization, SoundManager soundManager, bool activateTutorial)
        {
            Instance = this;
            this.hexMesh = hexMesh;
            this.uiManager = uiManager;
            this.cellVisualization = cellVisualization;
            this.soundManager = soundManager;
            if (activateTutorial)
            {
                this.tutorialManager = new TutorialManager();
            }
        }

        /// <summary>
        /// When no tutorial is active, the action is ignored without error.
        /// </summary>
        public void UpdateTutorial(TutorialManager.TutorialUserAction tutorialUserAction)
        {
            if (tutorialManager != null)
            {
                tutorialManager.HandleUserAction(tutorialUserAction);
            }
        }
        /// <summary>
        /// The game-over check uses this to stop any team from losing during the tutorial.
        /// </summary>
        public bool IsTutorial()
        {
            return tutorialManager != null;
        }

        /// <summary>
        /// The optional target is passed on unchanged, including when it is null.
        /// </summary>
        public void PlaySound(string name, Transform target = null)
        {
            soundManager.PlaySound(name, target);
        }

        public void StopSound(string name)
        {
            soundManager.StopSound(name);
        }

        public void UpdateHud(Team team, int numDay, string levelName, float moneyPerDay)
        {
            uiManager.UpdateHud(team, numDay, levelName, moneyPerDay);
        }

        public void OnChooseAiValidationRequest(List<IAiValidation> validations, Action<IAiValidation> callback)
        {
            uiManager.OnChooseAiValidationRequest(validations, callback);
        }

        public void CreateOrDestroyOrUpdateEnergyLabel(Transform transformToTrack, float energy)
        {
            uiManager.CreateOrDestroyOrUpdateEnergyLabel(transformToTrack, energy);
        }

        public void CreateOrDestroyTransportLabel(Transform transformToTrack, Unit transportedUnit)
        {
            uiManager.CreateOrDestroyTransportLabel(transformToTrack, transportedUnit);
        }

        public void CreateOrDestroyCaptureLabel(Transform transformToTrack, float captureResistanceFrom, float captureResistanceTo)
        {
            uiManager.CreateOrDestroyCaptureLabel(transformToTrack, captureResistanceFrom, captureResistanceTo);
        }

        public void SetDamageLabels(Dictionary<Transform, int> damageByTransformToTrack)
        {
            uiManager.SetDamageLabels(damageByTransformToTrack);
        }

        public void Visualize(Dictionary<Cell, Color> colorByCell)
        {
            cellVisualization.VisualizeCells(colorByCell);
        }

        public void VisualizeHexCellLabels(Dictionary<Cell, string> labelTextByCell)
        {
            uiManager.CreateHexCellLabels(labelTextByCell);
        }

        /// <summary>
        /// The player's choice comes back later as an int id through onRespondUnitId.
        /// </summary>
        public void OnChooseUnitToBuyRequest(Vector3 worldPosition, Team team, List<IUnitType> unitTypes, Action<int> onRespondUnitId)
        {
            uiManager.ShowBuyUnitPanel(worldPosition, team, unitTypes, onRespondUnitId);
        }

        public void OnShowNextTurnRequest(string message, Action onRequestFinished)
        {
            uiManager.ShowNextRoundAnimation(message, onRequestFinished);
        }

        public void OnChooseActionRequest(Vector3 worldPosition, List<IActionSelection> actions, Action<IActionSelection> onRespondAction)
        {
            uiManager.OnChooseActionRequest(worldPosition, actions, onRespondAction);
        }

        public void OnChooseSavePathRequest(Action<string> onRespond)
        {
            uiManager.OnChooseSavePathRequest(onRespond);
        }

        public void OnChooseSavefileToLoadRequest(Action<string> onRespond)
        {
            uiManager.OnChooseSavefileToLoadRequest(onRespond);
        }

        /// <summary>
        /// When onlyPartial is true, the given cells go to RecreateChunks; otherwise they go to
        /// CreateMesh, which builds from that list alone.
        /// </summary>
        public void RecreateHexMesh(List<Cell> cells, bool onlyPartial)
        {
            if (onlyPartial)
            {
                hexMesh.RecreateChunks(cells);
            }
            else
            {
                hexMesh.CreateMesh(cells);
            }
        }

        public void RecreateStreetMesh(Cell cell)
        {
            hexMesh.RecreateStreets(cell);
        }

        /// <summary>
        /// Read from the UI manager on every call and never cached, so the current UI value is
        /// always returned.
        /// </summary>
        public int GetPencilSize()
        {
            return uiManager.PencilSize;
        }

        public void SetTutorialText(string text)
        {
            uiManager.SetTutorialText(text);
        }
    }
}
