/// <summary>
/// Screen edges where an IronSource banner can sit, numbered from 1.
/// </summary>
public enum IronSourceBannerPosition {
    TOP = 1,
    BOTTOM = 2
}
