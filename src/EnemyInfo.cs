/*
 * Holds one player's battle values: ids, position, shot power, angle, wind and obstacles.
 */
using UnityEngine;

public class EnemyInfo {
	public string uid;
	public string role_id ;
	public int haters ;
	public string pk_pos;
	public Vector3 myPos;
	public float power ;
	public float angle ;
	public int wind ;
	public string[] obstacles;
}
