/*
 * Fades this button and its first child's text in while UI_Menu on "MenuButton" has menuUnfold set
 * and out otherwise, with the Button enabled only while unfolded. Update reads the current colours
 * every frame and eases them toward the target, so a fade continues smoothly when the menu flips
 * midway. A click tells the UI_Wheel on "Wheel" to show info instead of a seed, and plays the info
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Info : MonoBehaviour
{

    GameObject menuButton;
    Color current;
    Color currentText;
    Color full = new Color(1, 1, 1, 1);
    Color alpha = new Color(1, 1, 1, 0);
    float speed = 5;
    Color fullText = Color.black;
    Color alphaText = new Color(0, 0, 0, 0);

    GameObject audioScritsObject;

    bool clickedOnInfo;
    GameObject wheel;

    // Use this for initialization
    void Awake () {
        menuButton = GameObject.Find("MenuButton");
        audioScritsObject = GameObject.Find("AudioScripts");
        wheel = GameObject.Find("Wheel");
    }

    // Update is called once per frame
    void Update () {

        current = this.transform.GetComponent<Image>().color;
        currentText = transform.GetChild(0).transform.GetComponent<Text>().color;

        if (menuButton.GetComponent<UI_Menu>().menuUnfold == true)
        {
            transform.GetComponent<Button>().enabled = true;
            // Lerp by speed * deltaTime moves a share of the remaining gap each frame: at 60 fps
            // that is 5/60 ≈ 0.083, so the colour gets about 8% closer per frame and approaches
            // the target without landing on it exactly.
            this.transform.GetComponent<Image>().color = Color.Lerp(current, full, speed * Time.deltaTime);
            transform.GetChild(0).transform.GetComponent<Text>().color = Color.Lerp(currentText, fullText, speed * Time.deltaTime);
           
        }
        else if (menuButton.GetComponent<UI_Menu>().menuUnfold == false)
        {
            transform.GetComponent<Button>().enabled = false;
            this.transform.GetComponent<Image>().color = Color.Lerp(current, alpha, speed * Time.deltaTime);
            transform.GetChild(0).transform.GetComponent<Text>().color = Color.Lerp(currentText, alphaText, speed * Time.deltaTime);
        }

    }

    public void ButtonClicked()
    {
        wheel.GetComponent<UI_Wheel>().infoButtonClicked = true;
        wheel.GetComponent<UI_Wheel>().seedButtonClicked = false;
        audioScritsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioInfoButton();
    }
}
