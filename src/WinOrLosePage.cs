/*
 * Shows the round result through ShootScene.instance. Both lose and win play a sound, animate the
 * local hero, empty the loser's health bar and move the camera, then report the result to
 * MainScript and send an analytics event.
 */
using UnityEngine;

public class WinOrLosePage : MonoBehaviour {
		public GameObject loseBg;
		public MoveGameObject moveCamera = null;
		void Start () {
		
		}
		/// <summary>
		/// Empties the local hero's bar, slot 0 for 1p and slot 1 for 2p, and moves the camera 10
		/// units ahead of the hero. cameraVec clamps x and replaces the y and z passed in, so only
		/// x matters.
		/// </summary>
		public void lose(){
			Debug.Log("lose");
			loseBg.SetActive(true);
			ShootScene.instance.shibai.Play();
			ShootScene.instance.myPlayer.GetComponent<PlayersController>().dead();
		if(GameConfigure.serverInfo.pk_pos=="1p"){
			ShootScene.instance.hps[0].fillAmount = 0;
				moveCamera.gameObject.transform.localPosition = GameInfo.cameraVec(new Vector3(ShootScene.instance.myPlayer.transform.position.x+10,moveCamera.gameObject.transform.position.y,moveCamera.gameObject.transform.position.z));
		}else{
			ShootScene.instance.hps[1].fillAmount = 0;
			moveCamera.gameObject.transform.localPosition = GameInfo.cameraVec(new Vector3(ShootScene.instance.myPlayer.transform.position.x-10,moveCamera.gameObject.transform.position.y,moveCamera.gameObject.transform.position.z));
		}

			// lose passes 2 and win passes 1 to MainScript.result.
			MainScript.instance.result(2);
			Umeng.Analytics.Event ("userLose");
		}
		/// <summary>
		/// Mirrors lose, but hides the lose background and empties the enemy's bar instead: slot 1
		/// for 1p and slot 0 for 2p.
		/// </summary>
		public void win(){
			Debug.Log("win");
			loseBg.SetActive(false);
			ShootScene.instance.shengli.Play();
			ShootScene.instance.myPlayer.GetComponent<PlayersController>().win();
			if(GameConfigure.serverInfo.pk_pos=="1p"){
				ShootScene.instance.hps[1].fillAmount = 0;
				moveCamera.gameObject.transform.localPosition = GameInfo.cameraVec(new Vector3(ShootScene.instance.myPlayer.transform.position.x+10,moveCamera.gameObject.transform.position.y,moveCamera.gameObject.transform.position.z));
			}else{
				ShootScene.instance.hps[0].fillAmount = 0;
				moveCamera.gameObject.transform.localPosition = GameInfo.cameraVec(new Vector3(ShootScene.instance.myPlayer.transform.position.x-10,moveCamera.gameObject.transform.position.y,moveCamera.gameObject.transform.position.z));
			}
			MainScript.instance.result(1);
			Umeng.Analytics.Event ("userWin");
	}
		
		void Update () {
		
		}
		
}
