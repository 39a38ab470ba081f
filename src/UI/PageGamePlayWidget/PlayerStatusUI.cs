/*
 * Shows the health bar, delayed recovery line, energy bar, name and flag for both fighters. Each
 * side is a StatusManager built from its half of the panel: the left from the stored player
 * record, the right from the chosen enemy. Update copies a health source into the widgets and
 * tweens each bar from its current value to the new percentage. OnPageShow refreshes both sides
 * from the two game contexts, and SetFull fills both bars.
 */
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;
using player.Util.ngui;

namespace UI.PageGamePlayWidget
{
    public class PlayerStatusUI : brinenor.ui.IWidget
    {
        class StatusManager
        {
            UILabel lbHP;
            UISlider hp;
            UISlider hpRecoveryLine;
            UISlider mp;

            UIWidget foreground;
            /// <summary>
            /// Looks up and wires every child by path, adding sliders where the objects lack them;
            /// the hp foreground widget is kept so its colour can change with remaining health.
            /// </summary>
            public StatusManager(Transform gp, UIProgressBar.FillDirection dir, PlayerBean bean)
            {
                UISprite iconFlag = gp.FindComponent<UISprite>("gameplay_detail/gameplay_flage");
                iconFlag.SetSpriteName(bean.nation);

                UILabel lbName = gp.FindComponent<UILabel>("gameplay_detail/gameplay_namel");
                lbName.text = bean.name;

                lbHP = gp.FindComponent<UILabel>("gameplay_hpl/gameplay_num");

                hp = gp.FindOrNewComponent<UISlider>("gameplay_hpl/gameplay_progress_back");

                hp.SliderSetBackground(hp.gameObject);
                foreground = hp.SliderSetForeground(gp.Find("gameplay_hpl/gameplay_hp_progress_front"));

                hp.fillDirection = dir;

                hpRecoveryLine = gp.Find("gameplay_hpl/gameplay_hp_progress_delay").gameObject.GetComponentOrNew<UISlider>();
                // The recovery line gets no background; its own widget is the fill.
                hpRecoveryLine.foregroundWidget = hpRecoveryLine.GetComponent<UIWidget>();
                hpRecoveryLine.fillDirection = dir ;



                mp = gp.FindOrNewComponent<UISlider>("gameplay_nengliang/gameplay_progress_back");

                mp.SliderSetBackground(mp.gameObject);
                mp.SliderSetForeground(gp.Find("gameplay_nengliang/gameplay_hp_progress_front"));

                mp.fillDirection = dir;
            }

            public void Full()
            {
                hp.value = 1;
                mp.value = 1;
            }

            public void Update(Player.IHealth health)
            {
                hpRecoveryLine.value = health.RecoveryLinePer;
                lbHP.text = health.CurrentHealth.ToString();
                // Tween length equals the change in fraction, so a drop from 0.8 to 0.5 gets a
                // duration of 0.3; both are read before the tweens start.
                float hpDuration = Mathf.Abs(hp.value - health.RemainPercentHP);
                float mpDuration = Mathf.Abs(mp.value - health.RemainPercentMP);

                if (hp != null)
                {
                    hp.AddTween(hp.value, health.RemainPercentHP, hpDuration);
                }

                // The hp fill uses one colour at half health or more and another below half.
                if (health.RemainPercentHP >= 0.5f)
                {
                    foreground.color = new Color(0x02 / 255f, 0xB5 / 255f, 0x21 / 255f);
                }
                else
                {
                    foreground.color = new Color(0xe8 / 255f, 0x9a / 255f, 0x03 / 255f);
                }

                if (mp != null)
                {
                    mp.AddTween(mp.value, health.RemainPercentMP, mpDuration);
                }
            }
        }

        StatusManager player;
        StatusManager enemy;

        public PlayerStatusUI(Transform panel)
        {
            // The two halves use opposite fill directions, so the bars mirror each other.
            player = new StatusManager(panel.Find("gameplay_top/gameplay_left"),UIProgressBar.FillDirection.RightToLeft, Database.BFPlayer.ToPlayerBean());
            enemy = new StatusManager(panel.Find("gameplay_top/gameplay_right"),UIProgressBar.FillDirection.LeftToRight, Game.GlobalData.Instance.enemyChooseBean);
        }

        public void UpdatePlayer(Player.PlayerHealth health)
        {
            player.Update(health);
        }

        public void UpdateEnemy(Player.PlayerHealth health)
        {
            enemy.Update(health);
        }

        public void OnPageShow()
        {
            player.Update(Game.GameContext.Instance.context1.playerHealth);
            enemy.Update(Game.GameContext.Instance.context2.playerHealth);
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
        }

        public void SetFull()
        {
            player.Full();
            enemy.Full();
        }
    }
}
