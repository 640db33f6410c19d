using UnityEngine;

/// <summary>
/// A swipe trail segment: fixed at its start point, its free end follows the finger (or the
/// tutorial hand). Reset hides it until the next SetPosition.
/// </summary>
public class StumpLine : MonoBehaviour
{
	private Vector3 start;
	private Vector3 end;

	public void Reset()
	{
		this.start = Vector3.zero;
		this.end = Vector3.zero;
		base.gameObject.SetActive(false);
	}

	public void SetPosition(Vector3 aStart)
	{
		this.start = aStart;
		this.end = aStart;
		base.transform.position = aStart;
		base.gameObject.SetActive(true);
	}

	public void UpdatePosition(Vector3 aEnd)
	{
		this.end = aEnd;
	}
}
