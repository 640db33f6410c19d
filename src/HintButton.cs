/*
 * Sets up a hint button to show one of three states from HintManager for its type: the owned hint
 * count, else the coin price with its icon, else only the plus marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintButton : CommonButton
{
	[Header("Other")] public HintManager.HintType type;

	public GameObject icon;
	public GameObject amount;
	public GameObject plus;

    private string Amount
    {
        set { this.amount.GetComponent<Text>().text = value; }
    }

	public new void Reset()
	{
		base.Reset();

		this.Setup();
	}

	public void Setup()
	{
		// The owned amount takes priority, so a price is shown only when no hints of this type
		// remain.
		if(ELSingleton<HintManager>.Instance.GetAmount(this.type) > 0)
		{
			this.text.SetActive(false);
			this.icon.SetActive(false);
			this.amount.SetActive(true);
			this.plus.SetActive(false);
			this.amount.GetComponent<Text>().text = ELSingleton<HintManager>.Instance.GetAmount(this.type).ToString();
		}
		else if(ELSingleton<HintManager>.Instance.GetCoins(this.type) > 0)
		{
			this.text.SetActive(true);
			this.icon.SetActive(true);
			this.amount.SetActive(false);
			this.plus.SetActive(false);
			this.text.GetComponent<Text>().text = ELSingleton<HintManager>.Instance.GetCoins(this.type).ToString();
		}
		else
		{
			this.text.SetActive(false);
			this.icon.SetActive(false);
			this.amount.SetActive(false);
			this.plus.SetActive(true);
		}
	}
}
