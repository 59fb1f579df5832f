using UnityEngine;
using System.Collections.Generic;
using LitJson;


/// <summary>
/// 地图数据类
/// </summary>
public class MapData {
	
	public Dictionary<string,MapInfo> maps = new Dictionary<string,MapInfo>();
	
	public MapData(){
	}
	
	
	/// <summary>
	/// 用jsondata类型设置地图数据
	/// </summary>
	/// <param name="data">Data.</param>
	public void resetInfo(JsonData data){
		for (int i = 0; i < data.Count ; i++) {
			MapInfo info = new MapInfo();
			info.resetInfo(data[i]);
			// Holds map rows keyed by "id". A duplicate id throws and stops loading.
			this.maps.Add(data[i]["id"].ToString(),info);
		}
	}
	
	/// <summary>
	/// 通过地图的id获取地图数据对象
	/// </summary>
	/// <returns>The map info for ID.</returns>
	/// <param name="id">地图数据的id.</param>
	public MapInfo getMapInfoForID(string id){
		MapInfo info ;
		// Returns null for an unknown id, so callers must check.
		if(maps.TryGetValue (id , out info)){
			info = maps[id];
			return info;
		}else{
			return null;
		}
	}
}
