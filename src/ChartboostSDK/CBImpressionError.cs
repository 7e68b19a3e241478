/*
 * Enumerates the impression error codes, each with an explicit integer value so the numbers stay
 * fixed if members are reordered.
 */
namespace ChartboostSDK
{
    /// <summary>
    /// Variations for an impression error.
    /// </summary>
    public enum CBImpressionError
    {
        Internal = 0,
        InternetUnavailable = 1,
        TooManyConnections = 2,
        WrongOrientation = 3,
        FirstSessionInterstitialsDisabled = 4,
        NetworkFailure = 5,
        NoAdFound = 6,
        /// <summary>
        /// The value 7 is skipped, so casting 7 to this enum gives an unnamed value.
        /// </summary>
        ImpressionAlreadyVisible = 8,
        NoHostActivity = 9,
        UserCancellation = 10,
    }
}
