using System;
using System.IO;
using Game.Core;
using Game.Main.Event;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// The version and the unlock are kept in PlayerPrefs; the archive is a file under
    /// persistentDataPath.
    /// </summary>
    public class SaveManager : Singleton<SaveManager>
    {
        private string ArchivePath
        {
            get { return Path.Combine(Application.persistentDataPath, "archive.json"); }
        }

        public string gameVersion
        {
            get { return PlayerPrefs.GetString("gameVersion"); }
            set { PlayerPrefs.SetString("gameVersion", value); }
        }

        public bool IsUnlock    //已购买解锁
        {
            get { return PlayerPrefs.GetInt("isUnlock") == 1; }
            set { PlayerPrefs.SetInt("isUnlock", value ? 1 : 0); }
        }

        public void SaveArchive(string text)
        {
            try
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(ArchivePath, text);
            }
            catch (Exception e)
            {
                Debug.LogWarning("保存档案失败 " + e.Message);
                GlobalEventSystem.Dispatch(GameEvent.SAVE_DATA_FAILED);
            }
        }

        /// <summary>
        /// null when no archive was written yet.
        /// </summary>
        public string LoadArchive()
        {
            return File.Exists(ArchivePath) ? File.ReadAllText(ArchivePath) : null;
        }
    }
}
