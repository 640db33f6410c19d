/*
 * Keeps the GameObject it is attached to alive across scene loads.
 */
using UnityEngine;

public class Managers : MonoBehaviour {
     // Called before Start()
     private void Awake() {
          DontDestroyOnLoad(gameObject);
     }
}
