/*
 * Breeds new seeds when the player touches a pit whose rose is linked to another pit's rose. A
 * touch that begins on such a pit records both pits and their flower objects, and arms
 * rosesAreTriggering if both roses are blossoming. When a single touch ends over a hittable
 * collider while armed, Combine spawns three seeds at flower A. It then plays one of two sounds,
 * depending on whether the result was produced before, and destroys both pits with their link
 * lines. The seed type comes from RandomNumber, which gives the same result for a pair in either
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SeedCombinations : MonoBehaviour
{
    public GameObject flowerA;

    public GameObject flowerB;

    public GameObject seedPrefab;

    /// <summary>
    /// Filled with 0..42 in Start, so index i holds seed type i. Combine indexes it with results in
    /// 0..42.
    /// </summary>
    public List<int> seedNumb = new List<int>();

    /// <summary>
    /// Types produced by earlier combinations, kept without duplicates; it decides which spawn
    /// sound plays.
    /// </summary>
    public List<int> discoveredSeeds = new List<int>();

    /// <summary>
    /// Last value returned by RandomNumber. After the loop, Combine uses it for the sound choice
    /// and the discovered list.
    /// </summary>
    public int result;

    private AudioSource audioSource;

    public AudioClip audioClipSpawnSeed;
    public AudioClip audioClipTriggerPits;

    /// <summary>
    /// Armed when a touch begins and both linked roses are blossoming. Cleared when a touch begins,
    /// after combining, or when the touched pit has no linked rose.
    /// </summary>
    public bool rosesAreTriggering;

    /// <summary>
    /// Guards Combine against running twice: it is set before the call and cleared inside it.
    /// </summary>
    public bool combineRoses;

    private GameObject pitA;
    private GameObject pitB;

    public GameObject particleRosePetals;

    GameObject audioScritsObject;

    private GameObject newSeed;

    void Awake()
    {
        audioScritsObject = GameObject.Find("AudioScripts");
    }

    // Start is called before the first frame update
    void Start()
    {
        // fill seedNumb list with numbers in order
        seedNumb.Clear();
        // Using <= 42 gives 43 entries, matching Random.Range(0, 43) in RandomNumber.
        for (int i = 0; i <= 42; i++)
        {
            seedNumb.Add(i);
        }

        // get audiosource from this object
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // used for raycasting
        int layerMask = 1 << 8;
        // Bit 8 is set and then inverted, so the raycast hits every layer except layer 8.
        layerMask = ~layerMask;
        
        // Only single-finger touches count, so two-finger gestures never start or finish a
        // combination.
        if (Input.touchCount == 1)
        {
            Touch FirstTouch = Input.GetTouch(0);

            // A new touch drops whatever an earlier touch armed.
            if (FirstTouch.phase == TouchPhase.Began) rosesAreTriggering = false;

            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100f, layerMask))
            {
                if (FirstTouch.phase == TouchPhase.Began)
                {
                    if (hit.transform.tag == "Pit" || hit.transform.tag == "SeedPlaced")
                    {
                        // Whatever was hit must carry PitTrigger. The chain seed → rose → child 2
                        // then supplies the flower object.
                        if (hit.transform.childCount > 0)
                        {
                            if (hit.transform.GetComponent<PitTrigger>().triggeredPitWithRose == true)
                            {
                                pitA = hit.transform.gameObject;

                                GameObject seedA = pitA.transform.GetChild(0).gameObject;
                                GameObject roseA = seedA.transform.GetChild(0).gameObject;

                                flowerA = roseA.transform.GetChild(2).gameObject;

                                // The partner pit is whatever PitTrigger recorded as
                                // otherPitWithRose.
                                pitB = hit.transform.GetComponent<PitTrigger>().otherPitWithRose;

                                GameObject seedB = pitB.transform.GetChild(0).gameObject;
                                GameObject roseB = seedB.transform.GetChild(0).gameObject;

                                flowerB = roseB.transform.GetChild(2).gameObject;

                                if (roseA.GetComponent<RoseAnimation>().blossoming == true && roseB.GetComponent<RoseAnimation>().blossoming == true)
                                {
                                    rosesAreTriggering = true;
                                }
                            }
                            else rosesAreTriggering = false;
                        }
                    }
                }

                // Checked on every frame of a touch over a collider, so the release must land on
                // something the ray can hit.
                if (FirstTouch.phase == TouchPhase.Ended && rosesAreTriggering == true && combineRoses == false)
                {
                    combineRoses = true;
                    Combine();
                    rosesAreTriggering = false;
                }
            }
        }
    }

    /// <summary>
    /// Maps an unordered pair of types to a fixed type in 0..42. Equal inputs return themselves;
    /// otherwise the pair is sorted and min*43+max seeds the generator. For example, (5, 2) and (2,
    /// 5) both seed with 2*43+5 = 91, so a pair always breeds the same type.
    /// </summary>
    int RandomNumber(int seedA, int seedB)
    {
        // if seedA & seedB are the same, the output is the seed inputted
        if (seedA == seedB) return result = seedA;

        // Saves the global Random state so the reseed below does not change randomness elsewhere;
        // the state is restored before returning.
        Random.State randomState = Random.state;

        int max;
        int min;

        // get lower value number
        if (seedA> seedB)
        {
            min = seedB;
            max = seedA;
        }
        else
        {
            min = seedA;
            max = seedB;
        }

        // For types in 0..42, each sorted pair gets a distinct seed, because max is always below
        // 43.
        int seed = min * 43 + max;

        Random.InitState(seed);
        result = Random.Range(0, 43);

        // restore random to previous state
        Random.state = randomState;

        return result;
    }

    void Combine()
    {
        // instantiate 3 seeds from the combination of the two roses
        for (int i = 0; i < 3; i++)
        {
            // Only the rotation differs between the three seeds. They all get the same type,
            // because RandomNumber is deterministic for a given pair.
            Quaternion randomRot = Quaternion.Euler(0, Random.Range(0, 360), 0);
            GameObject newSeed = Instantiate(seedPrefab, flowerA.transform.position, randomRot);

            int ranNum = RandomNumber(flowerA.transform.GetComponent<RoseNumber>().roseNumber, flowerB.transform.GetComponent<RoseNumber>().roseNumber);

            newSeed.transform.GetComponent<SeedNumber>().seedNumber = seedNumb[ranNum];
        }

        Instantiate(particleRosePetals, flowerA.transform.position, Quaternion.Euler(-90f,0f,0f));

        // Moves both pits to (0, 100, 0). DestroyPits below then queues their removal.
        pitA.transform.position = new Vector3(0f, 100f, 0f);
        pitB.transform.position = new Vector3(0f, 100f, 0f);

        // Cleared here so that a later touch release can combine again.
        combineRoses = false;

        // play new seed spawn sound
        if (discoveredSeeds.Contains(result))
            audioScritsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioSpawnSeedFromCombo();
        else
            audioScritsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioSpawnSeedFromNewCombo();

        discoveredSeeds.Add(result);
        // Adding and then applying Distinct keeps the list free of duplicates.
        discoveredSeeds = discoveredSeeds.Distinct().ToList<int>();

        DestroyPits();
    }

    void DestroyPits()
    {
        // Each PitTrigger must hold a line reference; the line's GameObject is destroyed along
        // with the pits.
        Destroy(pitA.GetComponent<PitTrigger>().line.gameObject);
        Destroy(pitB.GetComponent<PitTrigger>().line.gameObject);
        Destroy(pitA.gameObject);
        Destroy(pitB.gameObject);
    }
}
