/// <summary>
/// Pairs a window type name with its UI package and component; WinResConfig holds one for
/// CSDownloadWindow.
/// </summary>
public class PackageComNamePair
{
    public string name;
    public string package;
    public string comName;
}

public class WinResConfig
{
    public static PackageComNamePair downloadWindow = new PackageComNamePair(){name = typeof(CSDownloadWindow).Name,package = "更新系统",comName = "DownloadWindow"};
}
