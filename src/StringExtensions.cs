/// <summary>
/// In the global namespace: SingleWord.cs uses ReplaceAtIndex with no using of its own.
/// </summary>
public static class StringExtensions
{
	/// <summary>
	/// The string with the character at aIndex replaced, e.g. "0000".ReplaceAtIndex(1, 'S') is
	/// "0S00".
	/// </summary>
	public static string ReplaceAtIndex(this string aText, int aIndex, char aChar)
	{
		char[] chars = aText.ToCharArray();
		chars[aIndex] = aChar;
		return new string(chars);
	}
}
