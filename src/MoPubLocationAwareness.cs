/// <summary>
/// Lists three location awareness settings; with no explicit values, TRUNCATED is 0 and so is the
/// default.
/// </summary>
public enum MoPubLocationAwareness
{
    TRUNCATED,
    DISABLED,
    NORMAL
}
