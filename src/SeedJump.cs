/*
 * Makes a new seed hop out along its own forward direction and land, after which jump is false. A
 * seed restored by SaveData gets jump set false before its first frame, so it stays put.
 */
using UnityEngine;

public class SeedJump : MonoBehaviour
{
    public bool jump = true;

    public float jumpDuration = 0.5f;
    public float jumpDistance = 1f;
    public float jumpHeight = 0.5f;

    float journey;
    Vector3 startPosition;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (jump == true)
        {
            journey = journey + Time.deltaTime;

            // A parabola from the start position to jumpDistance ahead, jumpHeight high in the middle.
            float percent = Mathf.Clamp01(journey / jumpDuration);
            transform.position = startPosition + transform.forward * (jumpDistance * percent) + Vector3.up * (4f * jumpHeight * percent * (1f - percent));

            if (percent >= 1f)
            {
                jump = false;
            }
        }
    }
}
