using System;
using System.Collections.Generic;
using Jalrinor.Ai.BehaviorTree;
using Jalrinor.Ai.BehaviorTree.Evaluaters;
using Jalrinor.Ai.BehaviorTree.Nodes;
using Jalrinor.Ai.BehaviorTree.Tickers;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BehaviorTreeTests : GameTest
    {
        class World : IInput
        {
            public bool near, hurt;
            public readonly List<string> log = new List<string>();
        }

        class When : Evaluater
        {
            readonly Func<World, bool> condition;
            public When(Func<World, bool> condition) { this.condition = condition; }
            public override bool Evaluate(IInput input) { return condition((World)input); }
        }

        class Do : Ticker
        {
            readonly string name;
            readonly NodeStatus status;
            public Do(string name, NodeStatus status = NodeStatus.Success) { this.name = name; this.status = status; }
            public override NodeStatus Tick(IInput input, IOutput output) { ((World)input).log.Add(name); return status; }
            public override void Transition(IInput input, IOutput output) { ((World)input).log.Add("leave " + name); }
        }

        class Tree : AbsBehaviorTree
        {
            public ActionNode attack, retreat;
            public void Build(params Node[] children) { rootNode = new RootNode(new SelectorNode(children)); }
        }

        [Fact]
        public void SelectorRunsTheFirstEnabledChildWhoseConditionHolds()
        {
            Tree tree = new GameObject("ai").AddComponent<Tree>();
            tree.retreat = new ActionNode(new When(w => w.hurt), new Do("retreat"));
            tree.attack = new ActionNode(new When(w => w.near), new Do("attack"));
            tree.Build(tree.retreat, tree.attack, new ActionNode(null, new Do("advance")));
            World world = new World { near = true };

            tree.UpdateTree(world, null);
            world.hurt = true;
            tree.UpdateTree(world, null);
            tree.retreat.enable = false;
            tree.UpdateTree(world, null);
            world.near = false;
            tree.UpdateTree(world, null);

            Assert.Equal(new[] { "attack", "retreat", "attack", "advance" }, world.log);
        }

        [Fact]
        public void NothingRunsWhenNoChildCanRun()
        {
            Tree tree = new GameObject("ai").AddComponent<Tree>();
            tree.Build(new ActionNode(new When(w => w.near), new Do("attack")), new ActionNode(new When(w => w.hurt), new TickerNONE()));
            World world = new World();

            Assert.Equal(NodeStatus.Failure, tree.UpdateTree(world, null));
            world.hurt = true;
            Assert.Equal(NodeStatus.Success, tree.UpdateTree(world, null));
            Assert.Empty(world.log);
        }

        [Fact]
        public void ARunningActionLeftForAnotherGetsItsTransition()
        {
            Tree tree = new GameObject("ai").AddComponent<Tree>();
            tree.Build(new ActionNode(new When(w => w.hurt), new Do("retreat")),
                new ActionNode(null, new Do("walk", NodeStatus.Running)));
            World world = new World();

            Assert.Equal(NodeStatus.Running, tree.UpdateTree(world, null));
            tree.UpdateTree(world, null);
            world.hurt = true;
            tree.UpdateTree(world, null);
            tree.UpdateTree(world, null);

            Assert.Equal(new[] { "walk", "walk", "leave walk", "retreat", "retreat" }, world.log);
        }
    }
}
