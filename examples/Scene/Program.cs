// The start: does the engine's part and no more. It builds the one scene in code (scenes are not
// written), adds the game's components, lets their Awake and Start run, and runs frames. What the
// screen would show is printed as it changes.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
    static GameObject root;

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent ?? root.transform;
        return go.AddComponent<T>();
    }

    static UIMessageEntry MessageEntry(string name, Transform parent)
    {
        UIMessageEntry entry = Add<UIMessageEntry>(name, parent);
        entry.description = Add<UILabel>("description", entry.transform);
        entry.zoomAnimation = new UIAnimationZoom { target = entry.transform };
        entry.translateAnimation = new UIAnimationTranslate { target = entry.transform };
        return entry;
    }

    static UIErrorMessage ErrorEntry(string name, Transform parent)
    {
        UIErrorMessage entry = Add<UIErrorMessage>(name, parent);
        entry.description = Add<UILabel>("description", entry.transform);
        entry.zoomAnimation = new UIAnimationZoom { target = entry.transform };
        entry.gameObject.SetActive(false);
        return entry;
    }

    static void Main()
    {
        Engine.NewScene();
        root = new GameObject("Scene");
        root.SetActive(false);

        Add<TimeManager>("TimeManager");
        Add<DayNightCycleController>("DayNightCycle");
        Add<ProjectileFactory>("ProjectileFactory");
        AudioManager audio = Add<AudioManager>("AudioManager");
        audio.gameObject.AddComponent<AudioSource>();
        audio.gameObject.AddComponent<ButtonSoundController>();
        audio.buttonSound = new AudioClip { name = "button" };
        UIItemIconFactory icons = Add<UIItemIconFactory>("UIItemIconFactory");
        icons.textureIDEntrys = new TextureIDEntry[] { new TextureIDEntry { id = (int)BlockType.Stone, spriteName = "stone" } };

        World world = Add<World>("World");
        for (int x = 0; x < 32; x++)
            for (int z = 0; z < 32; z++)
                world.map.SetBlockType(x, 63, z, BlockType.GrassLand);
        for (int z = 0; z < 10; z++)
            for (int y = 64; y < 66; y++)
                world.map.SetBlockType(8, y, z, BlockType.Stone);
        world.player = Add<EntityPlayer>("Player");
        world.player.transform.position = new Vector3(12, 64, 4);

        GameSceneController game = Add<GameSceneController>("GameSceneController");
        UIMessage uiMessage = Add<UIMessage>("UIMessage", game.transform);
        game.uiMessage = uiMessage;
        Transform messages = new GameObject("Messages").transform;
        messages.parent = uiMessage.transform;
        uiMessage.messageEntryList = new UIMessageEntry[] { MessageEntry("Message0", messages), MessageEntry("Message1", messages) };
        uiMessage.entryOffset = 40f;
        uiMessage.errorMessageEntry = ErrorEntry("ErrorMessage", uiMessage.transform);
        uiMessage.bigErrorMessageEntry = ErrorEntry("BigErrorMessage", uiMessage.transform);
        UIHintDot dot = Add<UIHintDot>("HintDot", uiMessage.transform);
        dot.gameObject.SetActive(false);
        uiMessage.hintDotList = new UIHintDot[] { dot };
        uiMessage.hintDestination = Add<UISprite>("HintDestination", uiMessage.transform).transform;

        UITutorialSelect tutorialSelect = Add<UITutorialSelect>("UITutorialSelect");
        tutorialSelect.tutorialListView = Add<UIScrollView>("TutorialList", tutorialSelect.transform);
        UISelectTutorialEntry tutorialEntry = Add<UISelectTutorialEntry>("Tutorial0", tutorialSelect.tutorialListView.transform);
        tutorialEntry.gameObject.AddComponent<UIEventListener>();
        tutorialEntry.uiTutorialSelect = tutorialSelect;
        tutorialSelect.uiTutorialEntrys = new List<UISelectTutorialEntry> { tutorialEntry };
        tutorialSelect.gameObject.SetActive(false);

        Add<TestAStar2D>("TestAStar2D");
        Add<TestAStar3D>("TestAStar3D");

        root.SetActive(true);

        PathFinder pathFinder = new PathFinder();
        pathFinder.testStartPoint = new AssemblyCSharp.Vector3i(12, 64, 4);
        AssemblyCSharp.PathPoint reached = pathFinder.CreateEntityPathTo(null, 4, 64, 4, 32f);
        Debug.Log("The path finder reached " + reached + " from 12, 64, 4 round the wall at x 8");

        uiMessage.ShowMessage("Welcome to the world", true);
        uiMessage.ShowMessage("Find the portal");
        uiMessage.ShowErrorMessage("Not enough coins");

        Dictionary<Component, bool> shown = new Dictionary<Component, bool>();
        Component[] watched = { uiMessage.messageEntryList[0], uiMessage.messageEntryList[1], uiMessage.errorMessageEntry, dot };
        for (int frame = 0; frame < 600; frame++)
        {
            if (frame == 300) tutorialSelect.Show();
            if (frame == 301) tutorialEntry.gameObject.SendMessage("OnClick");
            Engine.RunFrame(1f / 30f);
            foreach (Component c in watched)
            {
                bool active = c.gameObject.active;
                bool was;
                if (shown.TryGetValue(c, out was) && was == active) continue;
                shown[c] = active;
                string text = c is UIMessageEntry ? ((UIMessageEntry)c).description.text : c is UIErrorMessage ? ((UIErrorMessage)c).description.text : "";
                Console.WriteLine(string.Format("[{0,5:F2}s] {1} {2} {3}", Time.time, c.name, active ? "shown" : "hidden", text));
            }
        }
        Console.WriteLine("Scene ran 600 frames; game time " + TimeManager.instance.time.ToString("F1") + " s");
    }
}
