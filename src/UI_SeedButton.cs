/*
 * Reports a click on one seed button to the UI_Wheel on "Wheel": it marks a seed as chosen instead
 * of info, passes seedNumber, and plays the seed sound.
 */
using UnityEngine;

public class UI_SeedButton : MonoBehaviour
{

    public GameObject wheel;

    public int seedNumber;

    GameObject audioScritsObject;

    // Use this for initialization
    void Awake () {
        // Replaces any wheel assigned in the Inspector with the scene lookup.
        wheel = GameObject.Find("Wheel");
        audioScritsObject = GameObject.Find("AudioScripts");
    }

    public void ButtonClicked()
    {
        wheel.GetComponent<UI_Wheel>().infoButtonClicked = false;
        wheel.GetComponent<UI_Wheel>().seedButtonClicked = true;
        wheel.GetComponent<UI_Wheel>().clickedSeedNumber = seedNumber;

        audioScritsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioSeedButton();
    }

}
