/*
 * What the garden does, played through the example's scene 0 with the same commands a player
 * types, and the rules they rest on. Each test starts a new scene with its own PlayerPrefs file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test runs in one process against the static Host scene, the static UI_NewGarden.newGarden
/// flag and one PlayerPrefs file, so the assembly attribute above turns off parallel runs. xUnit
/// builds a new instance for each test, so the constructor's reset runs before each one.
/// </summary>
public class GardenTests
{
    /// <summary>
    /// Console output is collected here so that tests can look for the "sound: …" lines from the
    /// AudioSource stub and for "… cannot be clicked now" messages.
    /// </summary>
    readonly StringWriter console = new StringWriter();

    public GardenTests()
    {
        // The stub reads this variable on every call, so it has to be set before DeleteAll removes
        // any earlier save. Otherwise start-up would load a garden left by another test.
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "garden-test-prefs.json"));
        PlayerPrefs.DeleteAll();
        // Static fields survive Program.Start and scene loads, so a true value left by an earlier
        // test would carry over.
        UI_NewGarden.newGarden = false;
        // Output is redirected before Program.Start, so sounds played while the scene starts are
        // captured too.
        Console.SetOut(console);
        Program.Start();
        Run("frame");
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Command(line);
    }

    /// <summary>
    /// The index picks among objects with the same name; for example, Find("SeedButton", 3) is the
    /// wheel button of seed type 3, as BredTypesUnlockInTheWheelAndTheJournal relies on.
    /// </summary>
    static GameObject Find(string name, int index = 0) => Program.Find(name, index);
    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    /// <summary>
    /// A missing key comes back as "", which FromJson turns into null, so a test can assert that a
    /// key was never written.
    /// </summary>
    static T Json<T>(string key) => JsonUtility.FromJson<T>(PlayerPrefs.GetString(key));
    /// <summary>
    /// Converts a world position into the pixel coordinates that the touch commands take.
    /// </summary>
    static Vector3 Screen(GameObject obj) => Camera.main.WorldToScreenPoint(obj.transform.position);
    /// <summary>
    /// Pits are told apart only by whether a planted seed hangs under them as a child.
    /// </summary>
    static GameObject[] EmptyPits() => Tagged("Pit").Where(p => p.transform.childCount == 0).ToArray();
    static GameObject[] OccupiedPits() => Tagged("Pit").Where(p => p.transform.childCount > 0).ToArray();

    // The JSON shapes SaveData writes, read back through the same JsonUtility.
#pragma warning disable CS0649
    class Pits { public Pit[] pitData; }
    class Pit { public Vector3 position; }
    class Seeds { public Seed[] seedData; }
    class Seed { public int seedType; }
    class PitsSR { public PitSR[] pit_SR_Data; }
    /// <summary>
    /// Only the fields the tests read are declared; System.Text.Json skips any JSON property that
    /// has no matching member.
    /// </summary>
    class PitSR { public int seedType; public int roseType; public float roseAnimationFrame; }
    class Unlocked { public int[] unlockedSeedsList; }
    class CameraAngles { public float CamRotX; public float CamRotY; }
#pragma warning restore CS0649

    /// <summary>Waits until the roses blossom, then touches the first occupied pit and lets go over it.</summary>
    void Breed()
    {
        Run("frame 300");
        Vector3 at = Screen(OccupiedPits()[0]);
        // Beginning and ending the touch at the same point presses the first planted pit and lets
        // go over it. TwoBlossomingLinkedRosesBreedThreeSeeds shows that this alone breeds once
        // the roses blossom.
        Run($"touch began {at.x} {at.y}", $"touch ended {at.x} {at.y}");
    }

    /// <summary>
    /// The 60 frames let the menu's unfold or fold animation finish, so TheMenuUnfoldsAndFolds can
    /// check the end scales and positions.
    /// </summary>
    void OpenMenu() => Run("click MenuButton", "frame 60");

    [Fact]
    public void PauseSavesTheGardenUnderItsFiveKeys()
    {
        // The starting layout holds three pits, two of them planted with roses of types 0 and 1,
        // two loose seeds of types 0 and 1, and seeds 0 and 1 unlocked.
        Run("pause");

        Assert.Equal(3, Json<Pits>("Pits").pitData.Length);
        Assert.Equal(new[] { 0, 1 }, Json<Seeds>("Seeds").seedData.Select(s => s.seedType));
        PitSR[] occupied = Json<PitsSR>("Pits_SR").pit_SR_Data;
        Assert.Equal(new[] { 0, 1 }, occupied.Select(p => p.roseType));
        // A frame above zero shows that the rose animation's progress from the first frame is
        // saved, not just the rose type.
        Assert.All(occupied, p => Assert.True(p.roseAnimationFrame > 0f));
        Assert.Equal(new[] { 0, 1 }, Json<Unlocked>("UnlockedSeedData").unlockedSeedsList);
        Assert.NotNull(Json<CameraAngles>("CameraData"));
    }

    [Fact]
    public void StartLoadsTheSavedGarden()
    {
        Object.Destroy(EmptyPits()[0]);
        Object.Destroy(OccupiedPits()[1]);
        Tagged("Seed")[0].GetComponent<SeedNumber>().seedNumber = 5;
        Tagged("Seed")[1].GetComponent<SeedNumber>().seedNumber = 7;
        Find("Camera").GetComponent<SmoothMouseLook>().rotationCamX = 12f;
        // Object.Destroy only marks the pits, and they go at the end of a frame, so the frames
        // must run before the pause saves. The 30 frames also move the rose animation on.
        Run("frame 30", "pause");
        float frame = Json<PitsSR>("Pits_SR").pit_SR_Data[0].roseAnimationFrame;

        // Starting again rebuilds the scene while the prefs file stays, so this start loads the
        // save instead of the starting layout.
        Program.Start();
        Run("frame");

        Assert.Equal(2, EmptyPits().Length);
        Assert.Equal(new[] { 5, 7 }, Tagged("Seed").Select(s => s.GetComponent<SeedNumber>().seedNumber));
        Assert.All(Tagged("Seed"), s => Assert.False(s.GetComponent<SeedJump>().jump));
        GameObject seed = Assert.Single(OccupiedPits()).transform.GetChild(0).gameObject;
        Assert.Equal("SeedPlaced", seed.tag);
        Transform rose = seed.transform.GetChild(0);
        // The restored rose resumes from the saved animation frame instead of starting from zero.
        Assert.Equal(frame, rose.GetComponent<RoseAnimation>().startAnimationFrame);
        Assert.Equal(0, rose.GetChild(2).GetComponent<RoseNumber>().roseNumber);
        Assert.Equal(12f, Find("Camera").GetComponent<SmoothMouseLook>().rotationCamX);
        Assert.Equal(new[] { 0, 1 }, Find("Wheel").GetComponent<UI_Wheel>().unlockedSeeds);
    }

    [Fact]
    public void NewGardenReloadsTheStartingLayoutOnlyWhileTheMenuIsOpen()
    {
        Object.Destroy(EmptyPits()[0]);
        Run("frame", "pause");
        Program.Start();
        // The menu is closed at this point, so the click changes nothing and the loaded save stays
        // in place.
        Run("frame", "click NewGardenButton");
        Assert.Equal(2, EmptyPits().Length);

        OpenMenu();
        Run("click NewGardenButton");

        Assert.Contains("sound: NewGardenButton", console.ToString());
        Assert.Equal(3, EmptyPits().Length);
        // The flag is true only until the next frame, as the next three lines check.
        Assert.True(UI_NewGarden.newGarden);
        Run("frame");
        Assert.Equal(3, EmptyPits().Length);
        Assert.False(UI_NewGarden.newGarden);
    }

    [Fact]
    public void LoadSaveButtonBringsBackTheSaveAndTurns()
    {
        Run("pause");
        // The pit is destroyed after the save, so the click below can only get it back by loading
        // the save.
        Object.Destroy(EmptyPits()[0]);
        Run("frame");
        Quaternion before = Find("LoadSaveButton").transform.rotation;

        Run("click LoadSaveButton");

        Assert.Equal(3, EmptyPits().Length);
        Assert.NotEqual(before, Find("LoadSaveButton").transform.rotation);
    }

    [Fact]
    public void TwoBlossomingLinkedRosesBreedThreeSeeds()
    {
        Breed();

        int type = Find("Camera").GetComponent<SeedCombinations>().result;
        // Instantiate names every clone "Seed(Clone)", which sets bred seeds apart from the loose
        // seeds of the layout.
        GameObject[] bred = Tagged("Seed").Where(s => s.name == "Seed(Clone)").ToArray();
        Assert.Equal(3, bred.Length);
        Assert.All(bred, s => Assert.Equal(type, s.GetComponent<SeedNumber>().seedNumber));
        Assert.Single(Host.Objects(), o => o.name == "RosePetals(Clone)");
        Assert.Contains("sound: SpawnSeedFromNewCombo", console.ToString());
        // After breeding, both parent pits are empty again and their linking Line object is gone.
        Assert.Empty(OccupiedPits());
        Assert.DoesNotContain(Host.Objects(), o => o.name == "Line");
    }

    [Fact]
    public void BreedingNeedsLinkedBlossomingRosesAndTellsKnownTypes()
    {
        GameObject[] linked = OccupiedPits();
        // A pit spawned away from the two planted ones should not count as triggered by a rose
        // after one frame, while the planted pair points at each other.
        GameObject empty = Object.Instantiate(Find("SaveData").GetComponent<SaveData>().pitPrefab, new Vector3(0f, 0f, 0.5f), Quaternion.identity);
        Run("frame");
        Assert.False(empty.GetComponent<PitTrigger>().triggeredPitWithRose);
        Assert.Same(linked[1], linked[0].GetComponent<PitTrigger>().otherPitWithRose);
        Assert.Same(linked[0], linked[1].GetComponent<PitTrigger>().otherPitWithRose);

        Vector3 at = Screen(linked[0]);
        Run($"touch began {at.x} {at.y}", $"touch ended {at.x} {at.y}");
        // The roses are not blossoming yet, so the same press and release that breeds in Breed
        // leaves both pits planted.
        Assert.Equal(2, OccupiedPits().Length);
        Vector3 emptyAt = Screen(EmptyPits()[0]);
        // Even after the roses blossom, letting go at (540, 1900), away from every pit, or
        // pressing the empty pit and letting go over a rose's pit, does not breed.
        Run("frame 300", $"touch began {at.x} {at.y}", "touch ended 540 1900", $"touch began {emptyAt.x} {emptyAt.y}", $"touch ended {at.x} {at.y}");
        Assert.Equal(2, OccupiedPits().Length);

        SeedCombinations combinations = Find("Camera").GetComponent<SeedCombinations>();
        // Marking the pair's result as discovered beforehand makes the next breeding play the
        // known-combination sound instead of the new one.
        combinations.discoveredSeeds.Add(Breeds(combinations, 0, 1));
        Run($"touch began {at.x} {at.y}", $"touch ended {at.x} {at.y}");
        Assert.Contains("sound: SpawnSeedFromCombo", console.ToString());
        Assert.DoesNotContain("sound: SpawnSeedFromNewCombo", console.ToString());
    }

    static int Breeds(SeedCombinations combinations, int a, int b)
    {
        // RandomNumber is private, so it is called through reflection; it returns the type that a
        // pair of seed types breeds.
        return (int)typeof(SeedCombinations).GetMethod("RandomNumber", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combinations, new object[] { a, b });
    }

    [Fact]
    public void ThePairAloneDecidesTheBredType()
    {
        SeedCombinations combinations = Find("Camera").GetComponent<SeedCombinations>();
        UnityEngine.Random.State state = UnityEngine.Random.state;
        int type = Breeds(combinations, 17, 4);

        // Equal states before and after show that working out the type does not draw from
        // UnityEngine.Random, so the result depends on the pair alone.
        Assert.Equal(state, UnityEngine.Random.state);
        Assert.InRange(type, 0, 42);
        // Swapping the pair, as in (17, 4) and (4, 17), gives the same type, and a pair of one
        // type, such as (9, 9), breeds that type.
        Assert.Equal(type, Breeds(combinations, 4, 17));
        Assert.Equal(9, Breeds(combinations, 9, 9));
    }

    [Fact]
    public void BredSeedsHopOutAndLandWhileRestoredSeedsStayPut()
    {
        Vector3 loose = Tagged("Seed")[0].transform.position;
        Breed();
        GameObject seed = Tagged("Seed").First(s => s.name == "Seed(Clone)");
        Vector3 start = Find("RosePetals(Clone)").transform.position;
        Run("frame 10");
        // After 10 frames the bred seed is above the petals it came from, so it is mid-hop.
        Assert.True(seed.transform.position.y > start.y);
        Run("frame 30");

        Assert.False(seed.GetComponent<SeedJump>().jump);
        // Once landed, the seed is back at the petals' height and exactly 1 unit away from them,
        // so the hop moved it 1 unit sideways.
        Assert.Equal(start.y, seed.transform.position.y, 3);
        Assert.Equal(1f, (seed.transform.position - start).magnitude, 3);
        // A loose seed loaded with the scene does not hop and keeps its position.
        Assert.Equal(loose, Tagged("Seed")[0].transform.position);
    }

    [Fact]
    public void ARoseRestoredNearItsLastFrameBlossomsSooner()
    {
        // The rose is saved 270 frames in, so after restoring it needs only part of its growth
        // again.
        Run("frame 270", "pause");
        Program.Start();
        Run("frame 50");
        Assert.All(OccupiedPits(), p => Assert.True(p.transform.GetChild(0).GetChild(0).GetComponent<RoseAnimation>().blossoming));
        // With the flag set, the next start ignores the save, and 50 frames from a fresh rose are
        // not enough to blossom.
        UI_NewGarden.newGarden = true;
        Program.Start();
        Run("frame 50");
        Assert.All(OccupiedPits(), p => Assert.False(p.transform.GetChild(0).GetChild(0).GetComponent<RoseAnimation>().blossoming));
    }

    [Fact]
    public void BredTypesUnlockInTheWheelAndTheJournal()
    {
        Breed();
        Run("frame");
        int type = Find("Camera").GetComponent<SeedCombinations>().result;

        Button wheelButton = Find("SeedButton", type).GetComponent<Button>();
        Assert.True(wheelButton.enabled);
        Assert.Equal("Seed" + type.ToString("00"), wheelButton.GetComponent<Image>().sprite.name);
        Run("click JournalButton");
        Image journalSeed = Find("UI_Seed" + type.ToString("00")).GetComponent<Image>();
        Assert.True(journalSeed.GetComponent<Button>().enabled);
        // Types 0 and 1 are unlocked from the start, so this picks one of them that differs from
        // the bred type.
        int start = type == 0 ? 1 : 0;
        Image startSeed = Find("UI_Seed" + start.ToString("00")).GetComponent<Image>();
        // Clearing the sprite shows that the P key fills the journal again from the unlocked list.
        startSeed.sprite = null;
        Run("key P");
        Assert.Equal("Seed" + start.ToString("00"), startSeed.sprite.name);
        Run("pause");
        Assert.Contains(type, Json<Unlocked>("UnlockedSeedData").unlockedSeedsList);
    }

    [Fact]
    public void TheMenuUnfoldsAndFolds()
    {
        OpenMenu();

        Assert.Contains("sound: MenuButton", console.ToString());
        // While the menu is open, the green MenuCircle has shrunk to nothing and the Wheel has
        // grown to full size; closing reverses both.
        Assert.Equal(Vector3.zero, Find("MenuCircle").transform.localScale);
        Assert.Equal(Vector3.one, Find("Wheel").transform.localScale);
        Assert.Equal(new Vector3(0f, 130f, 0f), Find("Rose").transform.localPosition);
        Assert.Equal(new Vector3(0f, -320f, 0f), Find("RoseDescription").transform.localPosition);
        Assert.True(Find("InfoButton").GetComponent<Button>().enabled);
        Assert.True(Find("NewGardenButton").GetComponent<Image>().color.a > 0.9f);
        Assert.False(Find("TipsButton").GetComponent<Button>().enabled);

        Run("click MenuButton", "frame 60");

        Assert.Equal(Vector3.one, Find("MenuCircle").transform.localScale);
        Assert.Equal(Vector3.zero, Find("Wheel").transform.localScale);
        Assert.False(Find("InfoButton").GetComponent<Button>().enabled);
        Assert.False(Find("NewGardenButton").GetComponent<Button>().enabled);
        Assert.True(Find("TipsButton").GetComponent<Button>().enabled);
    }

    [Fact]
    public void TheWheelSpinsOnlyWhilePressedWithTheMenuOpen()
    {
        Rigidbody wheel = Find("Wheel").GetComponent<Rigidbody>();
        Run("press Wheel 300 1400", "drag 320 1420", "drag 340 1440", "release");
        // With the menu closed, the drag gives the wheel no spin at all.
        Assert.Equal(0f, wheel.angularVelocity.magnitude);

        OpenMenu();
        Run("press Wheel 300 1400", "drag 320 1420", "drag 340 1440", "release");
        Assert.NotEqual(Quaternion.identity, wheel.transform.rotation);
        float speed = wheel.angularVelocity.magnitude;
        Assert.True(speed > 0f);

        Run("press Camera 300 1400", "drag 320 1420", "drag 340 1440", "release");
        // Dragging on the camera adds nothing to the wheel, so its angular velocity can only fall
        // from its earlier value.
        Assert.True(wheel.angularVelocity.magnitude < speed);
    }

    [Fact]
    public void AnUnlockedSeedButtonShowsItsRoseAndTheInfoButtonTheLetters()
    {
        OpenMenu();
        Run("click SeedButton 1");

        Assert.Contains("sound: SeedButton", console.ToString());
        Assert.Equal("Rose01", Find("Rose").GetComponent<Image>().sprite.name);
        Assert.Equal(Find("Wheel").GetComponent<UI_Wheel>().roseInformationText[1], Find("RoseDescription").GetComponent<Text>().text);
        Assert.DoesNotContain(Host.Objects(), o => o.name == "LettersFromCharlotteText");
        Run("click SeedButton 5");
        // Seed type 5 is still locked, so its button is disabled and the click is refused.
        Assert.Contains("SeedButton cannot be clicked now", console.ToString());

        Run("click InfoButton");

        Assert.Contains("sound: InfoButton", console.ToString());
        Assert.Null(Find("Rose").GetComponent<Image>().sprite);
        Assert.Null(Find("RoseDescription").GetComponent<Text>().text);
        Assert.True(Find("LettersFromCharlotteText").activeSelf);
    }

    [Fact]
    public void ATipAppearsAndFadesAfterEightSeconds()
    {
        Run("click TipsButton");
        Text tip = Find("TipsText").GetComponent<Text>();
        Assert.Contains(tip.text, new[] { "Drag a little seed to a pit to plant a rose.", "Drag two blossoming roses together to create a new seed.", "Double tap on objects to remove them.", "Pinch to zoom.", "All the discovered seeds can be found in the wheel, by tapping on the green circle." });
        Assert.Equal(Color.black, tip.color);

        Run("frame 470");
        // Up to 470 frames the tip stays fully opaque; within the next 60 frames it fades below
        // 0.1 alpha.
        Assert.Equal(1f, tip.color.a);
        Run("frame 60");
        Assert.True(tip.color.a < 0.1f);

        OpenMenu();
        Run("click TipsButton");
        // With the menu open the tips button is disabled, as TheMenuUnfoldsAndFolds also checks.
        Assert.Contains("TipsButton cannot be clicked now", console.ToString());
    }

    [Fact]
    public void TheJournalTogglesAndShowsTheClickedSeedsRose()
    {
        Run("click JournalButton");
        Assert.True(Find("JournalSeeds").activeSelf && Find("JournalRoses").activeSelf);

        Run("click UI_Seed01");
        Assert.Equal(new[] { "UI_Rose01" }, Tagged("UI_Rose").Select(o => o.name));
        // A locked journal seed shows the BlankSeed sprite and cannot be clicked.
        Assert.Equal("BlankSeed", Find("UI_Seed05").GetComponent<Image>().sprite.name);
        Run("click UI_Seed05");
        Assert.Contains("UI_Seed05 cannot be clicked now", console.ToString());

        Run("click JournalButton");
        // A second click closes the journal, after which no object tagged UI_Seed remains.
        Assert.Empty(Tagged("UI_Seed"));
    }

    [Fact]
    public void TheCameraTurnsWithTheMouseAndPauseSavesItsAngles()
    {
        Transform cam = Find("Camera").transform;
        // The drag moves 100 pixels right and 50 pixels down the screen, for which the test
        // expects 30 and 15 degrees, 0.3 degrees a pixel. The 60 frames let the smoothing settle.
        Run("press Camera 500 900", "drag 600 850", "release", "frame 60", "pause");

        SmoothMouseLook look = cam.GetComponent<SmoothMouseLook>();
        Assert.Equal(30f, look.rotationCamX, 3);
        Assert.Equal(15f, look.rotationCamY, 3);
        // CamRotX turns about the vertical axis and CamRotY about the horizontal one, so the
        // expected rotation is Euler(15, 30, 0), with the angles swapped against the field names.
        Assert.True((cam.localRotation * Vector3.forward - Quaternion.Euler(15f, 30f, 0f) * Vector3.forward).magnitude < 0.01f);
        CameraAngles saved = Json<CameraAngles>("CameraData");
        Assert.Equal((30f, 15f), (saved.CamRotX, saved.CamRotY));
    }
}
