using Game.Component;
using UnityEngine;

namespace Game.Main.Model
{
    /// <summary>
    /// Per-finger touch state, kept across touches and reset by Init at the start of each press.
    /// </summary>
    public class TouchEventData
    {
        /// <summary>
        /// 当前触控选择的物品
        /// </summary>
        public BaseItem selectItem;
        /// <summary>
        /// 触摸的手指标识
        /// </summary>
        public int fingerId;
        /// <summary>
        /// 是否点击UI精灵
        /// </summary>
        public bool isClickUI;
        /// <summary>
        /// 是否在滑动区域内
        /// </summary>
        public bool inSBArea;
        /// <summary>
        /// 是否点击了滑动按钮
        /// </summary>
        public bool isClickSBBtn;
        /// <summary>
        /// 是否能清除相机移动
        /// </summary>
        public bool canClrCameraMove;
        /// <summary>
        /// 当前鼠标以及触摸位置
        /// </summary>
        public Vector2 curPos;

        /// <summary>
        /// 上次触摸的滑动位置
        /// </summary>
        public Vector2 lastTouchPos;

        public TouchEventData(int fingerId)
        {
            this.fingerId = fingerId;
        }

        /// <summary>
        /// Clears selection and area flags but leaves curPos and lastTouchPos, which the next move
        /// overwrites.
        /// </summary>
        public void Init(bool isClickUI)
        {
            selectItem = null;
            this.isClickUI = isClickUI;
            inSBArea = false;
            isClickSBBtn = false;
            canClrCameraMove = false;
        }
    }
}
