/*
 * Base screen behaviour. OnGUI turns key and joystick presses into calls to virtual enter, escape,
 * direction and menu handlers. By default each handler only plays its sound. gotoNextPage loads a
 * scene only while isControllable is true.
 */
using UnityEngine;
using UnityEngine.UI;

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
		if (!isControllable) {
			return;		
		}
		// Loads the scene with the given name.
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
			// isKeyDown lets a held key act only once; the next KeyUp clears it.
			if(e.type==EventType.KeyDown && !isKeyDown){
				// Code 10 has no KeyCode name; it is compared as a number.
				switch(e.keyCode){
				case KeyCode.UpArrow://上
					addEventdirectionBtn("up");
					break;
				case KeyCode.DownArrow://下
					addEventdirectionBtn("down");
					break;
				// The left arrow passes "right" and the right arrow passes "left".
				case KeyCode.LeftArrow://右
					addEventdirectionBtn("right");
					break;
				case KeyCode.RightArrow://左
					addEventdirectionBtn("left");
					break;
				// Button 0 on any joystick counts as enter, and JoystickButton1 counts as escape.
				case KeyCode.JoystickButton0:
					addEventEnterBtn();
					break;
				case KeyCode.Joystick1Button0:
					addEventEnterBtn();
					break;
				case KeyCode.JoystickButton1:
					addEventEscBtn();
					break;
				case KeyCode.Joystick2Button0:
					addEventEnterBtn();
					break;
				case KeyCode.Joystick3Button0:
					addEventEnterBtn();
					break;
				case KeyCode.Backspace://取消
					addEventEscBtn();
					break;
				case (KeyCode)10://确认
					addEventEnterBtn();
					break;
				case KeyCode.Escape://取消
					addEventEscBtn();
					break;
				case KeyCode.Return://确认
					addEventEnterBtn();
					break;
				case KeyCode.Menu://菜单
					addEventMenuBtn();
					break;
					
				}
				if(this.ttt!=null){
					// Shows the key's numeric code followed by "dd".
					ttt.text = e.keyCode.GetHashCode()+"dd";
				}
				isKeyDown = true;
				return;
			}
			if(e.type==EventType.KeyUp ){
				isKeyDown = false;
				return;
			}
		}
	}
	
	/// <summary>
	/// Subclasses override these handlers; an override that calls the base method keeps the sound.
	/// </summary>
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

	/// <summary>
	/// Does nothing here, so it can be overridden.
	/// </summary>
	public virtual void resetInfo(){

	}
	public  virtual void addEventdirectionBtn(string str){
		if (moveMusic != null) {
			moveMusic.Play();
		}
	}

	public virtual void addEventMenuBtn(){
		// The menu key plays the same music as enter.
		if (music != null) {
			music.Play();
		}
	}
}
