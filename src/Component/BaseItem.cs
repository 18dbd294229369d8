/*
 * A component added to each placed scene object, which links it to its archive record.
 */
using Game.Main.Model;
using UnityEngine;

namespace Game.Component
{
    /// <summary>
    /// 场景中摆放的物品或角色
    /// </summary>
    public class BaseItem : MonoBehaviour
    {
        public ItemArchiveData archiveData;     //物品档案
    }
}
