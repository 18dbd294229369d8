/*
 * Drives the game's screens around one shared Scene. It opens a splash view when constructed, then
 * moves between the main menu, the map and six playable scenes through a loading view. A scene
 * change first blocks touch and opens the loading view. When that view reports it has appeared,
 * the old scene is saved, stopped and cleared, the main, map, game, validation and message views
 * are torn down, and the target view or map is built. Opened views raise their open event to close
 * the loading screen, and global and camera events are forwarded to the scene or game view.
 */
using Game.Component;
using Game.Core;
using Game.Main.Event;
using Game.Main.Model;
using Game.Main.View;
using Game.Manager;
using UnityEngine;

namespace Game.Main.Controller
{
    /// <summary>
    ///  控制Scene类
    /// </summary>
    public class SceneController : BaseController
    {
        /// <summary>
        /// Shared singleton model that supplies map configs, the transfer flags set before a
        /// change, and archive loading and resetting.
        /// </summary>
        private SceneModel model;
        /// <summary>
        /// The scene singleton, which receives every per-frame call and world event forwarded by
        /// this controller.
        /// </summary>
        private Scene scene;

        /// <summary>
        /// Each view field is null while its view is absent: the OC methods create a view on open
        /// and destroy and null it on close, so a reopen builds a fresh instance unless the view
        /// was only hidden.
        /// </summary>
        private MainView mainView;
        private GameView gameView;
        private PromoView promoView;
        private MapView mapView;
        private SplashView splashView;
        private LoadingView loadingView;
        private ValidationView validationView;
        private PurchaseView purchaseView;

        private MessageView messageView;

        private CameraManager cameraManager;
        private SaveManager saveManager;
        private UIManager uiManager;
        /// <summary>
        /// Target of the latest ChangeScene; read when the loading view appears to pick what to
        /// build, and by OCGameView when it creates a game view.
        /// </summary>
        public SceneType sceneType;

        public SceneController()
        {
            model = Singleton<SceneModel>.Instance;
            scene = Singleton<Scene>.Instance;
            scene.SetController(this);

            cameraManager = Singleton<CameraManager>.Instance;
            // Camera movement arrives through the camera manager's own event rather than the
            // global system, and its float payload is passed to the scene.
            cameraManager.Bind(GameEvent.CAMERA_POS_CHANGED, OnCameraPosChange);

            saveManager = Singleton<SaveManager>.Instance;
            //更新游戏版本，清除档案
            if (!saveManager.gameVersion.Equals("1.0"))
            {
                saveManager.gameVersion = "1.0";
                ClearArchive();
            }

            uiManager = Singleton<UIManager>.Instance;

            // The splash view is the first screen; OnSplashViewClose leads from it to the main
            // view.
            OCSplashView(true);
        }

        /// <summary>
        /// Each handler bound here unboxes evt.Parameters with a direct cast, so the raiser must
        /// box exactly the expected type or the cast throws.
        /// </summary>
        protected override void BindGlobalEvents()
        {
            GlobalEventSystem.Bind(GameEvent.CHANGE_SCENE_BY_ELEVATOR, OnChangeSceneByElevator);
            GlobalEventSystem.Bind(GameEvent.CHANGE_SCENE_BY_ESTATE_CAR, OnChangeSceneByEstateCar);
            GlobalEventSystem.Bind(GameEvent.CHANGE_SCENE_BY_CABLE_CAR, OnChangeSceneByCableCar);
            GlobalEventSystem.Bind(GameEvent.CHANGE_BRUSH, OnChangeBrush);
            GlobalEventSystem.Bind(GameEvent.OPEN_CLOSE_LAMP, OnOpenCloseLamp);
            GlobalEventSystem.Bind(GameEvent.CHANGE_SUN_LIGHT, OnSunLightChange);
            GlobalEventSystem.Bind(GameEvent.CHANGE_SUN_STATE, OnSunStateChange);
            GlobalEventSystem.Bind(GameEvent.REMOVE_ITEM, OnRemoveItem);
            GlobalEventSystem.Bind(GameEvent.CAN_TOUCH_SCENE, OnCanTouchScene);
            GlobalEventSystem.Bind(GameEvent.CAN_TOUCH_UI, OnCanTouchUI);
            GlobalEventSystem.Bind(GameEvent.PURCHASING_RESULT, OnPurchasingResult);
            GlobalEventSystem.Bind(GameEvent.SAVE_DATA_FAILED, OnSaveDataFailed);
        }

        private void OnPurchasingResult(BaseEvent evt)//支付返回
        {
            // The bool says whether the unlock was bought or restored.
            if (!(bool)evt.Parameters) return;
            // On success the purchase view is destroyed rather than hidden, then scenes and
            // characters are unlocked; a false result changes nothing.
            OCPurchaseView(false, true);
            UnlockScene();
            UnlockCharactor();
        }

        private void OnSaveDataFailed(BaseEvent evt)
        {
            OCMessageView(true);
        }

        /// <summary>
        /// Order matters: the splash is removed, the scene change to the main view is started, and
        /// only then is archive data loaded.
        /// </summary>
        public void OnSplashViewClose()
        {
            OCSplashView(false);
            ChangeScene(SceneType.MAIN_VIEW);
            model.LoadArchiveData();
        }

        /// <summary>
        /// First half of a scene change: it records the target, blocks and releases touch, and
        /// opens the loading view. The rest runs in OnLoadingViewAppear once the loading view
        /// raises LOADING_VIEW_APPEAR.
        /// </summary>
        public void ChangeScene(SceneType type)
        {
            Debug.Log("场景切换，展示插屏" + type);
            // Calls into Android Java to show an interstitial ad on every scene change; the Java
            // object is disposed right after the call to release its reference.
            AndroidJavaObject myApp = new AndroidJavaObject("com.alvera.utils.ad.MyApplication");
            myApp.Call("showInterstitialAd");
            myApp.Dispose();

            sceneType = type;

            if (scene != null)
            {
                // Touch is turned off here and back on in DestroyLoadingView, so scene input stays
                // blocked for the whole transition.
                scene.CanTouch(false);
                scene.ReleaseAllTouch();
            }

            // The loading view is created once and reused until DestroyLoadingView clears it;
            // binding only at creation keeps OnLoadingViewAppear from being subscribed twice.
            if (loadingView == null)
            {
                loadingView = new LoadingView(this);
                loadingView.Bind(GameEvent.LOADING_VIEW_APPEAR, OnLoadingViewAppear);
            }
            loadingView.IsAppear(true, 1.0f);
            loadingView.Open();
        }

        /// <summary>
        /// Second half of ChangeScene. The map archive is saved before the scene is stopped and
        /// cleared, so it is taken from the scene as it was left.
        /// </summary>
        private void OnLoadingViewAppear(BaseEvent evt)
        {
            scene.SaveMapArchive();
            //释放舞台
            scene.StopGame();
            //清空场景
            scene.ClearScene();

            // These five views are torn down whatever the target; the promo and purchase views are
            // left as they are.
            OCMainView(false);
            OCMapView(false);
            OCGameView(false);
            OCValidationView(false);
            OCMessageView(false);
            // Each SCENE_n opens the game view and builds mapConfig[n - 1]. For example, SCENE_3
            // uses mapConfig[2]. A type outside this chain leaves the cleared scene with no view
            // opened.
            if (sceneType == SceneType.MAIN_VIEW)
            {
                // Removing the splash is a no-op when it is already gone.
                OCSplashView(false);
                OCMainView(true);
            }
            else if (sceneType == SceneType.MAP_VIEW)
            {
                OCMapView(true);
            }
            else if (sceneType == SceneType.SCENE_1)
            {
                // The game view was destroyed above, so OCGameView always builds a new one here
                // and reapplies its SCENE_1 lock-mask rule before the map is built.
                OCGameView(true);
                scene.InitMap(model.mapConfig[0]);

                scene.UnlockScene();
            }
            else if (sceneType == SceneType.SCENE_2)
            {
                OCGameView(true);
                scene.InitMap(model.mapConfig[1]);
            }
            else if (sceneType == SceneType.SCENE_3)
            {
                OCGameView(true);
                scene.InitMap(model.mapConfig[2]);
            }
            else if (sceneType == SceneType.SCENE_4)
            {
                OCGameView(true);
                scene.InitMap(model.mapConfig[3]);
            }
            else if (sceneType == SceneType.SCENE_5)
            {
                OCGameView(true);
                scene.InitMap(model.mapConfig[4]);
            }
            else if (sceneType == SceneType.SCENE_6)
            {
                OCGameView(true);
                scene.InitMap(model.mapConfig[5]);
            }
        }

        /// <summary>
        /// Bound to the open event of the main, promo, map, validation and purchase views.
        /// Whichever opens closes the loading view and turns off the game view's input mask; either
        /// may be absent, so each is checked.
        /// </summary>
        public void OnSceneInitComplete(BaseEvent evt)
        {
            if (loadingView != null) loadingView.CloseView();
            if (gameView != null) gameView.SetMaskActive(false);
        }

        /// <summary>
        /// Splash has no hide-only mode: false destroys it and clears the field.
        /// </summary>
        private void OCSplashView(bool val)
        {
            if (val)
            {
                if (splashView == null)
                {
                    splashView = new SplashView(this);
                }
                splashView.Open();
            }
            else
            {
                if (splashView != null)
                {
                    splashView.Destroy();
                    splashView = null;
                }
            }
        }

        private void OCMainView(bool val)
        {
            if (val)
            {
                if (mainView == null)
                {
                    mainView = new MainView(this);
                    mainView.Bind(ViewEvent.VIEW_OPEN, OnSceneInitComplete);
                }
                mainView.Open();
            }
            else
            {
                if (mainView != null)
                {
                    mainView.Destroy();
                    mainView = null;
                }
            }
        }

        /// <summary>
        /// isDestory matters only on close. True destroys and forgets the view; false hides it with
        /// Close(false), so the next Open reuses the same instance.
        /// </summary>
        public void OCPromoView(bool val, bool isDestory)
        {
            if (val)
            {
                if (promoView == null)
                {
                    promoView = new PromoView(this);
                    promoView.Bind(ViewEvent.VIEW_OPEN, OnSceneInitComplete);
                }
                promoView.Open();
            }
            else
            {
                if (promoView != null)
                {
                    if (isDestory)
                    {
                        promoView.Destroy();
                        promoView = null;
                    }
                    else
                    {
                        promoView.Close(false);
                    }
                }
            }
        }

        private void OCMapView(bool val)
        {
            if (val)
            {
                if (mapView == null)
                {
                    mapView = new MapView(this);
                    mapView.Bind(ViewEvent.VIEW_OPEN, OnSceneInitComplete);
                }
                mapView.Open();
            }
            else
            {
                if (mapView != null)
                {
                    mapView.Destroy();
                    mapView = null;
                }
            }
        }

        /// <summary>
        /// type is copied into validationType on every open, including when a hidden view is
        /// reused. With the defaults, a close destroys the view.
        /// </summary>
        public void OCValidationView(bool val, bool isDestory = true, int type = 0)
        {
            if (val)
            {
                if (validationView == null)
                {
                    validationView = new ValidationView(this);
                    validationView.Bind(ViewEvent.VIEW_OPEN, OnSceneInitComplete);
                }
                validationView.validationType = type;
                validationView.Open();
            }
            else
            {
                if (validationView != null)
                {
                    if (isDestory)
                    {
                        validationView.Destroy();
                        validationView = null;
                    }
                    else
                    {
                        validationView.Close(false);
                    }
                }
            }
        }

        public void OCPurchaseView(bool val, bool isDestory)
        {
            if (val)
            {
                if (purchaseView == null)
                {
                    purchaseView = new PurchaseView(this);
                    purchaseView.Bind(ViewEvent.VIEW_OPEN, OnSceneInitComplete);
                }
                purchaseView.Open();
            }
            else
            {
                if (purchaseView != null)
                {
                    if (isDestory)
                    {
                        purchaseView.Destroy();
                        purchaseView = null;
                    }
                    else
                    {
                        purchaseView.Close(false);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other views, the game view is not bound to VIEW_OPEN, so opening it does not
        /// by itself close the loading view.
        /// </summary>
        private void OCGameView(bool val)
        {
            if (val)
            {
                if (gameView == null)
                {
                    gameView = new GameView(this);
                    ////在第一个场景时
                    if (sceneType == SceneType.SCENE_1)
                    {
                        gameView.SetLockMaskActive(false);
                        Debug.Log("解锁第一个场景");
                    }
                }
                gameView.Open();
            }
            else
            {
                if (gameView != null)
                {
                    gameView.Destroy();
                    gameView = null;
                }
            }
        }

        /// <summary>
        /// Opened when saving fails; it is destroyed on every scene change.
        /// </summary>
        public void OCMessageView(bool val)
        {
            if (val)
            {
                if (messageView == null)
                {
                    messageView = new MessageView(this);
                }
                messageView.Open();
            }
            else
            {
                if (messageView != null)
                {
                    messageView.Destroy();
                    messageView = null;
                }
            }
        }

        /// <summary>
        /// Does nothing when no game view exists.
        /// </summary>
        public void SetLockMaskActive(bool val)
        {
            if (gameView != null)
            {
                gameView.SetLockMaskActive(val);
            }
        }

        public void Update()
        {
            if (scene != null) scene.Update();
        }

        public void LateUpdate()
        {
            if (scene != null) scene.LateUpdate();
        }

        private void OnCameraPosChange(BaseEvent evt)
        {
            if (scene != null) scene.OnCameraChange((float)evt.Parameters);
        }

        /// <summary>
        /// The three transfer handlers differ only in which model flag they set before the change.
        /// Their payload must be a boxed int holding a SceneType value.
        /// </summary>
        private void OnChangeSceneByElevator(BaseEvent evt)
        {
            model.isElevatorTransfer = true;
            ChangeScene((SceneType)(int)evt.Parameters);
        }

        private void OnChangeSceneByEstateCar(BaseEvent evt)
        {
            model.isEstateCarTransfer = true;
            ChangeScene((SceneType)(int)evt.Parameters);
        }

        private void OnChangeSceneByCableCar(BaseEvent evt)
        {
            model.isCableCarTransfer = true;
            ChangeScene((SceneType)(int)evt.Parameters);
        }

        private void OnChangeBrush(BaseEvent evt)
        {
            if (scene != null) scene.ChangeBrush((string)evt.Parameters);
        }

        /// <summary>
        /// Payload is object[] { uint id, bool open, float value }. The float is read only when
        /// opening, so a close needs just the first two elements.
        /// </summary>
        private void OnOpenCloseLamp(BaseEvent evt)
        {
            object[] parms = (object[])evt.Parameters;
            if ((bool)parms[1])
            {
                if (scene != null) scene.OpenLamp((uint)parms[0], (float)parms[2]);
            }
            else
            {
                if (scene != null) scene.CloseLamp((uint)parms[0]);
            }
        }

        private void OnSunLightChange(BaseEvent evt)
        {
            if (scene != null) scene.ChangeSunLight((float)evt.Parameters);
        }

        private void OnSunStateChange(BaseEvent evt)
        {
            if (scene != null) scene.ChangeSunState((bool)evt.Parameters);
        }

        private void OnRemoveItem(BaseEvent evt)
        {
            if (scene != null) scene.RemoveItemByIndex((uint)evt.Parameters, true);
        }

        private void OnCanTouchScene(BaseEvent evt)
        {
            if (scene != null) scene.CanTouch((bool)evt.Parameters);
        }

        /// <summary>
        /// The mask is the inverse of the flag: true turns the mask off, false turns it on.
        /// </summary>
        private void OnCanTouchUI(BaseEvent evt)
        {
            if (gameView != null) gameView.SetMaskActive(!(bool)evt.Parameters);
        }

        /// <summary>
        /// Ends a transition. It destroys the loading view, so the next ChangeScene builds a new
        /// one, and re-enables the scene touch turned off in ChangeScene.
        /// </summary>
        public void DestroyLoadingView()
        {
            if (loadingView != null)
            {
                loadingView.Destroy();
                loadingView = null;
            }
            if (scene != null) scene.CanTouch(true);
        }

        public void ReleaseAllTouch()
        {
            if (scene != null) scene.ReleaseAllTouch();
        }

        /// <summary>
        /// Also called from the constructor on a version change, before any archive data is loaded.
        /// </summary>
        public void ClearArchive()
        {
            if (model != null) model.ResetArchiveData();
        }

        public void SaveSceneArchive()
        {
            if (scene != null) scene.SaveMapArchive();
        }

        /// <summary>
        /// Needs an open game view, since gameView is used without a check.
        /// </summary>
        public void UnlockScene()//解锁全部场景、角色
        {
            gameView.UnlockGameView();
        }

        public void UnlockCharactor()//解锁小人
        {
            Singleton<Main.View.Scene>.Instance.UnlockCharactor();
        }
    }
}
