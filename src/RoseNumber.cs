/*
 * Stores a rose's type on the rose's third child (its flower), which saving, loading and breeding
 * read.
 */
using UnityEngine;

public class RoseNumber : MonoBehaviour
{
    public int roseNumber;
}
