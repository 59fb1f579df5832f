using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// 头像处理类
/// </summary>
public class TouXiangTool : MonoBehaviour {

	public Image touXiang;
	// Use this for initialization
	void Start () {
	
		
	}

	/// <summary>
	/// url is a Resources path passed to LoadPic; touXiang must be assigned.
	/// </summary>
	public void setTouXiang(string url){
		LoadPic.loadPic (touXiang, url);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
