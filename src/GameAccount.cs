/// <summary>
/// The Google Play account the game is published under; it picks the More Fun link.
/// </summary>
public enum GameAccount
{
    HONEYBEE,
    RENNENOR
}
