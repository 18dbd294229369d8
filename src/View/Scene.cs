/*
 * Runs the open map. InitMap sets the lights and camera, moves elevator items to this map, builds
 * one object per record of the map and reports to the controller. Update turns touches into item
 * drags or camera pans, LateUpdate copies item positions into their records, and SaveMapArchive
 * puts those records back into SceneModel and saves them. Items hold the same record objects that
 * SceneModel.archiveData holds, so changes made here change the model.
 */
using System.Collections.Generic;
using Game.Component;
using Game.Core;
using Game.Main.Controller;
using Game.Main.Model;
using Game.Manager;
using UnityEngine;

namespace Game.Main.View
{
    /// <summary>
    /// 场景：摆放地图的物品，处理触摸拖动、相机、灯光
    /// A screen point maps to the world one to one, offset by the camera's x; an item's blank
    /// placeholder art is one world unit square around its position.
    /// </summary>
    public class Scene
    {
        private SceneController clr;
        private MapData mapData;                //当前地图，未打开时为null
        private List<BaseItem> items = new List<BaseItem>();
        /// <summary>
        /// One entry per fingerId, kept after the touch ends so the finger reuses it.
        /// </summary>
        private Dictionary<int, TouchEventData> touchDatas = new Dictionary<int, TouchEventData>();
        private bool canTouch = true;
        private bool isStart;
        private bool isLock;                    //场景锁定
        private bool isLockCharactor;           //角色锁定
        /// <summary>
        /// Only OnCameraChange sets this; MoveCamera alone does not.
        /// </summary>
        private float cameraX;
        private float basicLight;
        private float sunLight;
        private bool isSunOn = true;
        /// <summary>
        /// Only stored and logged.
        /// </summary>
        private string brush;                   //当前画笔

        public void SetController(SceneController clr)
        {
            this.clr = clr;
        }

        public void InitMap(MapData data)
        {
            mapData = data;
            basicLight = data.basicLight;
            sunLight = data.sunLight;
            // isSunOn is not reset here, so the sun state carries over from the previous map.
            UpdateLight();
            Singleton<CameraManager>.Instance.MoveCamera(data.cameraX);

            SceneModel model = Singleton<SceneModel>.Instance;
            Debug.Log("到达地图" + data.id + " 电梯:" + model.isElevatorTransfer + " 房产车:" + model.isEstateCarTransfer + " 缆车:" + model.isCableCarTransfer);
            // Items are added to those already listed, so without ClearScene first the previous
            // map's items remain.
            foreach (ItemArchiveData archive in model.archiveData)
            {
                //乘电梯到达时，电梯里的物品随之而来
                if (model.isElevatorTransfer && archive.inElevator != 0) archive.mapId = data.id;
                // Elevator items get this map's id first, so the check below picks them up and a
                // later save keeps them here.
                if (archive.mapId == data.id) CreateItem(archive);
            }
            // The flags are cleared so the next arrival starts with none set; only the elevator
            // flag changes anything here, and the other two are only logged.
            model.isElevatorTransfer = false;
            model.isEstateCarTransfer = false;
            model.isCableCarTransfer = false;

            // A locked map ignores touches until UnlockScene. isLockCharactor starts with the same
            // value and only keeps characters (headId not 0) out of GetItemAt.
            isLock = !SaveManager.Instance.IsUnlock;
            isLockCharactor = isLock;
            isStart = true;
            //游戏界面不绑定VIEW_OPEN，地图建好后关闭加载界面
            clr.OnSceneInitComplete(null);
        }

        private void CreateItem(ItemArchiveData archive)
        {
            // The prefab is picked by the item data id and placed under the scene layer, so it is
            // hidden together with that layer.
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("prefabs/items/" + archive.itemData.id), UIManager.Instance.sceneLayer);
            go.transform.position = new Vector3(archive.x, archive.y);
            BaseItem item = go.AddComponent<BaseItem>();
            item.archiveData = archive;
            items.Add(item);
        }

        public void Update()
        {
            // Nothing moves while touches are off, before InitMap, after StopGame, or while the
            // scene is locked.
            if (!canTouch || !isStart || isLock) return;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (!touchDatas.ContainsKey(touch.fingerId)) touchDatas[touch.fingerId] = new TouchEventData(touch.fingerId);
                TouchEventData data = touchDatas[touch.fingerId];
                data.curPos = touch.position;
                if (touch.phase == TouchPhase.Began)
                {
                    //替身没有事件系统，触摸不在UI上
                    data.Init(false);
                    // The selection is fixed when the touch begins and kept for the whole drag.
                    data.selectItem = GetItemAt(touch.position);
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    // The movement since the finger's last position: going from (3, 4) to (3.5, 4)
                    // gives (0.5, 0).
                    Vector2 move = data.curPos - data.lastTouchPos;
                    if (data.selectItem != null)
                    {
                        Vector3 pos = data.selectItem.transform.position;
                        // Screen movement goes one to one into the world position, keeping z.
                        data.selectItem.transform.position = new Vector3(pos.x + move.x, pos.y + move.y, pos.z);
                    }
                    else if (!data.isClickUI)
                    {
                        // The pan goes against the finger: with cameraX at 2 and move.x at 0.5,
                        // the camera moves to 1.5.
                        Singleton<CameraManager>.Instance.MoveCamera(cameraX - move.x);
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    data.selectItem = null;
                }
                // Stored for every phase, so the next Moved measures from here.
                data.lastTouchPos = data.curPos;
            }
        }

        /// <summary>
        /// The topmost item under a screen point: the highest layer, the last placed on a tie.
        /// </summary>
        private BaseItem GetItemAt(Vector2 screenPos)
        {
            BaseItem top = null;
            foreach (BaseItem item in items)
            {
                // While characters are locked, items whose headId is not 0 cannot be picked.
                if (isLockCharactor && item.archiveData.headId != 0) continue;
                Vector3 pos = item.transform.position;
                // An item is hit if it lies within half a unit on each axis of the touch point
                // shifted by cameraX. With cameraX at 2 and a touch at (1, 0), an item at (3, 0.4)
                // is hit and one at (3.6, 0) is not.
                if (System.Math.Abs(pos.x - screenPos.x - cameraX) > 0.5f || System.Math.Abs(pos.y - screenPos.y) > 0.5f) continue;
                // With >=, a later item in the list wins a tie on layer.
                if (top == null || item.archiveData.layer >= top.archiveData.layer) top = item;
            }
            return top;
        }

        public void LateUpdate()
        {
            foreach (BaseItem item in items)
            {
                // Runs every frame, so a save picks up drag results without any extra step.
                item.archiveData.x = item.transform.position.x;
                item.archiveData.y = item.transform.position.y;
            }
        }

        public void CanTouch(bool val)
        {
            canTouch = val;
        }

        public void ReleaseAllTouch()
        {
            // Ends the drags but keeps each finger's entry and its positions.
            foreach (TouchEventData data in touchDatas.Values) data.selectItem = null;
        }

        public void OnCameraChange(float x)
        {
            cameraX = x;
        }

        private BaseItem GetItem(uint index)
        {
            // Gives the first item with that index, or null, so a duplicate index later in the
            // list is never found.
            return items.Find(item => item.archiveData.index == index);
        }

        public void OpenLamp(uint index, float value)
        {
            BaseItem item = GetItem(index);
            if (item == null) return;
            // Only the record's state and floatParam1 change here.
            item.archiveData.state = 1;
            item.archiveData.floatParam1 = value;
        }

        public void CloseLamp(uint index)
        {
            BaseItem item = GetItem(index);
            if (item != null) item.archiveData.state = 0;
        }

        public void ChangeSunLight(float val)
        {
            sunLight = val;
            UpdateLight();
        }

        public void ChangeSunState(bool val)
        {
            isSunOn = val;
            UpdateLight();
        }

        private void UpdateLight()
        {
            // With basicLight 0.3 and sunLight 0.5, the intensity is 0.8 with the sun on and 0.3
            // with it off.
            RenderSettings.ambientIntensity = basicLight + (isSunOn ? sunLight : 0);
        }

        public void ChangeBrush(string val)
        {
            brush = val;
            Debug.Log("画笔 " + brush);
        }

        public void RemoveItemByIndex(uint index, bool isDestroy)
        {
            BaseItem item = GetItem(index);
            if (item == null) return;
            // Once the item is out of items, the next SaveMapArchive leaves its record out of this
            // map's records. With isDestroy false, the object stays under the scene layer.
            items.Remove(item);
            if (isDestroy) Object.Destroy(item.gameObject);
        }

        public void StopGame()
        {
            // InitMap sets isStart back to true.
            isStart = false;
        }

        public void ClearScene()
        {
            foreach (BaseItem item in items) Object.Destroy(item.gameObject);
            items.Clear();
            // The records stay in SceneModel. With mapData null, SaveMapArchive does nothing until
            // the next InitMap.
            mapData = null;
        }

        public void UnlockScene()
        {
            isLock = false;
        }

        public void UnlockCharactor()
        {
            isLockCharactor = false;
        }

        /// <summary>
        /// The records of the open map are replaced by the items now in the scene.
        /// </summary>
        public void SaveMapArchive()
        {
            if (mapData == null) return;
            SceneModel model = Singleton<SceneModel>.Instance;
            // The records are the same objects the items hold, so they are removed and appended
            // again: this map's records move to the end of the list, and other maps' records are
            // untouched.
            model.archiveData.RemoveAll(archive => archive.mapId == mapData.id);
            foreach (BaseItem item in items) model.archiveData.Add(item.archiveData);
            model.SaveArchiveData();
        }
    }
}
