/*
 * Animates the menu open and closed from the menu button click. Opening runs openMenu, which moves
 * menuCircle from the button's position to the centre while shrinking it, then chains openWheel,
 * which grows the wheel, rose, rose description and letters text and slides the rose up and the
 * description down. Closing runs closeWheel and then closeMenu, which reverse these steps.
 * menuUnfold is public and other buttons read it to fade themselves in or out. journeyMenuButton
 * and journeyWheel are elapsed-time counters, each shared by its open/close pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Menu : MonoBehaviour {

    public bool menuUnfold;

    GameObject menuCircle;
    GameObject menuButton;
    float journeyMenuButton;
    public AnimationCurve animationCurveCenter;

    GameObject wheel;
    bool setWheelToZero;
    float journeyWheel;
    GameObject rose;
    GameObject roseDescription;

    GameObject audioScritsObject;

    GameObject lettersFrom;

    float openingMenuButtonSpeed = 0.4f;

    // Use this for initialization
    void Awake () {
        menuCircle = GameObject.Find("MenuCircle");
        menuButton = GameObject.Find("MenuButton");
        wheel = GameObject.Find("Wheel");
        rose = GameObject.Find("Rose");
        roseDescription = GameObject.Find("RoseDescription");
        audioScritsObject = GameObject.Find("AudioScripts");
        lettersFrom = GameObject.Find("LettersFromCharlotteText");
    }
	
	// Update is called once per frame
	void Update () {
        // On the first frame the wheel has children, this hides the wheel, rose and description
        // once; until then it zeroes the letters text every frame.
        if (setWheelToZero == false)
        {
            if (wheel.transform.childCount > 0)
            {
                wheel.transform.localScale = Vector3.zero;
                rose.transform.localScale = Vector3.zero;
                roseDescription.transform.localScale = Vector3.zero;
                setWheelToZero = true;
            }
            lettersFrom.transform.localScale = Vector3.zero;
        }

    }

    public void MenuButtonClicked()
    {
        audioScritsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioMenuButton();
        // Stopping the running coroutines keeps an open and a close from animating the same
        // objects at once. Because both counters reset to zero, reversing mid-animation restarts
        // from the far end instead of from the current pose.
        StopAllCoroutines();

        if (menuUnfold == false)
        {
            menuUnfold = true;
            journeyMenuButton = 0f;
            journeyWheel = 0f;
            StartCoroutine(openMenu(openingMenuButtonSpeed));
        }
        else
        {
            menuUnfold = false;
            journeyMenuButton = 0f;
            journeyWheel = 0f;

            StartCoroutine(closeWheel(0.4f));
        }
    }

    IEnumerator openMenu(float duration)
    {

        while (journeyMenuButton <= duration)
        {
            journeyMenuButton = journeyMenuButton + Time.deltaTime;

            // Elapsed time becomes a 0–1 fraction that animationCurveCenter then shapes; for
            // example, 0.2 s into a 0.4 s run gives 0.5 before the curve is applied.
            float percent = Mathf.Clamp01(journeyMenuButton / duration);
            float curvePercent = animationCurveCenter.Evaluate(percent);
            // The start point is the button's local position read fresh each frame, so the circle
            // starts from wherever the button currently sits.
            menuCircle.GetComponent<RectTransform>().localPosition = Vector2.Lerp(menuButton.GetComponent<RectTransform>().localPosition, new Vector2(0f, 0f), curvePercent);
            menuCircle.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.one, Vector3.zero, curvePercent);

            // This compares against the field rather than duration. The only caller passes that
            // same field, so the wheel stage starts once the circle stage has used its full time.
            if (journeyMenuButton >= openingMenuButtonSpeed)
            {
                StartCoroutine(openWheel(0.4f));
            }

            yield return null;
        }
    }

    IEnumerator openWheel(float durationWheel)
    {

        // Relies on journeyWheel having been zeroed on the click, so the wheel grows from zero
        // scale.
        while (journeyWheel <= durationWheel)
        {
            journeyWheel = journeyWheel + Time.deltaTime;

            float percent = Mathf.Clamp01(journeyWheel / durationWheel);
            float curvePercent = animationCurveCenter.Evaluate(percent);
            wheel.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.zero, Vector3.one, curvePercent);
            rose.GetComponent<RectTransform>().localPosition = Vector2.Lerp(Vector2.zero, new Vector2(0, 130f), curvePercent);
            rose.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.zero, Vector3.one, curvePercent);
            roseDescription.GetComponent<RectTransform>().localPosition = Vector2.Lerp(Vector2.zero, new Vector2(0, -320f), curvePercent);
            roseDescription.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.zero, Vector3.one, curvePercent);
            lettersFrom.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.zero, Vector3.one, curvePercent);


            yield return null;
        }
    }

    IEnumerator closeWheel(float durationWheel)
    {
        while (journeyWheel <= durationWheel)
        {
            journeyWheel = journeyWheel + Time.deltaTime;

            float percent = Mathf.Clamp01(journeyWheel / durationWheel);
            float curvePercent = animationCurveCenter.Evaluate(percent);
            wheel.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.one, Vector3.zero, curvePercent);
            rose.GetComponent<RectTransform>().localPosition = Vector2.Lerp(new Vector2(0, 130f), Vector2.zero, curvePercent);
            rose.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.one, Vector3.zero, curvePercent);
            roseDescription.GetComponent<RectTransform>().localPosition = Vector2.Lerp(new Vector2(0, -320f), Vector2.zero, curvePercent);
            roseDescription.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.one, Vector3.zero, curvePercent);
            lettersFrom.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.one, Vector3.zero, curvePercent);

            // Starts the circle's return only after the wheel has fully collapsed; closeMenu
            // reuses journeyMenuButton, which was also zeroed on the click.
            if (journeyWheel >= durationWheel)
            {
                StartCoroutine(closeMenu(openingMenuButtonSpeed));
            }

            yield return null;
        }


    }

    IEnumerator closeMenu(float duration)
    {
        while (journeyMenuButton <= duration)
        {
            journeyMenuButton = journeyMenuButton + Time.deltaTime;

            float percent = Mathf.Clamp01(journeyMenuButton / duration);
            float curvePercent = animationCurveCenter.Evaluate(percent);
            // Mirror of openMenu: the circle moves from the centre back to the button and grows
            // from zero to full size.
            menuCircle.GetComponent<RectTransform>().localPosition = Vector2.Lerp(new Vector2(0, 0f), menuButton.GetComponent<RectTransform>().localPosition, curvePercent);
            menuCircle.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.zero, Vector3.one, curvePercent);

            yield return null;
        }
    }

}
