using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base class for key-driven menus. Subclasses override the addEvent methods and call base to keep
/// the sounds.
/// </summary>
public class Windows : MonoBehaviour {

	public bool isControllable = false;
	//实物按键控制
	public bool isKeyDown = false;

	/**
	 * 测试专用按键文本
	 * */
	public Text ttt;
	
	/**
	 * 滑动页面背景音乐
	 * */
	public AudioSource music;

	/**
	 * 按键移动音乐
	 * */
	public AudioSource moveMusic;

	/**
	 * 取消按键音乐
	 * */
	public AudioSource qxMusic;
	
	void Start () {
	}

	public void gotoNextPage(string str)
	{
		// Scene changes are blocked until changeControllable(true).
		if (!isControllable) {
			return;		
		}
		Application.LoadLevel(str);
	}

	public void changeControllable(bool boo)
	{
		this.isControllable = boo;
	}

	public void hideGameObject(GameObject obj)
	{
		obj.SetActive (false);
	}

	public void showGameObj(GameObject obj)
	{
		obj.SetActive (true);
	}

	// Update is called once per frame
	void Update () {
		
		
	}

	void OnGUI(){
	
		Event e = Event.current;
		
		
		if (e.isKey){
			// isKeyDown latches so one press gives one action; repeated KeyDown events are ignored
			// until a KeyUp.
			if(e.type==EventType.KeyDown && !isKeyDown){
				// GetHashCode on an enum returns its integer value, so the cases compare raw
				// KeyCode numbers.
				switch(e.keyCode.GetHashCode()){
				case 273://上
					addEventdirectionBtn("up");
					break;
				case 274://下
					addEventdirectionBtn("down");
					break;
				case 276://右
					addEventdirectionBtn("right");
					break;
				case 275://左
					addEventdirectionBtn("left");
					break;
				case 330:
					addEventEnterBtn();
					break;
				case 350:
					addEventEnterBtn();
					break;
				case 331:
					addEventEscBtn();
					break;
				case 370:
					addEventEnterBtn();
					break;
				case 390:
					addEventEnterBtn();
					break;
				case 8://取消
					addEventEscBtn();
					break;
				case 10://确认
					addEventEnterBtn();
					break;
				case 27://取消
					addEventEscBtn();
					break;
				case 13://确认
					addEventEnterBtn();
					break;
				case 319://菜单
					addEventMenuBtn();
					break;
					
				}
				// Shows the last key code for testing, including keys no case handles.
				if(this.ttt!=null){
					ttt.text = e.keyCode.GetHashCode()+"dd";
				}
				// The latch is set for every key, handled or not, and any KeyUp clears it.
				isKeyDown = true;
				return;
			}
			if(e.type==EventType.KeyUp ){
				isKeyDown = false;
				return;
			}
		}
	}
	
	public  virtual void addEventEnterBtn(){
		if (music != null) {
			music.Play();
		}
	}
	
	public   virtual void addEventEscBtn(){
		if (qxMusic != null) {
			qxMusic.Play();
		}
	}

	public virtual void resetInfo(){

	}
	public  virtual void addEventdirectionBtn(string str){
		if (moveMusic != null) {
			moveMusic.Play();
		}
	}

	public virtual void addEventMenuBtn(){
		if (music != null) {
			music.Play();
		}
	}
}
