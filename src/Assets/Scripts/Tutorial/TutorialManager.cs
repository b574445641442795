/*
 * Runs the tutorial as a fixed sequence of steps. The constructor builds the ordered step array
 * and immediately shows the first step. User actions are forwarded to the current step, which
 * advances the sequence by invoking the OnNextStep callback it receives. Each advance plays a
 * sound and pushes the new step's text through CallbackManager.
 */
using Warlord;
using UnityEngine;
using Assets.Scripts.Tutorial;
using Warlord.Stage;
using Warlord.Units;
using Warlord.Buildings;
using Assets.Scripts.Tutorial.Steps;

namespace Assets.Scripts.Tutorial
{
    public class TutorialManager
    {
        /// <summary>
        /// Actions reported by the game; each step reacts only to the one it waits for and ignores
        /// the rest.
        /// </summary>
        public enum TutorialUserAction
        {
            MouseWheelClick,
            MouseWheelZoom,
            RightMouseButton,
            MoveUnit,
            NextRound,
            BuildingCapturing,
            BuildingCaptured,
            BuyApc,
            UnitLoad,
            UnitUnload,
            KillEnemy
        }

        private ITutorialStep[] tutorialSteps;
        /// <summary>
        /// -1 means no step is shown yet; the constructor's OnNextStep call moves it to 0.
        /// </summary>
        private int currentStepIndex = -1;

        public TutorialManager()
        {
            tutorialSteps = new ITutorialStep[]
            {
                new CameraMovementTutorialStep(),
                new UnitMovementTutorialStep(),
                new NextRoundTutorialStep(),
                new CaptureBuildingTutorialStep(),
                new CapturingBuildingFinishedTutorialStep(),
                new BuyUnitTutorialStep(),
                new LoadUnitTutorialStep(),
                new UnloadUnitTutorialStep(),
                new KillEnemyTutorialStep(),
                new FinishTutorialStep()
            };

            OnNextStep();
        }

        public void HandleUserAction(TutorialUserAction tutorialUserAction)
        {
            // The current step decides whether this action completes it; passing OnNextStep lets
            // the step advance the manager without holding a reference to it.
            tutorialSteps[currentStepIndex].HandleUserAction(tutorialUserAction, OnNextStep);
        }

        private void OnNextStep()
        {
            Warlord.CallbackManager.Instance.PlaySound("TutorialNextStep");
            // The index is incremented before reading the text, so GetText always runs for the
            // newly current step, including step 0 from the constructor.
            currentStepIndex++;
            Warlord.CallbackManager.Instance.SetTutorialText(tutorialSteps[currentStepIndex].GetText());
        }
    }
}
