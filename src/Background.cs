using UnityEngine;

/// <summary>
/// Game background: one object per conference, shown by SetConference, and a dim state for the
/// pop-quiz levels.
/// </summary>
public class Background : MonoBehaviour
{
	public GameObject[] conference;

	public void Reset()
	{
		CancelInvoke("BrightInvoke");
		CancelInvoke("DimInvoke");
		Animator animator = gameObject.GetComponent<Animator>();
		animator.ResetTrigger("Bright");
		animator.ResetTrigger("Dim");
		animator.Play("Init");
	}

	/// <summary>
	/// Shows the background of that conference and hides the others.
	/// </summary>
	public void SetConference(int aIndex)
	{
		for (int i = 0; i < conference.Length; i++)
		{
			conference[i].SetActive(i == aIndex);
		}
	}

	public void Bright(float aDelay = 0f)
	{
		Invoke("BrightInvoke", aDelay);
	}

	private void BrightInvoke()
	{
		if (isActiveAndEnabled)
		{
			Animator animator = gameObject.GetComponent<Animator>();
			animator.ResetTrigger("Dim");
			animator.SetTrigger("Bright");
		}
	}

	public void Dim(float aDelay = 0f)
	{
		Invoke("DimInvoke", aDelay);
	}

	private void DimInvoke()
	{
		if (isActiveAndEnabled)
		{
			Animator animator = gameObject.GetComponent<Animator>();
			animator.ResetTrigger("Bright");
			animator.SetTrigger("Dim");
		}
	}
}
