/*
 * Drives one thrown projectile from launch to impact. Start reads the shot's power and angle,
 * picks explosion settings from the projectile's name, and sets the Rigidbody's velocity once;
 * FixedUpdate then tilts the sprite along the expected arc. The first contact with an enemy part
 * or the ground deals fixed damage by part, spawns an effect, shakes the camera, destroys the
 * projectile and reports the damage. Every contact resets the aiming UI.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using Assets._Script;

public class PlayerShellMove : MonoBehaviour {

	public static PlayerShellMove _instance;

	public float Power=10;
	public float Angle=45;
	public float Gravity=-30;

	private Vector3 MoveSpeed;
	private Vector3 GravitySpeed=Vector3.zero;
	private float dTime = 0;
	private Vector3 currentAngle ;
	private float radius;
	private float explode;
	private float partDamage;
	private bool isHarm;
	private int damage=10;
	private  bool isPlayer =true;

	private string explodeName;
	/// <summary>
	/// Field initializers run when the component is created, so GameController._instance and
	/// PlayerController._instance must already be set at that moment, not only by Start.
	/// </summary>
	int winda = GameController._instance.winda;
	int windb = GameController._instance.windb;
	int  windAngle = PlayerController._instance.windAngle;
	/// <summary>
	/// Static, so this pool of explosion effects outlives each projectile and is shared by all of
	/// them.
	/// </summary>
	public static List<GameObject> explodeArray=new List<GameObject>();
	GameObject go;

	void Start () { 
		_instance = this;
		Power=GameController._instance.deliverPower;
		Angle=GameController._instance.deliverAngle;
	   this.currentAngle=Vector3.zero;
		CameraController._instance.PositionTrace(gameObject);
		if (GameController._instance.player.name == "sunwukong") {
						damage = 25;
				} else if (GameController._instance.player.name == "zhubajie") {
						damage = 20;
				} else {
			damage=22;
		}
			
		// The projectile's clone name picks the explosion prefab and radius: 2.5 for bianpao1 and
		// 3 for every other name. Unknown names fall back to the zhubajie effect.
		if (name == "bianpao1(Clone)") {
			explodeName="sunwukong_baozha";
			radius=2.5f;
		}else if(name=="huanggua1(Clone)"){
			explodeName="shaseng_huangguabaozha";
			radius=3f;	
				}else if(name=="luobo1(Clone)"){
			explodeName="shaseng_luobobaozha";
			radius =3f;	
				}else if(name=="qiezi1(Clone)"){
			explodeName="shaseng_qiezibaozha";
			radius =3f;	
				} else {
				explodeName="zhubajie_baozha";
				radius =3f;	
				}
		// The final angle is the rotation of the object tagged paowuxian plus Angle, so that
		// object must exist or the lookup throws.
		float currentAngle=GameObject.FindGameObjectWithTag("paowuxian") .transform.rotation.eulerAngles.z+Angle;
		currentAngle=Mathf.Deg2Rad*currentAngle;
		// (-sin, cos) treats 0 as straight up, turning counterclockwise. For example, 90 degrees
		// gives (-1, 0) times Power, a throw to the left.
		// MoveSpeed, used only by FixedUpdate to tilt the sprite, is this launch velocity itself.
		GetComponent<Rigidbody>().velocity =MoveSpeed= new Vector2(-Mathf. Sin(currentAngle),Mathf.Cos(currentAngle))*Power*1;
	}

	void FixedUpdate () {  
		// Vertical speed is rebuilt as the launch speed plus Gravity times the time since launch,
		// not read from the Rigidbody. Example: a launch of (-7.07, 7.07) with Gravity -30 tilts
		// about -45 degrees near t = 0 and atan(-7.93 / -7.07), about 48 degrees, at t = 0.5. Atan
		// keeps the tilt between -90 and 90.
		GravitySpeed.y=Gravity*(dTime+=Time.fixedDeltaTime);

		currentAngle.z = Mathf.Atan((MoveSpeed.y+GravitySpeed.y)/MoveSpeed.x)*Mathf.Rad2Deg; 
		transform.eulerAngles=currentAngle;



	} 
	void AddForce(Vector3 pos){
		EnemyController._instance.Thrust(pos);
	}
	/// <summary>
	/// Only sets the player audio clip for chazi11, chazi22 and bianpao1 and does not play it; any
	/// other name leaves the clip as it was.
	/// </summary>
	void HitAudio(){
		switch (name) {
		case "chazi11(Clone)":
			ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Audio/sunxiaobaojizhong");
			break;
		case "chazi22(Clone)":
			ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Audio/sunxiaobaojizhong");
			break;
		case "bianpao1(Clone)":
			ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Audio/sunxiaobaojizhong");
			break;
		
		}
	}
	/// <summary>
	/// Picks the hit sound by projectile name: zhu for chazi11 and chazi22, sun for bianpao1, and
	/// sha for huanggua1, luobo1 and qiezi1. Any other name plays nothing.
	/// </summary>
	void HitSound(){
		switch (name) {
		case "chazi11(Clone)":
			ObjectInfo._instance.zhuSound.Play();
			break;
		case "chazi22(Clone)":
			ObjectInfo._instance.zhuSound.Play();
			break;
		case "bianpao1(Clone)":
			ObjectInfo._instance.sunSound.Play();
			break;
		case "huanggua1(Clone)":
			ObjectInfo._instance.shaSound.Play();
			break;
		case "luobo1(Clone)":
			ObjectInfo._instance.shaSound.Play();
			break;
		case "qiezi1(Clone)":
			ObjectInfo._instance.shaSound.Play();
			break;
			
		}
	}
	/// <summary>
	/// Reuses the first inactive pooled effect whose name is explodeName plus (Clone): it is moved
	/// here, its DestroyObject count is reset and its particles restart. With no match, a new
	/// effect is instantiated and added, so the pool grows only while all matching effects are
	/// active.
	/// </summary>
	public void  ExplodeManager(){
	
		for (int i=0;i<explodeArray.Count;i++) {
			if (explodeArray[i]!=null && explodeArray[i].name==explodeName+"(Clone)" && ! explodeArray[i].activeSelf) {
				explodeArray[i].transform.position=transform.position;
				explodeArray[i].GetComponent<DestroyObject>().count=0;
				explodeArray[i].SetActive(true);
				explodeArray[i].transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
				explodeArray[i].transform.GetChild(0).GetComponent<ParticleSystem>().Play();
				return;
			}		
			
		}
		GameObject go=Instantiate(Resources.Load("Effect/Prefab/"+explodeName), transform.position, Quaternion.identity)as GameObject;
		explodeArray.Add(go);


	}
	

	void OnTriggerEnter(Collider other) {
		// isHarm is set by the first hit (hero part or ground), so a second collider entered before
		// the deferred Destroy takes effect does nothing. Damage is also gated on explode == 0.
		if(!isHarm){

			switch(other.tag)
			{
	
				case "EnemyHead":
				// Head damage depends on the shooter: 25, 20 or 22 for sunwukong, zhubajie or
				// shaseng. For any other name, partDamage stays 0, so nothing is reported below.
				if(explode==0){
         if (GameController._instance.player.name == "sunwukong") {
						EnemyController._instance.EnemyHarm(25);
					partDamage=25;
				} else if (GameController._instance.player.name == "zhubajie") {
						EnemyController._instance.EnemyHarm(20);
					partDamage=20;
				}
				else if (GameController._instance.player.name == "shaseng") {
					EnemyController._instance.EnemyHarm(22);
					partDamage=22;
				}
       if (name == "bianpao1(Clone)") {
			UnityEngine.Object.Instantiate(Resources.Load("Effect/Prefab/sunwukong_baozha"),transform.position,Quaternion.identity);
	
		}
		if(name=="huanggua1(Clone)"){
			go=Instantiate(Resources.Load("Effect/Prefab/shaseng_huangguabaozha"),transform.position,Quaternion.identity)as GameObject;
		go.gameObject.transform.localRotation=Quaternion.Euler(new Vector3(0,0, 90));
		}
		if(name=="luobo1(Clone)"){
			go=Instantiate(Resources.Load("Effect/Prefab/shaseng_luobobaozha"),transform.position,Quaternion.identity)as GameObject;
			go.gameObject.transform.localRotation=Quaternion.Euler(new Vector3(0,0, 90));
		}
		if(name=="qiezi1(Clone)"){
			go=Instantiate(Resources.Load("Effect/Prefab/shaseng_qiezibaozha"),transform.position,Quaternion.identity)as GameObject;
			go.gameObject.transform.localRotation=Quaternion.Euler(new Vector3(0,0, 90));
		}
         if (name == "chazi11(Clone)") {
			UnityEngine.Object.Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"),transform.position,Quaternion.identity);

		} else if (name == "chazi22(Clone)") {
			UnityEngine.Object.Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"),transform.position,Quaternion.identity);

		}
						HitAudio();
						iTween.ShakePosition(ObjectInfo._instance.mainCamera,new Vector3(0.1f,0.1f,0.1f),1f);
					CameraController._instance.StopTrace();
					// Destroy takes effect at the end of the frame, so the lines below and the
					// shared code after the switch still run on this object.
					Destroy(gameObject);
					isHarm=true;


           AddForce(transform.position);
						HitSound();
						
				}
				break;
				
				case"EnemyHrunk":
				if(explode==0){
					EnemyController._instance.EnemyHarm(15);
					partDamage=15;
           if (name == "bianpao1(Clone)") {
			UnityEngine.Object.Instantiate(Resources.Load("Effect/Prefab/sunwukong_baozha"),transform.position,Quaternion.identity);
		} else {
			UnityEngine.Object.Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"),transform.position,Quaternion.identity);
		}
					CameraController._instance.StopTrace();
					Destroy(gameObject);
					isHarm=true;
						AddForce(transform.position);
						iTween.ShakePosition(ObjectInfo._instance.mainCamera,new Vector3(0.1f,0.1f,0.1f),1f);
						HitSound();
				}
				break;
				case "EnemyFoot":
				if(explode==0){
					EnemyController._instance.EnemyHarm(10);
					partDamage=10;

           if (name == "bianpao1(Clone)") {
			UnityEngine.Object.Instantiate(Resources.Load("Effect/Prefab/sunwukong_baozha"),transform.position,Quaternion.identity);
		} else {
			UnityEngine.Object.Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"),transform.position,Quaternion.identity);
		}
						HitAudio();
						CameraController._instance.StopTrace();
					Destroy(gameObject);
					isHarm=true;
						AddForce(other.transform.position);
						iTween.ShakePosition(ObjectInfo._instance.mainCamera,new Vector3(0.1f,0.1f,0.1f),1f);
						HitSound();

				}
				break;
				// Ground contact deals no damage and turns the camera to the enemy. Unlike the
				// enemy parts, it is not gated on explode.
				case "Ground":
						GameController._instance.CameraFollow("enemy");
         if (name == "bianpao1(Clone)") {
			UnityEngine.Object.Instantiate(Resources.Load("Effect/Prefab/sunwukong_baozha"),transform.position,Quaternion.identity);
		}
		if (name == "huanggua1(Clone)") {
			go=Instantiate(Resources.Load("Effect/Prefab/shaseng_huangguabaozha"),transform.position,Quaternion.identity)as GameObject;
			go.gameObject.transform.localRotation=Quaternion.Euler(new Vector3(0,0, 90));
		}
		if (name == "luobo1(Clone)") {
			go=Instantiate(Resources.Load("Effect/Prefab/shaseng_luobobaozha"),transform.position,Quaternion.identity)as GameObject;
			go.gameObject.transform.localRotation=Quaternion.Euler(new Vector3(0,0, 90));
		}
		if (name == "qiezi1(Clone)") {
			go=Instantiate(Resources.Load("Effect/Prefab/shaseng_qiezibaozha"),transform.position,Quaternion.identity)as GameObject;
			go.gameObject.transform.localRotation=Quaternion.Euler(new Vector3(0,0, 90));
		}
        if (name == "chazi11(Clone)") {
			UnityEngine.Object.Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"),transform.position,Quaternion.identity);

		} else if (name == "chazi22(Clone)") {
			UnityEngine.Object.Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"),transform.position,Quaternion.identity);
		}

			
						Destroy(gameObject);
						isHarm=true;
						CameraController._instance.StopTrace();
						iTween.ShakePosition(ObjectInfo._instance.mainCamera,new Vector3(0.1f,0.1f,0.1f),1f);
						HitSound();

				break;
			}
		}
		// Reports the part damage once and clears it; for example, a zhubajie head hit shows 20.
		if(other.tag!="Ground" && partDamage!=0){
			GameController._instance. HarmShow("enemy",partDamage);
					partDamage=0;		
			
		}

		// Plays the shared sound effect on the first contact only, whatever the tag.
		if (isPlayer) {
			ObjectInfo._instance.soundEffectAuido.Play();
			isPlayer=false;
		
	}
		// These run on every trigger contact, including tags the switch ignores. The aim line is
		// hidden, RailwayLineShow is reset, the value background is shrunk to zero and the timer
		// audio is stopped.
		PlayerController._instance.line.SetActive(false);
		RailwayLineShow._instance.RestPos();
		ObjectInfo._instance.valueBg.transform.localScale = new Vector3(0,0,0);
		ObjectInfo._instance.timeAudio.Stop();
	}
	


}
