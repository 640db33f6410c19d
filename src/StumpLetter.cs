using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One letter of the wheel (a child "Letter{i}" that Stump creates). It only passes the touches to
/// its Stump, which builds the word.
/// </summary>
public class StumpLetter : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerUpHandler
{
	private Stump stump;
	private string letter;
	private bool isSelected;

	public string Letter { get { return this.letter; } }
	public bool IsSelected { get { return this.isSelected; } set { this.isSelected = value; } }

	public void Set(Stump aStump, string aLetter)
	{
		this.stump = aStump;
		this.letter = aLetter;
		this.isSelected = false;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (this.stump != null)
		{
			this.stump.LetterDown(this);
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (this.stump != null)
		{
			this.stump.LetterEnter(this);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (this.stump != null)
		{
			this.stump.LetterUp(this);
		}
	}
}
