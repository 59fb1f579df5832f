using UnityEngine;

public class SceneSelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Loads scene index 0 as soon as this scene starts.
        Application.LoadLevel(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
