/*
 * Popup that shows a dictionary entry for one word. Showing it resets the scroll area, opens the
 * popup, writes the word as its heading and asks the dictionary component for the entry, naming
 * Done as the method to call back.
 */
using UnityEngine;
using UnityEngine.UI;

public class DictionaryPopUp : CommonPopUp<DictionaryPopUp>
{	
	public OxfordDictionaries dictionary;

	public Text wordText;
	public ScrollRect scroll;
	public RectTransform content;

	private float	TEXT_TOP_OFFSET	=	160.0f;
		
	public void ShowPopUp(string word, float aDelay = 0.0f)
	{
		// Shrinks the content to just the 160-unit header and scrolls to the top, so a previous
		// entry's height and scroll position do not carry over.
		content.sizeDelta = new Vector2(content.sizeDelta.x, TEXT_TOP_OFFSET);
		scroll.verticalNormalizedPosition = 1.0f;

		ShowPopUp(aDelay);

		wordText.text = word;

		dictionary.GetWord(word, this, "Done");
	}

	public void Done()
	{
		// Enlarges the scrollable content to a fixed 5000 plus the 160 offset, 5160 units,
		// whatever the length of the text.
		content.sizeDelta = new Vector2(content.sizeDelta.x, 5000.0f + TEXT_TOP_OFFSET);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// escape pressed
			ExitButton();
		}
	}

	public void ExitButton()
	{
		HidePopUp();
		ELSingleton<GameWindow>.Instance.EnableStump();
        ELSingleton<GameWindow>.Instance.TutorialCancel(0.0f);
    }
}
