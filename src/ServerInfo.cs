/*
 * Holds one server message: routing fields, step, group and map ids, both players' JSON, the PK
 * position, enemy and hero info, and obstacles.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 服务端数据类
/// </summary>
public class ServerInfo {
	
	/// <summary>
	/// These strings start empty, not null.
	/// </summary>
	public string service = "";
	public string client_id = "";
	public string msg = "";
	public string step = "";
	public int group;	
	public int map;
	public JsonData p1;
	public JsonData p2;
	public string pk_pos;
	public EnemyInfo enemyInfo;
	public EnemyInfo myHeroInfo;
	public JsonData obstacles; 
}
