/*
 * Global overlay page whose Initiate builds five effect widgets from named child objects and keeps
 * them in public fields, so game code can trigger them directly. Each widget looks up its anchors,
 * labels or particle systems once in its constructor. After that it plays tweens, label pops or
 * particles on request. Four of the widgets hide their elements in OnPageShow, so nothing left
 * from an earlier showing stays visible. Damage numbers come from a fixed queue of labels reused
 * in rotation, and their start point is the target's world position converted to a fraction of the
 * screen.
 */
using System.Collections.Generic;
using brinenor.ui;
using UI.DALMEDOR;
using UnityEngine;
using player.Util.ngui;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
    public class PageEffect : AbsAnchorPage
    {
        public GamePlay gamePlay;
        public SmallGame smallGame;
        public Consume consume;
        public Train train;
        public CoinEffect coinEffect;

        public PageEffect()
            : base(UILife.Global, "effectpanel")
        {
        }

        /// <summary>
        /// GamePlay receives the whole panel because it resolves its own gp_gameplay/... paths. The
        /// other four widgets each receive their own child group, found by name.
        /// </summary>
        protected override void Initiate()
        {
            gamePlay = RegisterWidget(new GamePlay(panelTrans));
            smallGame = RegisterWidget(new SmallGame(panelTrans.Find("gp_smallgame")));
            consume = RegisterWidget(new Consume(panelTrans.Find("gp_consume")));
            train = RegisterWidget(new Train(panelTrans.Find("gp_page_train")));
            coinEffect = RegisterWidget(new CoinEffect(panelTrans.Find("coin_effect")));
        }

        /// <summary>
        /// Plays the gold or silver coin particles. It has nothing to do on page show or close.
        /// </summary>
        public class CoinEffect : IWidget
        {
            private ParticleSystem silver;
            private ParticleSystem gold;

            public CoinEffect(Transform gp)
            {
                silver = gp.FindComponent<ParticleSystem>("Eff_silver");
                gold = gp.FindComponent<ParticleSystem>("Eff_gold");
            }

            public void Gold()
            {
                // Makes the particle object visible before playing it. Nothing in this class hides
                // it again.
                GameObjectHelper.UIShow(gold.gameObject);
                gold.Play();
            }

            public void Siliver()
            {
                GameObjectHelper.UIShow(silver.gameObject);
                silver.Play();
            }

            public void OnPageShow()
            {
            }

            public void OnPageClose()
            {
            }

            public void Update()
            {
            }
        }

        /// <summary>
        /// Pops miss, good or perfect labels and plays a matching sound. Each rating has its own
        /// pool of four anchors managed by a PopupLabelManager.
        /// </summary>
        public class SmallGame : IWidget
        {
            private Transform gp;
            private Util.ITimeEvent timeEvent;

            public SmallGame(Transform gp)
            {
                this.gp = gp;
                // The pools are built after gp is stored because New reads gp.
                miss = New("gyplay1_miss");
                good = New("gyplay1_good");
                perfect = New("gyplay1_perfect");
            }

            private PopupLabelManager perfect;
            private PopupLabelManager good;
            private PopupLabelManager miss;

            /// <summary>
            /// Collects the anchors named prefix plus 0 to 3, for example gyplay1_good0 to
            /// gyplay1_good3. It hands them to the manager together with the points (0.5,0.5) and
            /// (0.5,0.8) and the value 1f.
            /// </summary>
            private PopupLabelManager New(string prefix)
            {
                var items = new UIAnchor[4];
                for (int i = 0; i < 4; i++)
                {
                    items[i] = gp.FindComponent<UIAnchor>(string.Format("{0}{1}", prefix, i));
                }

                return new PopupLabelManager(
                    new Vector2(0.5f, 0.5f),
                    new Vector2(0.5f, 0.8f),
                    1f,
                    items);
            }

            public void HideAll()
            {
                miss.HideAll();
                good.HideAll();
                perfect.HideAll();
            }

            /// <summary>
            /// The overloads that take from and to place the popup on any path. The parameterless
            /// ones use the fixed path (0.5,0.5) to (0.5,0.8).
            /// </summary>
            public void Perfect(Vector2 from, Vector2 to)
            {
                Fly(perfect, from, to);
                SoundManager.Instance.Play("sfx/v_perfect");
            }

            public void Perfect()
            {
                Fly(perfect, new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.8f));
                SoundManager.Instance.Play("sfx/v_perfect");
            }

            public void Good(Vector2 from, Vector2 to)
            {
                Fly(good, from, to);
                SoundManager.Instance.Play("sfx/v_good");
            }

            public void Good()
            {
                Fly(good, new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.8f));
                SoundManager.Instance.Play("sfx/v_good");
            }

            public void Miss(Vector2 from, Vector2 to)
            {
                SoundManager.Instance.Play("sfx/fx_miss");
                Fly(miss, from, to);
            }

            public void Miss()
            {
                SoundManager.Instance.Play("sfx/fx_miss");
                Fly(miss, new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.8f));
            }

            /// <summary>
            /// Cancels timeEvent if one is set, then pops a label from the chosen pool along from
            /// to to, passing 1f.
            /// </summary>
            private void Fly(PopupLabelManager manager, Vector2 from, Vector2 to)
            {
                if (timeEvent != null)
                {
                    timeEvent.Cancel();
                }
                manager.Pop(from, to, 1f);
            }

            /// <summary>
            /// Clears all three pools so earlier popups are not visible when the page appears.
            /// </summary>
            public void OnPageShow()
            {
                HideAll();
            }

            public void OnPageClose()
            {
            }

            public void Update()
            {
            }
        }

        /// <summary>
        /// Combat feedback: floating damage numbers, clinch rating labels, and hit particles on the
        /// player or enemy side.
        /// </summary>
        public class GamePlay : IWidget
        {
            public GamePlay(Transform panel)
            {
                anchorEnemyHit = panel.FindComponent<UIAnchor>("gp_gameplay/enemy_hit_effect");
                anchorPlayerHit = panel.FindComponent<UIAnchor>("gp_gameplay/player_hit_effect");
                // Every particle system under each hit anchor is collected, so a single hit plays
                // them all together.
                playerPS = anchorPlayerHit.GetComponentsInChildren<ParticleSystem>();
                enemyPS = anchorEnemyHit.GetComponentsInChildren<ParticleSystem>();
                lbClinchGood = panel.FindComponent<UILabel>("gp_gameplay/lb_clinch_good");
                lbClinchMiss = panel.FindComponent<UILabel>("gp_gameplay/lb_clinch_miss");
                lbClinchPerfect = panel.FindComponent<UILabel>("gp_gameplay/lb_clinch_perfect");
                // Collects lb_damage0, lb_damage1 and so on, stopping at the first index that
                // returns null or after 10. The pool size is therefore the number of consecutive
                // labels: lb_damage0 to lb_damage5 gives six.
                for (int i = 0; i < 10; i++)
                {
                    var label = panel.FindComponent<UILabel>(string.Format("gp_gameplay/lb_damage{0}", i));
                    if (label == null)
                    {
                        break;
                    }

                    lbDamages.Enqueue(label);
                }

                // The lb_miss labels are gathered the same way. In this class they are only
                // hidden, in OnPageShow.
                for (int i = 0; i < 10; i++)
                {
                    var label = panel.FindComponent<UILabel>(string.Format("gp_gameplay/lb_miss{0}", i));
                    if (label == null)
                    {
                        break;
                    }

                    lbMiss.Enqueue(label);
                }
            }

            public void ClinchMiss()
            {
                ClinchResult(lbClinchMiss);
                SoundManager.Instance.Play("sfx/fx_miss");
            }

            public void ClinchGood()
            {
                ClinchResult(lbClinchGood);
                SoundManager.Instance.Play("sfx/v_good");
            }

            public void ClinchPerfect()
            {
                ClinchResult(lbClinchPerfect);
                SoundManager.Instance.Play("sfx/v_perfect");
            }

            /// <summary>
            /// All three clinch results float from (0.5,0.3) up to (0.5,0.45) over 0.8 seconds
            /// through the label's UIAnchor.
            /// </summary>
            private void ClinchResult(UILabel lbResult)
            {
                var from = new Vector2(0.5f, 0.3f);
                var to = from + new Vector2(0, 0.15f);
                lbResult.GetComponent<UIAnchor>().AnchorTween(from, to, 0.8f);
            }

            private Queue<UILabel> lbDamages = new Queue<UILabel>();
            private Queue<UILabel> lbMiss = new Queue<UILabel>();
            private UILabel lbClinchGood;
            private UILabel lbClinchMiss;
            private UILabel lbClinchPerfect;
            private UIAnchor anchorPlayerHit;
            private UIAnchor anchorEnemyHit;
            private ParticleSystem[] playerPS;
            private ParticleSystem[] enemyPS;

            /// <summary>
            /// The label is taken from the front of the queue and put back at the end in the same
            /// call, so labels are reused in rotation. With six labels, the seventh hit reuses the
            /// first one even if its tween is still running. If no lb_damage labels were found,
            /// Dequeue throws because the queue is empty.
            /// </summary>
            public void Damage(int damage, Transform target, bool isPlayer, bool isDoubleHarm)
            {
                var lbDamage = lbDamages.Dequeue();
                lbDamage.text = damage.ToString();
                lbDamage.gameObject.active = true;

                if (isPlayer)
                {
                    lbDamage.color = GlobalConfig.Instance.colorPlayerDamage;
                }
                else
                {
                    lbDamage.color = GlobalConfig.Instance.colorEnemyDamage;
                }

                // The target's pixel position is divided by the screen size to get a 0..1
                // fraction. For example, x 540 on a 1080-wide screen gives 0.5.
                var screenPoint = Camera.main.WorldToScreenPoint(target.position);

                var from = new Vector2(screenPoint.x / Screen.width, screenPoint.y / Screen.height);
                // Player numbers start 0.1 to the left of the target and enemy numbers 0.1 to the
                // right, so the two sides begin apart.
                if (isPlayer)
                {
                    from.x -= 0.1f;
                }
                else
                {
                    from.x += 0.1f;
                }
                // The straight end point lies 0.1 to the right for both sides. A Bezier built from
                // GlobalConfig offsets is then set on the same tween.
                var to = from + new Vector2(0.1f, 0f);

                var duration = GlobalConfig.Instance.damageDuration;
                var tween = lbDamage.GetComponent<UIAnchor>().AnchorTween(from, to, duration);
                tween.SetEase(GlobalConfig.Instance.damageEase);
                // side flips the sign of the x offsets for the player. With p1Offset.x = 0.05, the
                // player's control point sits at from.x - 0.05 and the enemy's at from.x + 0.05.
                // The y offsets are the same for both sides.
                var side = isPlayer ? -1 : 1;
                tween.SetBezier(new Vector3(from.x, from.y, 0),
                    new Vector3(from.x + GlobalConfig.Instance.p1Offset.x * side,
                        from.y + GlobalConfig.Instance.p1Offset.y, 0),
                    new Vector3(from.x + GlobalConfig.Instance.p3Offset.x * side,
                        from.y + GlobalConfig.Instance.p3Offset.y, 0));

                // The label's stretch grows from 70% to full size over the same duration as the
                // move, shaped by damageCurve. With damageScale 1 it goes from (0.07,0.042) to
                // (0.1,0.06).
                var scale = new Vector2(0.1f, 0.06f) * GlobalConfig.Instance.damageScale;
                var tweenStretch = lbDamage.GetComponent<UIStretch>()
                    .TweenStretchScale(scale*0.7f, scale, duration, UITweener.Style.Once);
                tweenStretch.animationCurve = GlobalConfig.Instance.damageCurve;

                lbDamages.Enqueue(lbDamage);

                // Set on every call because labels are reused, and an earlier double hit may have
                // left the x2 marker on.
                lbDamage.transform.Find("x2").SetActive(isDoubleHarm);

                PlayDamageParticle(target, isPlayer);
            }

            /// <summary>
            /// Moves the matching hit anchor to the target's screen fraction, shows it, and plays
            /// every particle system under it.
            /// </summary>
            private void PlayDamageParticle(Transform target, bool isPlayer)
            {
                var screenPoint = Camera.main.WorldToScreenPoint(target.position);
                var viewportPos = new Vector2(screenPoint.x / Screen.width, screenPoint.y / Screen.height);
                if (isPlayer)
                {
                    anchorPlayerHit.RePosition(viewportPos);
                    anchorPlayerHit.transform.UIShow();
                    foreach (ParticleSystem ps in playerPS)
                    {
                        ps.Play();
                    }
                }
                else
                {
                    anchorEnemyHit.RePosition(viewportPos);
                    anchorEnemyHit.transform.UIShow();
                    foreach (ParticleSystem ps in enemyPS)
                    {
                        ps.Play();
                    }
                }
            }

            /// <summary>
            /// Clinch labels are switched off and all pooled labels are hidden. Damage turns a
            /// damage label back on through active = true.
            /// </summary>
            public void OnPageShow()
            {
                lbClinchMiss.active = lbClinchPerfect.active = lbClinchGood.active = false;
                foreach (var lb in lbDamages)
                {
                    lb.gameObject.UIHide();
                }

                foreach (var lb in lbMiss)
                {
                    lb.gameObject.UIHide();
                }
            }

            public void OnPageClose()
            {
            }

            public void Update()
            {
            }
        }

        /// <summary>
        /// Shows resource changes for gold, silver and energy, each as an icon anchor with a child
        /// label.
        /// </summary>
        public class Consume : IWidget
        {
            private UILabel lbNumGold;
            private UILabel lbNumSilver;
            private UILabel lbNumEnergy;
            private UIAnchor anchorGold;
            private UIAnchor anchorSilver;
            private UIAnchor anchorEnergy;

            public Consume(Transform gp)
            {
                anchorGold = gp.FindComponent<UIAnchor>("icon_gold");
                anchorSilver = gp.FindComponent<UIAnchor>("icon_silver");
                anchorEnergy = gp.FindComponent<UIAnchor>("icon_energy");
                lbNumGold = anchorGold.GetComponentInChildren<UILabel>();
                lbNumSilver = anchorSilver.GetComponentInChildren<UILabel>();
                lbNumEnergy = anchorEnergy.GetComponentInChildren<UILabel>();
            }

            /// <summary>
            /// A positive value gets a leading +: 5 shows "+5", -3 shows "-3" and 0 shows "0".
            /// Gains tween the icon up from y -0.2 to -0.04 over 0.8 seconds. Losses, including
            /// zero, run the same path downward.
            /// </summary>
            public void ChangeGold(int num)
            {
                lbNumGold.text = string.Format("{0}{1}", num > 0 ? "+" : string.Empty, num);
                var from = new Vector2(0.456f, -0.2f);
                var to = new Vector2(0.456f, -0.04f);
                if (num > 0)
                {
                    anchorGold.AnchorTween(from, to, 0.8f);
                }
                else
                {
                    anchorGold.AnchorTween(to, from, 0.8f);
                }
            }

            /// <summary>
            /// Same as ChangeGold, in the column at x 0.282.
            /// </summary>
            public void ChangeSilver(int num)
            {
                lbNumSilver.text = string.Format("{0}{1}", num > 0 ? "+" : string.Empty, num);
                var from = new Vector2(0.282f, -0.2f);
                var to = new Vector2(0.282f, -0.04f);
                if (num > 0)
                {
                    anchorSilver.AnchorTween(from, to, 0.8f);
                }
                else
                {
                    anchorSilver.AnchorTween(to, from, 0.8f);
                }
            }

            /// <summary>
            /// Same as ChangeGold, in the column at x 0.104.
            /// </summary>
            public void ChangeEnergy(int num)
            {
                lbNumEnergy.text = string.Format("{0}{1}", num > 0 ? "+" : string.Empty, num);
                var from = new Vector2(0.104f, -0.2f);
                var to = new Vector2(0.104f, -0.04f);
                if (num > 0)
                {
                    anchorEnergy.AnchorTween(from, to, 0.8f);
                }
                else
                {
                    anchorEnergy.AnchorTween(to, from, 0.8f);
                }
            }

            /// <summary>
            /// All three icons are hidden each time the page shows.
            /// </summary>
            public void OnPageShow()
            {
                anchorEnergy.gameObject.UIHide();
                anchorGold.gameObject.UIHide();
                anchorSilver.gameObject.UIHide();
            }

            public void OnPageClose()
            {
            }

            public void Update()
            {
            }
        }

        /// <summary>
        /// Pops text for four training stats, each with its own pool of three anchors.
        /// </summary>
        public class Train : IWidget
        {
            private PopupLabelManager strength;
            private PopupLabelManager speed;
            private PopupLabelManager stamina;
            private PopupLabelManager health;

            public Train(Transform gp)
            {
                // The rows sit at y -0.054, -0.16, -0.26 and -0.36, all at x 0.07. Each popup
                // rises by distance, so strength runs from -0.054 to 0.046.
                float distance = 0.1f;
                strength = Add("lb_strength_add", gp,
                    new Vector2(0.07f, -0.054f),
                    new Vector2(0.07f, -0.054f + distance));
                speed = Add("lb_speed_add", gp,
                    new Vector2(0.07f, -0.16f),
                    new Vector2(0.07f, -0.16f + distance));
                stamina = Add("lb_stamina_add", gp,
                    new Vector2(0.07f, -0.26f),
                    new Vector2(0.07f, -0.26f + distance));
                health = Add("lb_health_add", gp,
                    new Vector2(0.07f, -0.36f),
                    new Vector2(0.07f, -0.36f + distance));
            }

            /// <summary>
            /// Gathers the anchors name0 to name2, for example lb_speed_add0 to lb_speed_add2. It
            /// gives them to the manager with this row's from, to and 0.8.
            /// </summary>
            private PopupLabelManager Add(string name, Transform gp, Vector2 from, Vector2 to)
            {
                var items = new UIAnchor[3];
                for (int i = 0; i < 3; i++)
                {
                    items[i] = gp.FindComponent<UIAnchor>(string.Format("{0}{1}", name, i));
                }

                return new PopupLabelManager(
                    from,
                    to,
                    0.8f,
                    items);
            }


            /// <summary>
            /// Only the text is passed here. The row's positions and 0.8 were handed to the manager
            /// in Add.
            /// </summary>
            public void PopStrength(string text)
            {
                strength.PopText(text);
            }

            public void PopSpeed(string text)
            {
                speed.PopText(text);
            }

            public void PopStamina(string text)
            {
                stamina.PopText(text);
            }

            public void PopHealth(string text)
            {
                health.PopText(text);
            }

            /// <summary>
            /// Hides all four pools when the page shows.
            /// </summary>
            public void OnPageShow()
            {
                strength.HideAll();
                health.HideAll();
                speed.HideAll();
                stamina.HideAll();
            }

            public void OnPageClose()
            {
            }

            public void Update()
            {
            }
        }
    }
}
