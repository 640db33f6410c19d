/// <summary>
/// Indexes into ApplicationLiveXmlSettings.crossPromotionConfig. Plain int constants, because the
/// callers pass them to int parameters.
/// </summary>
public static class CrossPromotionSlot
{
	public const int CROSS_PROMOTION_SLOT_MENU = 0;
}
