using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;

/// <summary>
/// 客户端调用方法类
/// </summary>
public class CallServer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void Awake()
	{
		//判断是否设备登陆
		if (GameInfo.isLogin) {
			// Cleared before the request so that a later Awake does not log in again; a failed
			// request sets it again.
			GameInfo.isLogin = false;
			userDeviceLogin();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void userDeviceLogin(){
		WWWForm form = new WWWForm ();
		form.AddField("device_id",GameInfo.uid);
		form.AddField("versionId",GameInfo.versionId);
		StartCoroutine(this.myUpInfo(form,"login"));
	}

	private IEnumerator myUpInfo(WWWForm form , string str){
		
		WWW w = new WWW ("http://test.game.example/"+str, form);

		// Waits until the request completes.
		yield return w;
		
		// On error, isLoginOk is left unchanged and the next Awake logs in again.
		if (w.error != null) {
			Debug.Log ("error");
			GameInfo.isLogin = true;
		} else {
			JsonData jarr = JsonMapper.ToObject(w.text);
			Debug.Log (""+w.text);
			// Expects data.result in the reply; if it is missing, this throws and isLoginOk is
			// never set.
			GameConfigure.resetMyInfo(jarr["data"]["result"]);
			//登陆成功
			GameInfo.isLoginOk = true;
		}
	}
}
