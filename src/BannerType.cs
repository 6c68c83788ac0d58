/// <summary>
/// The banner sizes the Admob banner can take.
/// </summary>
public enum BannerType
{
    BANNER,
    IAB_BANNER,
    LEADERBOARD,
    MEDIUM_RECTANGLE,
    SMART_BANNER
}
