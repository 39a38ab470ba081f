/*
 * A dialog page that wires eight named buttons on the test animation panel so that each click
 * sends one fixed InputSignal to the game's player controller, and closes the shared dialog
 * background every time it is shown.
 */
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;
using player;
using Game;

namespace UI.DALMEDOR
{
	public class DialogAnimationTest:brinenor.ui.AbsDialogPage
	{
		public DialogAnimationTest():
		base(brinenor.ui.UILife.Local, "test_animation_panel")
		{
		}

		protected override void Initiate()
		{
			// The controller is read once, when the page initiates, and every button lambda keeps
			// that reference, so a controller replaced in the context afterwards would not receive
			// these inputs.
			var player = GameContext.Instance.context1.playerController;
			InitButton("clinch_1", ()=>{
				player.Input(InputSignal.Clinch1);
			});
			InitButton("clinch_2", ()=>{
				player.Input(InputSignal.Clinch2);
			});
			InitButton("ragepunch1", ()=>{
				player.Input(InputSignal.RagePunch1);
			});
			InitButton("ragepunch2", ()=>{
				player.Input(InputSignal.RagePunch2);
			});
			InitButton("ragepunch3", ()=>{
				player.Input(InputSignal.RagePunch3);
			});
			InitButton("ragepunch4", ()=>{
				player.Input(InputSignal.RagePunch4);
			});
			InitButton("ragepunch5", ()=>{
				player.Input(InputSignal.RagePunch5);
			});
			InitButton("ragepunch6", ()=>{
				player.Input(InputSignal.RagePunch6);
			});
		}

		protected override string ClosePath ()
		{
			return "xx";
		}

		public override void Show (params object[] parms)
		{
			base.Show (parms);
			DialogBackground.Instance.Close ();
		}
	}
}
