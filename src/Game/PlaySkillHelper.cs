/*
 * Exposes two public Transform references through a self-typed SingletonScript base.
 */
using UnityEngine;
using jalriNor.Unity;

namespace Game
{
    public class PlaySkillHelper : SingletonScript<PlaySkillHelper>
    {
        public Transform playerPos;
        public Transform enemyPos;
    }
}
