using System.Collections.Generic;
using UnityEngine;

namespace Game.Main.Model
{
    /// <summary>
    /// A child attached to an item, by archive index and attach type.
    /// </summary>
    public class ChildNodeData
    {
        public uint index;
        public int attachType;
        
        public ChildNodeData(uint index, int attachType)
        {
            this.index = index;
            this.attachType = attachType;
        }
    }

    /// <summary>
    /// Static config for one item type; ItemArchiveData holds the per-instance saved state and
    /// refers back to it.
    /// </summary>
    public class ItemData
    {/// <summary>
        /// 拿的状态
        /// </summary>
        public enum HOLD_FLIP
        {
            /// <summary>
            /// 正常
            /// </summary>
            Normal = 0,
            /// <summary>
            /// 向左翻转
            /// </summary>
            LeftFlip = 1,
            /// <summary>
            /// 向右翻转
            /// </summary>
            RightFlip = 2
        }
        /// <summary>
        /// 拿的类型
        /// </summary>
        public enum HOLD_TYPE
        {
            /// <summary>
            /// 平拿
            /// </summary>
            Normal = 0,
            /// <summary>
            /// 竖拿
            /// </summary>
            Upright = 1
        }
        /// <summary>
        /// 坐的类型
        /// </summary>
        public enum SIT_TYPE
        {
            /// <summary>
            /// 单点坐
            /// </summary>
            Point = 1,
            /// <summary>
            /// 平台坐
            /// </summary>
            Platform = 2,
            /// <summary>
            /// 单点局部坐
            /// </summary>
            PointLocal = 3
        }

        public string id;                       //物品ID
        public byte type;                       //类型（不开放）
        public string name;                     //名字
        public byte layer;                      //放在哪一层
        public string model;                    //模型
        public byte scriptType;                 //脚本类型
        public bool canDrag;                    //可以拖动
        public bool canSit;                     //可以坐
        public bool canEat;                     //可以吃
        /// <summary>
        /// Holds a SIT_TYPE value, where 0 matches no enum member.
        /// </summary>
        public byte sitType;                    //坐的类型
        public byte lieType;                    //躺的类型
        public int placeType;                   //放置类型
        public bool canPlace;                   //可以放置
        public int placeAttachType;             //放置挂载类型
        public int placeSortType;               //放置排序类型

        public int[] canPlaceTypes;              //可以放置类型
        public int placeAmount;                  //放置物品数量上限
        public byte checkDirType;                //放置方式检查方式（0：不检查，1：检查方向，2：检查自身方向，3：强制同步放置方向）

        public bool canDestroy;                 //可以销毁
        public int headId;                      //头部部件ID
        public int hairId;                      //发型部件ID
        public int bodyId;                      //身体部件ID
        public int topsId;                      //上衣部件ID
        public int topsIconId;                  //上衣图标部件ID
        public int pantsId;                     //裤子部件ID
        public int shoesId;                     //鞋子部件ID
        public int browId;                      //眉毛部件ID
        public int eyeId;                       //眼睛部件ID
        public int noseId;                      //鼻子部件ID
        public int mouthId;                     //嘴巴部件ID
        public int featureId;                     //脸上特征部件ID
        public bool canHold;                    //可以拿
        public float holdX;                     //拿的X偏移
        public float holdY;                     //拿的Y偏移
        public int holdAngle;                   //拿的旋转角度
        /// <summary>
        /// Holds a HOLD_FLIP value.
        /// </summary>
        public byte holdFlip;                   //拿的翻转值
        public int dirX;                        //拿的脸部朝向
        /// <summary>
        /// Holds a HOLD_TYPE value.
        /// </summary>
        public byte holdType;                   //拿的类型
        //角色
        public bool canPutHead;                 //是否能放头上
        public float putHeadX;                  //放在头上偏移量X
        public float putHeadY;                  //放在头上偏移量Y
        public int putHeadAngle;                //放在头上角度
        //角色
        public bool hideHair;                   //放上后隐藏发型
        public bool hideTops;                   //放上后隐藏上衣
        public bool hidePants;                  //放上后隐藏下装
        public bool hideShoes;                  //放上后隐藏鞋子
        //角色
        public bool canPutFace;                 //是否能放脸上
        public float putFaceX;                  //放在脸上偏移量X
        public float putFaceY;                  //放在脸上偏移量Y
        public int putFaceAngle;                //放在脸上角度
        //角色
        public bool canPutBody;                 //是否能放身体
        public float putBodyX;                  //放在身体偏移量X
        public float putBodyY;                  //放在身体偏移量Y
        public int putBodyAngle;                //放在身体角度
        //角色
        public bool canPutHand;                 //是否能放手上
        public float putHandX;                  //放在手上偏移量X
        public float putHandY;                  //放在手上偏移量Y
        public int putHandAngle;                //放在手上角度
        public bool putHandFlip;                //翻转
        //角色
        public bool canPutLeg;                  //是否能放腿上
        public float putLegX;                   //放在腿上偏移量X
        public float putLegY;                   //放在腿上偏移量Y
        public int putLegAngle;                 //放在腿上角度

        public float dragX;                     //掉落位置X偏移量
        public float dragY;                     //掉落位置Y偏移量
        public int dragAngle;                   //掉落旋转角度
        public string dragEfc;                  //掉落效果
        public string[] dragSound;              //掉落声音
        public string effect;                   //触发效果
        public int normalAngle;                 //自身角度（放置时的绝对角度）
        public int[] parentAngleTyes;           //父物体角度类型（0：直线，1：竖直）
        public int[] parentAngles;              //父物体角度
        public bool clrChildAngle;              //重置子物体角度
        public int childAngle;                  //子物体角度
        public Color32 hairColor;               //头发颜色
        public Color32 bodyColor;               //皮肤颜色
        public Color32 color;                   //颜色
        public string anim;                     //动画
        public string[] clickSound;             //点击声音
        public string[] quicklyClickSound;       //快速点击声音
        public byte soundType;                  //声音种类
        public float scale;                     //缩放
        public ChildNodeData[] frontNodes;      //挂载列表
        public ChildNodeData[] aheadNodes;      //挂载列表
        public ChildNodeData[] behindNodes;      //挂载列表
        public ChildNodeData[] backNodes;      //挂载列表
        public string scriptParams;                  //脚本自定义参数
        public string[] createIds;                   //创建ID
        public int createAmount;                //创建物体数量 
        public string[] changeIds;                   //变化ID
        public byte tyreId;                     //种类ID
        /// <summary>
        /// Plain int; only the listed values 0 to 3 carry a meaning.
        /// </summary>
        public int state;                       //状态（0：正常，1：未激活，2：不可拖动，3：隐藏点击区域）
        public string[] parmsKey;                    //参数Key
        public string[] parmsVal;                    //参数Val
        public bool canFlip;                    //可以翻转
        public bool canBurn;                    //可以燃烧
        public bool forceStand;                 //强制站立
        public bool collForceFront;             //碰撞前面强制
        public byte floatType;                  //浮动类型
        public float floatWaterHeight;          //水面高度
        public bool dontPutOtherScene;
        public bool canTouch;                   //碰撞检查是否在触摸状态
        public bool lockCamera;                 //拖动锁定相机
        public bool isPoison;                   //是否是毒物

        public List<ComposeData> composeData;      //组合影响物描述
    }
}
