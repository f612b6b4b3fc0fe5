/*
 * Stores a seed's type, which saving, loading and breeding read.
 */
using UnityEngine;

public class SeedNumber : MonoBehaviour
{
    public int seedNumber;
}
