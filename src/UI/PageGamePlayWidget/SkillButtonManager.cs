/*
 * Drives two skill buttons for the local player. Each SkillButton wraps one slot's active and
 * inactive images, a vertically filled sprite that shows charge, and an effect shown at full
 * charge. A button's click calls back into ReleaseSkill with its index. Update maps slot i of the
 * given PlayerSkills to button i. OnPageShow shows and refreshes the buttons only when no QTE is
 * running and the game has started; otherwise it hides them.
 */
using Game;
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.PageGamePlayWidget
{
    public class SkillButtonManager : brinenor.ui.IWidget
    {
        class SkillButton
        {
            GameObject gp;

            GameObject active;
            GameObject unActive;
            GameObject psEffect;
            UISprite fill;
            UISprite spriteUnActive;

            UIButton btn;
            /// <summary>
            /// idx is captured by the click lambda, so each button releases its own slot.
            /// </summary>
            public SkillButton(Transform gp, int idx, BtnReleaseSkill btnReleaseSkill)
            {
                this.gp = gp.gameObject;
                active = gp.Find("gameplay_skill_active").gameObject;
                psEffect = active.transform.Find("texiao").gameObject;
                unActive = gp.Find("gameplay_skill_unactive").gameObject;
                spriteUnActive = unActive.GetComponent<UISprite>();
                // fill is the same active image, turned into a vertical filled sprite so its
                // visible height tracks charge.
                fill = gp.FindComponent<UISprite>("gameplay_skill_active");
                fill.type = UISprite.Type.Filled;
                fill.invert = false;
                fill.fillDirection = UISprite.FillDirection.Vertical;
                btn = GameObjectHelper.AddButtonScript(active, () =>
                {
                    btnReleaseSkill(idx);
                });
            }

            public void Update(PlayerSkills.SkillSlot slot)
            {
                // An empty slot hides the whole button; a filled slot takes its sprites from the
                // skill id, using the id plus _b for the inactive image.
                if (slot.bean == null)
                {
                    SetVisible(false);
                }
                else
                {
                    fill.fillAmount = slot.FillAmount;
                    btn.SetAllSprite(slot.bean.id);
                    spriteUnActive.spriteName = slot.bean.id + "_b";

                    // The effect shows only at full charge, so 1 shows it and 0.99 hides it.
                    if (slot.FillAmount >= 1f)
                    {
                        psEffect.SetActive(true);
                    }
                    else
                    {
                        psEffect.SetActive(false);
                    }
                }
            }

            public void SetVisible(bool visible)
            {
                gp.SetActiveRecursively(visible);
            }

            /// <summary>
            /// Clears charge and effect but leaves visibility and sprites as they are.
            /// </summary>
            public void Reset()
            {
                fill.fillAmount = 0;
                psEffect.SetActive(false);
            }

            internal delegate void BtnReleaseSkill(int idx);
        }

        GameObject btnDefence;

        SkillButton[] buttons = new SkillButton[2];

        public SkillButtonManager(Transform root)
        {
            // Children are named from 1, so button i finds gameplay_skill_{i + 1}.
            for (int i = 0; i < 2; i++)
            {
                buttons[i] = new SkillButton(
                     root.Find(string.Format("gameplay_skill/gameplay_skill_{0}", i + 1)),
                     i,
                     ReleaseSkill);
            }
        }

        public void Update(PlayerSkills playerSkills)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                // playerSkills.slots needs at least two entries, one per button.
                buttons[i].Update(playerSkills.slots[i]);
            }
        }

        public void OnPageShow()
        {
            if (GameContext.Instance.isQTE || !GameLoop.Instance.isGameStart)
            {
                OnPageClose();
            }
            else
            {
                ShowBtnSkills();
            }
        }

        public void ShowBtnSkills()
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetVisible(true);
            }
            Update(GameContext.Instance.context1.playerSkills);
        }

        public void OnPageClose()
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetVisible(false);
            }
        }

        public void Update()
        {
        }

        public void ReleaseSkill(int idx)
        {
            GameContext.Instance.context1.playerSkills.ReleaseSkill(idx);
        }

        public void Reset()
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Reset();
            }
        }
    }

}
