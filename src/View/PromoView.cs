using System;
using System.Collections.Generic;
using Game.Core;
using Game.Main.Controller;
using Game.Manager;
using Game.Model.Data;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using BasicScript.Component;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Game.Main.View
{
    public class PromoView : BaseView
    {

        private SceneController clr;
        private Transform btnClose;
        private Transform content;

        private List<WWWImage> iconLoaders = new List<WWWImage>();

        public PromoView(SceneController clr) : base("prefabs/ui/promoview", UIManager.Instance.uiLayer)
        {
            viewName = "PromoView";
            this.clr = clr;
        }

        protected override void OnLoaded()
        {
            btnClose = GetChild("BtnClose");
            UIEventSystem.Get(btnClose.gameObject).AddEventListener(EventTriggerType.PointerClick, OnBtnCloseClick);
            content = GetChild("Content");

            // Installed apps are left out; each other app gets an icon that opens its url.
            JSONNode apps = JSON.Parse(Resources.Load<TextAsset>("config/promo").text);
            List<string> allApps = GetAllApps();
            for (int i = 0; i < apps.Count; i++)
            {
                PromoData data = new PromoData { package = apps[i]["package"], icon = apps[i]["icon"], url = apps[i]["url"] };
                if (IsInstallApp(data.package, allApps)) continue;
                GameObject icon = GameObject.Instantiate(Resources.Load<GameObject>("prefabs/ui/promoicon"), content);
                icon.name = data.package;
                UIEventSystem.Get(icon).AddEventListener(EventTriggerType.PointerClick, (BaseEventData evt) => Application.OpenURL(data.url));
                WWWImage loader = icon.AddComponent<WWWImage>();
                loader.InitParams(data.icon, IconLoadComplete);
                iconLoaders.Add(loader);
            }
            if (iconLoaders.Count > 0) iconLoaders[0].Load();
        }

        private void IconLoadComplete(WWWImage loader)
        {
            // Icons load one at a time: each finished loader is dropped and the next queued one
            // started, so at most one request runs at once.
            iconLoaders.Remove(loader);
            // If the view's transform is gone, the rest of the queue is discarded instead of
            // starting loads for a screen that no longer exists.
            if(transform == null)
            {
                iconLoaders.Clear();
                return;
            }
            if(iconLoaders.Count > 0)
            {
                iconLoaders[0].Load();
            }
        }

        // 判断应用程序是否已安装。
        public bool IsInstallApp(string name, List<string> allApps){

            // Exact, case-sensitive comparison against package names; an empty list always gives
            // false.
            for (int i =0; i<allApps.Count; i++){
                if (allApps[i].Equals(name)){
                    return true;
                }
            }

            return false;
        }

        /// 获取当前系统的所有应用
        public List<string> GetAllApps(){

            // On any failure, including platforms without the Android bridge, the warning is
            // logged and whatever names were collected so far are returned, possibly none.
            List<string> result = new List<string>();

            try{
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject packageManager = jo.Call<AndroidJavaObject>("getPackageManager");
                // The flags argument 0 requests the basic package info, which is enough to read
                // packageName.
                AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
                int size = appList.Call<int>("size");
                for (int i = 0; i < size; i++)
                {
                    AndroidJavaObject obj = appList.Call<AndroidJavaObject>("get", i);
                    string packageName = obj.Get<string>("packageName");
                    result.Add(packageName);
                }
            }
            catch(Exception e){
                Debug.LogWarning(e);
            }

            return result;

        }

        private void OnBtnCloseClick(BaseEventData evt)
        {
            clr.OCPromoView(false, false);
        }

    }

}
