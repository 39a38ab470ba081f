/*
 * Queues achievements and, once Begin has been called, checks every five real-time seconds. Each
 * check adds 5 to the type 1 parameter in BFAchievement, then shows at most one queued achievement
 * in the popup page. An achievement stays queued while a playing scene runs, while the first visit
 * to the main page is flagged, while the popup is already open or while the top bar is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class AchivementMonitor : jalriNor.Unity.GlobalSingletonScript<AchivementMonitor>
{
	private float startTime;
	public float duration;
	private bool isBegin = false;

	private Queue<AchievementBean> achiveList = new Queue<AchievementBean>();
	private Util.RealTimeCounter timeCounter = new Util.RealTimeCounter();

	public void AddAchive(AchievementBean bean)
	{
		achiveList.Enqueue(bean);
	}

	public void Begin()
	{
		isBegin = true;
		startTime = Time.realtimeSinceStartup;
		timeCounter.Begin();
	}

	private void Update()
	{
		if(!isBegin)
			return;
		
		// Wall-clock seconds since Begin, kept public; the five-second check does not use it and
		// reads timeCounter instead.
		duration = Time.realtimeSinceStartup - startTime;
		if (timeCounter.Duration() >= 5) {
			Database.BFAchievement.AddParmWithType(1, 5);
			// The counter restarts before the popup checks, so an early return still waits a full
			// five seconds before the next check.
			timeCounter.Reset();
			if (brinenor.scene.SceneSwitcher.Instance.IsPlayingScene) {
				return;
			}

			if(Game.GlobalData.Instance.isFirstGoMain) {
				return;
			}
				
			UI.DALMEDOR.PageAchivePopup achivePopup = brinenor.ui.PageManager.Instance.GetPage<UI.DALMEDOR.PageAchivePopup>();
            if (achiveList.Count > 0 &&
                !achivePopup.IsShow &&
                brinenor.ui.PageManager.Instance.GetPage<brinenor.ui.PageTopBar>().IsShow &&
                !brinenor.scene.SceneSwitcher.Instance.IsPlayingScene) {
				AchievementBean achievement = achiveList.Dequeue();
				UI.DALMEDOR.PageAchivement.isAreadyShow = false;
				brinenor.ui.PageManager.Instance.GetPage<brinenor.ui.PageTopBar>().Refresh();
                brinenor.ui.PageManager.Instance.Show<UI.DALMEDOR.PageAchivePopup>(achievement);
			}
		}
 
	}
}
