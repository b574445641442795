/*
 * The states InputStateFactory.GetState builds by name; choosing and editor states are made
 * directly.
 */
namespace Warlord.Control {
    public enum InputStateType {
        OnEmptySelection,
        OnUnitSelection,
        OnUnitMoveSelection,
        OnBuyUnitBuildingSelection,
        OnMenuSelection,
        OnNextTurn,
        OnAiProcessing,
        OnGameFinish
    }
}
