using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animated label: the text is set at once, the Show clip starts after a delay.
/// </summary>
public class CommonText : MonoBehaviour
{
	public string Text
	{
		set { gameObject.GetComponent<Text>().text = value; }
	}

	public void Reset()
	{
		// A pending Show must not replay after the reset.
		CancelInvoke("ShowInvoke");
		Animator animator = gameObject.GetComponent<Animator>();
		animator.ResetTrigger("Show");
		animator.Play("Init");
	}

	public void Show(float aDelay = 0f)
	{
		Invoke("ShowInvoke", aDelay);
	}

	private void ShowInvoke()
	{
		if (isActiveAndEnabled)
		{
			Animator animator = gameObject.GetComponent<Animator>();
			animator.SetTrigger("Show");
		}
	}
}
