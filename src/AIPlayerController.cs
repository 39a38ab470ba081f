/*
 * Extends PlayerController with a private field holding an AIBoxerBehaviorTree.
 */
using player;
using Player;
using Jalrinor.Ai.BehaviorTree;
using UnityEngine;


public class AiPlayerController : PlayerController
{       
    AIBoxerBehaviorTree aiBoxerBehaviorTree;
}
