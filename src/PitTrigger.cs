/*
 * Links two occupied pits whose triggers meet. Each pit's OnTriggerEnter records the other pit and
 * draws its own line to it, which SeedCombinations destroys when the two roses breed. An empty pit
 * links to nothing.
 */
using UnityEngine;

public class PitTrigger : MonoBehaviour
{
    public bool triggeredPitWithRose;
    public GameObject otherPitWithRose;
    public LineRenderer line;

    void OnTriggerEnter(Collider other)
    {
        // Both pits must hold a seed with a rose.
        if (transform.childCount > 0 && other.tag == "Pit" && other.transform.childCount > 0)
        {
            triggeredPitWithRose = true;
            otherPitWithRose = other.gameObject;

            line = new GameObject("Line").AddComponent<LineRenderer>();
            line.SetPosition(0, transform.position);
            line.SetPosition(1, other.transform.position);
        }
    }
}
