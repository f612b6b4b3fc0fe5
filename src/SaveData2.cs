/*
 * Empty MonoBehaviour whose only member is an empty public constructor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveData2 : MonoBehaviour
{
    public SaveData2()
    {
        
    }
}
