/*
 * Drives the game the way a player and Unity would, for every test. Reset clears the stub engine
 * and every Singleton instance. Unless asked to keep data, it also resets the store's paid answer
 * and points persistentDataPath at a new temporary folder. Start then adds GameMain and runs five
 * seconds of frames, and the other helpers click, wait and read what is shown. Tests run one at a
 * time because the engine, the singletons, Console output and the data path are all static.
 */
using System;
using System.IO;
using System.Reflection;
using Billing;
using Game.Core;
using Game.Main;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the game as Unity would, on a fresh engine and a temporary persistentDataPath.</summary>
    public static class Play
    {
        public static string ArchivePath => Path.Combine(Application.persistentDataPath, "archive.json");

        /// <summary>No objects, singletons or store answer left from another test; keepData keeps the files.</summary>
        public static void Reset(bool keepData = false)
        {
            Engine.Reset();
            foreach (Type t in typeof(GameMain).Assembly.GetTypes())
            {
                // Abstract classes, open generic types and types without a public parameterless
                // constructor are skipped, so MakeGenericType only gets concrete closed types that
                // have one.
                if (!t.IsClass || t.IsAbstract || t.ContainsGenericParameters || t.GetConstructor(Type.EmptyTypes) == null) continue;
                typeof(Singleton<>).MakeGenericType(t).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            if (!keepData)
            {
                Store.AnswerPaid(false);
                // A fresh folder for each test means no archive or playerprefs.json is present.
                // Reset(true) keeps both the path and the files, so a restart reads them.
                Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
            }
        }

        /// <summary>An archive of this game version holding the given PackData records.</summary>
        public static void WriteArchive(string records, string version = "1.0")
        {
            PlayerPrefs.SetString("gameVersion", version);
            File.WriteAllText(ArchivePath, "[" + records + "]");
        }

        /// <summary>Splash, loading screen, main menu.</summary>
        public static GameMain Start()
        {
            GameMain main = new GameObject("GameMain").AddComponent<GameMain>();
            // Five seconds at 0.1 s per frame is about fifty frames, which the tests count on to
            // pass the splash and loading screens and reach the main menu.
            Engine.Wait(5);
            return main;
        }

        public static void Click(string path)
        {
            Assert.True(Engine.Click(path), path);
        }

        /// <summary>From the main menu, through the map, into scene n.</summary>
        public static void EnterScene(int n)
        {
            ChangeView("mainview/BtnStart");
            ChangeView("mapview/BtnScene" + n);
        }

        public static void ChangeView(string button)
        {
            Click(button);
            Engine.Wait(3);
            // The loading view must be gone after three seconds, otherwise the view change is
            // still running.
            Assert.Null(Engine.Find("loadingview"));
        }

        public static void Drag(float x, float y, float toX, float toY)
        {
            Engine.Touch(0, TouchPhase.Began, x, y);
            Engine.Touch(0, TouchPhase.Moved, toX, toY);
            Engine.Touch(0, TouchPhase.Ended, toX, toY);
        }

        public static Vector3 Position(string item) => Engine.Find("SceneLayer/" + item).transform.position;

        public static string Text(string path) => Engine.Find(path).GetComponent<Text>().text;

        /// <summary>Answers the parental check, rightly or with the given answer.</summary>
        public static void Answer(string answer = null)
        {
            string q = Text("validationview/TxtQuestion");
            // The question's first and fifth characters are read as digits and multiplied, so "3 x
            // 4" gives 12. A given answer is typed instead, to test a wrong one.
            Engine.Find("validationview/InputAnswer").GetComponent<InputField>().text = answer ?? ((q[0] - '0') * (q[4] - '0')).ToString();
            Click("validationview/BtnConfirm");
        }

        public static string CaptureLog(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            // In the stub, Debug.Log writes to Console, so swapping Console.Out captures it. The
            // finally block restores the writer even when the action throws.
            Console.SetOut(log);
            try { action(); }
            finally { Console.SetOut(console); }
            return log.ToString();
        }
    }
}
