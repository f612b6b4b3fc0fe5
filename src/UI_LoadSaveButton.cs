using UnityEngine;

public class UI_LoadSaveButton : MonoBehaviour
{
    // Use this for initialization
    void Awake () {
		
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.RotateAround(this.transform.GetChild(0).transform.position, Vector3.back, 20 * Time.deltaTime);
	}

    public void LoadSaveButtonClicked()
    {
        SaveData.LoadEverything();
    }

}
