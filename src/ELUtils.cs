/// <summary>
/// Small helpers.
/// </summary>
public static class ELUtils
{
	/// <summary>
	/// A copy of the value. Only used with strings, which are immutable, so the value itself is the
	/// copy.
	/// </summary>
	public static T Clone<T>(T source)
	{
		return source;
	}
}
