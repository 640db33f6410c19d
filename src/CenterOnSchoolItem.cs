/*
 * Moves this object every frame to the static SchoolItem.currentItemPosition.
 */
using UnityEngine;

public class CenterOnSchoolItem : MonoBehaviour
{
 
  private void Update()
  {
    transform.position = SchoolItem.currentItemPosition;
  }
}
