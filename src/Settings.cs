/*
 * Marks its game object to survive scene loads when it wakes.
 */
using UnityEngine;

public class Settings : MonoBehaviour 
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
