/*
 * Builds one hero entry from a JSON row, keeping the strings as they are and parsing the four
 * combat stats as integers.
 */
using UnityEngine;
using LitJson;


public class HerosInfo {

	public string Id;
	public string Name;
	public string icon;
	public int Hp;
	public int Attack;
	public int Throw;
	public int Thrust;
	public string MoXing;
	
	public HerosInfo(){
		
	}

	public void resetInfo(JsonData data){
		this.Id = data["Id"].ToString();
		this.Name = data["Name"].ToString();
		this.icon = data["icon"].ToString();
		// int.Parse throws a FormatException when Hp, Attack, Throw or Thrust is not an integer
		// string, and no later field is set.
		this.Hp = int.Parse(data["Hp"].ToString());
		this.Attack = int.Parse(data["Attack"].ToString());
		this.Throw = int.Parse(data["Throw"].ToString());
		this.Thrust = int.Parse(data["Thrust"].ToString());
		this.MoXing = data["MoXing"].ToString()+"";
	}
 }
