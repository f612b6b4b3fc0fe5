/*
 * Persists the garden to PlayerPrefs as JSON strings and rebuilds it from them. Save runs when the
 * app pauses, and Load runs from Start unless UI_NewGarden.newGarden was set, in which case only
 * the flag is cleared. Each kind of data has its own Save/Load pair and PlayerPrefs key: camera
 * angles, empty pits, loose seeds, pits holding a seed and rose, and unlocked seeds. The static
 * SaveEverything and LoadEverything call these pairs in a fixed order through the single instance
 * set in Awake. Empty and occupied pits share the "Pit" tag and are told apart only by child
 * count, so the two pit pairs split the tagged objects between them.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

using System.Collections.Generic;

public class SaveData : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The static save and load entry points return without doing anything while it
    /// is null.
    /// </summary>
    public static SaveData instance;

    /// <summary>
    /// Assigned in Awake from the first child transform. That child must carry the SmoothMouseLook
    /// whose rotation angles are saved and restored.
    /// </summary>
    public GameObject cam;

    public GameObject pitPrefab;
    public List<Vector3> pitsPosition;
    public List<Vector3> pitsScale;
    public List<Vector3> staticPitPosition;
    public List<Vector3> staticPitScale;

    public GameObject seedPrefab;
    public List<Vector3> seedsPosition;
    public List<Vector3> seedsRotation;
    public List<int> seedsTextures;

    public List<Vector3> seedsOpenedPosition;
    public List<Vector3> seedsOpenendRotation;
    public List<int> seedsOpenedTextures;

    public GameObject rosePrefab;
    public List<Vector3> rosesPosition;
    public List<Vector3> rosesRotation;
    public List<Vector3> rosesScale;
    public List<float> rosesAnimationFrame;
    public List<int> roseNumber;

    /// <summary>
    /// Found by the name "Wheel" in Awake. Its UI_Wheel holds the unlocked seed list that is saved
    /// and restored.
    /// </summary>
    GameObject wheel;

    /// <summary>
    /// JSON shape for the two camera rotation angles stored under the "CameraData" key.
    /// </summary>
    [System.Serializable]
    class CameraData
    {
        public float CamRotX;
        public float CamRotY;
    }

    [System.Serializable]
    class PitData
    {
        public Vector3 position = Vector3.zero;
        public Vector3 scale = Vector3.one;
    }
    [System.Serializable]
    class PitsData
    {
        /// <summary>
        /// Starts as an empty array rather than null, so a fresh PitsData serializes cleanly and
        /// reports a count of zero.
        /// </summary>
        public PitData[] pitData = new PitData[0];

        /// <summary>
        /// Computed from the array rather than stored, so JsonUtility writes only the array itself.
        /// </summary>
        public int pitCount => pitData.Length;
        /// <summary>
        /// Grows the array by one on every add by copying into a new array one element longer.
        /// Saving n pits moves about n²/2 elements in total; for example, 4 pits copy 0+1+2+3 = 6
        /// elements.
        /// </summary>
        public void AddPit(PitData pit)
        {
            PitData[] newPitData = new PitData[pitData.Length + 1];
            for (int i = 0; i < pitData.Length; i++)
            {
                newPitData[i] = pitData[i];
            }
            newPitData[newPitData.Length - 1] = pit;
            pitData = newPitData;
        }
    }

    [System.Serializable]
    class SeedData
    {
        public int seedType;
        public Vector3 position = Vector3.zero;
        public Quaternion rotation = Quaternion.identity;
    }
    [System.Serializable]
    class SeedsData
    {
        public SeedData[] seedData = new SeedData[0];

        public int seedCount => seedData.Length;
        /// <summary>
        /// Same copy-and-append growth as PitsData.AddPit.
        /// </summary>
        public void AddSeed(SeedData seed)
        {
            SeedData[] newSeedData = new SeedData[seedData.Length + 1];
            for (int i = 0; i < seedData.Length; i++)
            {
                newSeedData[i] = seedData[i];
            }
            newSeedData[newSeedData.Length - 1] = seed;
            seedData = newSeedData;
        }
    }

    /// <summary>
    /// One occupied pit: the pit's world position and scale, the seed's local position under the
    /// pit and its world rotation, and the rose's local position, world rotation, local scale,
    /// animation frame and type. The fields mirror how SavePits_SR reads them.
    /// </summary>
    [System.Serializable]
    class Pit_SR_Data
    {
        public int seedType;
        public float roseAnimationFrame;
        public int roseType;

        public Vector3 pitPosition = Vector3.zero;
        public Vector3 pitScale = Vector3.one;
        public Vector3 seedPosition = Vector3.zero;
        public Quaternion seedRotation = Quaternion.identity;
        public Vector3 rosePosition = Vector3.zero;
        public Quaternion roseRotation = Quaternion.identity;
        public Vector3 roseScale = Vector3.one;
    }
    [System.Serializable]
    class Pits_SR_Data
    {
        public Pit_SR_Data[] pit_SR_Data = new Pit_SR_Data[0];

        public int pit_SR_Count => pit_SR_Data.Length;
        public void AddPit_SR(Pit_SR_Data pit_SR)
        {
            Pit_SR_Data[] newPit_SR_Data = new Pit_SR_Data[pit_SR_Data.Length + 1];
            for (int i = 0; i < pit_SR_Data.Length; i++)
            {
                newPit_SR_Data[i] = pit_SR_Data[i];
            }
            newPit_SR_Data[newPit_SR_Data.Length - 1] = pit_SR;
            pit_SR_Data = newPit_SR_Data;
        }
    }

    [System.Serializable]
    class UnlockedSeedData
    {
        /// <summary>
        /// Assigned the wheel's own list when saving, so the JSON reflects that list's contents at
        /// the moment ToJson runs.
        /// </summary>
        public List<int> unlockedSeedsList;
    }

    public List<int> unlockedSeedsUI;

    private void Awake()
    {
        instance = this;

        // Requires at least one child, because the first child is taken as the camera.
        cam = transform.GetChild(0).transform.gameObject;

        wheel = GameObject.Find("Wheel");
    }

    private void Start()
    {
        // A new garden keeps the scene's starting layout. Resetting the flag makes later entries
        // into this scene load the save.
        if (UI_NewGarden.newGarden == true)
        {
            UI_NewGarden.newGarden = false;

        }
        else if (UI_NewGarden.newGarden == false)
        {
            Load();
        }
    }

    /// <summary>
    /// Saves only when pausing (pause is true), which covers the app going to the background;
    /// resuming does nothing.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Save();

        }
    }

    public void Save()
    {
        SaveEverything();
    }

    public void Load()
    {
        LoadEverything();

    }

    /// <summary>
    /// Static, so callers need no reference to the instance. It returns silently when no SaveData
    /// has run Awake.
    /// </summary>
    public static void SaveEverything()
    {
        if (instance == null) return;

        instance.SaveCameraRotation();
        instance.SavePits();
        instance.SaveSeeds();
        instance.SavePits_SR();
        instance.SaveUnlockedSeeds();
    }

    /// <summary>
    /// LoadSeeds must run before LoadPits_SR, because it destroys every "SeedPlaced" object and
    /// LoadPits_SR creates its seeds with that tag. Pits made by LoadPits stay childless, so they
    /// survive the cleanup at the start of LoadPits_SR.
    /// </summary>
    public static void LoadEverything()
    {
        if (instance == null) return;

        instance.LoadCameraRotation();
        instance.LoadPits();
        instance.LoadSeeds();
        instance.LoadPits_SR();
        instance.LoadUnlockedSeeds();
    }

    public void SaveCameraRotation()
    {
        // Reads both angles from the camera's SmoothMouseLook, which must be present on cam.
        CameraData cameraData = new CameraData
        {
            CamRotX = cam.GetComponent<SmoothMouseLook>().rotationCamX,
            CamRotY = cam.GetComponent<SmoothMouseLook>().rotationCamY,
        };

        string json = JsonUtility.ToJson(cameraData);

        PlayerPrefs.SetString("CameraData", json);
    }

    public void LoadCameraRotation()
    {
        // Reads the key written by SaveCameraRotation and writes the parsed angles straight into
        // SmoothMouseLook's fields.
        string json = PlayerPrefs.GetString("CameraData");
        CameraData cameraData = JsonUtility.FromJson<CameraData>(json);

        cam.GetComponent<SmoothMouseLook>().rotationCamX = cameraData.CamRotX;
        cam.GetComponent<SmoothMouseLook>().rotationCamY = cameraData.CamRotY;
    }

    public void SavePits()
    {
        //create new save data
        PitsData pitsData = new PitsData();

        //add every pit gameobject
        foreach (GameObject pit in GameObject.FindGameObjectsWithTag("Pit"))
        {
            //check if dont contain seed / rose
            if (pit.transform.childCount == 0)
            {
                //create pit save data
                PitData pitData = new PitData();

                //set pit position and scale
                pitData.position = pit.transform.position;
                // Stores world position but localScale. LoadPits instantiates pits without a
                // parent, so the same values restore them.
                pitData.scale = pit.transform.localScale;

                //add pit data
                pitsData.AddPit(pitData);
            }
        }

        //use unity function to convert to json string
        string json = JsonUtility.ToJson(pitsData);

        //save data
        PlayerPrefs.SetString("Pits", json);
    }

    public void LoadPits()
    {
        //destroy all existing empty pit gameobjects
        foreach (GameObject pit in GameObject.FindGameObjectsWithTag("Pit"))
        {
            // Only childless pits are removed here; pits holding a seed are left for LoadPits_SR
            // to clear and rebuild. Destroy takes effect at the end of the frame.
            if (pit.transform.childCount == 0) Destroy(pit);
        }

        //load save data
        string json = PlayerPrefs.GetString("Pits");

        PitsData pitsData;

        // A missing key reads as an empty string. The empty PitsData then gives a count of zero,
        // and the loop below creates nothing.
        if (string.IsNullOrEmpty(json))
        {
            //there is no data saved
            pitsData = new PitsData();
        }
        else
        {
            //data exists
            pitsData = JsonUtility.FromJson<PitsData>(json);
        }

        //execute for the amount of pits saved
        //create pit gameObject
        for (int i = 0; i < pitsData.pitCount; i++)
        {
            // New pits come from pitPrefab with no parent, so the saved world position and
            // localScale apply directly.
            GameObject pit = Instantiate(pitPrefab);

            PitData pitData = pitsData.pitData[i];

            pit.transform.position = pitData.position;
            pit.transform.localScale = pitData.scale;
        }
    }

    public void SaveSeeds()
    {
        //create new save data
        SeedsData seedsData = new SeedsData();

        //add every seed
        foreach (GameObject seed in GameObject.FindGameObjectsWithTag("Seed"))
        {
            SeedData seedData = new SeedData();

            seedData.position = seed.transform.position;
            seedData.rotation = seed.transform.rotation;

            // Every "Seed"-tagged object must carry SeedNumber. Planted seeds are retagged
            // "SeedPlaced", so they are saved with their pit instead of here.
            seedData.seedType = seed.GetComponent<SeedNumber>().seedNumber;

            seedsData.AddSeed(seedData);
        }

        //use unity function to convert to json string
        string json = JsonUtility.ToJson(seedsData);

        //save data
        PlayerPrefs.SetString("Seeds", json);
    }

    public void LoadSeeds()
    {
        //looking for all current seeds
        foreach (GameObject seed in GameObject.FindGameObjectsWithTag("Seed"))
        {
            //destroy every current seed
            Destroy(seed);
        }

        // Planted seeds are destroyed here too, so that LoadPits_SR can recreate them under new
        // pits.
        foreach (GameObject seed in GameObject.FindGameObjectsWithTag("SeedPlaced"))
        {
            Destroy(seed);
        }

        //load data
        string json = PlayerPrefs.GetString("Seeds");

        SeedsData seedsData;

        if (string.IsNullOrEmpty(json))
        {
            //there is no data saved
            seedsData = new SeedsData();
        }
        else
        {
            //data exists
            seedsData = JsonUtility.FromJson<SeedsData>(json);
        }

        for (int i = 0; i < seedsData.seedCount; i++)
        {
            GameObject seed = Instantiate(seedPrefab);

            SeedData seedData = seedsData.seedData[i];

            seed.transform.GetComponent<SeedJump>().jump = false;

            seed.transform.position = seedData.position;
            seed.transform.rotation = seedData.rotation;

            seed.GetComponent<SeedNumber>().seedNumber = seedData.seedType;
        }
    }

    public void SavePits_SR()
    {
        Pits_SR_Data pits_SR_Data = new Pits_SR_Data();

        foreach (GameObject pit in GameObject.FindGameObjectsWithTag("Pit"))
        {
            // Any child marks a pit as occupied. The code then assumes child 0 is a seed, whose
            // child 0 is a rose, whose child 2 carries RoseNumber.
            if (pit.transform.childCount > 0)
            {
                Pit_SR_Data pit_SR_Data = new Pit_SR_Data();

                pit_SR_Data.pitPosition = pit.transform.position;
                pit_SR_Data.pitScale = pit.transform.localScale;

                //pit get child at indes 0 is the seed prefab containing a rose
                pit_SR_Data.seedPosition = pit.transform.GetChild(0).transform.localPosition;
                // The seed's position is local to the pit but its rotation is world, and
                // LoadPits_SR restores both the same way.
                pit_SR_Data.seedRotation = pit.transform.GetChild(0).transform.rotation;

                //pit get child at indes 0 is the seed prefab containing a rose
                pit_SR_Data.seedType = pit.transform.GetChild(0).transform.GetComponent<SeedNumber>().seedNumber;

                //seed prefab get child at index 0 for the rose prefab
                pit_SR_Data.rosePosition = pit.transform.GetChild(0).transform.GetChild(0).transform.localPosition;
                pit_SR_Data.roseRotation = pit.transform.GetChild(0).transform.GetChild(0).transform.rotation;
                pit_SR_Data.roseScale = pit.transform.GetChild(0).transform.GetChild(0).transform.localScale;
                // The rose's current frame is saved here; on load it is written to
                // RoseAnimation.startAnimationFrame.
                pit_SR_Data.roseAnimationFrame = pit.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<RoseAnimation>().currentAnimationFrame;
                pit_SR_Data.roseType = pit.transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).transform.GetComponent<RoseNumber>().roseNumber;

                pits_SR_Data.AddPit_SR(pit_SR_Data);
            }
        }

        string json = JsonUtility.ToJson(pits_SR_Data);

        PlayerPrefs.SetString("Pits_SR", json);
    }

    public void LoadPits_SR()
    {
        foreach (GameObject pit in GameObject.FindGameObjectsWithTag("Pit"))
        {
            // Destroys every occupied pit, together with its seed and rose children, before
            // rebuilding them from the save.
            if (pit.transform.childCount > 0) Destroy(pit);
        }

        string json = PlayerPrefs.GetString("Pits_SR");

        Pits_SR_Data pits_SR_Data;

        if (string.IsNullOrEmpty(json))
        {
            pits_SR_Data = new Pits_SR_Data();
        }
        else
        {
            pits_SR_Data = JsonUtility.FromJson<Pits_SR_Data>(json);
        }

        for (int i = 0; i < pits_SR_Data.pit_SR_Count; i++)
        {
            // Each record rebuilds three objects: a pit, a seed and a rose.
            GameObject pit = Instantiate(pitPrefab);
            GameObject seed = Instantiate(seedPrefab);
            GameObject rose = Instantiate(rosePrefab);

            Pit_SR_Data pit_SR_Data = pits_SR_Data.pit_SR_Data[i];

            pit.transform.position = pit_SR_Data.pitPosition;
            pit.transform.localScale = pit_SR_Data.pitScale;

            // Retagged so that SavePits_SR saves it instead of SaveSeeds, and so that LoadSeeds
            // clears it.
            seed.tag = "SeedPlaced";

            // The seed is parented before localPosition is set, so the value is taken relative to
            // the pit. The rose is then parented to the seed, rebuilding the child-0/child-0 chain
            // that SavePits_SR reads.
            seed.transform.parent = pit.transform;
            seed.transform.localPosition = pit_SR_Data.seedPosition;
            seed.transform.rotation = pit_SR_Data.seedRotation;

            seed.transform.GetComponent<SeedNumber>().seedNumber = pit_SR_Data.seedType;

            // jump is set false on every seed this class restores, both here and in LoadSeeds.
            seed.transform.GetComponent<SeedJump>().jump = false;

            rose.transform.parent = seed.transform;
            rose.transform.localPosition = pit_SR_Data.rosePosition;
            rose.transform.rotation = pit_SR_Data.roseRotation;
            rose.transform.localScale = pit_SR_Data.roseScale;

            // The saved frame goes into startAnimationFrame, not currentAnimationFrame.
            rose.transform.GetComponent<RoseAnimation>().startAnimationFrame = pit_SR_Data.roseAnimationFrame;

            // Child index 2 must match the prefab layout that SavePits_SR reads.
            rose.transform.GetChild(2).transform.GetComponent<RoseNumber>().roseNumber = pit_SR_Data.roseType;
        }
    }
    public void SaveUnlockedSeeds()
    {
        // Holds a reference to UI_Wheel's list, which ToJson then reads.
        UnlockedSeedData unlockedSeedData = new UnlockedSeedData
        {
            unlockedSeedsList = wheel.GetComponent<UI_Wheel>().unlockedSeeds
        };

        string json = JsonUtility.ToJson(unlockedSeedData);

        PlayerPrefs.SetString("UnlockedSeedData", json);
    }

    public void LoadUnlockedSeeds()
    {
        string json = PlayerPrefs.GetString("UnlockedSeedData");
        UnlockedSeedData unlockedSeedData = JsonUtility.FromJson<UnlockedSeedData>(json);

        // Replaces the wheel's list with the newly parsed one.
        wheel.GetComponent<UI_Wheel>().unlockedSeeds = unlockedSeedData.unlockedSeedsList;
    }
}
