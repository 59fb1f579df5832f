/*
 * Fills one wind entry from a JSON row, copying its id and luJing and splitting the wind string
 * into groups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;


public class WindInfo {

	/**
	 * 风力数值表id
	 * */
	public string id;

	/**
	 * 风力路径
	 * */
	public string luJing;
	
	public List<string[]> wind = new List<string[]>();
	
	public WindInfo(){
		
	}
	
	public void resetInfo(JsonData data){
		this.id = data["id"].ToString();
		this.luJing = data["luJing"].ToString();
		// Example: "3,1|0,2" gives {"3","1"} and {"0","2"}.
		string[] strs = data ["wind"].ToString ().Split ('|');
		for (int i = 0 ; i < strs.Length ; i++){
			this.wind.Add(strs[i].Split(','));
		}
	}
}
