// Stand-in for the PreciseLocale plug-in (the device's locale cannot be had here): this machine's region.
using System.Globalization;

public static class PreciseLocale
{
    /// <summary>
    /// The two-letter ISO 3166 code of this machine's region (from the current culture, e.g. LANG
    /// on Linux), e.g. "DE".
    /// </summary>
    public static string GetRegion()
    {
        return RegionInfo.CurrentRegion.TwoLetterISORegionName;
    }
}
