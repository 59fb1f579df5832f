/*
 * Destroys this ground piece when a collider tagged "zidan" or an untagged collider enters its
 * trigger, then shakes a camera. The two cases use different camera references and shake durations
 * of 0.5 and 1 second.
 */
using UnityEngine;

public class Ground : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
    }
    void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            case "zidan":
                Destroy(this.gameObject);
                iTween.ShakePosition(ShootScene.instance.MainCamera, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
                break;
            case "Untagged":
                Destroy(this.gameObject);
                iTween.ShakePosition(ObjectInfo._instance.mainCamera, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
                break;
        }
    }
}
