/*
 * Holds the saved state of one placed item or character and converts it to and from a SimpleJSON
 * object keyed by numeric strings. PackData writes positions as fixed-decimal strings and lists as
 * comma- or bar-separated strings, and skips most zero, empty or null values. UnpackData reads
 * every key back, so a missing key falls to zero, false or null. The keys are shared between the
 * two methods, so renumbering one in PackData requires the same change in UnpackData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace Game.Main.Model
{
    public class ItemArchiveData
    {
        /// <summary>
        /// Stored as a float under key "0" and cast back to uint on load.
        /// </summary>
        public uint index;									//序列ID
        public int mapId;                                   //当前地图
        public float x;                                     //坐标X
        public float y;                                     //坐标Y
        /// <summary>
        /// Never null after UnpackData, which substitutes an empty list; the four node lists below
        /// can be null.
        /// </summary>
        public List<uint> createIndexs = new List<uint>();  //创建的物品索引
        public int layer;                                   //场景层级
        public int dirX;                                    //朝向
        /// <summary>
        /// Each entry is written as index,attachType, and entries are joined with a bar.
        /// </summary>
        public List<ChildNodeData> frontNodes;              //挂载的物品索引
        public List<ChildNodeData> aheadNodes;              //挂载的物品索引
        public List<ChildNodeData> behindNodes;             //挂载的物品索引
        public List<ChildNodeData> backNodes;              //挂载的物品索引
        public bool forceStand;                                  //强制站立
        public uint createParentIndex;                      //创建的父物体索引
        /// <summary>
        /// Only its id is saved; UnpackData builds a new ItemData holding just that id.
        /// </summary>
        public ItemData itemData;                           //物品数据
        public float floatValue;                            //浮动值
        public float floatY;                                //Y轴浮动值
        public float floatRange;                            //随机范围
        public float waterY;                                //水面高度
        public float waterHeight;                           //水面高度

        public byte inElevator;                             //是否在电梯


        public float localX;                                //局部X
        public float localY;                                //局部Y
        public bool resetPlace;                             //重置放置状态
        public float placeX;                                //放置的X
        public float placeY;                                //放置的Y
        public uint putParentItemIndex;                     //放置的父物体索引
        public int putParentItemAttachType;                 //放置的父物体挂载类型
        public int putParentItemDepthType;                  //放置的父物体深度

        //角色数据
        public int headId;                                  //头部ID
        public int hairId;                                  //发型ID
        public int bodyId;                                  //身体ID
        public int topsId;                                  //上衣ID
        public int topsIconId;                              //上衣图标ID
        public int pantsId;                                 //裤子ID
        public int shoesId;                                 //鞋子ID
        public int browId;                                  //眉毛ID
        public int eyeId;                                   //眼睛ID
        public int noseId;                                  //鼻子ID
        public int mouthId;                                 //嘴巴ID
        public int featureId;                               //脸上特征ID
        public Color32 hairColor;                           //头发颜色
        public Color32 bodyColor;                           //皮肤颜色

        public float mapX;                                  //地图点击坐标X
        public float mapY;                                  //地图点击坐标Y
        public int state;                                   //物体状态;
        public int intParam1;                               //整数参数 
        public int intParam2;
        public float floatParam1;                           //浮点数参数
        public float floatParam2;                           //浮点数参数

        public float modelX;
        public float modelY;

        public Color32 color;                               //颜色

        public List<int> intList;                            //物品数组ID

        /// <summary>
        /// Saved under key "61" only when non-empty.
        /// </summary>
        public string pixels;                               //地图数据

        /// <summary>
        /// Writes into an existing object; itemData must be set because its id is always written.
        /// For example, x = 1.234567 is stored as "1.23457" and floatValue 0.5 as "0.50".
        /// </summary>
        public void PackData(JSONObject obj)
        {
            obj["0"] = (float)index;
            obj["54"] = mapId;
            obj["1"] = itemData.id;
            obj["2"] = x.ToString("F5");
            obj["3"] = y.ToString("F5");
            obj["4"] = layer;
            obj["5"] = dirX;
            // These four floats are written only when non-zero, with two or five decimals; a zero
            // round-trips through the missing-key default.
            if (floatValue != 0) obj["49"] = floatValue.ToString("F2");
            if (floatY != 0) obj["50"] = floatY.ToString("F2");
            if (floatRange != 0) obj["51"] = floatRange.ToString("F2");
            if (waterHeight != 0) obj["52"] = waterHeight.ToString("F5");
            if (createParentIndex > 0) obj["6"] = (float)createParentIndex;
            // For example, createIndexs [4, 7] is written as "4,7".
            if (createIndexs.Count > 0) obj["7"] = PackUIntList(createIndexs);
            if (forceStand) obj["8"] = forceStand;
            if (frontNodes != null && frontNodes.Count > 0) obj["9"] = PackNodeData(frontNodes);
            if (aheadNodes != null && aheadNodes.Count > 0) obj["10"] = PackNodeData(aheadNodes);
            if (behindNodes != null && behindNodes.Count > 0) obj["11"] = PackNodeData(behindNodes);
            if (backNodes != null && backNodes.Count > 0) obj["12"] = PackNodeData(backNodes);
            // localX and localY are always written, even when zero, unlike the values set through
            // SetJsonObject.
            obj["57"] = localX.ToString("F5");
            obj["58"] = localY.ToString("F5");
            // From here on, the SetJsonObject overloads drop zeros, so a default character writes
            // none of these keys. Colour channels are bytes and go through the int overload.
            SetJsonObject(obj, "13", headId);
            SetJsonObject(obj, "14", hairId);
            SetJsonObject(obj, "15", bodyId);
            SetJsonObject(obj, "16", topsId);
            SetJsonObject(obj, "17", topsIconId);
            SetJsonObject(obj, "18", pantsId);
            SetJsonObject(obj, "19", shoesId);
            SetJsonObject(obj, "20", browId);
            SetJsonObject(obj, "21", eyeId);
            SetJsonObject(obj, "22", noseId);
            SetJsonObject(obj, "23", mouthId);
            SetJsonObject(obj, "55", featureId);
            SetJsonObject(obj, "24", hairColor.r);
            SetJsonObject(obj, "25", hairColor.g);
            SetJsonObject(obj, "26", hairColor.b);
            SetJsonObject(obj, "27", bodyColor.r);
            SetJsonObject(obj, "28", bodyColor.g);
            SetJsonObject(obj, "29", bodyColor.b);
            SetJsonObject(obj, "33", state);
            SetJsonObject(obj, "59", intParam1);
            SetJsonObject(obj, "60", intParam2);
            SetJsonObject(obj, "62", floatParam1);
            SetJsonObject(obj, "63", floatParam2);

            SetJsonObject(obj, "34", modelX);
            SetJsonObject(obj, "39", modelY);

            SetJsonObject(obj, "30", color.r);
            SetJsonObject(obj, "31", color.g);
            SetJsonObject(obj, "32", color.b);

            SetJsonObject(obj, "64", mapX);
            SetJsonObject(obj, "65", mapY);

            // resetPlace is stored as 1 or 0, so false writes nothing.
            SetJsonObject(obj, "66", resetPlace ? 1 : 0);
            SetJsonObject(obj, "67", placeX);
            SetJsonObject(obj, "68", placeY);
            // uint has no implicit conversion to int, so this resolves to the float overload and
            // large indices lose precision as in key "0".
            SetJsonObject(obj, "69", putParentItemIndex);
            SetJsonObject(obj, "70", putParentItemAttachType);
            SetJsonObject(obj, "71", putParentItemDepthType);

            // For example, intList [3, 12, 5] becomes "3,12,5" under key "48".
            if (intList != null && intList.Count > 0) obj["48"] = PackIntList(intList);

            if (!string.IsNullOrEmpty(pixels)) obj["61"] = pixels;

        }

        /// <summary>
        /// Reads back every key PackData writes; a missing key gives the field's default.
        /// </summary>
        public void UnpackData(JSONNode obj)
        {
            index = (uint)obj["0"].AsFloat;
            mapId = obj["54"].AsInt;
            // The JSONNode is converted implicitly to a string for the id; no other ItemData field
            // is restored.
            itemData = new ItemData { id = obj["1"] };
            // The fixed-decimal strings written by PackData parse back through AsFloat.
            x = obj["2"].AsFloat;
            y = obj["3"].AsFloat;
            layer = obj["4"].AsInt;
            dirX = obj["5"].AsInt;
            floatValue = obj["49"].AsFloat;
            floatY = obj["50"].AsFloat;
            floatRange = obj["51"].AsFloat;
            waterHeight = obj["52"].AsFloat;
            createParentIndex = (uint)obj["6"].AsFloat;
            // The ?? keeps createIndexs non-null; an empty list is never written, and it reads
            // back as empty here.
            createIndexs = UnpackList(obj["7"], ',', uint.Parse) ?? new List<uint>();
            forceStand = obj["8"].AsBool;
            // Node lists stay null when their key is missing. For example, "3,1|5,0" splits on the
            // bar into "3,1" and "5,0", which UnpackNode turns into index 3 with attachType 1 and
            // index 5 with attachType 0.
            frontNodes = UnpackList(obj["9"], '|', UnpackNode);
            aheadNodes = UnpackList(obj["10"], '|', UnpackNode);
            behindNodes = UnpackList(obj["11"], '|', UnpackNode);
            backNodes = UnpackList(obj["12"], '|', UnpackNode);
            localX = obj["57"].AsFloat;
            localY = obj["58"].AsFloat;
            headId = obj["13"].AsInt;
            hairId = obj["14"].AsInt;
            bodyId = obj["15"].AsInt;
            topsId = obj["16"].AsInt;
            topsIconId = obj["17"].AsInt;
            pantsId = obj["18"].AsInt;
            shoesId = obj["19"].AsInt;
            browId = obj["20"].AsInt;
            eyeId = obj["21"].AsInt;
            noseId = obj["22"].AsInt;
            mouthId = obj["23"].AsInt;
            featureId = obj["55"].AsInt;
            hairColor = UnpackColor(obj, "24", "25", "26");
            bodyColor = UnpackColor(obj, "27", "28", "29");
            state = obj["33"].AsInt;
            intParam1 = obj["59"].AsInt;
            intParam2 = obj["60"].AsInt;
            floatParam1 = obj["62"].AsFloat;
            floatParam2 = obj["63"].AsFloat;
            modelX = obj["34"].AsFloat;
            modelY = obj["39"].AsFloat;
            color = UnpackColor(obj, "30", "31", "32");
            mapX = obj["64"].AsFloat;
            mapY = obj["65"].AsFloat;
            // Any value other than 1, including a missing key, reads as false.
            resetPlace = obj["66"].AsInt == 1;
            placeX = obj["67"].AsFloat;
            placeY = obj["68"].AsFloat;
            putParentItemIndex = (uint)obj["69"].AsFloat;
            putParentItemAttachType = obj["70"].AsInt;
            putParentItemDepthType = obj["71"].AsInt;
            // Unlike createIndexs, intList is left null when its key is absent.
            intList = UnpackList(obj["48"], ',', int.Parse);
            string pixelsValue = obj["61"];
            // pixels is overwritten only when a non-empty string is read, so an empty value leaves
            // the field unchanged.
            if (pixelsValue.Length > 0) pixels = pixelsValue;
        }

        /// <summary>
        /// Both overloads skip zero so defaults are not written; int and byte arguments pick the
        /// int overload, while float and uint arguments pick the float one.
        /// </summary>
        private void SetJsonObject(JSONObject obj, string name, int val)
        {
            if (val != 0)
            {
                obj[name] = val;
            }
        }

        private void SetJsonObject(JSONObject obj, string name, float val)
        {
            if (val != 0)
            {
                obj[name] = val;
            }
        }

        /// <summary>
        /// Appends each value with a trailing comma, then trims the last one. For example, [4, 7]
        /// gives "4,7," and then "4,7". An empty list returns an empty string.
        /// </summary>
        private string PackUIntList(List<uint> list)
        {
            if (list.Count <= 0) return string.Empty;
            string str = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                str += list[i] + ",";
            }
            return str.Substring(0, str.Length - 1);
        }

        /// <summary>
        /// Same scheme as PackUIntList; negative values keep their minus sign, which int.Parse
        /// accepts on the way back.
        /// </summary>
        private string PackIntList(List<int> list)
        {
            if (list.Count <= 0) return string.Empty;
            string str = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                str += list[i] + ",";
            }
            return str.Substring(0, str.Length - 1);
        }

        /// <summary>
        /// Each node becomes "index,attachType|" before the final bar is trimmed, so [(3,1),(5,0)]
        /// gives "3,1|5,0". Callers pass only non-empty lists, since the trim assumes at least one
        /// entry.
        /// </summary>
        private string PackNodeData(List<ChildNodeData> list)
        {
            string str = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                str += list[i].index + "," + list[i].attachType + "|";
            }
            str = str.Substring(0, str.Length - 1);
            return str;
        }

        /// <summary>
        /// Reverses PackUIntList, PackIntList and PackNodeData; an empty string gives null.
        /// </summary>
        private List<T> UnpackList<T>(string str, char separator, Func<string, T> parse)
        {
            // Empty or null input yields null, leaving callers to choose whether to substitute an
            // empty list.
            if (string.IsNullOrEmpty(str)) return null;
            List<T> list = new List<T>();
            // Each part is handed to the parser unchanged; a part that does not parse makes the
            // parse delegate throw.
            foreach (string part in str.Split(separator)) list.Add(parse(part));
            return list;
        }

        /// <summary>
        /// Expects exactly "index,attachType"; without a comma, parts[1] throws
        /// IndexOutOfRangeException.
        /// </summary>
        private ChildNodeData UnpackNode(string str)
        {
            string[] parts = str.Split(',');
            return new ChildNodeData(uint.Parse(parts[0]), int.Parse(parts[1]));
        }

        /// <summary>
        /// Alpha is not saved, so colours come back opaque.
        /// </summary>
        private Color32 UnpackColor(JSONNode obj, string r, string g, string b)
        {
            // Each channel is cast to byte without range checks, so an out-of-range value wraps;
            // for example, 300 becomes 44.
            return new Color32((byte)obj[r].AsInt, (byte)obj[g].AsInt, (byte)obj[b].AsInt, 255);
        }
    }
}
