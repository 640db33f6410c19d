/*
 * IronSource banner size codes numbered from 1 to 5, with code 4 marked Obsolete.
 */
using System;

public enum IronSourceBannerSize {
	BANNER = 1,
	LARGE_BANNER = 2,
	RECTANGLE_BANNER = 3,
	[Obsolete] TABLET_BANNER = 4,
	SMART_BANNER = 5
}
