/*
 * Plays Unity's part for the garden: builds scene 0 in code with the names, tags and prefabs the
 * scripts look up, wires every button to its handler as the scene would, runs the frame loop of the
 * engine stand-in (stubs/UnityEngine) and reads a player's input as typed commands, one a line,
 * until "quit" or the end of input. The commands are listed in README.md.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot do '" + line.Trim() + "': " + e.Message);
            }
        }
    }

    /// <summary>A 1080 x 1920 screen, 60 frames a second, and scene 0 loaded.</summary>
    public static void Start()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        Host.scenes = new Action[] { BuildScene };
        Host.LoadScene(0);
    }

    /// <summary>Runs one command; each input command is followed by one frame.</summary>
    public static void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "frame":
                for (int i = w.Length > 1 ? int.Parse(w[1]) : 1; i > 0; i--) Host.Frame();
                return;
            case "click":
                if (!Host.Click(Find(w))) Console.WriteLine(w[1] + " cannot be clicked now");
                break;
            case "press":
                Host.Press(Find(w[1], 0), Point(w, 2));
                break;
            case "drag":
                Host.Drag(Point(w, 1));
                break;
            case "release":
                Host.Release();
                break;
            case "touch":
                Host.Touch(Enum.Parse<TouchPhase>(w[1], true), Point(w, 2));
                break;
            case "key":
                Host.Key(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "pause":
            case "resume":
                Host.Pause(w[0] == "pause");
                return;
            case "list":
                foreach (GameObject obj in Host.Objects().Where(o => w.Length < 2 || o.tag == w[1]))
                {
                    Vector3 screen = Camera.main.WorldToScreenPoint(obj.transform.position);
                    Console.WriteLine(obj.name + "  tag " + obj.tag + "  at " + obj.transform.position + (screen.z > 0f && !(obj.transform is RectTransform) ? "  screen " + (int)screen.x + " " + (int)screen.y : ""));
                }
                return;
            case "show":
                Show(Find(w));
                return;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                return;
        }
        Host.Frame();
    }

    static GameObject Find(string[] w)
    {
        return Find(w[1], w.Length > 2 ? int.Parse(w[2]) : 0);
    }

    /// <summary>The index-th active object of that name.</summary>
    public static GameObject Find(string name, int index)
    {
        return Host.Objects().Where(o => o.name == name).ElementAtOrDefault(index) ?? throw new ArgumentException("no active object " + name + " " + index);
    }

    static Vector2 Point(string[] w, int at)
    {
        return new Vector2(float.Parse(w[at]), float.Parse(w[at + 1]));
    }

    static void Show(GameObject obj)
    {
        Transform t = obj.transform;
        Console.WriteLine(obj.name + "  tag " + obj.tag + "  active " + obj.activeSelf + "  position " + t.position + "  rotation " + t.rotation + "  scale " + t.localScale);
        Console.WriteLine("  children (" + t.childCount + "): " + string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject.name)));
        foreach (Component component in obj.GetComponents<Component>())
        {
            Console.WriteLine("  " + component.GetType().Name);
            foreach (var field in component.GetType().GetFields().Where(f => !f.IsStatic && f.DeclaringType != typeof(Object)))
                Console.WriteLine("    " + field.Name + " = " + Format(field.GetValue(component)));
        }
    }

    static string Format(object value)
    {
        switch (value)
        {
            case null: return "null";
            case Component c: return c.gameObject.name;
            case Object o: return o.name;
            case string s: return s.Length > 60 ? s.Substring(0, 60) + "…" : s;
            case System.Collections.IList list:
                var items = list.Cast<object>().ToList();
                return "[" + string.Join(", ", items.Take(8).Select(Format)) + (items.Count > 8 ? ", … " + items.Count + " in all" : "") + "]";
            default: return value.ToString();
        }
    }

    // ---- scene 0 ----

    static void BuildScene()
    {
        GameObject pitPrefab = Host.Prefab(Pit(Vector3.zero));
        GameObject seedPrefab = Host.Prefab(Seed(0, true));
        GameObject rosePrefab = Host.Prefab(Rose(0));
        GameObject rosePetals = Host.Prefab(new GameObject("RosePetals"));
        List<Sprite> seedSprites = Enumerable.Range(0, 43).Select(i => new Sprite { name = "Seed" + i.ToString("00") }).ToList();
        List<Sprite> roseSprites = Enumerable.Range(0, 43).Select(i => new Sprite { name = "Rose" + i.ToString("00") }).ToList();
        Sprite blankSeed = new Sprite { name = "BlankSeed" };

        FabricCommunicatorAudio audio = new GameObject("AudioScripts", typeof(AudioSource), typeof(FabricCommunicatorAudio)).GetComponent<FabricCommunicatorAudio>();
        audio.audioClipSpawnSeedFromCombo = new AudioClip { name = "SpawnSeedFromCombo" };
        audio.audioClipSpawnSeedFromNewCombo = new AudioClip { name = "SpawnSeedFromNewCombo" };
        audio.audioClipInfoButton = new AudioClip { name = "InfoButton" };
        audio.audioClipMenuButton = new AudioClip { name = "MenuButton" };
        audio.audioClipNewGardenButton = new AudioClip { name = "NewGardenButton" };
        audio.audioClipSeedButton = new AudioClip { name = "SeedButton" };

        // The garden: the camera looks down on it from the SaveData object.
        GameObject saveObject = new GameObject("SaveData", typeof(SaveData));
        saveObject.transform.position = new Vector3(0f, 5f, -6f);
        saveObject.transform.rotation = Quaternion.Euler(40f, 0f, 0f);
        SaveData saveData = saveObject.GetComponent<SaveData>();
        saveData.pitPrefab = pitPrefab;
        saveData.seedPrefab = seedPrefab;
        saveData.rosePrefab = rosePrefab;
        GameObject cam = new GameObject("Camera", typeof(Camera), typeof(SmoothMouseLook), typeof(SeedCombinations), typeof(AudioSource)) { tag = "MainCamera" };
        cam.transform.parent = saveObject.transform;
        cam.transform.localPosition = Vector3.zero;
        cam.transform.localRotation = Quaternion.identity;
        cam.GetComponent<SeedCombinations>().seedPrefab = seedPrefab;
        cam.GetComponent<SeedCombinations>().particleRosePetals = rosePetals;

        foreach (Vector3 position in new[] { new Vector3(-2.5f, 0f, 1.5f), new Vector3(2.5f, 0f, 1.5f), new Vector3(0f, 0f, 2.5f) }) Pit(position);
        Seed(0, false).transform.position = new Vector3(-1.5f, 0f, -1.5f);
        Seed(1, false).transform.position = new Vector3(1.5f, 0f, -1.5f);
        for (int type = 0; type < 2; type++)
        {
            GameObject seed = Seed(type, false);
            seed.tag = "SeedPlaced";
            seed.transform.parent = Pit(new Vector3(type == 0 ? -0.4f : 0.4f, 0f, 0f)).transform;
            seed.transform.localPosition = Vector3.zero;
            GameObject rose = Rose(type);
            rose.transform.parent = seed.transform;
            rose.transform.localPosition = Vector3.zero;
        }

        // The menu and its wheel; the wheel comes first so that its seed buttons are SeedButton 0 to 42.
        UI_Menu menu = Ui("MenuButton", null, typeof(Image), typeof(Button), typeof(UI_Menu)).GetComponent<UI_Menu>();
        menu.transform.localPosition = new Vector3(420f, -840f, 0f);
        menu.animationCurveCenter = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
        Wire(menu.gameObject, menu.MenuButtonClicked);
        Ui("MenuCircle", null, typeof(Image)).transform.localPosition = menu.transform.localPosition;
        UI_Wheel wheel = Ui("Wheel", null, typeof(Image), typeof(Button), typeof(Rigidbody), typeof(UI_Wheel)).GetComponent<UI_Wheel>();
        wheel.GetComponent<Rigidbody>().angularDrag = 1f;
        wheel.seedSprites = seedSprites;
        wheel.roseSprites = roseSprites;
        wheel.blankSeed = blankSeed;
        UI_SeedButton seedButton = Ui("SeedButton", Ui("Degree", null).transform, typeof(Image), typeof(Button), typeof(UI_SeedButton)).GetComponent<UI_SeedButton>();
        Wire(seedButton.gameObject, seedButton.ButtonClicked);
        Ui("Rose", null, typeof(Image));
        Ui("RoseDescription", null, typeof(Text));
        Ui("LettersFromCharlotteText", null, typeof(Text));
        UI_Info info = Labelled("InfoButton", "Info", typeof(UI_Info)).GetComponent<UI_Info>();
        Wire(info.gameObject, info.ButtonClicked);
        UI_NewGarden newGarden = Labelled("NewGardenButton", "New garden", typeof(UI_NewGarden)).GetComponent<UI_NewGarden>();
        Wire(newGarden.gameObject, newGarden.ButtonClicked);
        UI_LoadSaveButton loadSave = Labelled("LoadSaveButton", "Load", typeof(UI_LoadSaveButton)).GetComponent<UI_LoadSaveButton>();
        loadSave.transform.GetChild(0).localPosition = new Vector3(0f, 40f, 0f);
        Wire(loadSave.gameObject, loadSave.LoadSaveButtonClicked);
        Tips tips = Ui("TipsText", null, typeof(Text), typeof(Tips)).GetComponent<Tips>();
        Wire(Ui("TipsButton", null, typeof(Image), typeof(Button)), tips.InfoButtonClicked);

        // The journal: a canvas whose first two children are its pages.
        UI_Manager journal = Ui("Journal", null, typeof(Canvas), typeof(UI_Manager)).GetComponent<UI_Manager>();
        journal.UI = journal.GetComponent<Canvas>();
        journal.seedImages = seedSprites;
        journal.blankSeed = blankSeed;
        GameObject seedPage = Ui("JournalSeeds", journal.transform);
        GameObject rosePage = Ui("JournalRoses", journal.transform);
        for (int i = 0; i < 43; i++)
        {
            GameObject seed = Ui("UI_Seed" + i.ToString("00"), seedPage.transform, typeof(Image), typeof(Button));
            seed.tag = "UI_Seed";
            Wire(seed, journal.TaskOnClick);
            GameObject rose = Ui("UI_Rose" + i.ToString("00"), rosePage.transform, typeof(Image));
            rose.tag = "UI_Rose";
            rose.GetComponent<Image>().sprite = roseSprites[i];
        }
        Wire(Ui("JournalButton", null, typeof(Image), typeof(Button)), journal.ShowJournal);
    }

    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        GameObject obj = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        obj.transform.parent = parent;
        return obj;
    }

    /// <summary>A button with an image and a text child.</summary>
    static GameObject Labelled(string name, string label, Type script)
    {
        GameObject button = Ui(name, null, typeof(Image), typeof(Button), script);
        Ui(name + "Text", button.transform, typeof(Text)).GetComponent<Text>().text = label;
        return button;
    }

    static void Wire(GameObject button, UnityAction handler)
    {
        button.GetComponent<Button>().onClick.AddListener(handler);
    }

    static GameObject Pit(Vector3 position)
    {
        GameObject pit = new GameObject("Pit", typeof(PitTrigger), typeof(Collider)) { tag = "Pit" };
        pit.GetComponent<Collider>().isTrigger = true;
        pit.transform.position = position;
        return pit;
    }

    static GameObject Seed(int type, bool jump)
    {
        GameObject seed = new GameObject("Seed", typeof(SeedNumber), typeof(SeedJump)) { tag = "Seed" };
        seed.GetComponent<SeedNumber>().seedNumber = type;
        seed.GetComponent<SeedJump>().jump = jump;
        return seed;
    }

    /// <summary>A rose bush: stem, leaves and, third, the flower that carries the rose's type.</summary>
    static GameObject Rose(int type)
    {
        GameObject rose = new GameObject("RoseBush", typeof(RoseAnimation));
        new GameObject("Stem").transform.parent = rose.transform;
        new GameObject("Leaves").transform.parent = rose.transform;
        GameObject flower = new GameObject("Flower", typeof(RoseNumber));
        flower.transform.parent = rose.transform;
        flower.transform.localPosition = new Vector3(0f, 0.6f, 0f);
        flower.GetComponent<RoseNumber>().roseNumber = type;
        return rose;
    }
}
