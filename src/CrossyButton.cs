/*
 * Shows one of three button looks based on level progress, checked every LateUpdate and applied
 * only when the result changes.
 */
using UnityEngine;

public class CrossyButton : MonoBehaviour
{
	public GameObject buttonActive;
	public GameObject buttonUnActive;
	public GameObject buttonNew;

	/// <summary>
	/// Static, so every CrossyButton instance shares and compares against this one value.
	/// </summary>
	public static CrossyButtonState state;

	void Start()
	{
		state = CrossyButtonState.UNINITIALIZED;
		SetState(state);
	}

	void LateUpdate()
	{
		CrossyButtonState newState = GetState();
		if (newState != state)
		{
			SetState(newState);
		}
	}

	private void SetState(CrossyButtonState astate)
	{
		state = astate;

			buttonActive.SetActive( state == CrossyButtonState.ACTIVE || state == CrossyButtonState.ACTIVE_NEW);
			buttonUnActive.SetActive( state != CrossyButtonState.ACTIVE && state != CrossyButtonState.ACTIVE_NEW);
			buttonNew.SetActive( state == CrossyButtonState.ACTIVE_NEW );
	}

	private CrossyButtonState GetState()
	{
		// Stays UNACTIVE until the normal set's top level is past pack 0 of world 0. After that it
		// is ACTIVE_NEW until the cross set's top level number exceeds 0 or the parent's x scale
		// drops below 0.9.
		if (
			(ELSingleton<ApplicationLevelsSettings>.Instance.levelSetNormal.GetTopLevel().currentWorld > 0) ||
			(ELSingleton<ApplicationLevelsSettings>.Instance.levelSetNormal.GetTopLevel().currentLevelPack > 0) )
		{
			if ( (ELSingleton<ApplicationLevelsSettings>.Instance.levelSetCross.GetTopLevelData().levelNumber > 0) ||
				 (buttonActive.transform.parent.localScale.x < 0.9f) )
			{
				return CrossyButtonState.ACTIVE;
			}
			else
			{
				return CrossyButtonState.ACTIVE_NEW;
			}
		}
		else
		{
			return CrossyButtonState.UNACTIVE;
		}
	}
}
