/*
 * While CameraController's start flag is set, shows one wind indicator per frame, chosen by
 * getRangeNum; feng_you0 is shown at Start.
 */
using UnityEngine;

public class WindsLevel : MonoBehaviour {
	public GameObject feng_you0,feng_you1,feng_you2,feng_you3;
	public GameObject feng_zuo1,feng_zuo2,feng_zuo3;


	// Use this for initialization
	void Start () {
		feng_you0.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		if (CameraController._instance.start) {
				windTX();
		}
	}
	void windTX(){
		// -1 shows feng_zuo1, 0 shows feng_you0 and 1 shows feng_you1, each hiding the other two.
		// Any other value changes nothing, and the other four objects are never switched here.
		if (CameraController._instance.getRangeNum == -1) {
			feng_you0.SetActive(false);
			feng_you1.SetActive(false);
			feng_zuo1.SetActive(true);
		}
		if (CameraController._instance.getRangeNum == 0) {
			feng_you0.SetActive(true);
			feng_you1.SetActive(false);
			feng_zuo1.SetActive(false);
		}
		if (CameraController._instance.getRangeNum == 1) {
			feng_you0.SetActive(false);
			feng_you1.SetActive(true);
			feng_zuo1.SetActive(false);
				
		}
	}
}
