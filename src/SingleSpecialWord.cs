/// <summary>
/// One letter combination for the rounds of a special level, read from a "Word Special" row:
/// the wheel letters and the words they spell. LevelSet keeps them by letter count.
/// </summary>
public class SingleSpecialWord
{
	private static readonly char[] WORD_SEPARATORS = new char[] { ' ', ',', ';', '|', '\n' };

	public string letters;
	public string[] words;

	public SingleSpecialWord(string aLetters, string aWords, LevelSet aSet)
	{
		this.letters = aLetters;
		// The Word cell holds one word or several, separated by spaces, commas, semicolons or bars.
		this.words = aWords == null ? new string[0] : aWords.Split(WORD_SEPARATORS, System.StringSplitOptions.RemoveEmptyEntries);
	}
}
