/*
 * Shows the rate prompt: the rate button passes the store package id to the platform's rating
 * call, and the later button returns to the previous page.
 */
using System;
using UnityEngine;
using brinenor.ui;

namespace UI.DALMEDOR
{
    public class DialogRate : AbsDialogPage
    {
        public DialogRate()
            : base(brinenor.ui.UILife.Local, "rate")
        {
        }

        protected override void Initiate()
        {
            InitButton("rate_redbutton/rate_rate", BtnRate);
            InitButton("rate_button/rate_later", BtnLater);
        }

        void BtnLater()
        {
            // Rating does not close the dialog; only this button does.
            brinenor.ui.PageManager.Instance.Last();
        }

        void BtnRate()
        {
            DoodlePlatform.Rate("com.example.app");
        }

        protected override string ClosePath()
        {
            return String.Empty;
        }
    }
}
