using UnityEngine;

/// <summary>
/// Decorative rays behind a ready quest; only switched on and off.
/// </summary>
public class CommonRayPod : MonoBehaviour
{
}
