/*
 * Moves a highlight frame (kuang) over a row of buttons in response to direction strings. It skips
 * any button that is not interactable or not active. When type is 1, up and down act as left and
 * right, and the left and right keys are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BtnChangeTool : MonoBehaviour {

	public GameObject kuang ;
	public Button[] btns ;
	public int currentNum = 0;
	public int currentNum1 = 0;
	public int type;
	private static Dictionary<string,int> ah;
	// Use this for initialization
	void Start () {
		kuangChange(currentNum);
	}

	public int addEventEnterBtn(){
		return currentNum;
	}

	public void addEventdirectionBtn(string str){
		if (type == 1) {
			//left right 键为不可使用
			if (str == "left" || str == "right") {
				return;
			}else if(str == "up"){
				str = "left";
			}else if(str == "down"){
				str = "right";
			}
		}
		
		switch(str){
		case "left":
			// Scans toward index 0 for the nearest usable button and keeps currentNum if none is
			// found; with currentNum 3, button 2 disabled and button 1 usable, currentNum becomes
			// 1.
			for(int i = currentNum - 1; i>= 0  ;i --){
				if(btns[i].interactable && btns[i].gameObject.activeSelf){
					currentNum = i;
					break;
				}
			}
			
			break;
		case "right":
			for(int i = currentNum+1 ; i < btns.Length ; i++){
				if(btns[i].interactable && btns[i].gameObject.activeSelf){
					currentNum = i;
					break;
				}
			}
			
			break;
		// Up and down change only currentNum1, and the kuangChange call below reads currentNum.
		case "up":
			for(int i = currentNum1 - 1; i>= 0  ;i --){
				if(btns[i].interactable  && btns[i].gameObject.activeSelf){
					currentNum1 = i;
					break;
				}
			}
			
			break;
		case "down":
			
			for(int i = currentNum1+1 ; i < btns.Length ; i++){
				
				if(btns[i].interactable  && btns[i].gameObject.activeSelf){
					currentNum1 = i;
					break;
				}
			}
			
			break;
		}
		
		kuangChange(currentNum);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	
	
	
	public void setCurrentNum(int num){
		currentNum = num;
		kuangChange(currentNum);
	}
	
	public void kuangChange(int num){
		if (kuang == null) {
			return;
		}
		// num must be a valid index into btns.
		kuang.transform.localPosition = btns[num].transform.localPosition;
	}
}
