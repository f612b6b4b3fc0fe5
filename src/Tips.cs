/*
 * Shows a random tip on the attached Text when the tips button is pressed, then fades it out.
 * While UI_Menu reports the menu folded, Update enables the tips button and fades its image toward
 * white. It also eases the text toward transparent once 8 seconds have passed since the last
 * press. When the menu unfolds, the button is disabled and both image and text fade out. Every
 * fade lerps from the current color each frame, so it eases out rather than taking a fixed
 * duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour
{
    GameObject tipsButton;
    float timer;
    bool startTimer;

    /// <summary>
    /// The tip strings; one is picked uniformly on each press.
    /// </summary>
    string[] tips = {"Drag a little seed to a pit to plant a rose.", "Drag two blossoming roses together to create a new seed.", "Double tap on objects to remove them.", "Pinch to zoom.", "All the discovered seeds can be found in the wheel, by tapping on the green circle."};

    Color fullText = Color.black;
    Color alphaText = new Color(0, 0, 0, 0);

    Color current;
    Color currentText;

    Color full = Color.white;
    Color alpha = new Color(1f, 1f, 1f, 0f);

    GameObject menuButton;

    private void Awake()
    {
        tipsButton = GameObject.Find("TipsButton");
        menuButton = GameObject.Find("MenuButton");
    }

    public void InfoButtonClicked()
    {
        if (menuButton.GetComponent<UI_Menu>().menuUnfold == false)
        {
            transform.GetComponent<Text>().color = fullText;
            // Random.Range with int arguments excludes the upper bound, so indices 0..4 can all be
            // picked.
            transform.GetComponent<Text>().text = tips[Random.Range(0, tips.Length)];
            // Resetting the timer restarts the 8-second display, even if a tip is already showing.
            timer = 0;
            startTimer = true;
        }
        else
        {
            // With the menu open, a press only moves the text one step toward transparent,
            // starting from last frame's color.
            transform.GetComponent<Text>().color = Color.Lerp(currentText, alphaText, 5 * Time.deltaTime);
        }
    }

    public void Update()
    {
        print(timer);

        // Read every frame so that the lerps below continue from where the previous frame left
        // off.
        currentText = transform.GetComponent<Text>().color;
        current = tipsButton.transform.GetComponent<Image>().color;
        // if menu is folded, fade the tips button in and fade the tip text out after a delay
        if (menuButton.GetComponent<UI_Menu>().menuUnfold == false)
        {
            tipsButton.transform.GetComponent<Button>().enabled = true;
            // A t of 5*deltaTime moves a fraction of the remaining gap each frame; at 60 fps, t is
            // about 0.083, or roughly 8% per frame.
            tipsButton.transform.GetComponent<Image>().color = Color.Lerp(current, full, 5 * Time.deltaTime);
            if (startTimer == true)
            {
                timer += Time.deltaTime;
                // Between 8 and 9 seconds the text eases out. After 9 seconds the timer stops,
                // leaving whatever color had been reached.
                if (timer > 8)
                {
                    transform.GetComponent<Text>().color = Color.Lerp(currentText, alphaText, 5 * Time.deltaTime);
                    if (timer > 9)
                    {
                        startTimer = false;
                    }
                }
            }
        }
        if (menuButton.GetComponent<UI_Menu>().menuUnfold == true)
        {
            tipsButton.transform.GetComponent<Button>().enabled = false;
            tipsButton.transform.GetComponent<Image>().color = Color.Lerp(current, alpha, 5 * Time.deltaTime);
            transform.GetComponent<Text>().color = Color.Lerp(currentText, alphaText, 5 * Time.deltaTime);
        }
    }
}
