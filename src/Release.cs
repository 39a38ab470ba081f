/// <summary>
/// 发布版本与调试开关
/// </summary>
public class Release
{
    public const string current_version = "1.0.0";

    public static bool debugFPS = false;
    public static bool debugPlayerState = false;
    public static bool debugWinLose = false;
}
