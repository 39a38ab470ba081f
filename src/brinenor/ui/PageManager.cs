/*
 * Keeps one instance per page type, cached by type name in a global or a local dictionary
 * according to the page's life, and tracks the current page and its back chain through LastPage.
 * ForceShow closes pages according to the new page's type, links the new page behind the current
 * one, shows or hides the top bar, then shows the page. Last steps back along the chain, and
 * ClearOnLoading closes everything and destroys the local pages.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UI.DALMEDOR;
using jalriNor.Unity;

namespace brinenor.ui
{
    public class PageManager : GlobalSingletonScript<PageManager>
    {

        private Dictionary<string, AbsPage> cacheGlobalPages = new Dictionary<string, AbsPage>();

        private Dictionary<string, AbsPage> cacheLocalPages = new Dictionary<string, AbsPage>();

        private AbsPage _currentPage;

        public string currentName;

        public string lastName;

        public AbsPage CurrentPage
        {
            get { return _currentPage; }
            set
            {
                _currentPage = value;

                // The name fields hold the text "null" when there is no current or previous page.
                if (value == null) currentName = "null";
                else currentName = _currentPage.prefabName;

                if (value == null || value.LastPage == null) lastName = "null";
                else lastName = value.LastPage.prefabName;

            }
        }


        //设置Home
        private AbsPage defaultPage;

        public void SetDefaultPage(AbsPage page)
        {
            defaultPage = page;
        }

        /// <summary>
        /// 普通方式的Show， 重复的界面不会再显示
        /// </summary>
        public T Show<T>(params object[] parms) where T : AbsPage, new()
        {
            return ForceShow<T>(false,parms);
        }

        /// <summary>
        /// Showing the page that is already current does nothing unless forceShow is true.
        /// </summary>
        public T ForceShow<T>(bool forceShow=false,params object[] parms) where T : AbsPage, new()
        {
            var page = (AbsPage)GetPage<T>();
            if (page == CurrentPage && forceShow == false) return page as T;
            switch (page.pageType)
            {
                case PageType.FullScreen:
                    // A full-screen page closes every dialogue stacked on top, walking back
                    // through LastPage, and then closes the full-screen page beneath. Example:
                    // with dialogue D over full-screen F, showing full-screen G closes D, makes F
                    // current, closes F and links G back to F.
                    while (CurrentPage != null && CurrentPage.pageType == PageType.Dialogue)
                    {
                        CurrentPage.Close();
                        CurrentPage = CurrentPage.LastPage;
                    }
                    if (CurrentPage != null && CurrentPage.pageType == PageType.FullScreen) CurrentPage.Close();
                    break;
                case PageType.Dialogue:
                    // A dialogue closes only the current dialogue, one level deep.
                    if (CurrentPage != null && CurrentPage.pageType == PageType.Dialogue)
                    {
                        CurrentPage.Close();
                    }
                    break;
                case PageType.Anchor:
                    break;
            }
            // Anchor pages are shown without becoming current or joining the back chain. With
            // forceShow on the current page, this assignment points the page at itself, and the
            // LastPage setter rejects that link.
            if (page.pageType != PageType.Anchor)
            {
                page.LastPage = CurrentPage;
                CurrentPage = page;
            }

            // The top bar is shown for pages that need it and hidden for full-screen pages that
            // don't; a dialogue without a top bar leaves it as it is.
            if(page.hasTopbar){
                ForceShow<PageTopBar>();
            }else if(page.pageType==PageType.FullScreen ){
                Close<PageTopBar>();
            }

            page.Show(parms);
			return page as T;
        }

        /// <summary>
        /// Looks in the global cache, then the local one. Only if neither has the page does it
        /// construct a new one, which instantiates its prefab.
        /// </summary>
        public T GetPage<T>() where T : AbsPage, new()
        {
            AbsPage page;
            var key = typeof(T).ToString();
            cacheGlobalPages.TryGetValue(key, out page);
            if (page == null) cacheLocalPages.TryGetValue(key, out page);
            if (page == null) page = new T();
            if (page.life == UILife.Global) cacheGlobalPages[key] = page;
            else cacheLocalPages[key] = page;
            return page as T;
        }

        /// <summary>
        /// Goes through GetPage, so closing a page type that was never shown creates it first.
        /// </summary>
        private void Close<T>() where T : AbsPage, new()
        {
            var page = (AbsPage)GetPage<T>();
            if (page != null) page.Close();
        }

        /// <summary>
        /// 返回上一层界面
        /// </summary>
        public void Last()
        {
            // Needs a previous page; that page is shown again with no parameters.
            if (CurrentPage != null && CurrentPage.LastPage != null)
            {
                CurrentPage.Close();

                if(CurrentPage.hasTopbar && !CurrentPage.LastPage.hasTopbar){
                    Close<PageTopBar>();
                }

                CurrentPage = CurrentPage.LastPage;
                if (CurrentPage != null) CurrentPage.Show();
            }
        }

        /// <summary>
        /// Global pages stay cached. Local page objects are destroyed and their cache emptied, so
        /// the next GetPage builds them anew.
        /// </summary>
        public void ClearOnLoading()
        {
            CloseAll();
            var keyList = new List<string>(cacheLocalPages.Keys);
            for (var index = 0; index < keyList.Count; index++)
            {
                var page = cacheLocalPages[keyList[index]];
                UnityEngine.Object.Destroy(page.GameObject);
            }
            cacheLocalPages.Clear();
            CurrentPage = null;
        }

        public void CloseAll()
        {
            var keyList = new List<string>(cacheGlobalPages.Keys);
            for (var index = 0; index < keyList.Count; index++)
            {
                var page = cacheGlobalPages[keyList[index]];
                page.Close();
            }

            keyList = new List<string>(cacheLocalPages.Keys);
            for (var index = 0; index < keyList.Count; index++)
            {
                var page = cacheLocalPages[keyList[index]];
                page.Close();
            }
            CurrentPage = null;
        }

        public void Pause(DialogPause.PauseType type)
        {
            // Shown directly rather than through ForceShow, so the pause dialogue neither becomes
            // current nor closes other pages.
            GetPage<DialogPause>().Show(type);
        }

        public void Resume()
        {
            GetPage<DialogPause>().Close();
        }

		public class CallbackWrapper
		{
			Action action;

			public CallbackWrapper(Action action)
			{
				this.action = action;
			}

			public void Exceute()
			{
				action();
			}
		}



    }
}
