/*
 * Shows the career ladder for the currently chosen chapter: a scrolling table of ranked records,
 * the player's own rank, the chapter name and a button whose action depends on where the page was
 * opened from. Show reads the mode from its first parameter, sets the button text, and moves the
 * board anchor between its designed offset and a centered offset used after a match. The Billboard
 * widget fills up to 21 prebuilt rows from Database.BFCareer.GetRank on page show and hides unused
 * rows. One frame later it refreshes the filled rows and resets the scroll view. Each RecordGroup
 * formats one row, highlighting the player's own entry and showing chapter rewards for the top
 * three.
 */
using UnityEngine;
using yX;
using jalriNor.Unity.GameObjects;
using player.Util.ngui;
using player.Util;
using System.Collections.Generic;
using System.Linq;

using brinenor.ui;
using brinenor.scene;

using jalriNor.Unity;
using GameDataHelper = Database.GameDataHelper;

namespace UI.DALMEDOR
{
    public class PageLadder : AbsFullScreenPage {
        public PageLadder() : base(UILife.Global, true, "leaderboardpanel") {}

        private Transform gpNext;
        private Transform gpRestart;
        private Transform bgMusk;

        /// <summary>
        /// FromCareer returns to the previous page; FromBalance follows a match and leads to the
        /// Main scene.
        /// </summary>
        public enum PageLadderShowMode {
            FromCareer,
            FromBalance
        }

        private PageLadderShowMode mode = PageLadderShowMode.FromCareer;

        protected override void Initiate() {
            InitButton("leaderboard_right/leaderboard_red/leaderboard_redbutton2", BtnNext);
            RegisterWidget(new Billboard(panelTrans.Find("leaderboard_left/scrollview_di/Scroll View")));
            
            lbTitle = panelTrans.FindComponent<UILabel>("leaderboard_right/leaderboard_m");

            gpRestart = panelTrans.Find("leaderboard_right/leaderboard_restart");
            gpNext = panelTrans.Find("leaderboard_right/leaderboard_red");
            lbRank = panelTrans.FindComponent<UILabel>("leaderboard_right/leaderboard_00");
            lbNextOrOK = panelTrans.FindComponent<UILabel>("leaderboard_right/leaderboard_red/leaderboard_next");
            bgMusk = panelTrans.Find("bg");

            anchorBoard = panelTrans.FindComponent<UIAnchor>("leaderboard_left");
            // The designed board offset is kept so FromCareer can restore it after FromBalance has
            // moved the board.
            originBoardPos = anchorBoard.relativeOffset;
            
            winlosePos = originBoardPos;
            // The post-match layout keeps the x offset and centers the board vertically at half of
            // the container.
            winlosePos.y = 0.5f;
        }

        private void BtnNext() {
            if (mode == PageLadderShowMode.FromCareer) {
                PageManager.Instance.Last();
            }
            else {
                // Records career as the return target before the Main scene loads.
                Database.BFTemp.BackFromGame = Database.BFTemp.BackFromGameMode.Career;
                SceneSwitcher.Instance.EnterScene("Main");
            }
        }

        private UILabel lbRank;
        private UILabel lbTitle;

        class Billboard : IWidget {
            Transform gp;
            UITable table;
            UIScrollView scrollView;

            List<RecordGroup> boards = new List<RecordGroup>();

            public Billboard(Transform gp) {
                this.gp = gp;
                
                table = gp.GetComponentInChildren<UITable>();
                scrollView = gp.GetComponent<UIScrollView>();
                
                // Rows are named Table/00 through Table/20; missing ones are skipped, so boards
                // holds at most 21 rows in name order.
                for (int i = 0; i <= 20; ++i) {
                    Transform row = gp.Find(string.Format("Table/{0:D2}", i));
                    if (row == null) continue;
                    boards.Add(new RecordGroup(row));
                }

            }
            
            public void OnPageShow() {
                List<Database.BFCareer.Record> data = Database.BFCareer.GetRank(Database.BFTemp.ChapterChoose);

                // Records arrive in rank order, and the shown position is i + 1.
                for (int i = 0; i < data.Count; i++) {
                    boards[i].Set(data[i], i + 1);
                }

                for (int i = data.Count; i < boards.Count; i++) {
                    boards[i].Hide();
                }

                // The scroll view is reset here and again in RefreshNextFrame; the second reset
                // runs a frame later, once the refreshed rows are in place.
                scrollView.Reset();
                int rankNum = data.Count;
                Handler.Instance.StartCoroutineWrapper(RefreshNextFrame(rankNum));
            }

            System.Collections.IEnumerator RefreshNextFrame(int rankNum) {
                // The body runs once: it yields a single frame, then refreshes the widgets of the
                // filled rows and resets the scroll view.
                for (int i = 0; i < 1; ++i) {
                    yield return null;
                    for (int j = 0; j < rankNum; ++j) {
                        boards[j].Refresh();
                    }
                    scrollView.Reset();
                }
            }

            public void OnPageClose() {
            }

            public void Update() {}
        }

        class RecordGroup {
            Transform gp;
            Transform iconReward;
            
            UILabel lbPos;
            UILabel name;
            UILabel lbWin;
            UILabel lbLose;
            UILabel pts;
            UILabel lbRewardNum;

            UISprite iconFlag;
            UISprite bg;

            public RecordGroup(Transform gp) {
                this.gp = gp;
                bg = gp.FindComponent<UISprite>("bg");
                iconFlag = gp.FindComponent<UISprite>("flag");
                lbPos = gp.FindComponent<UILabel>("pos");

                pts = gp.FindComponent<UILabel>("PTS");
                lbLose = gp.FindComponent<UILabel>("L");
                lbWin = gp.FindComponent<UILabel>("W");
                name = gp.FindComponent<UILabel>("name");

                iconReward = gp.Find("icon_reward");
                lbRewardNum = gp.FindComponent<UILabel>("lb_reward_num");

            }
            
            public void Set(Database.BFCareer.Record record, int pos) {
                
                // ColorString wraps the text in an NGUI color tag, gold for the player's row and
                // grey for others.
                lbPos.text = ColorString(pos.ToString(), record.isPlayer);
                if (record.isPlayer) {
                    iconFlag.SetSpriteName(Database.BFPlayer.country);
                }
                else {
                    iconFlag.SetSpriteName(record.playerBean.nation);
                }

                lbLose.text = ColorString(record.lose.ToString(), record.isPlayer);
                lbWin.text = ColorString(record.win.ToString(), record.isPlayer);
                pts.text = ColorString(record.pts.ToString(), record.isPlayer);
                
                if (record.isPlayer) {
                    name.text = ColorString(Database.BFPlayer.playerName, record.isPlayer);
                } else {
                    name.text = ColorString(record.playerBean.name, record.isPlayer);
                }

                // Only odd positions show the background sprite, which stripes rows 1, 3, 5 and so
                // on.
                bg.gameObject.SetActive(pos % 2 == 1);

                ChapterBean chapterBean = SdConfig.Instance.shChapter.GetBean(Database.BFTemp.ChapterChoose);

                // Rewards appear only for the top three, outside fight-night chapters, and only
                // for records with at least one win or loss. The chapter reward string is split on
                // commas and indexed by position, so position 2 reads the second value.
                if (pos <= 3 && !GameDataHelper.IsFightNight(chapterBean) && record.win + record.lose > 0) {
                    int[] rewards = chapterBean.reward.Split2IntegerArray(',');

                    if (lbRewardNum == null) {
                        Debug.Log("lbRewardNum null");
                    }

                    if (rewards == null) {
                        Debug.Log("rewards null");
                    }

                    lbRewardNum.text = rewards[pos - 1].ToString();
                } else {
                    iconReward.UIHide();
                    lbRewardNum.transform.UIHide();
                }
            }

            string ColorString(string text, bool isPlayer) {
                // [-] closes the color tag, so any following text returns to its previous color.
                return string.Format("{0}{1}[-]", isPlayer ? "[ffd200]" : "[adadad]", text);
            }

            public void Yourself() {
                
            }

            public void Hide() {
                gp.UIHide();
            }

            public void Refresh() {
                // Turning each widget off and on again runs its disable and enable handling once
                // more after the layout frame; the reward icon is cycled only when active, so
                // hidden rewards stay hidden.
                bg.enabled = false;
                bg.enabled = true;

                if (iconReward.active) {
                    iconReward.SetActive(false, null);
                    iconReward.SetActive(true, null);
                }

                iconFlag.enabled = false;
                iconFlag.enabled = true;
            }
        }

        
        
        private UILabel lbNextOrOK;

        public override void Show(params object[] parms) {
            base.Show(parms);

            if (parms.Length > 0) {
                // A first parameter that is not a mode falls back to FromCareer; with no
                // parameters the mode from the previous Show stays.
                if (parms[0] is PageLadderShowMode) {
                    mode = (PageLadderShowMode)parms[0];
                }
                else {
                    mode = PageLadderShowMode.FromCareer;
                }
            }
            
            gpRestart.UIHide();

            if (mode == PageLadderShowMode.FromCareer) {
                lbNextOrOK.text = "BACK TO\nCAREER";
                PageBackground.Instance.Show();
                bgMusk.UIHide();
                anchorBoard.RePosition(this.originBoardPos);
            }
            else {
                lbNextOrOK.text = "NEXT\nROUND";
                // In FromBalance the top bar is closed and the background left as it is, while the
                // board moves to the centered offset.
                PageManager.Instance.GetPage<PageTopBar>().Close();
                anchorBoard.RePosition(winlosePos);
            }

            lbRank.text = Database.BFCareer.GetPlayerRank(Database.BFTemp.ChapterChoose).ToString();
            ChapterBean chapterBean = SdConfig.Instance.shChapter.GetBean(Database.BFTemp.ChapterChoose);
            lbTitle.text = chapterBean.name;
        }

        public override void Close()
        {
            base.Close();
            PageBackground.Instance.Close();
        }

        private UIAnchor anchorBoard;
        Vector2 originBoardPos, winlosePos;
        

    }
}
