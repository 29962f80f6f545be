/// <summary>
/// Integer codes for an ad's watch result, passed to result callbacks.
/// </summary>
public class AdRewardResult
{
    public static int fail = 0;
    public static int success = 1;
    public static int skip = 2;
    public static int timeout = 3;
}
