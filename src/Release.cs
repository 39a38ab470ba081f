/// <summary>
/// 发布设置：版本与调试开关（由平台的调试设置打开）
/// </summary>
public class Release
{
    public const string current_version = "1.0";

    /// <summary>
    /// Static and writable, unlike the version constant, so these flags can change at runtime.
    /// </summary>
    public static bool debugFPS = false;

    public static bool debugPlayerState = false;

    public static bool debugWinLose = false;
}
