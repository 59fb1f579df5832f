/*
 * Runs the main menu screen, where direction, Enter and Esc events move through a hero preview, a
 * mode list, notices, panels and matchmaking. Awake loads the hero, map, barrier and wind tables
 * once. Update waits for the login flag, then builds the hero model and shows either the feedback
 * notice or the update notice. The three input handlers share small integer counters:
 * Fankuigonggao counts Enter presses since login, DuizhanQueding blocks Enter while a match is
 * pending, and the Queding and esc counters track open panels and repeated presses.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class MainScene :Windows {
    public float angle=45;
    public float power=45;
    public BtnChangeTool mask1;
    public BtnChangeTool quiteGameBg;
    public BtnChangeTool quiteMatchBg;
    public TouXiangMainScene txms;
    public PlayChooseMainScene pcms;
    public GameObject MatchingBg;
    public GameObject Yijinafankui;
    public GameObject Xinshouyindao;
    public GameObject FankuiTanchaung;
    public BtnChangeTool UpdateVersionBg;
    /// <summary>
    /// Set in Awake only while empty, so the first MainScene to wake keeps it.
    /// </summary>
    public static MainScene instance;
    private GameObject player;
    public PlayersController mPlayersController;
    public Windows win;

    public int Hp;

    bool matchback=false;


    public  GameObject mainScript;
    public bool isKeyEnterDown = false;

    /// <summary>
    /// Nonzero while a match request is pending. addEventEnterBtn does nothing until Esc resets it
    /// to 0, and that reset is what lets the quit-match dialog receive Enter.
    /// </summary>
    private int DuizhanQueding = 0;
    /// <summary>
    /// YijianQueding and XinshouQueding count Enter presses on their mode entry. A value of 1 means
    /// the panel is open, which blocks direction input and matching; the second press closes the
    /// panel and resets the count to 0.
    /// </summary>
    private int YijianQueding = 0;
    private int XinshouQueding =0;
    /// <summary>
    /// Gameesc, Xinshouesc, Fankuiesc and Matchesc count Esc presses since their last reset, and
    /// the handlers compare them with 1 or 2 to tell a first press from a second.
    /// </summary>
    private int Gameesc = 0;
    private int Xinshouesc = 0;
    private int Fankuiesc = 0;
    private int Matchesc = 0;
    /// <summary>
    /// Counts Enter presses since login, and each Enter adds one before anything else. Update sets
    /// it to 1 or 0. Example: with the update notice (0), the first Enter (1) swaps in the feedback
    /// notice, the second (2) closes it, and matching needs a value above 2.
    /// </summary>
    private int Fankuigonggao = 2;
    private bool startMatch = false;
    public bool isMatch = false;
    private bool isFankui = false;

    void Start()
    {

    }

    void Awake() {
      
         // An empty hero table marks the first load: the four JSON tables are read from Resources
         // into GameConfigure, the mainScript prefab is created and analytics start. Otherwise the
         // data is already present, so the hero view is rebuilt and control enabled here, without
         // waiting for login in Update.
         if (GameConfigure.herosData.heros.Count == 0) { 
			
				TextAsset text = (TextAsset)Resources.Load(LoadingPath.herosInfo, typeof(TextAsset)); 
				string content=text.text; 
				JsonData heroDataJson=JsonMapper.ToObject(content); 
				GameConfigure.resetHerosData(heroDataJson);

             text = (TextAsset)Resources.Load(LoadingPath.mapInfo, typeof(TextAsset));
             content = text.text;
             JsonData mapInfoJson = JsonMapper.ToObject(content);
             GameConfigure.resetMapInfo(mapInfoJson);

             text = (TextAsset)Resources.Load(LoadingPath.barrierInfo, typeof(TextAsset));
             content = text.text;
             JsonData barrierInfoJson = JsonMapper.ToObject(content);
             GameConfigure.resetBarrierInfo(barrierInfoJson);

             text = (TextAsset)Resources.Load(LoadingPath.windInfo, typeof(TextAsset));
             content = text.text;
             JsonData windInfoJson = JsonMapper.ToObject(content);
             GameConfigure.resetWindInfo(windInfoJson);

             mainScript = Instantiate(Resources.Load("mainScript/mainScript")) as GameObject;


             // Starts Umeng analytics, signs the profile in with the device's unique identifier,
             // and logs a pay event with fixed values.
             Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "当贝");
             Umeng.GA.ProfileSignIn(SystemInfo.deviceUniqueIdentifier);
             Umeng.GA.Pay(0.01, 2, 1.0);
        }
        else
        {
            txms.setInfo();
            createPlayer();
            isControllable = true;
        }
      
        if (instance == null)
        {
            instance = this;
        }



    }

   
    
    /// <summary>
    /// Direction input is taken only after the feedback notice has closed and while neither the
    /// guide nor the feedback panel is open. An open quit dialog takes the input and keeps its
    /// selected button focused. While matching, the input is dropped; otherwise the hero selector
    /// gets it and the preview is rebuilt.
    /// </summary>
    public override void addEventdirectionBtn(string str){
        if (GameInfo.isfankui && YijianQueding == 0 && XinshouQueding == 0)
        {
            base.addEventdirectionBtn(str);

            if (!isControllable)
            {
                return;
            }
            if (quiteGameBg.gameObject.activeSelf)
            {
                quiteGameBg.addEventdirectionBtn(str);
                quiteGameBg.btns[quiteGameBg.currentNum].Select();
                return;
            }
            if (quiteMatchBg.gameObject.activeSelf)
            {
                quiteMatchBg.addEventdirectionBtn(str);
                quiteMatchBg.btns[quiteMatchBg.currentNum].Select();
                return;

            }


            if (MatchingBg.activeSelf)
            {
                return;
            }

            switch (str)
            {
                case "left":
                    break;
                case "right":
                    break;
                case "up":
                    break;
                case "down":
                    break;
            }
            txms.addEventdirectionBtn(str);
         
            // Rebuilt after every direction that gets this far, so the preview follows
            // GameInfo.currentHero once txms has handled the key.
            createPlayer();
                    if (mask1.gameObject.activeSelf)
            {
                mask1.addEventdirectionBtn(str);
                mask1.btns[mask1.currentNum1].Select();
                return;

            }

        }
    }
    /// <summary>
    /// Enter is handled only while no match request is pending. An open quit-game dialog takes it
    /// first. Otherwise the notices advance through the Fankuigonggao count, an open quit-match
    /// dialog resumes or cancels waiting, and the chosen mode entry starts matching or toggles its
    /// panel.
    /// </summary>
    public override void addEventEnterBtn()
    {
        Fankuigonggao++;
        if (DuizhanQueding == 0)
        {
            base.addEventEnterBtn();
            if (!isControllable)
            {
                return;
            }
            if (quiteGameBg.gameObject.activeSelf)
            {
                int num = quiteGameBg.addEventEnterBtn();
                // Button 0 closes the dialog and clears the Esc counters; button 1 tells the main
                // script the session is ending and quits the application.
                switch (num)
                {
                    case 0:
                        quiteGameBg.gameObject.SetActive(false);
                        Gameesc = 0;
                        Matchesc = 0;
                        Xinshouesc = 0;
                        Fankuiesc = 0;
                        break;
                    case 1:
                        Gameesc = 0;
                        Matchesc = 0;
                        Xinshouesc = 0;
                        Fankuiesc = 0;
                        MainScript.instance.endSend();
                        Application.Quit();
                        break;

                }
                return;
            }
            // The hero id is stored as a string, built by concatenating the role list entry at the
            // current index with an empty string.
            GameInfo.currentHeroId = GameConfigure.myInfo.role_list[GameInfo.currentHero] + string.Empty;
            // Entering on the update notice replaces it with the feedback notice. With
            // Fankuigonggao at 1 at this point, the check below leaves the feedback notice open
            // until the next Enter.
            if (UpdateVersionBg.gameObject.activeSelf)
            {
                UpdateVersionBg.gameObject.SetActive(false);
                FankuiTanchaung.SetActive(true);
            }
            // Closing the feedback notice sets GameInfo.isfankui, which unlocks direction and Esc
            // input.
            if(FankuiTanchaung.gameObject.activeSelf&&Fankuigonggao==2){
                FankuiTanchaung.gameObject.SetActive(false);
                GameInfo.isfankui= true;
            }
            if (MatchingBg.activeSelf && quiteMatchBg.gameObject.activeSelf)
            {
                int num = quiteMatchBg.addEventEnterBtn();
                // Button 0 hides the dialog and goes on waiting, with Enter blocked again. Button
                // 1 cancels the pending AI fallback, disconnects the socket and hides matching; it
                // also resets Fankuigonggao to 2, so the next Enter (3) can match again.
                switch (num)
                {
                    case 0:
                        quiteMatchBg.gameObject.SetActive(false);
                        DuizhanQueding = 1;
                        Gameesc = 0;
                        Matchesc = 0;
                        Xinshouesc = 0;
                        break;
                    case 1:
                        isMatch = false;
                        DuizhanQueding =0;
                        Gameesc = 0;
                        Matchesc = 0;
                        Xinshouesc = 0;
                        Fankuiesc = 0;
                     Fankuigonggao=2;
                        CancelInvoke("AI");
                        JFSocket.GetInstance().Disconnect();
                        quiteMatchBg.gameObject.SetActive(false);
                        MatchingBg.gameObject.SetActive(false);
                        break;

                }
                return;
            }


            // Entry 0 starts matching only when no panel is open and the notice press has passed;
            // DuizhanQueding then blocks Enter until an Esc.
            if (GameInfo.currentChoose == 0 && YijianQueding == 0 && XinshouQueding == 0 && Fankuigonggao > 2)
            {
                isMatch = true;
                MatchingBg.SetActive(true);
                JFSocket.GetInstance().beginServer();
                DuizhanQueding = 1;
                
            }
            // These checks use != 0, so entries 1 and 2 open their panel even on the press that
            // closes the feedback notice (count 2), unlike matching.
            if (GameInfo.currentChoose == 1 && YijianQueding == 0 && Fankuigonggao != 0)
            {

                XinshouQueding++;
                Xinshouyindao.SetActive(true);

            }
            if (GameInfo.currentChoose == 2 && XinshouQueding == 0 && Fankuigonggao != 0)
            {
                YijianQueding++;
                Yijinafankui.SetActive(true);

            
     
            }
            if (XinshouQueding ==2 && Xinshouyindao.gameObject.activeSelf)
            {
                Xinshouyindao.gameObject.SetActive(false);
                XinshouQueding = 0;
                Xinshouesc = 0;
                Fankuiesc = 0;
                
            }
            if (YijianQueding == 2 && Yijinafankui.gameObject.activeSelf)
            {
                Yijinafankui.gameObject.SetActive(false);
                YijianQueding = 0;

            }
        }

    }
    /// <summary>
    /// Esc is ignored until the feedback notice has closed. Every accepted press clears
    /// DuizhanQueding, so the next Enter can reach the quit-match dialog.
    /// </summary>
    public override void addEventEscBtn()
    {
        
      if (GameInfo.isfankui)
        {
            Gameesc++;
            Xinshouesc++;
            Fankuiesc++;
            Debug.Log(Fankuiesc);
            DuizhanQueding = 0;
            base.addEventEscBtn();
            if (!isControllable)
            {
                return;
            }
            if (MatchingBg.activeSelf)
            {
                 // The first Esc while matching opens the quit dialog, and a second Esc closes it
                 // again and goes on waiting, as its first button does.
                 Matchesc++;
                if (!quiteMatchBg.gameObject.activeSelf)
                {
                    matchback = true;
                    quiteMatchBg.gameObject.SetActive(true);
                    quiteMatchBg.setCurrentNum(0);
                    quiteMatchBg.btns[0].Select();
                }
                if (Matchesc == 2 && quiteMatchBg.gameObject.activeSelf)
                {
                    quiteMatchBg.gameObject.SetActive(false);
                    DuizhanQueding = 1;
                    Matchesc = 0;
                    Xinshouesc = 0;
                    Fankuiesc = 0;
                }
                return;
            }
            if (!quiteGameBg.gameObject.activeSelf && Gameesc == 1)
            {
                quiteGameBg.gameObject.SetActive(true);
                quiteGameBg.setCurrentNum(0);
                quiteGameBg.btns[0].Select();
            }
            if (Gameesc == 2 && quiteGameBg.gameObject.activeSelf)
            {
                quiteGameBg.gameObject.SetActive(false);
                Gameesc = 0;
                Xinshouesc = 0;
                Fankuiesc = 0;
            }
            // If the guide is open, the same first Esc that just opened the quit-game dialog
            // closes that dialog along with the guide and resets the counters, so one press
            // dismisses only the guide. The feedback panel below works the same way.
            if (Xinshouesc == 1 && Xinshouyindao.gameObject.activeSelf)
            {
                Xinshouyindao.gameObject.SetActive(false);
                quiteGameBg.gameObject.SetActive(false);
                Xinshouesc = 0;
                Fankuiesc = 0;
                Gameesc = 0;
                XinshouQueding = 0;
            }
            if (Fankuiesc == 1 && Yijinafankui.gameObject.activeSelf)
            {
                Yijinafankui.gameObject.SetActive(false);
                quiteGameBg.gameObject.SetActive(false);
                Xinshouesc = 0;
                Fankuiesc = 0;
                Gameesc = 0;
                YijianQueding = 0;
            }

            isKeyEnterDown = false;
        }

    }


    
    /// <summary>
    /// Polls flags set elsewhere and clears each one before acting, so each action runs once, in
    /// the frame after its flag was raised.
    /// </summary>
    void Update(){
        if(GameInfo.isLoginOk){
            GameInfo.isLoginOk=false;
            txms.setInfo();
            createPlayer();
            isControllable = true;
            GameInfo.win_pro = GameConfigure.myInfo.win_pro;
            Debug.Log(GameConfigure.myInfo.versionId + "版本");
            // A matching version shows the feedback notice with the count at 1, one Enter from
            // closing. A different version shows the update notice at 0, two Enters away.
            if (GameConfigure.myInfo.versionId == GameInfo.versionId)
            {
                FankuiTanchaung.gameObject.SetActive(true);
                Fankuigonggao = 1;
            }
            else {
                UpdateVersionBg.gameObject.SetActive(true);
                Fankuigonggao = 0;
            }
        }
        // While the feedback notice is hidden, mask1 is shown and its selection is reset to button
        // 0 on every frame.
        if (!FankuiTanchaung.gameObject.activeSelf)
        {
            mask1.gameObject.SetActive(true);
            mask1.setCurrentNum(0);
            mask1.btns[mask1.currentNum1].Select();

            if (quiteGameBg.gameObject.activeSelf)
            {
                quiteGameBg.addEventEnterBtn();
                quiteGameBg.btns[quiteGameBg.currentNum].Select();
            }
            if (quiteMatchBg.gameObject.activeSelf)
            {
                quiteMatchBg.addEventEnterBtn();
                quiteMatchBg.btns[quiteMatchBg.currentNum].Select();
            }
        }
        // When the socket is flagged as lost, matching is hidden and ended once and the flag is
        // re-armed.
        if (!GameInfo.isClientSocket)
        {
            GameInfo.isClientSocket = true;
            MatchingBg.SetActive(false);
            isMatch = false;
            DuizhanQueding = 0;
        }
		if(GameInfo.isBeginLoadMap){//开始加载地图
			GameInfo.isBeginLoadMap=false;
            gotoNextPage("Shoot");
            MainScript.instance.matchSend(58);
            Umeng.Analytics.Event("piPei1");
		}
        if(MatchingBg.gameObject.activeSelf){
            // When matchmaking falls back to AI, client 1 loads the AI scene right away, while
            // client 2 takes the flag and waits 5 seconds, so AI() is scheduled once.
            if (isMatch && JFSocket.GetInstance().goToAI && GameInfo.client==1)
            {
                gotoNextPage("Shoot11");
                MainScript.instance.matchSend(57);
                Umeng.Analytics.Event("piPei2");
            }else if(isMatch && JFSocket.GetInstance().goToAI && GameInfo.client==2){
                JFSocket.GetInstance().goToAI = false;
                Invoke("AI",5);
            }
            }
		}
    /// <summary>
    /// The delayed AI entry for client 2. CancelInvoke in the quit-match dialog stops it if the
    /// player cancels within the 5 seconds.
    /// </summary>
    void AI()
    {
        gotoNextPage("Shoot11");
        MainScript.instance.matchSend(57);
        Umeng.Analytics.Event("piPei2");
    }
    /// <summary>
    /// Replaces the preview model: the old one is destroyed and the hero at GameInfo.currentHero is
    /// looked up by its id as a string. Its model is then created at a fixed spot, turned 180
    /// degrees about y, and its Hp is copied.
    /// </summary>
    void createPlayer()
	{

	
			
			if(player!=null)
            {
                GameObject.Destroy(player);
                player = null;
            }



			HerosInfo info=GameConfigure.herosData.getHerosInfoForID(GameConfigure.myInfo.role_list[GameInfo.currentHero]+string.Empty);
          
            player = GameInfo.createObj(null, info.MoXing, new Vector3(-3f, -0.6056486f, -1.3f), new Vector3(0, 180, 0));
			  Hp = info.Hp;
		

    }

}
