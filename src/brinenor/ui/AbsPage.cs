/*
 * Base for a UI page backed by a prefab: the constructor instantiates and parents the prefab, runs
 * the subclass's Initiate, then hides the page. Show and Close toggle the page's root object, turn
 * TimeHandler events for the concrete page type on or off, notify registered widgets, and start or
 * cancel a per-frame callback that drives each widget's Update. LastPage links pages into a back
 * chain that PageManager walks, and its setter rejects links that would form a cycle.
 */
using System.Collections.Generic;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace brinenor.ui
{
    public abstract class AbsPage
    {
        /// <summary>
        /// 构造的时候初始化UI
        /// </summary>
        protected AbsPage(UILife life, PageType pageType, bool hasTopbar, string prefabName)
        {
            // The fields are set first because InstantiateUI reads prefabName, life and pageType.
            // Initiate then runs from this base constructor, before any derived constructor body.
            this.life = life;
            this.pageType = pageType;
            this.hasTopbar = hasTopbar;
            this.prefabName = prefabName;
            InstantiateUI();
            Initiate();
            // The page stays hidden until Show is called.
            GameObject.SetActiveRecursively(false);
        }

        /// <summary>
        /// 得到ngui的图集
        /// </summary>
        public UIAtlas atlas
        {
            // Usually already cached by InstantiateUI from the first active UISprite; otherwise it
            // is looked up on first read.
            get
            {
                if (mAtlas == null)
                    mAtlas = panelTrans.GetComponentInChildren<UISprite>().atlas;
                return mAtlas;
            }
        }

        private UIAtlas mAtlas;

        /// <summary>
        /// 生命周期
        /// </summary>
        public UILife life;

        /// <summary>
        /// 页面类型
        /// </summary>
        public PageType pageType;
        public bool hasTopbar;

        public string prefabName;
        private AbsPage mLastPage;
        protected bool hideAdOnClose = true;

        public virtual AbsPage LastPage
        {
            get { return mLastPage; }
            // The new value is kept only if following LastPage from this page reaches no page
            // twice; otherwise the old link is restored. Example: with A.LastPage = B, setting
            // B.LastPage = A walks B, A, B, finds B already visited and puts back B's previous
            // link. Setting a page as its own LastPage is rejected the same way.
            set
            {
                var oldLastPage=mLastPage;
                mLastPage = value;
                if (IsLoopLastPage())
                {
                    mLastPage = oldLastPage;
                }
            }
        }

        /// <summary>
        /// Walks the chain from this page through LastPage and returns true as soon as any page
        /// repeats, including cycles that do not pass through this page. Reaching null returns
        /// false.
        /// </summary>
        public bool IsLoopLastPage()
        {
            visited.Clear();
            visited[(this)] = true;
            var page = this;
            do
            {
                page = page.LastPage;
                if (page == null)
                    break;
                if (visited.ContainsKey(page) && visited[page])
                    return true;
                visited[page] = true;
            } while (page != null);
            return false;
        }



        /// <summary>
        /// Scratch set for IsLoopLastPage, cleared on every call.
        /// </summary>
        private Dictionary<AbsPage, bool> visited = new Dictionary<AbsPage, bool>();

        /// <summary>
        /// Widgets keyed by their runtime type name. widgetsList holds the same widgets in
        /// registration order for Update.
        /// </summary>
        private Dictionary<string, IWidget> widgets = new Dictionary<string, IWidget>();

        private List<IWidget> widgetsList = new List<IWidget>();

        /// <summary>
        /// panel
        /// </summary>
        public UnityEngine.Transform panelTrans
        {
            // Goes through GameObject, which instantiates the prefab if no instance is held.
            get { return GameObject.transform; }
        }
        private UnityEngine.Transform mTransform;

        public UIStretch stretchPanel
        {
            get
            {
                if (mStretch == null)
                    mStretch = panelTrans.GetComponent<UIStretch>();
                return mStretch;
            }
        }

        private UIStretch mStretch;

        /// <summary>
        /// 页面根节点
        /// </summary>
        public UnityEngine.GameObject GameObject
        {
            // Unity's == reports a destroyed object as null, so reading this after the page's
            // object has been destroyed instantiates a fresh copy.
            get { InstantiateUI(); return mGameObject; }
        }

        private UnityEngine.GameObject mGameObject;

        /// <summary>
        /// 页面UIPanel
        /// </summary>
        public UIPanel panel
        {
            get
            {
                if (mPanel == null)
                    mPanel = GameObject.GetComponent<UIPanel>();
                return mPanel;
            }
        }

        private UIPanel mPanel;

        /// <summary>
        /// 当前是否显示
        /// </summary>
        public bool IsShow
        {
            // Reads the root object's own active flag.
            get { return panelTrans.gameObject.active; }
        }

        /// <summary>
        /// 显示，如果不想每次重新创建可以重写改变逻辑
        /// </summary>
        public virtual void Show(params object[] parms)
        {
            if (GameObject != null)
            {
                GameObject.SetActiveRecursively(true);
            }
            Util.TimeHandler.Instance.Active(GetType(),isClearTimeEvent);
            foreach (var widget in widgets.Values)
            {
                widget.OnPageShow();
            }

            // Any earlier frame callback is cancelled first, so repeated Show calls do not stack
            // several Update callbacks.
            if (updateEvent != null)
                updateEvent.Cancel();
            updateEvent = Util.TimeHandler.Instance.Default.ScheduleOnFrameUpdate(time =>
            {
                Update();
            });
        }

        protected bool isClearTimeEvent = true;

        private Util.ITimeEvent updateEvent;

        public void Update()
        {
            // Widgets are updated only while the root object is itself active, and in registration
            // order.
            if (panelTrans.gameObject.activeSelf)
            {
                for (int i = 0; i < widgetsList.Count; i++)
                {
                    widgetsList[i].Update();
                }
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public virtual void Close()
        {
            if (GameObject != null)
            {
                GameObject.SetActiveRecursively(false);
            }
            // A page can set hideAdOnClose to false to keep ads on screen after it closes.
            if (hideAdOnClose)
            {
                DoodlePlatform.HideAllAds();

            }
            if (updateEvent != null)
                updateEvent.Cancel();

            Util.TimeHandler.Instance.UnActive(GetType());
            foreach (var widget in widgets.Values)
            {
                widget.OnPageClose();
            }
        }

        /// <summary>
        /// 抽象方法，初始化页面内容
        /// </summary>
        protected abstract void Initiate();

        /// <summary>
        /// 实例化UI, 构造的时候增加实例化，暂时不初始化内容,get或set的时候可以先实例化
        /// </summary>
        public void InstantiateUI()
        {
            // Only the first call creates the object. It is activated at once so that the
            // GetComponentInChildren lookups below, which skip inactive objects, find the sprite
            // and other components.
            if (mGameObject == null)
            {
                mGameObject = GameObjectHelper.Initiate(UIConfig.GetPrefabPath(prefabName));
                mGameObject.SetActiveRecursively(true);
                var sprite = mGameObject.GetComponentInChildren<UISprite>();
                if (sprite != null)
                    mAtlas = sprite.atlas;
                // Global pages go under fixedRoot whatever their type, dialogues go under
                // popupRoot, and every other page goes under normalRoot.
                if (life == UILife.Global)
                    mGameObject.transform.SetParent(GetTTUIRoot().fixedRoot);
                else if (pageType == PageType.Dialogue)
                    mGameObject.transform.SetParent(GetTTUIRoot().popupRoot);
                else
                    mGameObject.transform.SetParent(GetTTUIRoot().normalRoot);

                // Stretch and anchor components are pointed at this root's UI camera.
                var stretchList = mGameObject.GetComponentsInChildren<UIStretch>();
                for (int i = 0; i < stretchList.Length; i++)
                {
                    stretchList[i].uiCamera = GetUICamera();
                }
                var anchorList = mGameObject.GetComponentsInChildren<UIAnchor>();
                for (int i = 0; i < anchorList.Length; i++)
                {
                    anchorList[i].uiCamera = GetUICamera();
                }
                // Every object in a global page is marked DontDestroyOnLoad, so the whole page
                // survives scene loads.
                if (life == UILife.Global)
                {
                    var transforms = mGameObject.GetComponentsInChildren<UnityEngine.Transform>();
                    for (int i = 0; i < transforms.Length; i++)
                    {
                        UnityEngine.GameObject.DontDestroyOnLoad(transforms[i].gameObject);
                    }
                }
            }
        }

        protected virtual TTUIRoot GetTTUIRoot()
        {
            return TTUIRoot.Instance;
        }

        protected virtual UnityEngine.Camera GetUICamera()
        {
            return TTUIRoot.Instance.uiCamera;
        }

        /// <summary>
        /// Returns null if no child exists at path. The existing UIImageButton is removed and the
        /// BoxCollider's x and y sizes are scaled before the button script is added. For example, a
        /// 100 by 40 collider with factors 1.5 and 2 becomes 150 by 80, with z unchanged.
        /// </summary>
        protected virtual UIButton InitButton(string path, EventDelegate.Callback callback,GameObjectHelper.BtnType type=GameObjectHelper.BtnType.Scale,bool clearColor=false,float colliderScaleX=1,float colliderScaleY=1)
        {
            var transform = panelTrans.Find(path);
            if (transform != null)
            {
                transform.gameObject.RemoveComponent<UIImageButton>();
                var box = transform.GetComponent<UnityEngine.BoxCollider>();
                if (box != null)
                    box.size = new UnityEngine.Vector3(box.size.x * colliderScaleX, box.size.y * colliderScaleY, box.size.z);
                return GameObjectHelper.AddButtonScript(transform.gameObject, callback, type, clearColor);
            }
            return null;
        }

        /// <summary>
        /// The key is the widget's runtime type name and Dictionary.Add throws on a duplicate key,
        /// so each concrete widget type can be registered only once per page.
        /// </summary>
        protected T RegisterWidget<T>(T widget) where T : IWidget
        {
            widgets.Add(widget.GetType().ToString(), widget);
            widgetsList.Add(widget);
            return widget;
        }

        /// <summary>
        /// Looks up by the name of T itself, so T must be the exact registered type. A base type or
        /// interface finds nothing and returns null when T is a class.
        /// </summary>
        public T GetWidget<T>() where T : IWidget
        {
            IWidget widget;
            widgets.TryGetValue(typeof(T).ToString(), out widget);
            return (T)widget;
        }

    }
}
