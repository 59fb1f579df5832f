using UnityEngine;

public class DestroyObject : MonoBehaviour {

    //消除时间
    public float count;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Setting count back to 0 from outside restarts this two-second lifetime.
        count += Time.deltaTime;
	    if (count >= 2f)
        {
            DestroyTheObject();
        }
	}

    /// <summary>
    /// 方法名称：DestroyTheObject()
    /// 功  能： 销毁对象
    /// </summary>
    void DestroyTheObject()
    {
        Destroy(gameObject);
    }
}
