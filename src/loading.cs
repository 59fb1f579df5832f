/*
 * Resets shared flags on GameInfo and the JFSocket instance, then loads MainScene after one second
 * through Invoke, so the flags are cleared before that scene starts.
 */
using UnityEngine;

public class loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameInfo.isfankui = true;
        JFSocket.GetInstance().exchange_attack = false;
        GameInfo.isMove = true;
        JFSocket.GetInstance().disconnect = false;
        JFSocket.GetInstance().goToAI = false;
        JFSocket.GetInstance().goToAI1 = false;
        GameInfo.client = 0;
        Invoke("Loading", 1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Loading()
    {
        Application.LoadLevel("MainScene");
    }
}
