/// <summary>
/// Device class checks.
/// </summary>
public static class ELDevice
{
	/// <summary>
	/// True on low-end devices, which load the lighter (_pvr) backgrounds. Not a low-end device
	/// here.
	/// </summary>
	public static bool IsLow()
	{
		return false;
	}
}
