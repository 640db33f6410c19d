/*
 * Sets two background images from the shared resource manager's sprites, and picks one of two idle
 * animator triggers at random each time IdleFinished runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonBackground : MonoBehaviour 
{
	static int IDLE_NUM = 2;

	public GameObject partA;
	public GameObject partB;

	// Use this for initialization
	void Start () 
	{
		partA.GetComponent<Image> ().sprite = ELSingleton<ResourcesManager>.Instance.commonBackgroundPartA;
		partB.GetComponent<Image> ().sprite = ELSingleton<ResourcesManager>.Instance.commonBackgroundPartB;
	}

	void IdleFinished()
	{
		Animator anim = gameObject.GetComponent<Animator>();

		// The integer Random.Range excludes its upper bound, so rand is 0 or 1.
		int rand = Random.Range (0, IDLE_NUM);

		if(rand == 0)
		{
			anim.SetTrigger("Idle0");
		}
		else
		{
			anim.SetTrigger("Idle1");
		}
	}
}
