/// <summary>
/// States of the Crossy button; QuestItem hides the Crossroads quest's button while it is UNACTIVE.
/// </summary>
public enum CrossyButtonState {
    UNINITIALIZED,
    ACTIVE,
    ACTIVE_NEW,
    UNACTIVE,
}
