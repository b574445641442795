using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Warlord.Cells;
using Warlord.Units;
using Warlord.Combat;
using Warlord.Utils;
using Warlord.Animations;
using Warlord.ActionSelections;
using Warlord.Stage;
using System;
using Assets.Scripts.Animations.Destructions;
using Assets.Scripts.Tutorial;

namespace Warlord.Actions {
    /// <summary>
    /// Attacks a defender, after first moving to cellToMakeAction when needed, then applies any
    /// counter damage to the attacker.
    /// </summary>
    public class AttackAction: IAction {
        //--actor from whom the "AttackAction" was started
        private Cell cellToMakeAction;

        private Cell attackerCell;            
        private Cell defenderCell;

        private Unit attacker;
        private Unit defender;

        private Weather weather;
        private MoveAction moveAction;

        private CombatResult combatResult;

        private AttackAnimationFactory attackAnimationFactory;
        private readonly UnitDestructionAnimationService unitDestructionAnimationService;

        //--to display the damage label in gif mode first we will DESTROY a unit and only when
        // the gif in ended, we will try to retrieve unit's data and update text on the unit label
        // otherwise after unit destuction unit.GetEnergy() will return something silly -1, -1k, -777, whatever as cell.RemoveUnit() has been called
        private static Dictionary<Unit, int> numDestroyRequestsByDefender = new Dictionary<Unit, int>();

        public AttackAction(Weather weather, Cell attackerCell, Cell defenderCell, Cell cellToMakeAction) {            
            this.weather = weather;
            this.cellToMakeAction = cellToMakeAction;
        
            // Sometimes, during sequential attacks, attacks don't work - 
            //  because AttackAction store links to cells instead of actual units,
            //  and cell can change unit (when destroys one and goes on the place of the destroyed)
            this.attackerCell = attackerCell;
            this.defenderCell = defenderCell;
            // Units are captured now, so later reads use these units even if the cells hold
            // different units by then.
            this.attacker = attackerCell.GetUnit();
            this.defender = defenderCell.GetUnit();

            if (!this.CanBeExecuted ()) {
                Debug.LogError("impossible attack");
            }
 
          
            this.attackAnimationFactory = new AttackAnimationFactory();
            this.unitDestructionAnimationService = new UnitDestructionAnimationService();
        }
       

        public void Execute() {
            ExecuteLogic();
            ExecuteAnimation (null);
        }

        public void ExecuteLogic () {
            // Only logs the conflict; execution still goes on.
            if (attacker.GetUnitType().GetWideShot() != null && this.moveAction != null) {
                Debug.LogError("wide shot unit can't move and shoot at the same time");
            }

            // A melee attacker that is not yet on the attack cell gets a path built here, so the
            // attack and the move share one turn.
            if (this.moveAction == null && attacker.GetUnitType().GetWideShot() == null && attackerCell != this.cellToMakeAction) {
                PathFinderMap moveActionMap = new PathFinderMap(weather, attackerCell);
                if (!moveActionMap.CanBeReachedInOneTurn(this.cellToMakeAction)) {
                    Debug.LogError("attack location can not be reached");
                }
                
                PathFinderService pathFinder = new PathFinderService();
                List<Cell> path = pathFinder.GetPath(attackerCell, this.cellToMakeAction, moveActionMap);
                this.moveAction = new MoveAction(path);
            }
            
            // Deactivated before moving and fighting, so the unit is spent even if it dies in
            // combat.
            attacker.Deactivate();     
            if (this.moveAction != null) {                                                                 
                this.moveAction.ExecuteLogic();
                // After the move, attackerCell must point to the new cell so that the attack
                // animations start from where the unit stands.
                attackerCell = this.cellToMakeAction;
            }

            // The result is computed after the move, so terrain and position use the attack cell.
            this.combatResult = CombatCharacteristics.GetCombatResult(weather, cellToMakeAction, attacker, defenderCell, defender);
            // The attacker takes the counter damage before the defender's damage is applied, and
            // both come from the same result.
            attacker.ReduceEnergy (combatResult.DamageToAttackingUnit);
            if (attacker.IsDead ()) {
                //destroy the unit
                cellToMakeAction.RemoveUnit();
            }
            defender.ReduceEnergy (combatResult.DamageToDefendingUnit);
            if (defender.IsDead ()) {
                
                
                // Team type 1 counts as the enemy for tutorial progress.
                if (defender.GetTeam().GetTeamTypeId() == 1) {
                  CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.KillEnemy);
                }
                defenderCell.RemoveUnit ();
            }

            //--it's possible that two devensive units around attacker will
            // try to kill it, unit label can spam "-1" "-2" and so on together so       
            if ( numDestroyRequestsByDefender.ContainsKey(defender) ) numDestroyRequestsByDefender[defender]++;
            else numDestroyRequestsByDefender.Add(defender, 1);

            // With animations off, labels and destruction happen at once; otherwise the animation
            // callbacks do them later.
            if (GlobalSettings.Instance.DisabledAnimations) {
                this.UpdateUiAndDestroyAttacker ();
                this.UpdateUiAndDestroyDefender ();
            }
        }

        public void ExecuteAnimation (Action onFinish) {
            if (GlobalSettings.Instance.DisabledAnimations) return;

            //--if a unit under which "attackerCell" hight light is also moving - we have to change the target animation place
            // so if a game logic has been already calcualated - just execute move anumation and when finished - callback
            // attack animation
            Action animationOrder = () => {
                this.StartAttackAnimation ();
                // A counter-attack is only shown when the defender survived and actually dealt
                // damage back.
                if (! defender.IsDead() && combatResult.DamageToAttackingUnit != 0) {
                    // let animation do some foo before starting counter-attack animation
                    StageManager.Instance.StartCoroutine(CounterAttackAnimation(1.25f));
                }

                // onFinish runs right after the animations are kicked off, not when they end.
                if (onFinish != null) onFinish();
            };
            
            if (this.moveAction != null) {                                                                 
                // Attack animations wait for the move to finish so they start from the new cell.
                this.moveAction.ExecuteAnimation (animationOrder);
            } else {
                animationOrder();
            }
        }

        private void StartAttackAnimation () {

            IAttackAnimation animation = this.attackAnimationFactory.GetAttackAnimation(() => this.UpdateUiAndDestroyDefender(), attackerCell, defenderCell, attacker, defender);
            animation.KickOff();
        }

        private System.Collections.IEnumerator CounterAttackAnimation (float waitTime) {
            // Waits so the counter-attack starts after the first attack animation is already
            // playing.
            yield return new WaitForSeconds(waitTime);

            IAttackAnimation counterAttackAnimation = this.attackAnimationFactory.GetAttackAnimation(() => this.UpdateUiAndDestroyAttacker(), defenderCell, attackerCell, defender, attacker);
            counterAttackAnimation.KickOff();
        }

        private void UpdateUiAndDestroyAttacker () {
            CallbackManager.Instance.CreateOrDestroyOrUpdateEnergyLabel(attacker.transform, attacker.GetEnergy());
            if (attacker.IsDead()) {            
                ///--let unit annihilation occur
                unitDestructionAnimationService.PlayAnimationAndDestroy(attacker);
            }
        }

        private void UpdateUiAndDestroyDefender () {
            // Assumes ExecuteLogic added an entry for this defender; without it the indexer
            // throws.
            numDestroyRequestsByDefender[defender]--;
            // Earlier attacks on the same defender are still pending, so the label update waits
            // for the last one.
            if (numDestroyRequestsByDefender[defender] != 0) return;

            numDestroyRequestsByDefender.Remove(defender);
            CallbackManager.Instance.CreateOrDestroyOrUpdateEnergyLabel(defender.transform, defender.GetEnergy());

            if (defender.IsDead()) {            
            ///--let unit annihilation occur
                unitDestructionAnimationService.PlayAnimationAndDestroy(defender);
            }
        }

        public bool CanBeExecuted () {
            // A melee unit must stand next to the defender; a wide-shot unit must fire from its
            // own cell.
            bool isAttackable = attacker.GetUnitType().GetWideShot () == null
                                    ? cellToMakeAction.GetNeighbors().Contains(this.defenderCell)
                                    : attackerCell == this.cellToMakeAction;

            isAttackable = isAttackable && attacker.GetTeam() != defender.GetTeam();
            return isAttackable;
        }
    }
}
