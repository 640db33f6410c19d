/*
 * Loads the two menu background halves from Resources at Awake, overwriting whatever the public
 * fields held. The _pvr variants are used when ELDevice.IsLow() returns true.
 */
using UnityEngine;

public class ResourcesManager : ELSingleton<ResourcesManager>
{
  public Sprite commonBackgroundPartA;
  public Sprite commonBackgroundPartB;

  private void Awake()
  {
    if (ELDevice.IsLow() == true)
    {
      commonBackgroundPartA = Resources.Load<Sprite>("Menu/main_background_A_pvr");
      commonBackgroundPartB = Resources.Load<Sprite>("Menu/main_background_B_pvr");
    }
    else
    {
      commonBackgroundPartA = Resources.Load<Sprite>("Menu/main_background_A");
      commonBackgroundPartB = Resources.Load<Sprite>("Menu/main_background_B");
    }
  }
}
