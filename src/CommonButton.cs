using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Animated button. OnClick is raised on a click only while the button is enabled; the game
/// disables buttons to block input. Does not use Awake or Update: subclasses declare their own.
/// </summary>
public class CommonButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
	public UnityEvent OnClick = new UnityEvent();

	/// <summary>
	/// Label object; its Text component shows the Text value.
	/// </summary>
	public GameObject text;

	/// <summary>
	/// Visual object carrying the button's Image.
	/// </summary>
	public GameObject button;

	/// <summary>
	/// True by default: buttons that are never enabled in code (menus, pop-ups) must be clickable.
	/// </summary>
	public bool isEnabled = true;

	private bool isShowAnimation = true;

	public string Text
	{
		set { this.text.GetComponent<Text>().text = value; }
	}

	/// <summary>
	/// Cancels pending delayed calls and jumps to Init. The button is left enabled.
	/// </summary>
	public void Reset()
	{
		CancelInvoke("EnableInvoke");
		CancelInvoke("ShowInvoke");
		CancelInvoke("HideInvoke");
		Animator animator = gameObject.GetComponent<Animator>();
		animator.ResetTrigger("Show");
		animator.ResetTrigger("Hide");
		animator.ResetTrigger("Clicked");
		animator.ResetTrigger("Unclicked");
		animator.Play("Init");
		isEnabled = true;
	}

	public void Enable(float aDelay = 0f)
	{
		Invoke("EnableInvoke", aDelay);
	}

	protected void EnableInvoke()
	{
		isEnabled = true;
	}

	public void Disable()
	{
		// Cancels a pending Enable so it can't switch the button back on later.
		CancelInvoke("EnableInvoke");
		isEnabled = false;
	}

	/// <summary>
	/// Plays Show after the delay, or jumps straight to the shown state when aShowAnimation is
	/// false.
	/// </summary>
	public void Show(float aDelay = 0f, bool aShowAnimation = true)
	{
		isShowAnimation = aShowAnimation;
		Invoke("ShowInvoke", aDelay);
	}

	protected void ShowInvoke()
	{
		if (isActiveAndEnabled)
		{
			Animator animator = gameObject.GetComponent<Animator>();
			// Clears a queued Hide so it can't play right after Show.
			animator.ResetTrigger("Hide");
			if (isShowAnimation)
			{
				animator.SetTrigger("Show");
			}
			else
			{
				animator.Play("Showed");
			}
		}
	}

	public void Hide(float aDelay = 0f)
	{
		Invoke("HideInvoke", aDelay);
	}

	protected void HideInvoke()
	{
		if (isActiveAndEnabled)
		{
			Animator animator = gameObject.GetComponent<Animator>();
			animator.ResetTrigger("Show");
			animator.SetTrigger("Hide");
		}
	}

	/// <summary>
	/// Pressed look only; raises nothing.
	/// </summary>
	public void Click()
	{
		Animator animator = gameObject.GetComponent<Animator>();
		animator.ResetTrigger("Unclicked");
		animator.SetTrigger("Clicked");
	}

	public void Unclick()
	{
		Animator animator = gameObject.GetComponent<Animator>();
		animator.ResetTrigger("Clicked");
		animator.SetTrigger("Unclicked");
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (isEnabled)
		{
			Click();
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (isEnabled)
		{
			Unclick();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (isEnabled)
		{
			OnClick.Invoke();
		}
	}
}
