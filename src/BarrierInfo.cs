/*
 * Fills one barrier entry from a JSON row, copying its id and luJing and splitting the bar string
 * into groups of parts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;


public class BarrierInfo {
	
	public string id;
	public string luJing;
	public List<string[]> bar = new List<string[]>();
	
	public BarrierInfo(){
		
	}
	
	public void resetInfo(JsonData data){
		this.id = data["id"].ToString();
		this.luJing = data["luJing"].ToString();
		// Example: "1,2|3,4" becomes two entries, {"1","2"} and {"3","4"}.
		string[] strs = data ["bar"].ToString ().Split ('|');
		for (int i = 0 ; i < strs.Length ; i++){
			this.bar.Add(strs[i].Split(','));
		}
	}
}
