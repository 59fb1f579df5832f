using UnityEngine;
using System;

/// <summary>
/// 处理人物移动的函数
/// </summary>
public class MoveGameObject : MonoBehaviour {

	/**设置返回的函数*/
	public Action returnFun;

	public Transform withObj;
	public GameObject targetPos = null;
	public Vector3 offset;
	private bool isTrace = false;

	void Start () {
	
	}

	/**
	 * 设置移动到某坐标
	 * */
	public void gotoVector3(Vector3 vect,float time,Action backFun){
		// A new call takes over from a move still under way: its overMove is cancelled, so only
		// the newest callback runs, once, when the newest move is done.
		this.returnFun = backFun;
		Debug.Log (this.returnFun);
		// overMove is scheduled by name after the tween's duration, so the callback fires when the
		// move should be done; renaming overMove breaks this without an error.
		iTween.MoveTo (this.gameObject, vect, time);
		//延迟执行
		this.CancelInvoke("overMove");
		this.Invoke("overMove",time);
	}

	/**
	 * 设置移动人物初始坐标
	 * */
	public void setMainVector3(Vector3 vect){
		this.gameObject.transform.localPosition = vect;
	}

	/**
	 * 追踪某对象
	 * */ 
	public void gotoWithObj(Transform obj){
		withObj = obj;
	}

	private void overMove(){

		Debug.Log ("AAAAA");
		if (this.returnFun != null) {
			Debug.Log ("BBBBB");
			this.returnFun();
		} 
	}

	
	void Update () {
		// While withObj is set, this overwrites the local position every frame, including any
		// tween in progress.
		if (withObj != null) {
				this.gameObject.transform.localPosition = GameInfo.cameraVec (withObj.localPosition);
		}
	}


	/// <summary>
	/// 根据给定位置跟踪
	/// </summary>
	/// <param name="go">跟随目标</param>
	public void PositionTrace(GameObject go)
	{
		targetPos = go;
		// The offset is captured once, when tracing starts.
		offset = transform.position - targetPos.transform.position;
		isTrace = true;
		
	}
	/// <summary>
	/// 停止跟踪
	/// </summary>
	public void StopTrace()
	{
		isTrace = false;
	}
}
