/*
 * Tests the save archive as a whole and one record at a time. Records are written to the archive
 * file before the game starts, read back into the scene and written again when the player leaves
 * it. The archive is cleared when the game version changes, and a failed save is reported through
 * a message view. Each game test first calls Play.Reset, so no objects, singletons or files remain
 * from another test, and it drives the game only through Play and Engine. The last test packs and
 * unpacks one ItemArchiveData directly, with no game running.
 */
using System.Collections.Generic;
using System.IO;
using Game.Core;
using Game.Main.Model;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ArchiveTests
    {
        /// <summary>
        /// Records in PackData form, where key "1" holds the item id. SOFA's keys "2" and "3" hold
        /// five-decimal strings that the first test expects back as position (1.5, 2).
        /// </summary>
        private const string SOFA = "{\"0\":1,\"54\":1,\"1\":\"sofa\",\"2\":\"1.50000\",\"3\":\"2.00000\",\"4\":1}";
        private const string LAMP = "{\"0\":2,\"54\":2,\"1\":\"lamp\"}";

        [Fact]
        public void PlacedItemsComeBackAndAreWrittenAgain()
        {
            Play.Reset();
            Play.WriteArchive(SOFA + "," + LAMP);
            Play.Start();
            Play.EnterScene(1);
            Assert.Equal(1.5f, Play.Position("sofa").x);
            Assert.Equal(2f, Play.Position("sofa").y);
            // LAMP must not be placed in scene 1, yet it must still be kept in the archive.
            Assert.Null(Engine.Find("SceneLayer/lamp"));

            // Deleting the file first means whatever is read below was written by leaving the
            // scene, not left over from WriteArchive.
            File.Delete(Play.ArchivePath);
            Play.ChangeView("gameview/BtnBack");
            JSONNode saved = JSON.Parse(File.ReadAllText(Play.ArchivePath));
            // Both records are written back, the lamp first and then the sofa, whose x is still
            // "1.50000".
            Assert.Equal(2, saved.Count);
            Assert.Equal("lamp", (string)saved[0]["1"]);
            Assert.Equal("1.50000", (string)saved[1]["2"]);

            // Reset(true) keeps the temporary folder, so the second run reads the archive that was
            // just saved, and the sofa at x 1.5 shows that this archive fed the scene.
            Play.Reset(true);
            Play.Start();
            Play.ChangeView("mainview/BtnStart");
            Play.ChangeView("mapview/BtnScene1");
            Assert.Equal(1.5f, Play.Position("sofa").x);
        }

        [Fact]
        public void NewGameVersionClearsTheArchiveTheSameKeepsIt()
        {
            Play.Reset();
            // The archive is tagged "0.9", and the test expects the game, at "1.0", to empty the
            // file to "[]", clear archiveData and store its own version.
            Play.WriteArchive(SOFA, "0.9");
            Play.Start();
            Assert.Equal("[]", File.ReadAllText(Play.ArchivePath));
            Assert.Empty(Singleton<SceneModel>.Instance.archiveData);
            Assert.Equal("1.0", PlayerPrefs.GetString("gameVersion"));

            // With the stored version now "1.0", the same record written again survives a restart
            // and loads as exactly one entry.
            File.WriteAllText(Play.ArchivePath, "[" + SOFA + "]");
            Play.Reset(true);
            Play.Start();
            Assert.Single(Singleton<SceneModel>.Instance.archiveData);
        }

        [Fact]
        public void FailedSaveOpensTheMessageUntilConfirmed()
        {
            Play.Reset();
            Play.WriteArchive(SOFA);
            Play.Start();
            Play.EnterScene(1);
            File.Delete(Play.ArchivePath);
            // A directory at the archive path makes writing the file fail.
            Directory.CreateDirectory(Play.ArchivePath);

            // Pausing is what triggers the save here. The failure must open the message view under
            // UILayer, and confirming it must close the view.
            Engine.Pause();
            Assert.NotNull(Engine.Find("UILayer/messageview/BG/BtnConfirm"));
            Play.Click("messageview/BG/BtnConfirm");
            Assert.Null(Engine.Find("messageview"));
        }

        [Fact]
        public void RecordPackedAndUnpackedKeepsEveryValueAndZerosLeaveNoKey()
        {
            ItemArchiveData full = new ItemArchiveData
            {
                index = 9, mapId = 3, itemData = new ItemData { id = "girl" }, x = 1.25f, y = -2.5f, layer = 2, dirX = -1,
                floatValue = 0.5f, floatY = 0.25f, floatRange = 1.5f, waterHeight = 3.125f, createParentIndex = 4,
                createIndexs = new List<uint> { 3, 7 }, forceStand = true, frontNodes = new List<ChildNodeData> { new ChildNodeData(4, 1), new ChildNodeData(9, 2) },
                aheadNodes = new List<ChildNodeData> { new ChildNodeData(5, 0) }, behindNodes = new List<ChildNodeData> { new ChildNodeData(6, 1) },
                backNodes = new List<ChildNodeData> { new ChildNodeData(8, 3) }, localX = 0.5f, localY = 1.5f,
                headId = 1, hairId = 2, bodyId = 3, topsId = 4, topsIconId = 5, pantsId = 6, shoesId = 7, browId = 8, eyeId = 9, noseId = 12, mouthId = 10, featureId = 11,
                hairColor = new Color32(1, 2, 3, 255), bodyColor = new Color32(4, 5, 6, 255), state = 1, intParam1 = 2, intParam2 = 3,
                floatParam1 = 0.75f, floatParam2 = 1.75f, modelX = 2.5f, modelY = 3.5f, color = new Color32(7, 8, 9, 255),
                mapX = 4.5f, mapY = 5.5f, resetPlace = true, placeX = 6.5f, placeY = 7.5f, putParentItemIndex = 12,
                putParentItemAttachType = 2, putParentItemDepthType = 1, intList = new List<int> { -1, 5 }, pixels = "ff00"
            };
            // Packing the unpacked record again must give the same text, so a field lost or
            // changed on either side breaks the equality. The asserts after it check lists, nested
            // nodes, colours and a negative int one by one.
            string packed = Pack(full);
            ItemArchiveData back = Unpack(packed);
            Assert.Equal(packed, Pack(back));
            Assert.Equal("girl", back.itemData.id);
            Assert.Equal(new List<uint> { 3, 7 }, back.createIndexs);
            Assert.Equal(9u, back.frontNodes[1].index);
            Assert.Equal(2, back.frontNodes[1].attachType);
            Assert.Equal(new List<int> { -1, 5 }, back.intList);
            Assert.Equal(8, back.color.g);
            Assert.Equal(12, back.noseId);

            // A record with only an id still writes the keys shown, numbers as 0 and floats as
            // "0.00000". Every other field left at its default writes no key.
            string plain = Pack(new ItemArchiveData { itemData = new ItemData { id = "cup" } });
            Assert.Equal("{\"0\":0,\"54\":0,\"1\":\"cup\",\"2\":\"0.00000\",\"3\":\"0.00000\",\"4\":0,\"5\":0,\"57\":\"0.00000\",\"58\":\"0.00000\"}", plain);
            // Unpacking a record with only an id leaves createIndexs an empty list but frontNodes,
            // intList and pixels null, so callers meet both shapes.
            ItemArchiveData empty = Unpack("{\"1\":\"cup\"}");
            Assert.Empty(empty.createIndexs);
            Assert.Null(empty.frontNodes);
            Assert.Null(empty.intList);
            Assert.Null(empty.pixels);
            Assert.False(empty.forceStand || empty.resetPlace);
            // x, floatValue, headId and hairColor.r are summed to check four defaults of zero in
            // one assertion.
            Assert.Equal(0, empty.x + empty.floatValue + empty.headId + empty.hairColor.r);
        }

        /// <summary>
        /// Packs into a fresh JSONObject and returns its text, so tests compare exact strings, key
        /// order included.
        /// </summary>
        private static string Pack(ItemArchiveData data)
        {
            JSONObject obj = new JSONObject();
            data.PackData(obj);
            return obj.ToString();
        }

        private static ItemArchiveData Unpack(string json)
        {
            ItemArchiveData data = new ItemArchiveData();
            data.UnpackData(JSON.Parse(json));
            return data;
        }
    }
}
