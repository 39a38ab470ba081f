/*
 * A full-screen panel offers either a skip label or a tap-to-continue label. Show hides the
 * continue label, and ShowRoundContinue hides the skip label. Tapping either label or the
 * background runs the callback stored through NextStep.
 */
using System;
using brinenor.ui;
using UnityEngine;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
	public class PageSkip : AbsFullScreenPage
	{
		/// <summary>
		/// Stays null until NextStep is set, and each tap handler checks for null, so taps do
		/// nothing before then.
		/// </summary>
		Action nextStep;
		UIButton btnSkip;
		UIButton btnContinue;
		public PageSkip () :base(UILife.Local,false,"skippanel"){ }

		public Action NextStep
		{
			set
			{
				nextStep = value;
			}
		}

		public override void Show (params object[] parms)
		{
			base.Show (parms);
			GameObjectHelper.UIHide(btnContinue.transform);
		}

		public void ShowRoundContinue()
		{
			base.Show ();
			GameObjectHelper.UIHide(btnSkip.transform);
		}

		protected override void Initiate ()
		{
			btnSkip = GameObjectHelper.AddButtonScriptInChild(this.panelTrans, "lb_skip", () =>
			                                   {
				if (nextStep != null)
				{
					nextStep.Invoke();
				}
			}, GameObjectHelper.BtnType.None, false);
			// The background is also wired to the same callback, so a tap anywhere on the panel
			// advances.
			GameObjectHelper.AddButtonScriptInChild(this.panelTrans, "bg", () =>
			                                                   {
				if (nextStep != null)
				{
					nextStep.Invoke();
				}
			}, GameObjectHelper.BtnType.None, true);
			btnContinue = GameObjectHelper.AddButtonScriptInChild(this.panelTrans, "lb_tap_continue", () =>
			                                                                                          {
				if (nextStep != null)
				{
					nextStep.Invoke();
				}
			}, GameObjectHelper.BtnType.None, false);
		}
	}
}
