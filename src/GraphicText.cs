/*
 * Shows one sprite from textImage on the text object, fires the Animator Show trigger and plays a
 * sound, optionally after a delay. Show stores the index and schedules ShowInvoke, and an index of
 * -1 asks for a random pick. That stored index also decides whether PlayParticles plays the child
 * particle systems, and Reset cancels a pending show.
 */
using UnityEngine;
using UnityEngine.UI;

public class GraphicText : MonoBehaviour {

	private static int GO_INDEX = 12;
	private static int TIMES_UP_INDEX = 13;

	public GameObject text;
	public Sprite[] textImage;

	public AudioClip showSound;

	public AudioClip soundGo;
	public AudioClip soundTimesUp;

	private int index;
	private bool hasShown;

	public bool HasShown
	{
		get { return this.hasShown; }
	}

	public void Awake()
	{
		this.index = -1;
		this.hasShown = false;
	}

	public void Reset()
	{
		this.CancelInvoke("ShowInvoke");

		var animator = this.gameObject.GetComponent<Animator>();

		animator.ResetTrigger("Show");
		animator.Play("Init");
	}

	public void Show(int aIndex = -1, float aDelay = 0)
	{
		this.index = aIndex;
		this.hasShown = true;

		Invoke("ShowInvoke", aDelay);
	}

	private void ShowInvoke()
	{
		if(isActiveAndEnabled)
		{
			if(this.index == -1)
			{
				// Random.Range with ints excludes its upper bound, so with 15 sprites the pick is
				// 0 to 11 and the last three entries are never chosen at random.
				this.index = UnityEngine.Random.Range(0, this.textImage.Length - 3);
				if(this.text.GetComponent<Image>().sprite == this.textImage[this.index])
				{
					// Steps to the next candidate, wrapping within the same range, so the same
					// sprite is not shown twice in a row.
					this.index = (this.index + 1) % (this.textImage.Length - 3);
				}
			}

			this.text.GetComponent<Image>().sprite = this.textImage[this.index];

			var animator = this.gameObject.GetComponent<Animator>();

			animator.SetTrigger("Show");

			if(this.index == GO_INDEX)
			{
				ELSingleton<AudioManager>.Instance.PlaySfx(this.soundGo);
			}
			else if(this.index == TIMES_UP_INDEX)
			{
				ELSingleton<AudioManager>.Instance.PlaySfx(this.soundTimesUp);
			}
			else
			{
				ELSingleton<AudioManager>.Instance.PlaySfx(this.showSound);
			}
		}
	}

	public void ShowGo(float aDelay = 0f)
	{
		this.Show(GO_INDEX, aDelay);
	}

	public void ShowTimeIsUp()
	{
		this.Show(TIMES_UP_INDEX, 0);
	}

	private void ResetHasShown()
	{
		this.hasShown = false;
	}

	private void PlayParticles()
	{
		if(this.index != GO_INDEX && this.index != TIMES_UP_INDEX)
		{
			var particleSystems = this.gameObject.GetComponentsInChildren<ParticleSystem>();
			foreach(var system in particleSystems)
			{
				system.Play();
			}
		}
	}
}
