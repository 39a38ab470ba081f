/*
 * Tuning values set on a prefab and reached through the PrefabSingleton Instance, which spawns
 * Resources/Config/GlobalConfig on first use and keeps it across scenes.
 */
using UnityEngine;

/// <summary>
/// 全局调参，挂在 Resources/Config/GlobalConfig 预设上，数值在预设里调
/// </summary>
public class GlobalConfig : PrefabSingleton<GlobalConfig>
{
    /// 是否从启动场景进入（否则是直接打开的测试场景）
    [HideInInspector]
    public bool isFromGameLaunch = false;

    /// 回合时长系数
    public float gameTimeFactor;
    /// 玩家一方的 AI 每隔多少秒决策一次
    public float AIDecisionDuration;
    /// 攻击前冲距离的容差倍数
    public float AttackDistanceTolerance;
    /// 近战资源倍数
    public int clinchMPFactor;

    /// 伤害数字：颜色、飞行时间、缓动、贝塞尔控制点偏移、缩放
    public Color colorPlayerDamage;
    public Color colorEnemyDamage;
    public float damageDuration;
    public UITweener.Ease damageEase;
    public Vector2 p1Offset;
    public Vector2 p3Offset;
    public float damageScale;
    /// <summary>
    /// The default curve rises from 0 to an overshoot of 1.2 at time 0.3, then settles at 1 by time
    /// 1.
    /// </summary>
    public AnimationCurve damageCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.3f, 1.2f), new Keyframe(1, 1));

    /// 跳绳小游戏 QTE 出现位置的范围（锚点相对坐标）
    public Vector2 groundQtePosRangeX;
    public Vector2 groundQtePosRangeY;
}
