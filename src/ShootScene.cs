/*
 * Runs a two-player, turn-based shooting round. Awake builds the map, plus obstacles from the
 * socket's JSON when the map id is above 4, and Start spawns the local hero. Update then polls
 * JFSocket and GameInfo flags every frame to spawn the enemy, switch turns, run the countdown and
 * show the result. The overridden button handlers only store step values; Update applies them to
 * angle and power and redraws the bars. Firing ends the local turn, mirrors the values for the 2p
 * side and sends them before the shell is shot.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ShootScene: Windows {
		public BtnChangeTool quiteGameBg;
		public WinOrLosePage wolp;
		public UnityEngine.UI.Image[] touXiangs = null;//头像
		public UnityEngine.UI.Image[] hps = null;//血量条
		public UnityEngine.Transform parent =null;
		public MoveGameObject moveCamera = null;
		public BarrierInfo barrierInfo = null;
		public HerosInfo myHeros =null;
		public HerosInfo enemyHeros = null;
		public MapInfo mapInfo = null;
		public WindInfo windInfo =null;
		public int beginNum;
		public int endNum;
		public int getCount;
		public int beginNum1;
		public int endNum1;
		/// <summary>
		/// Places the damage text 30 units left of and 180 above the local player, and harmShow
		/// hides it again after one second.
		/// </summary>
		public void myplayerHarmShow(){
			harmShowText.gameObject.SetActive (true);
			harmShowText.transform.localPosition = new Vector2(myPlayer.transform.localPosition.x-30,myPlayer.transform.localPosition.y+180);
			Invoke("harmShow",1f);
		}
	public void enemyplayerHarmShow(){
			harmShowText.gameObject.SetActive (true);
			harmShowText.transform.localPosition = new Vector2(enemyPlayer.transform.localPosition.x+10,enemyPlayer.transform.localPosition.y+180);
			Invoke("harmShow",1f);
	}
		/// <summary>
		/// Sets each health bar from the server's haters value, scaled by the hero's Hp of 100, 125
		/// or 110: haters 50 on a 100 Hp hero fills 0.5, and 125 × 0.008 gives 1.0. For 1p the
		/// local hero owns bar 0 and the enemy owns bar 1; for 2p they swap. Any other Hp leaves
		/// the bar unchanged.
		/// </summary>
		private void Xueliang(){
			if(GameConfigure.serverInfo.pk_pos=="1p"){
				if(myHeros.Hp==100){
				hps[0].fillAmount = GameConfigure.serverInfo.myHeroInfo.haters*0.01f;
				}
				if(myHeros.Hp==125){
					hps[0].fillAmount = GameConfigure.serverInfo.myHeroInfo.haters*0.008f;
				}
				if(myHeros.Hp==110){
					hps[0].fillAmount = GameConfigure.serverInfo.myHeroInfo.haters*0.009f;
				}
				if (enemyHeros.Hp==100){
					hps[1].fillAmount = GameConfigure.serverInfo.enemyInfo.haters*0.01f;
				}
				if (enemyHeros.Hp==125){
					hps[1].fillAmount = GameConfigure.serverInfo.enemyInfo.haters*0.008f;
				}
				if (enemyHeros.Hp==110){
					hps[1].fillAmount = GameConfigure.serverInfo.enemyInfo.haters*0.009f;
				}		
			}
			if(GameConfigure.serverInfo.pk_pos=="2p"){
				if(myHeros.Hp==100){
					hps[1].fillAmount = GameConfigure.serverInfo.myHeroInfo.haters*0.01f;
				}
				if(myHeros.Hp==125){
					hps[1].fillAmount = GameConfigure.serverInfo.myHeroInfo.haters*0.008f;
				}
				if(myHeros.Hp==110){
					hps[1].fillAmount = GameConfigure.serverInfo.myHeroInfo.haters*0.009f;
				}
				if (enemyHeros.Hp==100){
					hps[0].fillAmount = GameConfigure.serverInfo.enemyInfo.haters*0.01f;
				}
				if (enemyHeros.Hp==125){
					hps[0].fillAmount = GameConfigure.serverInfo.enemyInfo.haters*0.008f;
				}
				if (enemyHeros.Hp==110){
					hps[0].fillAmount = GameConfigure.serverInfo.enemyInfo.haters*0.009f;
				}
			}
		}
		void harmShow(){
			harmShowText.gameObject.SetActive (false);
		}
		void harmShow1(){
			
			harmShowText1.gameObject.SetActive (false);
		}
		public static ShootScene instance;
		public bool isMain;
		public GameObject sign;

		public UnityEngine.UI.Slider plan;
		float signvalue;
		public float angle;
		public float power;
		public int attackedFormEnemy;
		int angleLiang;
		int powerLiang;
		public UnityEngine.UI.Image unitImage;
		public UnityEngine.UI.Image decadeImage;
		public UnityEngine.UI.Image centerImage;
		public Sprite[] numberArray;
		/// <summary>
		/// The initializer copies GameInfo.downTime once; later resets read it again.
		/// </summary>
		public int timeTimer = GameInfo.downTime;
		public bool isKeyEnterDown;
		public UnityEngine.UI.Image powerImage;
		public UnityEngine.UI.Text powerValue;
		public UnityEngine.UI.Text angleValue;
		public UnityEngine.UI.Text harmShowText;
		public UnityEngine.UI.Text harmShowText1;
		public Windows win;
		public GameObject MainCamera;
		public PlayersController mPlayersController;
		public AudioSource zhuSound;
		public AudioSource sunSound;
		public AudioSource shaSound;
		public AudioSource shengli;
		public AudioSource shibai;
		public UnityEngine.UI.Text text;
		public Image powerSplit;
		public int aaaa;
		public float wind=1;
		public int Zhandouesc;
		public	int windAngle = 0, x , y;
	public Image windBg;
	public UnityEngine.UI.Image windNum;
	public Sprite[] windNumrray;
	public UnityEngine.UI.Image windSprite;
	public Sprite[] windSpriteArray;
	public GameObject windLevel;
	int windSpriteId;
	public bool shaseng;
	bool isPause;
	bool isFocus;
		/// <summary>
		/// Runs after Awake, so mapInfo is already set when loadInfo reads the spawn ranges.
		/// </summary>
		private void Start(){
			loadInfo();
			power = 50;
			angle = 45;
			powerImage.fillAmount = 0.5f;
			signvalue = 0.5f;
			// Maps a fill of 0..1 onto x -294..294, so the initial 0.5 puts the marker at x 0.
			powerSplit.transform.localPosition = new Vector3(powerImage.fillAmount*588-294,powerSplit.transform.localPosition.y,powerSplit.transform.localPosition.z);
			// The animation only starts when frames are assigned, because windSpriteShow indexes
			// the array.
			if(windSpriteArray.Length>0){
				InvokeRepeating("windSpriteShow",0.1f,0.1f);
			}
		}

		private void Awake(){
			// The numeric map id is turned into a string key; the map is instantiated under parent
			// and later scaled to 3.
			mapInfo = GameConfigure.mapData.getMapInfoForID(GameConfigure.serverInfo.map+string.Empty);
			GameObject obj1 = GameInfo.createObj(parent,mapInfo.luJing,Vector3.zero,Vector3.zero);

			// Only maps with an id above 4 get obstacles. Each JSON entry's integer x and y become
			// a barrier at z -1.33 with scale 2.
			if(GameConfigure.serverInfo.map>4){
				string msgStr = JFSocket.GetInstance().obstaclesJson;
				barrierInfo = GameConfigure.barrierData.getBarInfoForID(GameConfigure.serverInfo.map+string.Empty);
				JsonData[] datas = LitJson.JsonMapper.ToObject<JsonData[]>(msgStr);

				foreach (JsonData data in datas){
					x=(int)data["x"];
					y= (int)data["y"];
					GameObject obj = GameInfo.createObj(parent,barrierInfo.luJing,new Vector3(x,y,-1.33f),Vector3.zero);

					obj.transform.localScale=new Vector3(2,2,2);
				}
			}
			obj1.transform.localScale=new Vector3(3,3,3);
			// instance is set last; WinOrLosePage reaches the scene's sounds, bars and player
			// through it.
			instance = this;
		}
		/// <summary>
		/// Replaces any existing wind object with the one for JFSocket's current wind id, placed at
		/// the first wind entry's x and y.
		/// </summary>
		private void createWind(){
			if(windLevel!=null){
				Destroy(windLevel);
				windLevel = null;
			}
			windInfo = GameConfigure.windData.getWindInfoForID(JFSocket.GetInstance().wind+string.Empty);
			windLevel = GameInfo.createObj(null,windInfo.luJing,new Vector3(float.Parse(windInfo.wind[0][0]),float.Parse(windInfo.wind[0][1]),0),Vector3.zero);
		}
	public void windSpriteShow(){
		windSprite.sprite = windSpriteArray[windSpriteId];
		// Advances the frame index and wraps to 0 after the last frame; with 4 frames the order is
		// 0, 1, 2, 3, 0.
		windSpriteId = windSpriteId==windSpriteArray.Length-1?0:windSpriteId+1;
	}
	public override void addEventdirectionBtn (string str)
	{
		// The base handler runs first and may change isControllable, so the check follows it. The
		// open quit dialog takes the navigation, and the result page swallows it.
		base.addEventdirectionBtn (str);
		if(!isControllable){
			return;
		}
		if(quiteGameBg.gameObject.activeSelf){
			quiteGameBg.addEventdirectionBtn(str);
			quiteGameBg.btns[quiteGameBg.currentNum].Select();
			return;
		}
			if(wolp.gameObject.activeSelf){
				return;
			}
			// Only a step of +1 or -1 is stored here. Update applies it once to power or angle,
			// clamps the value and clears the step.
			switch (str) {
			case "left":
				win.moveMusic = null;
				powerLiang = 1;
				ValueChange ();
				break;
			case "right":
				win.moveMusic = null;
				powerLiang = -1;
				ValueChange ();
				break;
			case "up":
				win.moveMusic = null;
				angleLiang = 1;
				ValueChange ();

				break;
			case "down":
				win.moveMusic = null;
				angleLiang = -1;
				ValueChange ();

				break;
			}

		

		}
	
		public override void addEventEnterBtn ()
		{
		
			win.music = null;
			// With the result page shown, Enter sets goToAI false and wind to 0 and goes to
			// Loading, whatever the timer reads.
			if(wolp.gameObject.activeSelf){
					JFSocket.GetInstance().goToAI = false;
					isControllable = true;
					gotoNextPage("Loading");
					JFSocket.GetInstance().wind=0;
				
				return;
			}
			// Input is accepted only while the countdown is strictly between 0 and downTime, for
			// example 19 down to 1 with the default 20. The check is repeated after the base call,
			// which can change isControllable.
			if(0<timeTimer&&timeTimer<GameInfo.downTime&&isControllable){
				base.addEventEnterBtn ();
				if(!isControllable){
					return;
				}

				if(quiteGameBg.gameObject.activeSelf){
					// Button 0 closes the dialog and resets the Esc count; button 1 reports the
					// escape to the server and closes the dialog.
					int select = quiteGameBg.addEventEnterBtn();
					switch (select) {
					case 0:
						quiteGameBg.gameObject.SetActive(false);
						Zhandouesc = 0;
						break;
					case 1:
						JFSocket.GetInstance().myEscape();
						quiteGameBg.gameObject.SetActive(false);
						break;
						default:
						break;
					}
					return;
				}
				// Stops and resets the countdown, then fires only if Update has armed
				// isKeyEnterDown during the local turn.
				xuLi ();
				if (isKeyEnterDown) {
					faSheZiDan ();
				}
		}
	}
		/// <summary>
		/// Counts Esc presses: the first opens the quit dialog with button 0 selected, and the
		/// second closes it and resets the count. Any press while the scene is not controllable
		/// resets the count to 0.
		/// </summary>
		public override void addEventEscBtn(){
			Zhandouesc = Zhandouesc+1;
			base.addEventEscBtn();
			if(!isControllable){
				Zhandouesc = 0;
				return;
			}
			if(wolp.gameObject.activeSelf){
				return;
			}

			if(!quiteGameBg.gameObject.activeSelf){
				quiteGameBg.gameObject.SetActive(true);
				quiteGameBg.setCurrentNum(0);
				quiteGameBg.btns[0].Select();
			} 
				if (Zhandouesc ==2 && quiteGameBg.gameObject.activeSelf) {
					quiteGameBg.gameObject.SetActive (false);
					Zhandouesc = 0;
				}
		}
		
		private void loadInfo(){
			wolp.gameObject.SetActive(false);
			enemyHeros = GameConfigure.herosData.getHerosInfoForID(GameConfigure.serverInfo.enemyInfo.role_id);
			myHeros = GameConfigure.herosData.getHerosInfoForID(GameConfigure.serverInfo.myHeroInfo.role_id);
			// Portrait slot 0 always belongs to the 1p side and slot 1 to 2p, whichever hero is
			// local.
			if(GameConfigure.serverInfo.pk_pos=="1p"){
				LoadPic.loadPic(touXiangs[0],myHeros.icon);
				LoadPic.loadPic(touXiangs[1],enemyHeros.icon);
			}else{
				LoadPic.loadPic(touXiangs[1],myHeros.icon);
				LoadPic.loadPic(touXiangs[0],enemyHeros.icon);
			}
			
			Vector3 vector3;
			Vector3 vector31;
			if(GameConfigure.serverInfo.pk_pos=="1p"){
				
				// The spawn x is random between the x of the first and second range points, y
				// comes from the second point, and z is fixed at -1.33. 1p faces +90 degrees and
				// 2p faces -90.
				vector3 = new Vector3(UnityEngine.Random.Range(float.Parse(mapInfo.p1[0][0]),float.Parse(mapInfo.p1[1][0])),float.Parse(mapInfo.p1[1][1]),-1.33f);
				vector31 = new Vector3(0,90,0);
			}else{
				vector3 = new Vector3(UnityEngine.Random.Range(float.Parse(mapInfo.p2[0][0]),float.Parse(mapInfo.p2[1][0])),float.Parse(mapInfo.p2[1][1]),-1.33f);
				vector31 = new Vector3(0,-90,0);
			}
			
			myPlayer = GameInfo.createObj(null,myHeros.MoXing,vector3,vector31);
			// The spawn position is stored on the shared server info, which the turn camera moves
			// read.
			GameConfigure.serverInfo.myHeroInfo.myPos = myPlayer.transform.localPosition;
			myPlayer.GetComponent<PlayersController>().myInfo=GameConfigure.serverInfo.myHeroInfo;
			moveCamera.transform.position  = new Vector3(0,0,0);
			moveCamera.setMainVector3(GameInfo.cameraVec(vector3));
			
			// Ready is sent only after the local hero exists and its position is recorded.
			JFSocket.GetInstance().Ready();
		}
		public GameObject myPlayer;
		public GameObject enemyPlayer;
		/// <summary>
		/// Pausing the app is treated as a loss and drops the connection; resuming is not.
		/// </summary>
		IEnumerator OnApplicationPause(bool pause){
			isPause = pause;
			if(isPause){
				isPause = false;
				GameInfo.isGameOver = true;
				GameInfo.isWin = false;
				Debug.Log("lose");
				JFSocket.GetInstance().Disconnect();
				yield return new WaitForSeconds(1);
			}
		}
		
	private void Update(){
		
			// While the quit dialog is open after an Esc press, its enter handling is polled every
			// frame and its current button stays selected.
			if(quiteGameBg.gameObject.activeSelf&&Zhandouesc>0){
				quiteGameBg.addEventEnterBtn();
				quiteGameBg.btns[quiteGameBg.currentNum].Select();
				
			}
		
		// Each socket message is appended once to the on-screen log and then cleared.
		if(JFSocket.GetInstance().message!=string.Empty){
			text.text+=JFSocket.GetInstance().message+"\n";
			JFSocket.GetInstance().message=string.Empty;
		}
		if(GameInfo.isCreateEnemy){
			// Clearing the flag first makes the enemy spawn only once, at the server's position
			// and facing its own side.
			GameInfo.isCreateEnemy = false;
			Vector3 vector31;
			if(GameConfigure.serverInfo.enemyInfo.pk_pos=="1p"){
				vector31 = new Vector3(0,90,0);
			}else{
				vector31 = new Vector3(0,-90,0);
			}
			
			enemyPlayer = GameInfo.createObj(null,enemyHeros.MoXing,GameConfigure.serverInfo.enemyInfo.myPos,vector31);
			enemyPlayer.GetComponent<PlayersController>().myInfo=GameConfigure.serverInfo.enemyInfo;
			// The camera pans to the enemy over 3 s. The 1p side then pans back to its own hero
			// through moveBack, which ends in kaiShi; the 2p side calls kaiShi directly. Either
			// way, myStart is sent.
			if(GameConfigure.serverInfo.pk_pos=="1p"){
				moveCamera.gotoVector3(GameInfo.cameraVec(GameConfigure.serverInfo.enemyInfo.myPos),3f,moveBack);
			}else{
				moveCamera.gotoVector3(GameInfo.cameraVec(GameConfigure.serverInfo.enemyInfo.myPos),3f,kaiShi);
			}
		}
		// Falling below y -20 ends the round: if the local hero falls it loses and disconnects,
		// and if the enemy falls the local side wins.
		if(myPlayer.transform.position.y<-20){
			GameInfo.isGameOver = true;
			GameInfo.isWin = false;
			JFSocket.GetInstance().Disconnect();
		}else if(enemyPlayer!=null&&enemyPlayer.transform.position.y<-20){
			GameInfo.isGameOver = true;
			GameInfo.isWin = true;
		}
		
		if(GameInfo.isGameOver){//判断死亡
			// The activeSelf check shows the result only once. The early return stops all turn
			// logic on every later frame.
			if(!wolp.gameObject.activeSelf){
				wolp.gameObject.SetActive(true);
				xuLi ();
				if(GameInfo.isGameOver){
					if(GameInfo.isWin){
						wolp.win();
					}else{
						wolp.lose();
					}
				}
			}
			return;
		}if(JFSocket.GetInstance().windOk){

			JFSocket.GetInstance().windOk = false;
		}
		if (isMain) {	//自己回合响应（可开火）-------------------------------------------------------------
			isKeyEnterDown = true;
			if(timeTimer<=GameInfo.downTime){
				isControllable = true;

			}
			JFSocket.GetInstance().started = false;
			// The hidden aim line marks the first frame of the turn, so this block runs once per
			// turn. It shows the line, restarts the countdown and pans 10 units ahead of the hero:
			// right for 1p, left for 2p.
			if (myPlayer.GetComponent<PlayersController> ().line.activeSelf == false) {		//----------------------加载能量条
				myPlayer.GetComponent<PlayersController> ().viewLine ();
				timeTimer = GameInfo.downTime;
				Invoke ("NumberShow", 0f);
				ValueChange ();
				if (GameConfigure.serverInfo.pk_pos == "1p") {
					Vector3 vec = new Vector3 (GameConfigure.serverInfo.myHeroInfo.myPos.x+10,GameConfigure.serverInfo.myHeroInfo.myPos.y, GameConfigure.serverInfo.myHeroInfo.myPos.z);
					moveCamera.gotoVector3 (GameInfo.cameraVec (vec), 1f, null);
				} else {
					Vector3 vec = new Vector3 (GameConfigure.serverInfo.myHeroInfo.myPos.x-10,GameConfigure.serverInfo.myHeroInfo.myPos.y, GameConfigure.serverInfo.myHeroInfo.myPos.z);
					moveCamera.gotoVector3 (GameInfo.cameraVec (vec), 1f, null);
				}
				InvokeRepeating ("CountDown", 1f, 1f);
			}
			
		
		}else {
			isControllable = false;
			// On the enemy turn the countdown starts only after the socket reports started.
			// started is then cleared so the countdown does not restart.
			if (JFSocket.GetInstance().started && myPlayer.GetComponent<PlayersController> ().line.activeSelf == false) {
				// The one-shot tick comes at 1 s and the repeating ones from 2 s: one tick a second.
				Invoke ("CountDown", 1);
				timeTimer = GameInfo.downTime;
				Invoke ("NumberShow", 0f);
				InvokeRepeating ("CountDown", 2f, 1f);
				JFSocket.GetInstance ().started = false;
			}
			if (JFSocket.GetInstance ().arrow && GameInfo.isarrow && enemyPlayer.GetComponent<PlayersController> ().line.activeSelf == false) {		//对方箭头----------------------------------
				enemyPlayer.GetComponent<PlayersController> ().viewArrows ();
			}
		}

		// Each stored step changes angle by one, clamped to -45..90. The aim line's z rotation is
		// angle - 90, so 45 degrees gives -45.
		if (angleLiang != 0) {
			isKeyDown = false;
			angle += angleLiang;
			if (angle > 90) {
				angle = 90;
			} else if (angle < -45) {
				angle = -45;
			}
			
			myPlayer.GetComponent<PlayersController> ().line.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 270,angle - 90));	//var直线transform
			ValueChange ();
		}
		// Power moves by one, clamped to 0..100. For example, 75 gives a fill of 0.75 and puts the
		// marker at 0.75 × 588 - 294 = 147.
		if (powerLiang != 0) {
			isKeyDown = false;
			power += powerLiang;
			if (power > 100) {
				power = 100;
			} else if (power < 0) {
				power = 0;
			}
			
			powerImage.fillAmount = power /100;

			powerSplit.transform.localPosition = new Vector3(powerImage.fillAmount*588-294,powerSplit.transform.localPosition.y,powerSplit.transform.localPosition.z);
			ValueChange ();
		}
		// Whenever a step was applied, isKeyDown is false here, so each press moves a value by
		// exactly one.
		if (!isKeyDown) {
			angleLiang = 0;
			powerLiang = 0;
		}
		if (GameInfo.isEnemyfaSheZiDan) {		//对方开火，产生子弹
			GameInfo.isEnemyfaSheZiDan = false;
			enemyfaSheZiDan ();
		}
		if (GameInfo.isEnemyAttack) {
			GameInfo.isEnemyAttack = false;
			// Snaps the local hero to the position the server sent when the enemy-attack flag is
			// raised.
			myPlayer.transform.localPosition = GameConfigure.serverInfo.myHeroInfo.myPos;
			Debug.Log(myPlayer.transform.localPosition);
			}
	
			// When the server hands the turn over, this hides the local aim line and arrows,
			// resets and redraws the timer, pans to the enemy, closes the quit dialog and restarts
			// the countdown.
			if(JFSocket.GetInstance().exchange_attack&&!isMain){
				JFSocket.GetInstance().exchange_attack=false;
				timeTimer = GameInfo.downTime;
				myPlayer.GetComponent<PlayersController>().line.SetActive(false);

				myPlayer.GetComponent<PlayersController>().Arrows.SetActive(false);
				NumberShow();
				moveCamera.gotoVector3(GameInfo.cameraVec(GameConfigure.serverInfo.enemyInfo.myPos),1f,null);
				quiteGameBg.gameObject.SetActive(false);
				Zhandouesc = 0;
				InvokeRepeating("CountDown",1f,1f);
			}
		// Runs on every frame before the round ends, because the game-over branch returns earlier.
		Xueliang();
		}
		/// <summary>
		/// The order matters. Wind and isMain are set first. Angle and power are mirrored for 2p
		/// before they are stored as whole numbers and sent, and BountEnd(1) then flips the angle
		/// back and locks input. On the 2p side, angle 30 and power 60 are sent as -30 and -60.
		/// </summary>
		public void faSheZiDan(){
			isKeyEnterDown=false;
			Wind();
			isMain = false;
			PowerAndAngle();
			powerLiang = 0;
			angleLiang = 0;
			GameConfigure.serverInfo.myHeroInfo.power = (int)power;
			GameConfigure.serverInfo.myHeroInfo.angle = (int)angle;
			JFSocket.GetInstance().myAttack();
			myPlayer.GetComponent<PlayersController>().ShootShell();
			BountEnd(1);
			powerSplit.transform.localPosition = new Vector3(powerImage.fillAmount*588-294,powerSplit.transform.localPosition.y,powerSplit.transform.localPosition.z);
		}
		/// <summary>
		/// Fires the enemy shell with wind signed for the local side, then stops the local
		/// countdown.
		/// </summary>
		public void enemyfaSheZiDan(){
			Wind1();
			
			enemyPlayer.GetComponent<PlayersController>().ShootShell();
			powerSplit.transform.localPosition = new Vector3(powerImage.fillAmount*588-294,powerSplit.transform.localPosition.y,powerSplit.transform.localPosition.z);
			xuLi ();
		}
		
		/// <summary>
		/// Wind and Wind1 both take the enemy info's wind value: unchanged for 1p and negated for
		/// 2p, so wind 3 becomes -3 on the 2p side.
		/// </summary>
		public void Wind(){
			if(GameConfigure.serverInfo.pk_pos=="1p"){
				windAngle = GameConfigure.serverInfo.enemyInfo.wind*1;
			}else{
				windAngle = GameConfigure.serverInfo.enemyInfo.wind*-1;
			}
		}
	
	public void Wind1(){
		
		if(GameConfigure.serverInfo.pk_pos=="2p"){
			windAngle = GameConfigure.serverInfo.enemyInfo.wind*-1;
		}else{
			windAngle = GameConfigure.serverInfo.enemyInfo.wind*1;
		}
		
	}
		private void moveBack(){
			moveCamera.gotoVector3(GameInfo.cameraVec(GameConfigure.serverInfo.myHeroInfo.myPos),3f,kaiShi);
			GameInfo.isarrow = true;
		}
		private void kaiShi(){
			JFSocket.GetInstance().myStart();
			GameInfo.isarrow = true;
		}
		void OnDestroy(){
			JFSocket.GetInstance().Closed();
		}
	/// <summary>
	/// Update keeps angle in -45..90, so for 2p the negating branch is the one taken; 1p values
	/// pass through unchanged.
	/// </summary>
	public void PowerAndAngle(){
		if(GameConfigure.serverInfo.pk_pos=="2p"){
			
				if(angle<=-90){
					angle*=1;
					power*=1;
				}else{
					angle*=-1;
					power*=-1;
				}
			
		}
	}
		/// <summary>
		/// Only i == 1 flips the angle back for 2p, redraws the power marker and text, and locks
		/// input; any other value just hides sign.
		/// </summary>
		public void BountEnd(int i){
			if(i==1){
				if(GameConfigure.serverInfo.pk_pos=="2p"){
					angle*=-1;
				}else{
					angle*=1;
				}
				UnityEngine.Debug.Log(powerImage.fillAmount);
				powerSplit.transform.localPosition = new Vector3(powerImage.fillAmount*588-294,powerSplit.transform.localPosition.y,powerSplit.transform.localPosition.z);
				ValueChange ();
				isControllable = false;
			}else{
				UnityEngine.Debug.Log(powerImage.fillAmount);
				sign.SetActive(false);
			}
		}
		/// <summary>
		/// Each tick decrements the timer and redraws it, and the tick that finds 0 calls TimeOut.
		/// Starting from 20, it takes 21 ticks to time out.
		/// </summary>
		public void CountDown(){
			if(timeTimer!=0){
				timeTimer--;
				NumberShow();
			}else{
				TimeOut();
			}
		}
		/// <summary>
		/// Values above 9 use the decade and unit images, so 15 shows sprites 1 and 5; values 0..9
		/// use the centre image alone. numberArray therefore needs sprites for the digits 0..9.
		/// </summary>
		public void NumberShow(){
			if(timeTimer>9){
				decadeImage.enabled = true;
				unitImage.enabled = true;
				centerImage.enabled = false;
				int decade = timeTimer/10;
				int unit = timeTimer%10;							
				decadeImage.sprite=numberArray[decade];	
				unitImage.sprite = numberArray[unit];
				
			}
			else if(timeTimer<=9){
				decadeImage.enabled = false;
				unitImage.enabled = false;
				centerImage.enabled = true;
				centerImage.sprite = numberArray[timeTimer];
			}
		}
		/// <summary>
		/// Stops and resets the countdown; the timeout is reported to the server only on the local
		/// turn.
		/// </summary>
		public void TimeOut(){
			CancelInvoke("CountDown");
			timeTimer = GameInfo.downTime;
			if(isMain){
				
					JFSocket.GetInstance().AttackTimeOut();
			}
		}		
		/// <summary>
		/// Stops the countdown and resets the timer without telling the server.
		/// </summary>
		public void xuLi(){
			CancelInvoke("CountDown");
			timeTimer = GameInfo.downTime;
		}
		/// <summary>
		/// Power is shown truncated to a whole percent, and angle as its raw value.
		/// </summary>
		public void ValueChange(){
			powerValue.text = (int)power+"%";
			angleValue.text = angle+string.Empty;
		}
}
