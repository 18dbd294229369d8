/*
 * Holds the six map settings, the arrival flags and one flat list of item records covering all
 * maps. LoadArchiveData rebuilds that list from the text SaveManager has stored, SaveArchiveData
 * writes the whole list back as one array, and ResetArchiveData empties the list and saves it.
 */
using System.Collections.Generic;
using Game.Manager;
using SimpleJSON;

namespace Game.Main.Model
{
    /// <summary>
    /// The maps, how the player arrives at the next one, and the archive of every placed item,
    /// saved as one JSON array of PackData records.
    /// </summary>
    public class SceneModel
    {
        public List<MapData> mapConfig = new List<MapData>();     //地图配置，SCENE_1到SCENE_6
        public bool isElevatorTransfer;                          //乘电梯到达
        public bool isEstateCarTransfer;                         //乘房产车到达
        public bool isCableCarTransfer;                          //乘缆车到达
        public List<ItemArchiveData> archiveData = new List<ItemArchiveData>();   //物品档案

        public SceneModel()
        {
            // Ids 1 to 6 all start from the same values.
            for (int id = 1; id <= 6; id++) mapConfig.Add(new MapData(id, 0.5f, 0.5f, 0));
        }

        public void LoadArchiveData()
        {
            // The list is cleared first, so a load replaces it rather than adding to it; with no
            // archive file the list stays empty.
            archiveData.Clear();
            string text = SaveManager.Instance.LoadArchive();
            if (string.IsNullOrEmpty(text)) return;
            JSONNode records = JSON.Parse(text);
            for (int i = 0; i < records.Count; i++)
            {
                ItemArchiveData data = new ItemArchiveData();
                data.UnpackData(records[i]);
                archiveData.Add(data);
            }
        }

        public void ResetArchiveData()
        {
            archiveData.Clear();
            // Saving at once overwrites the file with an empty array, "[]".
            SaveArchiveData();
        }

        public void SaveArchiveData()
        {
            JSONArray records = new JSONArray();
            foreach (ItemArchiveData data in archiveData)
            {
                JSONObject obj = new JSONObject();
                // Each record packs into its own object. The array keeps list order, which is the
                // order a later load reads back.
                data.PackData(obj);
                records.Add(obj);
            }
            // SaveArchive catches write errors and dispatches SAVE_DATA_FAILED instead of
            // throwing.
            SaveManager.Instance.SaveArchive(records.ToString());
        }
    }
}
