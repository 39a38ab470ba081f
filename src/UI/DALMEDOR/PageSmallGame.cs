using System;
using Config.Sheet;
using DG.Tweening;
using Game;
using player.Util;
using player.Util.ngui;
using Player;
using brinenor.ui;
using UnityEngine;
using yX.Async;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;
using Util;
using Random = UnityEngine.Random;

namespace UI.DALMEDOR
{
    public class PageSmallGame : AbsFullScreenPage
    {
        private int gameType;

        private DeepSquat deepSquat;
        private Boxing boxing;
        private RopeSkip ropeSkip;
        private Detail detail;

        public bool isGameBegin = false;
        private BalanceManager balanceManager;
        private GameObject iconPause;
        private UILabel lbQteNum;

        /// <summary>
        /// 节奏判定
        /// </summary>
        public enum Result
        {
            Miss,
            Good,
            Perfect,
        }

        public PageSmallGame() : base(UILife.Local, false, "gyplay1panel")
        {
            this.isClearTimeEvent = false;
        }

        public void BeginSound()
        {
            SoundManager.Instance.Play("sfx/fx_bell_start");
        }

        void EndSound()
        {
            SoundManager.Instance.Play("sfx/fx_bell_end");
        }

        protected override void Initiate()
        {
            this.balanceManager = new BalanceManager(panelTrans.Find("gpplay1_balance"));
            this.detail = new Detail(panelTrans.Find("gyplay1_detail"));
            deepSquat = new DeepSquat(panelTrans.Find("gyplay1_gy1"), detail, this);
            boxing = new Boxing(panelTrans.Find("gyplay1_gy2"), detail, this);
            ropeSkip = new RopeSkip(panelTrans.Find("gyplay1_gy3"), detail, this);
            lbQteNum = panelTrans.FindComponent<UILabel>("gyplay1_detail/lb_qte_num");
            iconPause = InitButton("btn_pause", BtnPause).gameObject;
        }

        public void ShowBalance()
        {
            deepSquat.GameEnd();
            boxing.GameEnd();
            ropeSkip.GameEnd();
            balanceManager.Show(gameType, detail.score, detail.totScore);
        }

        void BtnPause()
        {
            PageManager.Instance.GetPage<PageEffect>().smallGame.HideAll();
            PageManager.Instance.Pause(DialogPause.PauseType.InTrain);
        }
        public override void Show(params object[] parms)
        {
            base.Show(parms);

            this.balanceManager.HideAll();
            PageManager.Instance.GetPage<PageEffect>().smallGame.HideAll();
            if (parms.Length > 0)
            {
                this.gameType = (int)parms[0];
            }
            if (!isGameBegin)
            {
                OutCameraManager.Instance.SetGame(gameType);
            }
            if (this.gameType == 0)
            {
                deepSquat.OnPageShow();
                boxing.OnPageClose();
                ropeSkip.OnPageClose();
            }
            else if (this.gameType == 1)
            {
                deepSquat.OnPageClose();
                boxing.OnPageShow();
                ropeSkip.OnPageClose();
            }
            else
            {
                deepSquat.OnPageClose();
                boxing.OnPageClose();
                ropeSkip.OnPageShow();
            }

        }

        public void BeginGame()
        {
            if (isGameBegin)
            {
                return;
            }
            TimeHandler.Instance.Call<PageSmallGame>().Clear();
            isGameBegin = true;
            if (this.gameType == 0)
            {
                deepSquat.StartGame();
            }
            else if (this.gameType == 1)
            {
                boxing.StartGame();
            }
            else
            {
                ropeSkip.StartGame();
            }
        }

        public override void Close()
        {
            base.Close();
            CleanJob();
        }

        public void CleanJob()
        {
            if (this.gameType == 0)
            {
                deepSquat.GameEnd();
            }
            else if (this.gameType == 1)
            {
                boxing.GameEnd();
            }
            else
            {
                ropeSkip.GameEnd();
            }

            TimeHandler.Instance.Call<PageSmallGame>().Clear();
            PageManager.Instance.GetPage<PageEffect>().smallGame.HideAll();
            MainPageContext.Instance.uiPlayerModel.skillAnimator.Idle("idle_fighting");
            MainPageContext.Instance.uiPlayerModel.ClearDummy();
        }

        public void GameEnd()
        {
            this.isGameBegin = false;
            this.iconPause.active = false;
        }

        public class BalanceManager
        {
            Transform gp;

            UILabel lbScore;

            UILabel lbPropAdd1;
            UILabel lbPropAdd2;
            UIWidget btnContinue;
            public BalanceManager(Transform gp)
            {
                this.gp = gp;
                gp.AddButtonScriptInChild("btn_continue", BtnContinue, GameObjectHelper.BtnType.Normal);
                this.btnContinue = gp.FindComponent<UIWidget>("btn_continue/lb");
                this.lbScore = gp.FindComponent<UILabel>("lb_score");
                lbPropAdd1 = gp.FindComponent<UILabel>("lb_prop_add");
                lbPropAdd2 = gp.FindComponent<UILabel>("lb_prop_add2");
            }

            void BtnContinue()
            {
                MainPageContext.Instance.uiPlayerModel.skillAnimator.animatorController.PlayReady();
                HideAll();
                PageManager.Instance.GetPage<PageSmallGame>().Close();
                PageManager.Instance.Show<PageTrain>();
                GameLoop.Instance.Resume();
            }

            public void Show(int gameType, int score, int totScore)
            {
                // 最后计算数值
                int[] sections = ShGym.G.training_section.Split2IntegerArray(',');
                int[] points = (ShGym.G.training_point).Split2IntegerArray(',');
                if (sections.Length != points.Length)
                {
                    Debug.LogError("Excel Gym error!");
                }
                int idx = sections.Length - 1;
                for (int i = 0; i < sections.Length; i++)
                {
                    if (score <= sections[i])
                    {
                        idx = i;
                        break;
                    }
                }
                string name;
                int addVal = points[idx];
                if (score == 0)
                {
                    addVal = 0;
                }
                int max = Database.BFPlayer.MaxOriginAttr;
                if (gameType == 0)
                {
                    name = "STRENGTH";
                    if (Database.BFPlayer.strength + addVal > max)
                    {
                        addVal = max - Database.BFPlayer.strength;
                    }
                    Database.BFPlayer.strength += addVal;
                }
                else if (gameType == 1)
                {
                    name = "SPEED";
                    if (Database.BFPlayer.speed + addVal > max)
                    {
                        addVal = max - Database.BFPlayer.speed;
                    }
                    Database.BFPlayer.speed += addVal;
                }
                else
                {
                    name = "STAMINA";
                    if (Database.BFPlayer.stamina + addVal > max)
                    {
                        addVal = max - Database.BFPlayer.stamina;
                    }
                    Database.BFPlayer.stamina += addVal;
                }
                this.lbScore.text = string.Format("[d0d0d0]{0}:[-] [ffbd00]{1}[-][d0d0d0]/{2}[-]"
                , "SCORE", score, totScore);
                this.lbPropAdd1.text = string.Format("{0}: +{1}", name, addVal);

                int addHealth = score <= 15 ? 1 : 2;
                if (score == 0)
                {
                    addHealth = 0;
                }
                if (Database.BFPlayer.health + addHealth > max)
                {
                    addHealth = max - Database.BFPlayer.health;
                }
                this.lbPropAdd2.text = string.Format("{0}: +{1}", "HEALTH", addHealth);
                Database.BFPlayer.health += addHealth;

                //播放UI动画
                gp.UIShow();
                btnContinue.TweenAlpha(0.3f, 1, 0.5f, UITweener.Style.PingPong, true);
            }

            public void HideAll()
            {
                gp.UIHide();
            }
        }

        class Detail
        {
            UILabel lbGameName;
            UILabel lbScore;
            public int score;
            UISprite icon;
            GameObject iconRopSkip;
            GameObject iconBoxing;
            GameObject iconDeepSquat;

            UISlider sliderPoint;

            public int totScore = 30;

            public Detail(Transform gp)
            {
                this.iconRopSkip = gp.Find("gyplay1_gyplay3_1").gameObject;
                this.iconBoxing = gp.Find("gyplay1_gyplay2_1").gameObject;
                this.iconDeepSquat = gp.Find("gyplay1_1").gameObject;
                lbGameName = gp.FindComponent<UILabel>("lb_game_name");
                sliderPoint = gp.FindComponent<UISlider>("gyplay1_white/gyplay1_white_icon_di");
                lbScore = gp.FindComponent<UILabel>("lb_score");
            }

            public void SetGame(int gameType)
            {
                this.iconDeepSquat.SetActive(false);
                this.iconRopSkip.SetActive(false);
                this.iconBoxing.SetActive(false);
                switch (gameType)
                {
                    case 0:
                        lbGameName.text = "DEEP SQUAT";
                        iconDeepSquat.SetActive(true);
                        this.totScore = ShGym.G.weightlifting_number * 2 ;
                        break;
                    case 1:
                        lbGameName.text = "Boxing";
                        iconBoxing.SetActive(true);
                        this.totScore = ShGym.G.boxing_number * 2;
                        break;
                    case 2:
                        lbGameName.text = "Rope SKIPPING";
                        iconRopSkip.SetActive(true);
                        this.totScore = ShGym.G.rope_number * 2;
                        break;
                }
            }

            public void ResetScore()
            {
                this.score = 0;
                sliderPoint.value = 0;
                this.lbScore.text = string.Format("{0}/{1}", 0, this.totScore);
            }

            public void AddScore(int val)
            {
                this.score = Mathf.Min(this.totScore, score + val);
                sliderPoint.value = this.score * 1f / this.totScore;
                this.lbScore.text = string.Format("{0}/{1}", this.score, this.totScore);
            }
        }

        class DeepSquat : BaseProject
        {
            UISlider slider;
            UISlider sliderEachTime;
            string animPrepare = "deep_squat_fail_loop";
            string animSuccess = "deep_squat_success";
            int curLiftTime;
            int totLiftTime;
            ITimeEvent dampEvent;
            ITimeEvent liftEvent;
            AnimatorController animatorController;
            bool isBeginOneLift;

            CoroutineTask scheduleNextLift;

            public DeepSquat(Transform gp, Detail detail, PageSmallGame page) : base(gp, detail, page)
            {
                slider = gp.FindComponent<UISlider>("slider_progress_bg");
                sliderEachTime = gp.FindComponent<UISlider>("slider_time_bg");
                gp.AddButtonScriptInChild("btn_click", BtnClick, GameObjectHelper.BtnType.None);
                animatorController = MainPageContext.Instance.uiPlayerModel.skillAnimator.animatorController;
            }


            void BtnClick()
            {
                if (curLiftTime > totLiftTime || !isBeginOneLift)
                {
                    return;
                }
                slider.value += (float)ShGym.G.weightlifting_increase;
                if (slider.value >= 1)
                {
                    //杠铃已举到最高点，结束段落
                    EndOneLift();
                }


            }

            public override void StartGame()
            {
                detail.SetGame(0);
                base.StartGame();
                isBeginOneLift = false;
                animatorController.Play(animPrepare);
                curLiftTime = 0;
                totLiftTime = ShGym.G.weightlifting_number;
                dampEvent = TimeHandler.Instance.Call<PageSmallGame>().Schedule((float)ShGym.G.weightlifting_reduce_frequency, -1, null, (time, i) =>
               {
                   //按照时间间隔，将当前值减少
                   this.slider.value = Mathf.Max(0, slider.value - (float)ShGym.G.weightlifting_reduce);
               }, null);
                BeginOneLift();
            }



            protected override int GetQteMaxNum()
            {
                return ShGym.G.weightlifting_number;
            }

            void BeginOneLift()
            {
                isBeginOneLift = true;
                animatorController.CrossFade(animPrepare, 0.15f);
                if (liftEvent != null)
                {
                    liftEvent.Cancel();
                }
                curLiftTime++;
                if (curLiftTime > totLiftTime)
                {
                    GameEnd();
                    page.ShowBalance();
                    return;
                }

                page.BeginSound();

                this.page.lbQteNum.text = string.Format("{0}/{1}", curLiftTime, GetQteMaxNum());
                this.slider.value = 0;
                this.sliderEachTime.value = 0;
                //这里sliderEachTime用到帧更新的原因是，每帧都要改变进度，不只是间隔一段时间才变一次。
                this.liftEvent = TimeHandler.Instance.Call<PageSmallGame>().ScheduleOnFrameUpdate(time =>
                {
                    this.sliderEachTime.value = (float)(time / ShGym.G.weightlifting_time);
                    if (time >= ShGym.G.weightlifting_time)
                    {
                        //时间起来到了，结束段落
                        this.liftEvent.Cancel();
                        page.EndSound();
                        EndOneLift();
                    }
                });
            }

            void EndOneLift()
            {
                if (liftEvent != null)
                {
                    liftEvent.Cancel();
                }
                isBeginOneLift = false;
                PageEffect.SmallGame smallGameEffect = PageManager.Instance.GetPage<PageEffect>().smallGame;
                if (slider.value >= 1)
                {
                    smallGameEffect.Perfect();
                    detail.AddScore(2);
                    animatorController.CrossFade(animSuccess, 0.15f);
                }
                else if(slider.value >= 0.7f)
                {
                    smallGameEffect.Good();
                    detail.AddScore(1);
                    animatorController.CrossFade(animSuccess, 0.15f);
                }
                else
                {
                    smallGameEffect.Miss();
                }

                slider.value = 0;
                sliderEachTime.value = 0;
                scheduleNextLift = Handler.Instance.ExecDelay(1.2f, () =>
                {
                    BeginOneLift();
                });
            }


            public void GameEnd()
            {
                if (dampEvent != null)
                {
                    dampEvent.Cancel();
                }

                if (liftEvent != null)
                {
                    liftEvent.Cancel();
                }

                if (scheduleNextLift != null)
                {
                    scheduleNextLift.Stop();
                }
                base.OnPageClose();
                this.page.GameEnd();
            }
        }

        class Boxing : BaseProject
        {

            private ITimeEvent timeEvent;
            private ITimeEvent sandBagShakeDamp;
            private FallItem[] fallItems = new FallItem[4];

            private static TweenRotation tween;
            Vector2 leftPos;
            Vector2 rightPos;

            int curQteIdx = 0;
            public Boxing(Transform gp, Detail detail, PageSmallGame page) : base(gp, detail, page)
            {
                leftPos = gp.FindComponent<UIAnchor>("icon_left").relativeOffset;
                rightPos = gp.FindComponent<UIAnchor>("icon_right").relativeOffset;
                float targetY = gp.FindComponent<UIAnchor>("icon_left").relativeOffset.y;
                for (int i = 0; i < 2; i++)
                {
                    fallItems[i] = new FallItem(gp, string.Format("item_left{0}", i), 0, targetY, leftPos, rightPos);
                }
                for (int i = 2; i < 4; i++)
                {
                    fallItems[i] = new FallItem(gp, string.Format("item_right{0}", i - 2), 1, targetY, leftPos, rightPos);
                }

                AddTweenSandBag();

                gp.AddButtonScriptInChild("left_screen", BtnLeft, GameObjectHelper.BtnType.None);
                gp.AddButtonScriptInChild("right_screen", BtnRight, GameObjectHelper.BtnType.None);
            }

            void AddTweenSandBag()
            {
                tween = MainPageContext.Instance.sandBag.gameObject.GetComponentOrNew<TweenRotation>();
                tween.from = new Vector3(0, 0, 7);
                tween.to = new Vector3(0, 0, -7);
                tween.style = UITweener.Style.PingPong;
                tween.enabled = true;
                tween.Play();
            }

            void BtnLeft()
            {
                if (page.isGameBegin)
                {
                    Check(0);
                }
            }

            void BtnRight()
            {
                if (page.isGameBegin)
                {
                    Check(1);
                }
            }

            void Check(int dir)
            {
                Result result = Result.Miss;
                FallItem hitItem = null;
                bool valid = false;
                for (int i = 0; i < fallItems.Length; i++)
                {
                    FallItem item = fallItems[i];
                    if (item.isFalling && item.dir == dir)
                    {
                        valid = true;
                        if (item.GetResult() != Result.Miss)
                        {
                            result = item.GetResult();
                            item.Stop();
                            hitItem = item;
                            break;
                        }

                    }
                }
                if (!valid)
                {
                    return;
                }
                PageEffect.SmallGame smallGameEffect = PageManager.Instance.GetPage<PageEffect>().smallGame;
                Vector2 pos;
                if (dir == 0)
                {
                    pos = leftPos;
                }
                else
                {
                    pos = rightPos;
                }
                Vector2 toPos = pos + new Vector2(0, 0.3f);
                if (result == Result.Good)
                {

                    smallGameEffect.Good(pos, toPos);
                    detail.AddScore(1);
                    this.DoAnimation(hitItem.sprite.spriteName);
                    SoundManager.Instance.Play("sfx/fx_hit_light");

                }
                else if (result == Result.Perfect)
                {
                    smallGameEffect.Perfect(pos, toPos);
                    detail.AddScore(2);
                    
                    SoundManager.Instance.Play("sfx/fx_hit_heavy");
                    this.DoAnimation(hitItem.sprite.spriteName);
                }
                else
                {
                    smallGameEffect.Miss(pos, toPos);
                }
            }

            void StartShake()
            {
                tween.from = new Vector3(0, 0, 7);
                tween.to = new Vector3(0, 0, -7);
                tween.duration = 1f;
                tween.PlayForward();
            }

            void DoAnimation(string spriteName)
            {
                Player.SkillAnimator anim = MainPageContext.Instance.uiPlayerModel.skillAnimator;
                this.StartShake();
                OutCameraManager.Instance.particleSandbag.Play();
                if (spriteName == "gyplay2_2")
                {
                    anim.DoActions("attack_jab_left");
                }
                else if (spriteName == "gyplay2_3")
                {
                    anim.DoActions("attack_hook_left");
                }
                else if (spriteName == "gyplay2_4")
                {
                    anim.DoActions("attack_hook_right");
                }
            }

            public override void StartGame()
            {
                detail.SetGame(1);
                base.StartGame();
                for (int i = 0; i < fallItems.Length; i++)
                {
                    fallItems[i].Stop();
                }

                this.curQteIdx = 0;
                timeEvent = TimeHandler.Instance.Call<PageSmallGame>().Schedule((float)ShGym.G.boxing_time, ShGym.G.boxing_number, FallOne, null, () =>
                {
                    GameEnd();
                    //播放game结果
                    page.ShowBalance();
                });

                float minOffset = 0.02f;
                tween.from = tween.to = Vector3.zero;
                sandBagShakeDamp = TimeHandler.Instance.Call<PageSmallGame>().Schedule(0.015f, -1, (time, totTime) =>
                {
                    tween.from.z = Mathf.Max(tween.from.z - minOffset, 0f);
                    tween.to.z = Mathf.Min(tween.to.z + minOffset, 0f);
                }, null, null);
            }

            protected override int GetQteMaxNum()
            {
                return ShGym.G.boxing_number;
            }

            public void FallOne(int curTime, int totTime)
            {
                int idx;
                while (true)
                {
                    idx = Random.RandomRange(0, fallItems.Length);
                    if (!fallItems[idx].isFalling)
                    {
                        fallItems[idx].Fall();
                        this.curQteIdx++;
                        this.page.lbQteNum.text = string.Format("{0}/{1}", curQteIdx, GetQteMaxNum());
                        break;
                    }
                }
            }

            public void GameEnd()
            {
                if (timeEvent != null)
                {
                    timeEvent.Cancel();
                }

                if (sandBagShakeDamp != null)
                {
                    sandBagShakeDamp.Cancel();
                }

                for (int i = 0; i < fallItems.Length; i++)
                {
                    fallItems[i].Stop();
                }

                this.page.GameEnd();
                base.OnPageClose();
            }

            class FallItem
            {
                public UISprite sprite;
                UIAnchor anchor;
                float beginOffsetY = 1.1f;
                float endOffsetY = 0.08f;
                public int dir;
                public bool isFalling;
                float step;
                float targetY;
                ITimeEvent timeEvent;
                Vector2 leftFrom;
                Vector2 rightFrom;

                public FallItem(Transform gp, string name, int dir, float targetY, Vector2 leftFrom, Vector2 rightFrom)
                {
                    this.targetY = targetY;
                    this.leftFrom = leftFrom;
                    this.rightFrom = rightFrom;
                    sprite = gp.FindComponent<UISprite>(name);
                    anchor = sprite.GetComponent<UIAnchor>();
                    anchor.enabled = true;
                    anchor.runOnlyOnce = false;
                    step = (beginOffsetY - endOffsetY) / (float)ShGym.G.boxing_time;
                    this.dir = dir;
                    sprite.gameObject.active = false;
                    Stop();
                }

                public void Fall()
                {
                    sprite.gameObject.active = true;
                    isFalling = true;
                    float eachDuration = 0.02f;
                    anchor.relativeOffset.y = beginOffsetY;
                    anchor.RePosition(anchor.relativeOffset.x, beginOffsetY);
                    timeEvent = TimeHandler.Instance.Call<PageSmallGame>().Schedule(eachDuration, (int)(ShGym.G.boxing_time / eachDuration), (time, totTime) =>
                    {
                        anchor.relativeOffset.y -= this.step * eachDuration;
                    }, null, Finished);
                }

                public void Stop()
                {
                    if (timeEvent != null)
                    {
                        timeEvent.Cancel();
                    }
                    isFalling = false;
                    sprite.gameObject.active = false;
                }


                void Finished()
                {
                    Stop();
                    isFalling = false;
                    if (dir == 0)
                    {
                        PageManager.Instance.GetPage<PageEffect>().smallGame.Miss(leftFrom, leftFrom + new Vector2(0, 0.3f));
                    }
                    else
                    {
                        PageManager.Instance.GetPage<PageEffect>().smallGame.Miss(rightFrom, rightFrom + new Vector2(0, 0.3f));
                    }
                }

                public Result GetResult()
                {
                    float distance = Mathf.Abs(anchor.relativeOffset.y - targetY);
                    if (distance <= 0.02f)
                    {
                        return Result.Perfect;
                    }
                    else if (distance <= 0.06)
                    {
                        return Result.Good;
                    }
                    else
                    {
                        return Result.Miss;
                    }
                }
            }
        }

        class RopeSkip : BaseProject
        {
            const float beginVal = 1f;
            private UIStretch fill;
            ITimeEvent dampingEvent;
            private int curCount;

            CoroutineTask coroutineTask;

            UIAnchor anchor;

            public RopeSkip(Transform gp, Detail detail, PageSmallGame page) : base(gp, detail, page)
            {
                gp.FindComponent<UIStretch>("gyplay1_gyplay3_2").Resize((float)ShGym.G.rope_inner, (float)ShGym.G.rope_inner);
                gp.FindComponent<UIStretch>("gyplay1_circular_outter").Resize((float)ShGym.G.rope_outer, (float)ShGym.G.rope_outer);
                fill = gp.FindComponent<UIStretch>("gyplay1_circular_fill");
                fill.runOnlyOnce = false;
                fill.enabled = true;
                anchor = gp.GetComponent<UIAnchor>();
                gp.AddButtonScriptInChild("gyplay1_gyplay3_2", BtnClick, GameObjectHelper.BtnType.Normal);

                anchor.enabled = true;
                anchor.runOnlyOnce = false;
            }

            void BtnClick()
            {
                EndOneQte(fill.relativeSize.x);
            }

            public override void StartGame()
            {
                this.detail.SetGame(2);
                base.StartGame();
                curCount = 0;
                gp.UIHide();
                BeginOneQte();
            }

            protected override int GetQteMaxNum()
            {
                return ShGym.G.rope_number;
            }

            void BeginOneQte()
            {
                if (curCount >= ShGym.G.rope_number)
                {
                    GameEnd();
                    //播放game结果
                    page.ShowBalance();
                    return;
                }
                curCount++;
                this.page.lbQteNum.text = string.Format("{0}/{1}", curCount, GetQteMaxNum());

                this.coroutineTask = Handler.Instance.ExecDelay(0.8f, () =>
                {
                    this.page.BeginSound();
                    SoundManager.Instance.PlayLoop("sfx/fx_rope");
                    float x = Random.Range(GlobalConfig.Instance.groundQtePosRangeX.x, GlobalConfig.Instance.groundQtePosRangeX.y);
                    float y = Random.Range(GlobalConfig.Instance.groundQtePosRangeY.x, GlobalConfig.Instance.groundQtePosRangeY.y);
                    anchor.RePosition(x, y);
                    gp.UIShow();
                    MainPageContext.Instance.uiPlayerModel.skillAnimator.animatorController.CrossFade("Jump_rope_success", 0.15f);
                    fill.TweenStretchScale(new Vector2(1, 1), Vector2.zero, (float)ShGym.G.rope_reduce, UITweener.Style.Once, false, () =>
                    {
                        EndOneQte(-1);
                    });
                });

            }

            private void EndOneQte(float endValue)
            {
                if (this.dampingEvent != null)
                {
                    this.dampingEvent.Cancel();
                }
                gp.UIHide();
                PageEffect.SmallGame smallGameEffect = PageManager.Instance.GetPage<PageEffect>().smallGame;
                if (endValue >= ShGym.G.rope_inner && endValue <= ShGym.G.rope_outer)
                {
                    this.detail.AddScore(2);
                    smallGameEffect.Perfect();
                }
                else
                {
                    smallGameEffect.Miss();
                }

                BeginOneQte();
            }

            public void GameEnd()
            {
                MainPageContext.Instance.uiPlayerModel.skillAnimator.Idle("idle_fighting");
                if (this.coroutineTask != null)
                {
                    this.coroutineTask.Stop();
                }
                this.page.GameEnd();
                SoundManager.Instance.StopLoop();
                base.OnPageClose();
            }
        }

        abstract class BaseProject : IWidget
        {
            protected Detail detail;
            protected Transform gp;
            protected PageSmallGame page;
            private IWidget widgetImplementation;
            public BaseProject(Transform gp, Detail detail, PageSmallGame page)
            {
                this.gp = gp;
                this.detail = detail;
                this.page = page;
            }

            public void OnPageShow()
            {
                this.gp.UIShow();
            }

            public void OnPageClose()
            {
                this.gp.UIHide();
            }

            protected abstract int GetQteMaxNum();

            public void Update()
            {

            }

            public virtual void StartGame()
            {
                this.detail.ResetScore();
                page.lbQteNum.text = string.Format("{0}/{1}", 0, GetQteMaxNum());
            }
        }
    }
}
