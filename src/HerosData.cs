using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 角色数值数据类,读表记录各个角色的攻防数值
/// </summary>
public class HerosData {
	
	public Dictionary<string,HerosInfo> heros = new Dictionary<string,HerosInfo>();

	public HerosData(){
	}


	/// <summary>
	/// 用jsondata类型设置角色信息
	/// </summary>
	/// <param name="data">Data.</param>
	public void resetInfo(JsonData data){
		for (int i = 0; i < data.Count ; i++) {
			HerosInfo info = new HerosInfo();
			info.resetInfo(data[i]);
			// This table keys on "Id" with a capital I, unlike the other tables; key lookups are
			// case-sensitive.
			this.heros.Add(data[i]["Id"].ToString(),info);
		}


	}

	/// <summary>
	/// 通过角色的id获取角色数据对象
	/// </summary>
	/// <returns>The heros info for ID.</returns>
	/// <param name="id">角色数据的id.</param>
	public HerosInfo getHerosInfoForID( string id ){
		HerosInfo info ;
		// Returns null for an unknown id, so callers must check.
		if(heros.TryGetValue (id , out info)){
			info = heros[id];
			return info;
		}else{
			return null;
		}
	}
}
