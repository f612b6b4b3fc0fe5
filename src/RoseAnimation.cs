/*
 * Grows a rose frame by frame. Growth starts at startAnimationFrame, which SaveData sets to the
 * frame a restored rose had reached, and advances with time; once the last frame is reached the
 * rose is blossoming and can breed.
 */
using UnityEngine;

public class RoseAnimation : MonoBehaviour
{
    public float startAnimationFrame;
    public float currentAnimationFrame;
    public float lastAnimationFrame = 100f;
    public float framesPerSecond = 20f;
    public bool blossoming;

    // Start is called before the first frame update
    void Start()
    {
        currentAnimationFrame = startAnimationFrame;
    }

    // Update is called once per frame
    void Update()
    {
        currentAnimationFrame = currentAnimationFrame + framesPerSecond * Time.deltaTime;

        if (currentAnimationFrame >= lastAnimationFrame)
        {
            currentAnimationFrame = lastAnimationFrame;
            blossoming = true;
        }
    }
}
