/// <summary>
/// 调试用配置，挂在 Resources/Config/DebugConfig 预设上
/// </summary>
public class DebugConfig : PrefabSingleton<DebugConfig>
{
}
