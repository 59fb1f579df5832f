using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 风力数值数据类，读表记录各个风力数值
/// </summary>
public class WindData {
	
	public Dictionary<string,WindInfo> winds = new Dictionary<string,WindInfo>();

	public WindData(){
	}
	
	
	/// <summary>
	/// 用jsondata类型设置风力信息
	/// </summary>
	/// <param name="data">Data.</param>
	public void resetInfo(JsonData data){
		for (int i = 0; i < data.Count ; i++) {
			WindInfo info = new WindInfo();
			info.resetInfo(data[i]);
			// A duplicate id throws and stops loading, and rows added before it stay. Keys are the
			// id as text.
			this.winds.Add(data[i]["id"].ToString(),info);
		}
		
		
	}
	
	/// <summary>
	/// 通过风力数据的id获取风力数据对象
	/// </summary>
	/// <returns>The wind info for ID.</returns>
	/// <param name="id">风力数据的id.</param>
	public WindInfo getWindInfoForID(string id ){
		WindInfo info ;
		// Returns null for an unknown id, so callers must check.
		if(winds.TryGetValue (id , out info)){
			info = winds[id];
			return info;
		}else{
			return null;
		}
	}
}
