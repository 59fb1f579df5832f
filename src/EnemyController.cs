/*
 * Runs one opponent character. Start picks its health bar, starting health and shell prefab from
 * posCount and the object's name. ShootShell sets the wind and triggers the attack animation, and
 * ShellManager or EnemyShellManager then place a shell at shootPos. EnemyHarm and a fall in Update
 * lead to the hit or death handling, which drives the camera, ObjectInfo's audio sources and
 * GameController's delayed quit. The static shellList is shared by every instance as a pool of
 * shells, and _instance points at whichever instance ran Start last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class EnemyController : MonoBehaviour {
	/// <summary>
	/// 静态实例
	/// </summary>
	public static EnemyController _instance;
	/// <summary>
	/// 血量
	/// </summary>
	public float hp = 100;
	/// <summary>
	/// 开始血量
	/// </summary>
	private float startHp = 100;
	/// <summary>
	/// 状态判断
	/// </summary>
	private bool isPlay = true;
	private bool isShell = true;
	private bool isFirst = true;
	/// <summary>
	/// While false, Update pins the x position to posX on every frame.
	/// </summary>
	private bool isMove = true;
	/// <summary>
	/// Shell prefab name chosen in Start. EnemyShellManager loads it and matches pooled clones
	/// against it.
	/// </summary>
	private string shellName;
	/// <summary>
	/// 发射口
	/// </summary>
	public GameObject shootPos;
	/// <summary>
	/// 血量
	/// </summary>
	private Image enemyImage;
	/// <summary>
	/// 存放炮弹
	/// </summary>
	public static List<GameObject> shellList = new List<GameObject>();
	public GameObject spark;
	/// <summary>
	/// Must carry a ParticleSystem, which ShellManager and AttackEffectsShow stop and restart.
	/// </summary>
	public GameObject attackEffects;
	/// <summary>
	/// 轨迹图片
	/// </summary>
	public GameObject line;
	/// <summary>
	/// 是否向前位移
	/// </summary>
	private bool isFloated = false;
	/// <summary>
	/// 记录移动位置
	/// </summary>
	private float posX = 0;
	/// <summary>
	/// 风力
	/// </summary>
	public float wind = 0;
	void Start () {
		// With posCount 2 the enemy uses the left health bar; with any other value it uses the
		// right one.
		if (GameController._instance.posCount == 2)
			enemyImage = ObjectInfo._instance.leftHpImage;
		else
			enemyImage = ObjectInfo._instance.rightHpImage;
		// Starting health is 100 for sunwukong, 110 for shaseng, and 125 for any other name.
		// startHp keeps this value so EnemyHarm can scale the bar.
		if (this.name == "sunwukong") {
			hp = 100;
			startHp = 100;
		} else if (this.name == "shaseng") {
			hp = 110;
			startHp = 110;
		} else {
			hp = 125;
			startHp = 125;
		}
		// The entry added here is the ObjectInfo object itself. EnemyShellManager reuses only
		// entries named shellName plus "(Clone)".
		if (this.name == "sunwukong") {
			shellName = "bianpao1";
			shellList.Add(ObjectInfo._instance.bainpao);
		} else if (this.name == "zhubajie") {
			if (GameController._instance.posCount == 1) {
				shellName = "chazi22";
				shellList.Add(ObjectInfo._instance.chazi[1]);
			} else {
				shellName = "chazi11";
				shellList.Add(ObjectInfo._instance.chazi[0]);
			}
		} else {
			shellName = "huanggua1";
			shellList.Add(ObjectInfo._instance.bainpao);
		}
		_instance = this;
	}
	void Update () {
		// Falling below y = -6 alive counts as a death. Setting hp to 0 keeps this block from
		// running again on later frames.
		if (this.transform.position.y <= -6 && isFirst && hp > 0) {
			enemyImage.fillAmount = 0;
			hp = 0;
			GameController._instance.CameraFollow ("player");
			DeathAudio ();
			CameraController._instance.Win ();
			GameController._instance.DelayedQuit ();
			GetComponent<Animator> ().SetTrigger ("isdead");
		}
		// Keeps x at the value CancelAnimatiorMove recorded, while y and z still follow the
		// animation.
		if (isMove == false) {
			this.transform.position = new Vector3 (posX, this.transform.position.y, this.transform.position.z);
		}
	}

	/// <summary>
	/// 炮弹管理
	/// </summary>
	public void ShellManager(){
		// Random.Range with int arguments excludes the maximum, so num is 0, 1 or 2. Only the last
		// branch uses it, picking one of three shells.
		int num = UnityEngine.Random.Range (0, 3);
		if (this.name == "sunwukong") {
			// Each shell spawns at shootPos but with the player's z, so it shares the player's
			// depth plane.
			Instantiate (Resources.Load("Shell/enemy/bianpao"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
		} else if (this.name == "zhubajie") {
			if (GameController._instance.posCount == 1) {
				Instantiate (Resources.Load("Shell/enemy/chazi2"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
			} else {
				Instantiate (Resources.Load("Shell/enemy/chazi1"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
			}
		} else {
			if (num == 0) {
				Instantiate (Resources.Load("Shell/enemy/huanggua1"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
			} else if (num == 1) {
				Instantiate (Resources.Load("Shell/enemy/luobo1"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
			} else {
				Instantiate (Resources.Load("Shell/enemy/qiezi1"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
			}
		}
		// After firing, the spark (only when assigned) and the attack particles are hidden.
		if (spark != null)
			spark.SetActive (false);
		attackEffects.SetActive (false);
		attackEffects.GetComponent<ParticleSystem> ().Stop();
	}

	/// <summary>
	/// Maps getRangeNum to a wind factor in steps of 0.2, mirrored by side. For example, with
	/// getRangeNum 2, posCount 1 gives 0.6 and any other posCount gives 1.4. Values outside -3..3
	/// leave wind unchanged.
	/// </summary>
	private void Wind(){
		if (GameController._instance.posCount == 1) {
			if (CameraController._instance.getRangeNum == 0) {
				wind = 1.0f;
			}
			if (CameraController._instance.getRangeNum == 1) {
				wind = 0.8f;
			}
			if (CameraController._instance.getRangeNum == 2) {
				wind = 0.6f;
			}
			if (CameraController._instance.getRangeNum == 3) {
				wind = 0.4f;
			}
			if (CameraController._instance.getRangeNum == -1) {
				wind = 1.2f;
			}
			if (CameraController._instance.getRangeNum == -2) {
				wind = 1.4f;
			}
			if (CameraController._instance.getRangeNum == -3) {
				wind = 1.6f;
			}
		} else {
			if (CameraController._instance.getRangeNum == 0) {
				wind = 1.0f;
			}
			if (CameraController._instance.getRangeNum == 1) {
				wind = 1.2f;
			}
			if (CameraController._instance.getRangeNum == 2) {
				wind = 1.4f;
			}
			if (CameraController._instance.getRangeNum == 3) {
				wind = 1.6f;
			}
			if (CameraController._instance.getRangeNum == -1) {
				wind = 0.8f;
			}
			if (CameraController._instance.getRangeNum == -2) {
				wind = 0.6f;
			}
			if (CameraController._instance.getRangeNum == -3) {
				wind = 0.4f;
			}
		}
	}

	/// <summary>
	/// 发射炮弹
	/// </summary>
	public void ShootShell(float power ,float angle){
		// Wind is refreshed before the attack animation starts, so anything reading wind during
		// the shot sees the current range value.
		Wind ();
		switch (this.name)
		{
		case "sunwukong":
			ObjectInfo._instance.sun.Play();
			break;
		case "zhubajie":
			ObjectInfo._instance.zhu.Play();
			break;
		case "shaseng":
			ObjectInfo._instance.sha.Play();
			break;
		// Names other than the three listed play no voice clip, but the attack trigger is still
		// set.
		default:
			break;
		}
		GetComponent<Animator>().SetTrigger("isAttack");
	}
	private void sunplay(){
		ObjectInfo._instance.sun.Play();
	}
	/// <summary>
	/// 伤害
	/// </summary>
	public void EnemyHarm(int damage){
		// Example: with startHp 110 and hp 110, a damage of 33 leaves hp 77 and a bar fill of 0.7.
		// After one second the camera moves to the enemy.
		hp -= damage;
		if (hp > 0) {
			GetComponent<Animator>().SetTrigger("isAttacked1");
			enemyImage.fillAmount = hp / startHp;
			Invoke ("MoveEnemy", 1f);
			HarmAudio ();
		} else {
			enemyImage.fillAmount = 0;
			CameraController._instance.Win ();
			GetComponent<Animator> ().SetTrigger ("isdead");
			if (GameController._instance.posCount == 1) {
				this.transform.position = new Vector3 (this.transform.position.x - 1, this.transform.position.y, this.transform.position.z);
			} else {
				this.transform.position = new Vector3 (this.transform.position.x + 1, this.transform.position.y, this.transform.position.z);
			}
			Invoke ("MovePlayer", 1f);
			GameController._instance.CameraFollow ("player");
			DeathAudio ();
		}
	}
	/// <summary>
	/// 敌人胜利
	/// </summary>
	public void EnemyWin(){
		PlayerController._instance.DeathAudio ();
		GetComponent<Animator> ().SetTrigger ("isWin");
		GetComponent<Animator> ().SetTrigger ("isWinStand");
		// Turns the character 180 degrees about y so it faces the other way for its win pose.
		this.transform.rotation = Quaternion.Euler (0, 180, 0);
		GameController._instance.DelayedQuit ();
	}
	/// <summary>
	/// 抛锤火星显示
	/// </summary>
	public void SparkShow(){
		spark.SetActive (true);
	}
	/// <summary>
	/// Positions within 0.5 of the enemy's x cause no move. Otherwise the enemy slides 2 units away
	/// from pos over 2 seconds. If that step would reach x &gt;= 38 or x &lt; -31, the tween
	/// targets the current position instead. Example: at x 36.5, a step to 38.5 is refused.
	/// </summary>
	public void Thrust(Vector3 pos){
		if (pos.x < this.transform.position.x - 0.5f) {
			if (this.transform.position.x + 2 >= 38) {
				iTween.MoveTo (this.gameObject, new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z), 2f);
			} else {
				iTween.MoveTo (this.gameObject, new Vector3 (this.transform.position.x + 2, this.transform.position.y, this.transform.position.z), 2f);
			}
		}else if(pos.x > this.transform.position.x +0.5f){
			if (this.transform.position.x - 2< -31) {
				iTween.MoveTo (this.gameObject, new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z), 2f);
			} else {
				iTween.MoveTo (this.gameObject, new Vector3 (this.transform.position.x - 2, this.transform.position.y, this.transform.position.z), 2f);
			}
		}
	}
	public void AttackEffectsShow(){
		attackEffects.SetActive (true);
		// Stopping before Play restarts the particles from the beginning even if they are still
		// running.
		attackEffects.GetComponent<ParticleSystem> ().Stop();
		attackEffects.GetComponent<ParticleSystem> ().Play();
	}

	private void DeathAudio()
	{
		switch (this.name)
		{
		case "sunwukong":
			ObjectInfo._instance.enemyAudio.clip = (AudioClip)Resources.Load("Music/Sunwukong/DeadMusic");
			break;
		case "zhubajie":
			ObjectInfo._instance.enemyAudio.clip = (AudioClip)Resources.Load("Music/Zhubajie/DeadMusic");
			break;
		case "shaseng":
			ObjectInfo._instance.enemyAudio.clip = (AudioClip)Resources.Load("Music/Shaseng/DeadMusic");
			break;
		}
		// Background music is stopped so the death clip plays alone. Unlisted names replay
		// whatever clip was last assigned.
		ObjectInfo._instance.bgAudio.Stop();
		ObjectInfo._instance.enemyAudio.Play();
	}

	private void HarmAudio()
	{
		switch (this.name)
		{
		case "sunwukong":
			ObjectInfo._instance.enemyAudio.clip = (AudioClip)Resources.Load("Music/Sunwukong/InjuredMusic1");
			break;
		case "zhubajie":
			ObjectInfo._instance.enemyAudio.clip = (AudioClip)Resources.Load("Music/Zhubajie/InjuredMusic1");
			break;
		case "shaseng":
			ObjectInfo._instance.enemyAudio.clip = (AudioClip)Resources.Load("Music/Shaseng/InjuredMusic1");
			break;
		}
		ObjectInfo._instance.enemyAudio.Play ();
	}

	/// <summary>
	/// Only assigns the clip; it does not start playback.
	/// </summary>
	private void WinAudio()
	{
		switch (this.name)
		{
		case "sunwukong":
			ObjectInfo._instance.enemyAudio.clip = (AudioClip)Resources.Load("Music/Sunwukong/WinMusic");
			break;
		case "zhubajie":
			ObjectInfo._instance.enemyAudio.clip = (AudioClip)Resources.Load("Music/Zhubajie/WinMusic");
			break;
		case "shaseng":
			ObjectInfo._instance.enemyAudio.clip = (AudioClip)Resources.Load("Music/Shaseng/WinMusic");
			break;
		}
	}
	/// <summary>
	/// 死亡动画
	/// </summary>
	public void DeathShow(){
		ObjectInfo._instance.soundEffectAuido.clip = (AudioClip)Resources.Load ("Audio/SoundEffect/guihun");
		ObjectInfo._instance.soundEffectAuido.Play ();
		// The death effect spawns at the enemy's current position with no rotation.
		Instantiate (Resources.Load("Effect/Prefab/siwang"),this.transform.position,Quaternion.identity);
	}
	/// <summary>
	/// 镜头跟随到玩家上
	/// </summary>
	public void MovePlayer(){
		GameController._instance.CameraFollow ("player");
	}

	/// <summary>
	/// 镜头跟随至敌人身上
	/// </summary>
	public void MoveEnemy(){
		GameController._instance.CameraFollow ("enemy");
	}

	/// <summary>
	/// 炮弹管理
	/// </summary>
	public void EnemyShellManager(){
		// Reuses the first inactive clone of this character's shell. It is moved to shootPos at
		// the player's depth, its rotation is reset, and it is activated. Null entries are
		// skipped.
		for (int i = 0; i < shellList.Count; i++) {
			if (shellList[i] != null && shellList [i].name == shellName + "(Clone)" && shellList[i].activeSelf == false) {
				shellList [i].transform.position = new Vector3 (shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z);
				shellList[i].transform.rotation = Quaternion.Euler(0,0,0);
				// A new EnemyShellMove component is added on every reuse.
				shellList [i].AddComponent<EnemyShellMove> ();
				shellList [i].SetActive (true);
				return;
			}
		}
		// When no clone is free, a new one is loaded at the enemy's own position and appended, so
		// later calls can reuse it once it is inactive.
		GameObject go = Instantiate (Resources.Load("Shell/Enemy/"+ shellName), this.transform.position, Quaternion.identity) as GameObject;
		shellList.Add (go);
	}

	/// <summary>
	/// Records the current x for Update to hold. RecoverAnimatorMove releases the hold.
	/// </summary>
	public void CancelAnimatiorMove(){
		isMove = false;
		posX = this.transform.position.x;
	}

	public void RecoverAnimatorMove(){
		isMove = true;
	}
}
