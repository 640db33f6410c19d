/*
 * Holds a title Text and a static row height of 57.
 */
using UnityEngine;
using UnityEngine.UI;

public class IapText : MonoBehaviour
{
	public static float IAP_ITEM_HEIGHT = 57.0f;

	public Text textTitle;
}
