/// <summary>
/// Kinds of level: normal, two special versions, and crossword.
/// </summary>
public enum LevelType {
    Normal,
    SpecialVersion1,
    SpecialVersion2,
    Crossword,
}
