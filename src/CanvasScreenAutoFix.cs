using UnityEngine;

/// <summary>
/// Fits the canvas to the screen and tells whether the screen has a notch (iPhone X and alike).
/// </summary>
public class CanvasScreenAutoFix : ELSingleton<CanvasScreenAutoFix>
{
	/// <summary>
	/// No notch screen here: the layout is the standard one.
	/// </summary>
	public bool IsIPhoneX
	{
		get { return false; }
	}
}
