using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;

/// <summary>
/// 角色信息类
/// </summary>
public class MyInfo{



	public int id;
	public float win_pro;

	/// <summary>
	/// The role_list item.
	/// </summary>
	public List<int> role_list = new List<int>();

	public string versionId;

	public MyInfo()
	{
	}

	/// <summary>
	/// 用jsondata类型设置角色信息
	/// </summary>
	/// <param name="data">Data.</param>
	public void resetInfo(JsonData data){
		// Every key must exist and parse; a failure throws and leaves the earlier fields already
		// set.
		this.id = int.Parse(data["id"].ToString());

		// role_list is cleared first, so a second call replaces its entries.
		this.role_list.Clear();
		for (int i = 0; i < data ["role_list"].Count; i ++) {
			this.role_list.Add(int.Parse(data ["role_list"][i].ToString()));
		}
		this.win_pro = float.Parse (data["win_pro"].ToString());
		this.versionId = data ["versionId"].ToString();
	}


}
