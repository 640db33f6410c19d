using UnityEngine;

/// <summary>
/// IOS has value 0, so an unset field holds IOS.
/// </summary>
public enum ShopVersion {
    IOS,
	
	GooglePlay,
	
	Amazon
}
