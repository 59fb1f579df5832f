/*
 * Holds process-wide static game state, such as turn flags, timers, hit points and identifiers,
 * that the socket code and the scenes set and poll. It also provides helpers that spawn a prefab
 * from Resources, parse a comma-separated vector and clamp a camera position. The boolean flags
 * work as one-shot signals: one side raises a flag, and a per-frame reader such as
 * ShootScene.Update clears it after acting on it.
 */
using UnityEngine;
using LitJson;

public class GameInfo
    {
	public static int result = 0;
		public static int num1 = 0;
		public static float moveTime = 2f;		//移动时间 ----当前   时长增大增加时长
		public static  int downTime = 20;	//倒计时时间
		
		public static float SWKstartHp =100;			//在线pk时双方血量
		public static float ZBJstartHp =125;
		
		public static int currentHero = 0; 							//主界面英雄种类
		public static int currentChoose = 0; 						//选择英雄页面，选择中的英雄种类
		
		/// <summary>
		/// Read once, when the class is first used, and the same value is kept for the whole run.
		/// </summary>
		public static string uid = SystemInfo.deviceUniqueIdentifier;
		public static string currentHeroId = string.Empty; 			//当前选择的英雄id
		public static int pkMatch = 0; 								//是否是pkMatchStart
		public static  bool isarrow = false;
		public static bool isLogin = true;							//判断是否为登陆界面
		public static bool isLoginOk = false;						//判断确认warning事件是否为重启
		public static float win_pro= 0;								//胜率
		public static string versionId = "0.2";                		//版本号
		public static string versionId1 = "1.2";								//特殊版本号
		public static bool cameraVec1 = false;
		public static bool isClientSocket = true;
		public static bool isBeginLoadMap = false;
		public static bool isCreateEnemy = false;
		public static bool isEnemyfaSheZiDan = false;
		public static bool isEnemyAttack = false;
		public static bool isGameOver = false;
		public static bool isfankui = false;
		public static bool isMove = true;
	public static bool isWin = false;
		public static string dismsg = string.Empty;
		public static string disstep = string.Empty;
		public static string Dismsg = string.Empty;
		public static string Disstep = string.Empty;
		public static int client = 0;
		/// <summary>
		/// Loads the prefab at url from Resources and instantiates it, parenting it only when
		/// parent is not null. vet becomes the local position, pos the Euler angles in degrees, and
		/// the scale is always reset to one.
		/// </summary>
		public static GameObject createObj(Transform parent,string url,Vector3 vet,Vector3 pos ){
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load(url,typeof(GameObject))) as GameObject;
			if(parent!=null){
				obj.transform.parent = parent;	
			}
			obj.transform.localPosition = vet;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation =  Quaternion.Euler(pos);
			return obj;
		}
		/// <summary>
		/// Expects at least three comma-separated numbers; for example "1,2.5,3" gives (1, 2.5, 3).
		/// Fewer parts or non-numeric text throw, and float.Parse follows the current culture.
		/// </summary>
		public static Vector3 stringToVector3(string pos){
			string[] vec = pos.Split(',');
			return new Vector3(float.Parse(vec[0]),float.Parse(vec[1]),float.Parse(vec[2]));
		}
		public static int x=0, y=0;
		/// <summary>
		/// Parses the socket's obstacle JSON array. Afterwards x and y hold only the last entry's
		/// values, and they stay unchanged if the array is empty.
		/// </summary>
		public static void Obs(){
			string msgStr = JFSocket.GetInstance().obstaclesJson;
			JsonData[] datas = LitJson.JsonMapper.ToObject<JsonData[]>(msgStr);
			foreach (JsonData data in datas){
				x=(int)data["x"];
				y= (int)data["y"];
			}
			
		}
		/// <summary>
		/// Clamps x to 4..45 and fixes y at -4 and z at -59, so a player at x 60 gives (45, -4,
		/// -59). Every call also sets cameraVec1.
		/// </summary>
		public static Vector3 cameraVec(Vector3 playerVec){
	cameraVec1 = true;
		Vector3 vec;
		if(playerVec.x<4){
			
			vec = new Vector3(4,-4f,-59);
		}else if(playerVec.x>45){
			
			vec = new Vector3(45,-4f,-59);
		}else{
			
			vec = new Vector3(playerVec.x,-4f,-59);
		}
		return vec;
	}
		
	}
