/// <summary>
/// String ids named outside LanguageSettings.
/// </summary>
public static class LanguageString
{
	/// <summary>
	/// Title of the special level in crossword mode, in place of the pack name.
	/// </summary>
	public const int CROSS_PUZZLE = 303;
}
