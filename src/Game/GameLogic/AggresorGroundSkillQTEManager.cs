/*
 * Reuses the inherited defender ground-skill QTE manager unchanged, through an empty subclass that
 * adds no members.
 */
using UnityEngine;
using jalriNor.Unity.GameObjects;
using Game;
namespace Game.GameLogic {
    public class AggresorGroundSkillQTEManager : DefenderGroundSkillQTEManager {
    }
}
