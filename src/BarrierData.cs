using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 障碍物数据类
/// </summary>
public class BarrierData {
	
	public Dictionary<string,BarrierInfo> bars = new Dictionary<string,BarrierInfo>();
	
	public BarrierData(){
	}
	
	
	/// <summary>
	/// 用jsondata类型设置障碍数据
	/// </summary>
	/// <param name="data">Data.</param>
	public void resetInfo(JsonData data){
		for (int i = 0; i < data.Count ; i++) {
			BarrierInfo info = new BarrierInfo();
			info.resetInfo(data[i]);
			// A duplicate id throws and stops loading, and rows added before it stay. Keys are the
			// id as text.
			this.bars.Add(data[i]["id"].ToString(),info);
		}
	}
	
	/// <summary>
	/// 通过障碍id获取障碍数据对象
	/// </summary>
	/// <returns>The barrier info for ID.</returns>
	/// <param name="id">障碍数据的id.</param>
	public BarrierInfo getBarInfoForID(string id){
		BarrierInfo info ;
		// Returns null for an unknown id, so callers must check.
		if(bars.TryGetValue (id , out info)){
			info = bars[id];
			return info;
		}else{
			return null;
		}
	}
}
