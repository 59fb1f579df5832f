/*
 * Builds one map entry from a JSON row, splitting the "1p" and "2p" strings into lists of
 * comma-separated groups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;


public class MapInfo {
	
	public string id;
	public string luJing;

	public List<string[]> p1 = new List<string[]>();

	public List<string[]> p2 = new List<string[]>();
	
	public MapInfo(){
		
	}
	
	public void resetInfo(JsonData data){
		this.id = data["id"].ToString();
		this.luJing = data["luJing"].ToString();
		// The "1p" key fills p1 and "2p" fills p2; for example, "0,5|2,7" gives {"0","5"} and
		// {"2","7"}.
		string[] strs = data ["1p"].ToString ().Split ('|');
		for (int i = 0 ; i < strs.Length ; i++){
			this.p1.Add(strs[i].Split(','));
		}
		string[] strs2 = data ["2p"].ToString ().Split ('|');
		
		
		for (int i = 0 ; i < strs2.Length ; i++){
			this.p2.Add(strs2[i].Split(','));
		}
	}
}
