public enum AdSDkTypeEnum
{
    Invalid = 0,
    GP = 1,
    FB = 2,
    Vungle = 3,
    Unity = 4,
    Mediation = 5,
}

/// <summary>
/// Starts at 1: a placement whose ad_type names none of these gets 0, which no network serves.
/// </summary>
public enum AdIdTypeEnum
{
    banner = 1,
    interstitial,
    reward,
    native,
}

public enum AdLoadState
{
    notLoad,
    loading,
    loadSuccess,
}
