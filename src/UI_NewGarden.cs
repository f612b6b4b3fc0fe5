/*
 * Fades this button and its first child's text in while UI_Menu on "MenuButton" has menuUnfold set
 * and out otherwise, with the Button enabled only while unfolded. Each frame it reads the current
 * colours and eases them part of the way toward the target. A click reloads build scene 0, raises
 * the static newGarden flag and plays the new-garden sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_NewGarden : MonoBehaviour {

    GameObject menuButton;
    Color current;
    Color currentText;
    public static bool newGarden;

    GameObject audioScritsObject;

    Color full = Color.white;
    Color alpha = new Color(1, 1, 1, 0);
    float speed = 5;
    Color fullText = Color.black;
    Color alphaText = new Color(0, 0, 0, 0);

    // Use this for initialization
    void Awake ()
    {
        menuButton = GameObject.Find("MenuButton");
        audioScritsObject = GameObject.Find("AudioScripts");
    }

    // Update is called once per frame
    void Update () {

        current = transform.GetComponent<Image>().color;
        currentText = transform.GetChild(0).transform.GetComponent<Text>().color;

        if (menuButton.GetComponent<UI_Menu>().menuUnfold == true)
        {
            transform.GetComponent<Button>().enabled = true;
            transform.GetComponent<Image>().color = Color.Lerp(current, full, speed * Time.deltaTime);
            transform.GetChild(0).transform.GetComponent<Text>().color = Color.Lerp(currentText, fullText, speed * Time.deltaTime);
        }
        else if (menuButton.GetComponent<UI_Menu>().menuUnfold == false)
        {
            transform.GetComponent<Button>().enabled = false;
            transform.GetComponent<Image>().color = Color.Lerp(current, alpha, speed * Time.deltaTime);
            transform.GetChild(0).transform.GetComponent<Text>().color = Color.Lerp(currentText, alphaText, speed * Time.deltaTime);
        }
    }

    public void ButtonClicked()
    {
        // LoadScene takes effect on the next frame, so the lines after it still run. Because
        // newGarden is static, it keeps its value across the reload.
        SceneManager.LoadScene(0);
        newGarden = true;
        audioScritsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioNewGardenButton();
    }
}
