// Replacement for the maker's small component library (BasicScript), which cannot be had: written
// here from its callers in the game.
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BasicScript.Component
{
    /// <summary>A button that is squeezed while pressed: ZoomIn and ZoomOut set its scale.</summary>
    public class ButtonObject : MonoBehaviour
    {
        private Vector3 zoomIn;
        private Vector3 zoomOut;

        public void InitParams(float zoomInX, float zoomInY, float zoomOutX, float zoomOutY)
        {
            zoomIn = new Vector3(zoomInX, zoomInY, 1);
            zoomOut = new Vector3(zoomOutX, zoomOutY, 1);
        }

        public void ZoomIn() { transform.localScale = zoomIn; }
        public void ZoomOut() { transform.localScale = zoomOut; }
    }

    /// <summary>An EventTrigger found or added on an object, with listeners by event type.</summary>
    public class UIEventSystem : EventTrigger
    {
        public static UIEventSystem Get(GameObject go)
        {
            return go.GetComponent<UIEventSystem>() ?? go.AddComponent<UIEventSystem>();
        }

        public void AddEventListener(EventTriggerType type, UnityAction<BaseEventData> action)
        {
            Entry entry = triggers.Find(e => e.eventID == type);
            if (entry == null)
            {
                entry = new Entry { eventID = type };
                triggers.Add(entry);
            }
            entry.callback.AddListener(action);
        }
    }

    /// <summary>
    /// Loads an image from a URL into the Image beside it, a frame after Load, then calls back. Here
    /// only file paths load ("file://", relative to the build); anything else fails and still calls back.
    /// </summary>
    public class WWWImage : MonoBehaviour
    {
        public string url;
        private UnityAction<WWWImage> onComplete;

        public void InitParams(string url, UnityAction<WWWImage> onComplete)
        {
            this.url = url;
            this.onComplete = onComplete;
        }

        public void Load() { StartCoroutine(Loading()); }

        private IEnumerator Loading()
        {
            yield return null;
            try
            {
                if (!url.StartsWith("file://")) throw new IOException("only files load here");
                byte[] data = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, url.Substring("file://".Length)));
                GetComponent<Image>().sprite = new Sprite { name = url, data = data };
                Debug.Log("[image] loaded " + url);
            }
            catch (Exception e)
            {
                Debug.LogWarning("[image] " + url + ": " + e.Message);
            }
            onComplete(this);
        }
    }
}
