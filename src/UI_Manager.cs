/*
 * Keeps the journal of seed buttons and rose descriptions. Awake collects both by tag and blanks
 * them. Start sorts both lists by object name, so one index pairs a seed button with its rose
 * description and with its sprite in seedImages, and then reveals the unlocked seeds. Update
 * unlocks whatever seed index SeedCombinations on the main camera reports as result. TaskOnClick
 * shows the description that pairs with the clicked seed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UI_Manager : MonoBehaviour
{

    public Canvas UI;

    public List<GameObject> ui_Seeds = new List<GameObject>();
    public List<GameObject> ui_Roses = new List<GameObject>();

    public List<Sprite> seedImages = new List<Sprite>();

    public List<int> unlockedSeeds = new List<int>();

    public bool showJournal;

    GameObject clickedSeed;
    public GameObject showRoseUI;

    public Sprite blankSeed;

    void Awake()
    {
        ui_Seeds.AddRange(GameObject.FindGameObjectsWithTag("UI_Seed"));
        ui_Roses.AddRange(GameObject.FindGameObjectsWithTag("UI_Rose"));

        // The loop runs to the rose count but also indexes ui_Seeds, so there must be at least as
        // many seed buttons as roses; blanking before the sort in Start is harmless because every
        // entry gets the same treatment.
        for (int i = 0; i < ui_Roses.Count; i++)
        {
            ui_Roses[i].SetActive(false);
            ui_Seeds[i].GetComponent<Image>().sprite = blankSeed;
            ui_Seeds[i].GetComponent<Button>().enabled = false;
        }

    }

    // Use this for initialization
    void Start ()
    {
        //Order UI seed buttons
        ui_Seeds = ui_Seeds.OrderBy(x => x.gameObject.name).ToList();
        //Order UI rose descriptions
        ui_Roses = ui_Roses.OrderBy(x => x.gameObject.name).ToList();

        UI.transform.GetChild(0).transform.gameObject.SetActive(false);
        UI.transform.GetChild(1).transform.gameObject.SetActive(false);

        //Start with 2 seeds
        unlockedSeeds.Add(0);
        unlockedSeeds.Add(1);
        // Distinct keeps each index once; if the list already held 0 from the Inspector, adding 0
        // and 1 still leaves a single 0.
        unlockedSeeds = unlockedSeeds.Distinct().ToList();

        for (int i = 0; i < unlockedSeeds.Count; i++)
        {
            ui_Seeds[unlockedSeeds[i]].GetComponent<Image>().sprite = seedImages[unlockedSeeds[i]];
            ui_Seeds[unlockedSeeds[i]].GetComponent<Button>().enabled = true;
        }

    }

    // Update is called once per frame
    void Update ()
    {

        //Once a seed is mixed together with another seed, unlock seed in ui
        for (int x = 0; x < seedImages.Count; x++)
        {
            // A result that matches no index unlocks nothing; a matching result is reapplied every
            // frame while it stays unchanged, and Distinct keeps the list free of repeats.
            if (Camera.main.GetComponent<SeedCombinations>().result == x)
            {
                ui_Seeds[x].GetComponent<Image>().sprite = seedImages[x];
                ui_Seeds[x].GetComponent<Button>().enabled = true;

                unlockedSeeds.Add(x);
                unlockedSeeds = unlockedSeeds.Distinct().ToList();
            }
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            for (int i = 0; i < unlockedSeeds.Count; i++)
            {
                ui_Seeds[unlockedSeeds[i]].GetComponent<Image>().sprite = seedImages[unlockedSeeds[i]];
                ui_Seeds[unlockedSeeds[i]].GetComponent<Button>().enabled = true;
            }
        }

    }

    /// <summary>
    /// Toggles the canvas's first two children together, the same pair Start hides.
    /// </summary>
    public void ShowJournal()
    {
        if (showJournal == false)
        {
            UI.transform.GetChild(0).transform.gameObject.SetActive(true);
            UI.transform.GetChild(1).transform.gameObject.SetActive(true);
            showJournal = true;
        }
        else
        {
            UI.transform.GetChild(0).transform.gameObject.SetActive(false);
            UI.transform.GetChild(1).transform.gameObject.SetActive(false);
            showJournal = false;
        }
    }

    public void TaskOnClick()
    {

        // Hides every description first, so at most one is visible after a click, and none if the
        // selected object is not one of the seed buttons.
        for (int j = 0; j < ui_Roses.Count; j++)
        {
            ui_Roses[j].SetActive(false);
        }

        //Find out which seeds has been clicked
        clickedSeed = EventSystem.current.currentSelectedGameObject;

        for (int i = 0; i < ui_Seeds.Count; i++)
        {
            if (clickedSeed == ui_Seeds[i])
            {
                print(ui_Seeds[i].name);
                //activate rose description
                showRoseUI = ui_Roses[i].gameObject;
                showRoseUI.SetActive(true);
            }
           
        }
    }
}
