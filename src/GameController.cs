/*
 * Runs a turn-based artillery match: Start picks a random map (1 to 8), an enemy model and the
 * spawn sides, then FixedUpdate pans the camera to the opponent and back before TourEnd schedules
 * StartGame. The turn clock is a chain of one-second Invoke("CountDown") calls, re-armed through
 * isCountDown and paused through isCount. Keys read in OnGUI change the shared angle and power,
 * with power derived from the UI fill bar. PowerAndAngle mirrors these by side into deliverAngle
 * and deliverPower, and OKButtonOnClick fires. Other scripts hand the turn back through BountEnd,
 * show hits through HarmShow and end the match through RestGameShow, while isStart and isSend gate
 * input.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;

/// <summary>
/// Match controller that other scripts reach through the static _instance. angle and power hold the
/// active turn's aim. posCount is 1 when the player stands left of the enemy and 2 otherwise, and
/// most side-dependent branches key off it.
/// </summary>
public class GameController : MonoBehaviour
{
   
    //玩家角度
    public float playerAngle;
    //玩家力度
    public float playerPower;

    //敌人力度
    public float enemyAngle = 60;
    /// <summary>
    /// Written by PowerAndAngle on enemy turns, alongside enemyAngle.
    /// </summary>
    public float enemyPower;

    //给测标志
    bool isPlayerStart;
    int playerNumber = 2;
    /// <summary>
    /// Counted down one step per tick by CountDown, which only decrements while the value is above
    /// 0. BountEnd resets it to 20.
    /// </summary>
    int timeTimer = 20;//计时器用于计算时间消耗
    /// <summary>
    /// Start replaces this (and enemy) with the objects tagged Play and Enemy when they exist. The
    /// positioning and camera code reads these two references.
    /// </summary>
    public GameObject player;
    public GameObject enemy;
    bool isGameOver;
    /// <summary>
    /// Set by StartGame once the intro camera tour ends, and cleared by RestGameShow. Changing
    /// angle or power, firing and opening the quit dialog all require it.
    /// </summary>
    bool isStart;//是否标志s游戏开始
    /// <summary>
    /// Re-arms the countdown chain. FixedUpdate schedules one CountDown a second ahead when this
    /// and isStart are both true, then clears it, and CountDown sets it again after each tick.
    /// isCount is the matching pause flag: while it is true, CountDown neither decrements nor
    /// re-arms.
    /// </summary>
    bool isCountDown;//跟倒计时相关的条件
    //给测标志
    public int posCount;
    //玩家和角色在左边和角色在右边是角度和力度是不一样的；
    //角度相关
    public float angle = 45.0f;
    //力度
    public float power = 35.0f;


    //射击出去标志
    public float deliverAngle;
    /// <summary>
    /// These are the values actually passed to ShootShell. PowerAndAngle keeps them positive for
    /// whichever character stands on the left and negates them for the right-hand one. For example,
    /// the player on the right aiming 45 at power 35 sends -45 and -35.
    /// </summary>
    public float deliverPower;

    /// <summary>
    /// CameraFollow applies this toward the other side of the field, so the camera settles 6 units
    /// past the followed character.
    /// </summary>
    float offset = 6;//摄像机跟随偏移量

    /// <summary>
    /// Assigned as the very last step of Start. LineShow reads esc through it.
    /// </summary>
    public static GameController _instance;

    //是否显示方向线
    bool isShowLine;
    bool isDisappear;
    float shellCount = 1f;//显示等待时间
    bool isCount = true;

    /// <summary>
    /// True while the active side may still adjust and fire. OKButtonOnClick and TimeOut clear it;
    /// BountEnd sets it true for the player's turn and false for the enemy's. CountDown calls
    /// TimeOut only while it is still true, so reaching 0 after a shot does nothing more.
    /// </summary>
    bool isSend = true;//那时看是否能够发射标志
    /// <summary>
    /// Cleared on firing and set again by BountEnd. leftPower, rightPower and Anticipation require
    /// it.
    /// </summary>
    bool isAnticipation = true;

    /// <summary>
    /// Makes FixedUpdate schedule TourEnd only once, on the first step of the return pan.
    /// </summary>
    bool isOne = true;
    /// <summary>
    /// Selected quit-dialog entry as OKButtonOnClick reads it: 0 quits, any other value resumes.
    /// </summary>
    int index;

    bool isCountPower;
    /// <summary>
    /// Set by CameraTour one second after Start. While true, FixedUpdate pans the camera toward the
    /// character on the right.
    /// </summary>
    bool isTour = false;
    /// <summary>
    /// True while the camera pans back to the left-hand character after the outbound pan. TourEnd
    /// clears it.
    /// </summary>
    bool isRest = false;
    /// <summary>
    /// Map number from 1 to 8, taken from Random.Range(1, 9). It indexes sceneArray, selects
    /// obstacle prefabs for values above 4, and picks spawn ranges in birthPos.
    /// </summary>
    public int sceneIndex;

    /// <summary>
    /// Target of the outbound pan. It is recomputed every step, and the pan ends once the camera
    /// comes within 0.3 units of it.
    /// </summary>
    Vector3 leftPos;
    /// <summary>
    /// Seconds added by FixedUpdate while isEndMove is true and isRest is false; at 3, the outbound
    /// pan ends even if leftPos was not reached. Counting starts at the first physics step, so the
    /// second before CameraTour fires also counts toward the 3.
    /// </summary>
    float count;

    /// <summary>
    /// Set by CountDown when the clock reads 0. OKButtonOnClick does not shoot while it is true.
    /// </summary>
    public bool isTimeOut = false;
    bool isPlayerFirst = true;
    bool isEnemyFirst = true;
    bool isEndTime = true;
    /// <summary>
    /// Keeps FixedUpdate's tour and return logic running until TourEnd clears it.
    /// </summary>
    bool isEndMove = true;
    /// <summary>
    /// Lets StartGame trigger the enemy's first shot calculation only once, when the enemy opens
    /// the match.
    /// </summary>
    bool isFirstShell = true;


    /// <summary>
    /// At or below 0.3 fill, power = fill × maxPower × 2, so 0.3 gives 30 and 0.2 gives 20.
    /// </summary>
    float maxPower = 50.0f;
    /// <summary>
    /// Base for fills above 0.3: power = fhPower + (fill − 0.3) × 25. Each time the fill is at or
    /// below 0.3, fhPower is overwritten with the computed power, so it holds the last such value.
    /// Starting from 30, fill 0.505 gives 30 + 0.205 × 25 = 35.125.
    /// </summary>
    float fhPower = 30.0f;

    float sign;
    /// <summary>
    /// 0, 1 or 2, because Random.Range's integer upper bound is exclusive. It picks the enemyPlayer
    /// object and the enemy's portrait.
    /// </summary>
    int enemynum;
    public Transform parent;
    public BarrierInfo barrierInfo;
    public int beginNum;
    public int endNum;
    public int getCount;

    public int beginNum1;
    public int endNum1;
    public MapInfo mapInfo;
    public BarrierInfo barInfo;
    public int winda;
    public int windb;
    /// <summary>
    /// Whether Escape, Backspace or joystick button 1 may open the quit dialog. Update clears it on
    /// every frame of the enemy's turn; LineShow and CameraFollow set it again.
    /// </summary>
    public bool esc = true;
    /// <summary>
    /// Counts quit-dialog openings: QuitGameShow closes the dialog when this reaches 2.
    /// OKButtonOnClick and CameraFollow reset it to 0.
    /// </summary>
    int Zhandouesc;
    /// <summary>
    /// Next frame of the wind icon animation; windSpriteShow wraps it back to 0.
    /// </summary>
    private int windSpriteId;
    private bool isPause;
    private bool isFocus;

	// Use this for initialization
	void Start ()
	{
        // The wind icon animates every 0.1 s, but only when frames exist, because windSpriteShow
        // indexes the array.
        ObjectInfo._instance.windBg.gameObject.SetActive(false);
        if (ObjectInfo._instance.windSpriteArray.Length > 0)
        {
            InvokeRepeating("windSpriteShow", 0.1f, 0.1f);
        }


        // The power bar starts at 50.5 %, and sign keeps that starting fill.
        ObjectInfo._instance.powerImage.fillAmount =0.505f;
        sign = ObjectInfo._instance.powerImage.fillAmount;
        // The divider maps fill 0..1 onto local x −294..294 of a 588-unit bar, so 0.505 lands at
        // about 2.94.
        ObjectInfo._instance.powerSplit.transform.localPosition = new Vector3(ObjectInfo._instance.powerImage.fillAmount * 588 - 294, ObjectInfo._instance.powerSplit.transform.localPosition.y, ObjectInfo._instance.powerSplit.transform.localPosition.z);
        // Same fill-to-power rule that leftPower, rightPower and BountEnd use. From 0.505 this
        // sets power to 35.125.
        if (ObjectInfo._instance.powerImage.fillAmount <= 0.3f)
        {
            power = ObjectInfo._instance.powerImage.fillAmount * maxPower * 2;
            fhPower = power;
            playerPower = power;
        }
        else
        {
            power = fhPower + (ObjectInfo._instance.powerImage.fillAmount - 0.3f) * 25;
            playerPower = power;
        }

        JFSocket.GetInstance().goToAI = false;

        // The player model follows the chosen hero index; the enemy model is random.
        ObjectInfo._instance.player[GameInfo.currentHero].SetActive(true);
        enemynum = UnityEngine.Random.Range(0, 3);
        ObjectInfo._instance.enemyPlayer[enemynum].SetActive(true);


        sceneIndex = UnityEngine.Random.Range(1, 9);
        ObjectInfo._instance.sceneArray[sceneIndex].SetActive(true);

        beginNum = -23;
        endNum = 26;
        beginNum1 = 2;
        endNum1 = 7;
        // getCount is 2, 3 or 4. GetRandomNumberList draws that many distinct integers from
        // −23..26 and from 2..7.
        getCount = UnityEngine.Random.Range(2, 5);

        List<int> randomNumberList = GetRandomNumberList(beginNum, endNum, getCount);
        List<int> randomNumberList1 = GetRandomNumberList(beginNum1, endNum1, getCount);


        for (var i = 0; i < randomNumberList.Count; i++)
        {
            for (var j = 0; j < randomNumberList1.Count; j++)
            {
            }
        }
        
        // Maps 5 to 8 load Barrier1 to Barrier4 from Resources (sceneIndex − 4). Four copies are
        // placed at fixed positions and scaled to double size.
        if (sceneIndex > 4)
        {
            GameObject play1 = Instantiate(Resources.Load("Barrier/Barrier" + (sceneIndex - 4))) as GameObject;
            GameObject play2 = Instantiate(Resources.Load("Barrier/Barrier" + (sceneIndex - 4))) as GameObject;
            GameObject play3 = Instantiate(Resources.Load("Barrier/Barrier" + (sceneIndex - 4))) as GameObject;
            GameObject play4 = Instantiate(Resources.Load("Barrier/Barrier" + (sceneIndex - 4))) as GameObject;
            play1.transform.localPosition = new Vector3(-25, 6.3f, -1.33f);
            play2.transform.localPosition = new Vector3(-13, 2.2f, -1.33f);
            play3.transform.localPosition = new Vector3(1.2f, 7f, -1.33f);
            play4.transform.localPosition = new Vector3(20.5f, 5.6f, -1.33f);
            play1.transform.localScale = new Vector3(2, 2, 2);
            play2.transform.localScale = new Vector3(2, 2, 2);
            play3.transform.localScale = new Vector3(2, 2, 2);
            play4.transform.localScale = new Vector3(2, 2, 2);


        }







        // Tagged objects, when present, replace the references set on this component.
        if (GameObject.FindGameObjectWithTag("Play") != null)
        {
            player = GameObject.FindGameObjectWithTag("Play");
        }
        if (GameObject.FindGameObjectWithTag("Enemy") != null)
        {
            enemy = GameObject.FindGameObjectWithTag("Enemy");
        }


        //主标地图签配置，决定两人的起始位置。
        LocationRandom(sceneIndex);

        //判断角色位置。1player在左，2enemy在左
        if (player.transform.position.x < enemy.transform.position.x)
        {
            // Player on the left: the player opens the match with the stored playerAngle and
            // playerPower. The player faces right (yaw 90) and the enemy faces left (yaw 270).
            isPlayerStart = true;
            posCount = 1;
            power = playerPower;
            angle = playerAngle;
            player.transform.rotation = Quaternion.Euler(0, 90, 0);
            enemy.transform.rotation = Quaternion.Euler(0, 270, 0);
            // The camera sits 10 units right of the left-hand character. When x + 6 is at most −18
            // (x at or below −24), it is pinned at −16 instead.
            if (player.transform.position.x + 6 > -18)
            {
                ObjectInfo._instance.mainCamera.transform.position = new Vector3(player.transform.position.x + 10, -1.4f, ObjectInfo._instance.mainCamera.transform.position.z);

            }
            else
            {
                ObjectInfo._instance.mainCamera.transform.position = new Vector3(-16, -1.4f, ObjectInfo._instance.mainCamera.transform.position.z);
            }
        }
        else
        {
            // Enemy on the left: the enemy opens the match with power 35 and enemyAngle, which
            // defaults to 60.
            isPlayerStart = false;
            posCount = 2;
            power = 35f;
            angle = enemyAngle;

            //角色在右边时，力度是从中间开始的！！！
            ObjectInfo._instance.powerImage.fillAmount = 0.505f;

            // Facing is mirrored so the two characters still face each other.
            player.transform.rotation = Quaternion.Euler(0, 270, 0);
            enemy.transform.rotation = Quaternion.Euler(0, 90, 0);
            if (enemy.transform.position.x + 6 > -18)
            {
                ObjectInfo._instance.mainCamera.transform.position = new Vector3(enemy.transform.position.x + 10, -1.4f, ObjectInfo._instance.mainCamera.transform.position.z);
            }
            else
            {
                ObjectInfo._instance.mainCamera.transform.position = new Vector3(-16, -1.4f, ObjectInfo._instance.mainCamera.transform.position.z);
            }

        }

        //头像图片
        if (posCount == 1)
        {
            
            // Left portrait slots (headImage) show the player's hero and right slots
            // (rightHeadImage) show the enemy. Only the chosen slot gets a sprite, and the other
            // two slots on each side are disabled.
            ObjectInfo._instance.headImage[GameInfo.currentHero].sprite = ObjectInfo._instance.headSpriteArray[GameInfo.currentHero];
            if (GameInfo.currentHero == 0)
            {
                ObjectInfo._instance.headImage[1].enabled = false;
                ObjectInfo._instance.headImage[2].enabled = false;
                
            } else if (GameInfo.currentHero == 1)
            {
                ObjectInfo._instance.headImage[0].enabled = false;
                ObjectInfo._instance.headImage[2].enabled = false;
                
            } else
            {
                ObjectInfo._instance.headImage[0].enabled = false;
                ObjectInfo._instance.headImage[1].enabled = false;
                
            }
            if (enemynum == 0)
            {
                ObjectInfo._instance.rightHeadImage[0].sprite = ObjectInfo._instance.headSpriteArray[0];
                ObjectInfo._instance.rightHeadImage[1].enabled = false;
                ObjectInfo._instance.rightHeadImage[2].enabled = false;
                
            } else if (enemynum == 1)
            {
                ObjectInfo._instance.rightHeadImage[1].sprite = ObjectInfo._instance.headSpriteArray[1];
                ObjectInfo._instance.rightHeadImage[0].enabled = false;
                ObjectInfo._instance.rightHeadImage[2].enabled = false;
              
            } else
            {
                ObjectInfo._instance.rightHeadImage[2].sprite = ObjectInfo._instance.headSpriteArray[2];
                ObjectInfo._instance.rightHeadImage[0].enabled = false;
                ObjectInfo._instance.rightHeadImage[1].enabled = false;
                
            }

        }
        else
        {
            // Player on the right: the same portrait setup with the two slot arrays swapped.
            ObjectInfo._instance.rightHeadImage[GameInfo.currentHero].sprite = ObjectInfo._instance.headSpriteArray[GameInfo.currentHero];
            if (GameInfo.currentHero == 0)
            {
                ObjectInfo._instance.rightHeadImage[1].enabled = false;
                ObjectInfo._instance.rightHeadImage[2].enabled = false;
                
            } else if (GameInfo.currentHero == 1)
            {
                ObjectInfo._instance.rightHeadImage[0].enabled = false;
                ObjectInfo._instance.rightHeadImage[2].enabled = false;
                
            } else
            {
                ObjectInfo._instance.rightHeadImage[0].enabled = false;
                ObjectInfo._instance.rightHeadImage[1].enabled = false;
                
            }
            if (enemynum == 0)
            {
                ObjectInfo._instance.headImage[0].sprite = ObjectInfo._instance.headSpriteArray[0];
                ObjectInfo._instance.headImage[1].enabled = false;
                ObjectInfo._instance.headImage[2].enabled = false;
                
            } else if (enemynum == 1)
            {
                ObjectInfo._instance.headImage[1].sprite = ObjectInfo._instance.headSpriteArray[1];
                ObjectInfo._instance.headImage[0].enabled = false;
                ObjectInfo._instance.headImage[2].enabled = false;
                
            }
            else
            {
                ObjectInfo._instance.headImage[2].sprite = ObjectInfo._instance.headSpriteArray[2];
                ObjectInfo._instance.headImage[0].enabled = false;
                ObjectInfo._instance.headImage[1].enabled = false;
                
            }
        }

        

       

        // Pushes the initial power percent and angle to their labels.
        ValueChange();

        //开始摄像机移动
        Invoke("CameraTour", 1.0f);

        // Set last, so anything reading GameController._instance during its own Start may not find
        // this object yet.
        _instance = this;
	}

    //坐标
    private List<int> GetRandomNumberList(int beginNum, float endNum, float getCount)
    {
        // Partial Fisher–Yates draw of getCount distinct integers from beginNum..endNum inclusive.
        // Each pick is swapped to the end of the live range and the range shrinks by one, so no
        // value repeats. For example, from −23..26 (50 values) with getCount 3, the first index
        // comes from 0..49, the second from 0..48 and the third from 0..47.
        List<int> array = new List<int>();

        //备选数组
        List<int> select = new List<int>();

        for (int i = beginNum; i <= endNum; i++)
        {
            select.Add(i);
        }

        int len = select.Count;//数组长度
        int index = 0;
        int count = len;
        int tmp;//存储临时变量

        for (int i = 0; i < getCount; i++)
        {
            // The integer Random.Range excludes count, so only the unpicked slots 0..count−1 can
            // be chosen.
            index = UnityEngine.Random.Range(0, count);
            array.Add(select[index]);

            // Moves the pick out of the live range. When it is already last, shrinking count alone
            // excludes it.
            if (index != count - 1)
            {
                tmp = select[index];
                select[index] = select[count - 1];
                select[count - 1] = tmp;
            }
            count--;

        }

        return array;
    }

	// Update is called once per frame
	void Update ()
	{
	    // During the enemy's turn the quit key is disabled on every frame.
	    if (!isPlayerStart)
	    {
	        esc = false;
	    }

	    // HarmShow tweens the damage text up to scale 1. Once it reaches exactly 1 it is hidden by
	    // scaling to 0, ready for the next hit.
	    if (ObjectInfo._instance.harmShowText.transform.localScale == new Vector3(1, 1, 1))
	    {
            ObjectInfo._instance.harmShowText.transform.localScale = new Vector3(0,0,0);
	    }

	    if (CameraController._instance.AIstart)
	    {
	    }
	    if (CameraController._instance.Playerstart)
	    {
	    }
    }

    /// <summary>
    /// Each physics step redraws the aim line when requested, arms the next countdown tick, and
    /// keeps the turn arrow (and on the player's turn, the value panel) above the active character.
    /// It also runs the intro camera tour.
    /// </summary>
    void FixedUpdate()
    {

        // isShowLine is a one-shot request, because LineShow clears it.
        if (isShowLine)
        {
            PowerAndAngle();
            LineShow();
        }
        if (isStart && isCountDown)
        {
            // Clearing the flag right away keeps only one CountDown pending at a time, which gives
            // one tick per second.
            Invoke("CountDown", 1);
            isCountDown = false;
        }

        if (isPlayerStart)
        {
            // WorldToScreenPoint returns pixels, and the fixed pixel offsets lift the panel above
            // the player. Map 1 and the field edges (x ≤ −33 or x ≥ 36) use different offsets so
            // the panel stays visible.
            Vector2 pos = Camera.main.WorldToScreenPoint(player.transform.position);
            if (sceneIndex == 1)
            {
                if (player.transform.position.x > 0)
                {
                    ObjectInfo._instance.valueBg.transform.position = new Vector2(pos.x + 180, pos.y + 150);
                }
                else
                {
                    ObjectInfo._instance.valueBg.transform.position = new Vector2(pos.x + 170, pos.y + 180);
                }
            }
            else
            {
                if (player.transform.position.x > -33 && player.transform.position.x < 36)
                {
                    ObjectInfo._instance.valueBg.transform.position = new Vector2(pos.x + 10, pos.y + 300);
                }
                else if (player.transform.position.x <= -33)
                {
                    ObjectInfo._instance.valueBg.transform.position = new Vector2(pos.x + 35, pos.y + 300);
                }
                else if (player.transform.position.x >= 36)
                {
                    ObjectInfo._instance.valueBg.transform.position = new Vector2(pos.x - 15, pos.y + 300);
                }

            }
            ObjectInfo._instance.arrows.enabled = true;
            ObjectInfo._instance.arrows.transform.position = new Vector3(pos.x, pos.y + 190);
            ObjectInfo._instance.valueBg.transform.localScale = new Vector3(1, 1, 1);

        }
        else
        {
            // Enemy turn: only the arrow follows the enemy, and the value panel is not moved.
            ObjectInfo._instance.arrows.enabled = true;
            Vector2 pos = Camera.main.WorldToScreenPoint(enemy.transform.position);
            ObjectInfo._instance.arrows.transform.position = new Vector3(pos.x, pos.y + 190);

        }


        if (isTour)
        {
            // The outbound pan aims at the right-hand character's x − 6, capped at 21. Each step
            // it closes 2 × fixedDeltaTime of the remaining distance, and leftPos records the
            // target for the arrival test below.
            if (posCount == 1)
            {
                if (enemy.transform.position.x - 6 >= 21)
                {
                    ObjectInfo._instance.mainCamera.transform.position = Vector3.Lerp(ObjectInfo._instance.mainCamera.transform.position, new Vector3(21, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z), 2 * Time.fixedDeltaTime);
                    leftPos = new Vector3(21, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z);
                }
                else
                {
                    ObjectInfo._instance.mainCamera.transform.position = Vector3.Lerp(ObjectInfo._instance.mainCamera.transform.position, new Vector3(enemy.transform.position.x - 6, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z), 2 * Time.fixedDeltaTime);
                    leftPos = new Vector3(enemy.transform.position.x - 6, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z);
                }
            }
            else
            {
                if (player.transform.position.x - 6 >= 21)
                {
                    ObjectInfo._instance.mainCamera.transform.position = Vector3.Lerp(ObjectInfo._instance.mainCamera.transform.position, new Vector3(21, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z), 2 * Time.fixedDeltaTime);
                    leftPos = new Vector3(21, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z);
                }
                else
                {
                    ObjectInfo._instance.mainCamera.transform.position = Vector3.Lerp(ObjectInfo._instance.mainCamera.transform.position, new Vector3(player.transform.position.x - 6, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z), 2 * Time.fixedDeltaTime);
                    leftPos = new Vector3(player.transform.position.x - 6, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z);
                }


            }




        }

        if (isEndMove)
        {
            if (!isRest)
            {
                count += Time.fixedDeltaTime;
            }
            
            // The outbound pan ends on arrival within 0.3 units or after 3 seconds, whichever
            // comes first.
            if (Vector3.Distance(ObjectInfo._instance.mainCamera.transform.position, leftPos) <= 0.3f)
            {
                isTour = false;
                isRest = true;

            }
            else if (count >= 3)
            {
                isTour = false;
                isRest = true;
            }


            // The return pan aims at the left-hand character's x + 6, but never left of −18.
            if (isRest)
            {
                if (posCount == 1)
                {
                    if (player.transform.position.x + 6 > -18)
                    {
                        ObjectInfo._instance.mainCamera.transform.position = Vector3.Lerp(ObjectInfo._instance.mainCamera.transform.position, new Vector3(player.transform.position.x + 6, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z), 2 * Time.fixedDeltaTime);

                    }
                    else
                    {
                        ObjectInfo._instance.mainCamera.transform.position = Vector3.Lerp(ObjectInfo._instance.mainCamera.transform.position, new Vector3(-18, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z), 2 * Time.fixedDeltaTime);
                    }

                }
                else
                {
                    if (enemy.transform.position.x + 6 > -18)
                    {
                        ObjectInfo._instance.mainCamera.transform.position = Vector3.Lerp(ObjectInfo._instance.mainCamera.transform.position, new Vector3(enemy.transform.position.x + 6, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z), 2 * Time.fixedDeltaTime);
                    }
                    else
                    {
                        ObjectInfo._instance.mainCamera.transform.position = Vector3.Lerp(ObjectInfo._instance.mainCamera.transform.position, new Vector3(-18, -1.43f, ObjectInfo._instance.mainCamera.transform.position.z), 2 * Time.fixedDeltaTime);
                    }

                }
                // TourEnd runs 2 seconds after the return begins. It clears isEndMove, which stops
                // this whole block, and schedules StartGame.
                if (isOne)
                {
                    Invoke("TourEnd", 2f);
                    isOne = false;
                }
            }
        }
    }


   

    /// <summary>
    /// Raises the aim by 1 degree, up to 90, while the match has started and firing is still open.
    /// It then refreshes the deliver values, the labels and the aim line.
    /// </summary>
    public void UpAngle()
    {
        //判断游戏是否开始，并且只有游戏为游戏为回合开始的时候才会进行操作；
        if (angle < 90 && isStart && isSend)
        {
            angle += 1;
            PowerAndAngle();
            ValueChange();
            LineShow();

        }
        else if (!isStart)
        {

        }
    }
    /// <summary>
    /// Lowers the aim by 1 degree, down to −45, with the same guards and refresh steps as UpAngle.
    /// </summary>
    public void DownAngle()
    {
        if (angle > -45 && isStart && isSend)
        {
            angle -= 1;
            PowerAndAngle();
            ValueChange();
            LineShow();

        }
        else if (!isStart)
        {

        }
    }
    /// <summary>
    /// Left key. With the quit dialog open (scale 1), it moves the selection to the quit option.
    /// Otherwise, on the player's turn before firing, it lowers the power bar by 1 % and recomputes
    /// power from it.
    /// </summary>
    public void leftPower()
    {
        print(ObjectInfo._instance.plan.value);
        if (ObjectInfo._instance.quiteGameBg.transform.localScale == new Vector3(1, 1, 1))
        {
            index = 0;
            ObjectInfo._instance.quiteArray[index].Select();
            ObjectInfo._instance.soundEffectAuido.clip = Resources.Load("Audio/SoundEffect/yidongxuankuang") as AudioClip;
            ObjectInfo._instance.soundEffectAuido.Play();
        }
        else if (isStart && isAnticipation && isSend)
        {
            isCountPower = true;

            if (isCountPower && isSend && isPlayerStart)
            {
                ObjectInfo._instance.soundEffectAuido.clip = null;
                // Image.fillAmount is kept within 0..1 by Unity, so repeated presses stop at an
                // empty bar. From 0.505, 21 presses reach about 0.295, which gives power ≈ 29.5.
                ObjectInfo._instance.powerImage.fillAmount -= 0.01f;

                ObjectInfo._instance.powerSplit.transform.localPosition = new Vector3(ObjectInfo._instance.powerImage.fillAmount * 588 - 294, ObjectInfo._instance.powerSplit.transform.localPosition.y, ObjectInfo._instance.powerSplit.transform.localPosition.z);


                // At or below 0.3, fhPower follows power. Later fills above 0.3 therefore build on
                // the last low value rather than on 30.
                if (ObjectInfo._instance.powerImage.fillAmount <= 0.3f)
                {
                    power = ObjectInfo._instance.powerImage.fillAmount * maxPower * 2;
                    fhPower = power;
                    playerPower = power;
                }
                else
                {
                    power = fhPower + (ObjectInfo._instance.powerImage.fillAmount - 0.3f) * 25;
                    playerPower = power;
                }


                PowerAndAngle();
                ValueChange();

                LineShow();
            }

        }
        // The plan slider moves on every left press, whichever branch ran above.
        ObjectInfo._instance.plan.value -= 0.01f;

    }

    /// <summary>
    /// Right key, mirroring leftPower. It selects the resume entry in the quit dialog or raises the
    /// bar by 1 %, and does not touch the plan slider.
    /// </summary>
    public void rightPower()
    {
        if (ObjectInfo._instance.quiteGameBg.transform.localScale == new Vector3(1, 1, 1))
        {
            index = 1;
            ObjectInfo._instance.quiteArray[index].Select();
            ObjectInfo._instance.soundEffectAuido.clip = Resources.Load("Audio/SoundEffect/yidongxuankuang") as AudioClip;
            ObjectInfo._instance.soundEffectAuido.Play();

        }
        else if (isStart && isAnticipation && isSend)
        {
            isCountPower = true;
            if (isCountPower && isSend && isPlayerStart)
            {
                ObjectInfo._instance.soundEffectAuido.clip = null;
                // Raising the bar from 0.505 to 1.0 takes about 50 presses. With fhPower still at
                // 30, that gives 30 + 0.7 × 25 = 47.5.
                ObjectInfo._instance.powerImage.fillAmount += 0.01f;
                //按动左右按键的同时会更改力量条上的分割线的位置

                ObjectInfo._instance.powerSplit.transform.localPosition = new Vector3(ObjectInfo._instance.powerImage.fillAmount * 588 - 294, ObjectInfo._instance.powerSplit.transform.localPosition.y, ObjectInfo._instance.powerSplit.transform.localPosition.z);



                if (ObjectInfo._instance.powerImage.fillAmount <= 0.3f)
                {
                    power = ObjectInfo._instance.powerImage.fillAmount * maxPower * 2;
                    fhPower = power;
                    playerPower = power;
                }
                else
                {
                    power = fhPower + (ObjectInfo._instance.powerImage.fillAmount - 0.3f) * 25;
                    playerPower = power;
                }

                PowerAndAngle();
                ValueChange();

                LineShow();
            }
        }
    }

    /// <summary>
    /// Confirm. With the dialog closed, it fires the current aim once and then locks input until
    /// BountEnd. With the dialog open, it quits or resumes.
    /// </summary>
    public void OKButtonOnClick()
    {
        if (isStart)
        {

            if (ObjectInfo._instance.quiteGameBg.transform.localScale == new Vector3(0, 0, 0))
            {
                if (isSend)
                {
                    // Stops the clock first, then recomputes deliverAngle and deliverPower from
                    // the current angle and power, so the shot uses the latest values.
                    TimePause();
                    PowerAndAngle();

                    // Only the player's own turn shoots from here, and not after the clock has
                    // reached 0.
                    if (isPlayerStart && !isTimeOut)
                    {
                        PlayerController._instance.ShootShell(deliverPower, deliverAngle);
                        print(deliverPower);
                        ObjectInfo._instance.timeAudio.Stop();
                        isPlayerFirst = false;
                    }
                    
                    // These are cleared whichever side is active, so further presses do nothing
                    // until BountEnd opens input again.
                    isSend = false;
                    isAnticipation = false;
                    isCountPower = false;
                    
                }
            }
            else if (ObjectInfo._instance.quiteGameBg.transform.localScale == new Vector3(1, 1, 1))
            {
                // Quit entry: the player's hp is set to 0, so RestGameShow, 0.5 s later, reports a
                // loss.
                if (index == 0)
                {
                    ObjectInfo._instance.quiteArray[index].Select();

                    PlayerController._instance.hp = 0;
                    DelayedQuit();
                    Zhandouesc = 0;
                }
                else
                {
                    // Resume entry: hides the dialog, resets the Escape counter and keeps the
                    // match running.
                    ObjectInfo._instance.quiteGameBg.transform.localScale = new Vector3(0, 0, 0);
                    Zhandouesc = 0;
                    isStart = true;
                }
                // Normal time scale is restored in both cases.
                Time.timeScale = 1;
                ObjectInfo._instance.soundEffectAuido.clip = Resources.Load("Audio/SoundEffect/queren") as AudioClip;
                ObjectInfo._instance.soundEffectAuido.Play();
            }
        }
    }
    //计时器
    public void CountDown()
    {
        // At 0 the turn times out, and TimeOut runs only if the side has not fired. The chain is
        // not re-armed here, so the clock stays at 0 until BountEnd resets it.
        if (timeTimer == 0)
        {
            isTimeOut = true;
            if(isSend)
            TimeOut();
        }
        else
        {
            isTimeOut = false;
            // While paused (isCount true), the tick changes nothing and does not re-arm, which
            // ends the chain.
            if (isCount == false)
            {
                timeTimer--;
                PowerAndAngle();
                NumberShow();
                isCountDown = true;
            }
        }
    }

    //显示数字方式
    public void NumberShow()
    {
        //十位数赋值
        if (timeTimer > 9)
        {
            // Two-digit values use the decade and unit images; for example, 15 shows
            // numberArray[1] and numberArray[5]. Values 0 to 9 use only the centered image, so
            // numberArray must hold the digits 0 to 9 in order.
            ObjectInfo._instance.decadeImage.enabled = true;
            ObjectInfo._instance.unitImage.enabled = true;
            ObjectInfo._instance.centerImage.enabled = false;
            int decadeNum = timeTimer / 10;
            int unitNum = timeTimer % 10;
            ObjectInfo._instance.decadeImage.sprite = ObjectInfo._instance.numberArray[decadeNum];
            ObjectInfo._instance.unitImage.sprite = ObjectInfo._instance.numberArray[unitNum];

        }
        //个位数地图
        else if (timeTimer <= 9)
        {
            ObjectInfo._instance.decadeImage.enabled = false;
            ObjectInfo._instance.unitImage.enabled = false;
            ObjectInfo._instance.centerImage.enabled = true;
            ObjectInfo._instance.centerImage.sprite = ObjectInfo._instance.numberArray[timeTimer];
        }

    }

    public void windSpriteShow()
    {
        // Shows the current frame, then advances and wraps; with 4 frames the sequence is 0, 1, 2,
        // 3, 0.
        ObjectInfo._instance.windSprite.sprite = ObjectInfo._instance.windSpriteArray[windSpriteId];
        windSpriteId = windSpriteId == ObjectInfo._instance.windSpriteArray.Length - 1 ? 0 : windSpriteId + 1;
    }

    //控制主角攻击的键盘事件
    public void Anticipation()
    {
        // A result panel at 0.8 scale, set by RestGameShow, marks the match as over, so confirm
        // loads the Loading scene. The sound is started after the load is requested.
        if (ObjectInfo._instance.restGameBg.transform.localScale == new Vector3(0.8f, 0.8f, 0.8f))
        {
            Application.LoadLevel("Loading");
            ObjectInfo._instance.soundEffectAuido.clip = Resources.Load("Audio/SoundEffect/queren") as AudioClip;
            ObjectInfo._instance.soundEffectAuido.Play();
        }
        // Otherwise it only marks power counting, when input is open and the quit dialog is
        // closed.
        if (isStart && isAnticipation && isSend && ObjectInfo._instance.quiteGameBg.transform.localScale == new Vector3(0, 0, 0))
        {
            isCountPower = true;
        }
    }

    /// <summary>
    /// Turns key-down events into the actions above: Up and Down change the angle, and Left and
    /// Right change power or the dialog selection.
    /// </summary>
    void OnGUI()
    {
        Event e = Event.current;
        if (e.isKey && e.type == EventType.KeyDown)
        {
            // Code 10 has no KeyCode name. Confirm calls OKButtonOnClick before Anticipation, so
            // the result screen check runs after the fire check.
            switch (e.keyCode)
            {
                case KeyCode.UpArrow:

                    UpAngle();
                    break;
                case KeyCode.DownArrow:

                    DownAngle();
                    break;
                case KeyCode.LeftArrow:
                    leftPower();
                    break;
                case KeyCode.RightArrow:
                    rightPower();
                    break;
                case (KeyCode)10:
                case KeyCode.Return:
                case KeyCode.JoystickButton0:
                    OKButtonOnClick();
                    Anticipation();
                    break;
                case KeyCode.Backspace:
                case KeyCode.JoystickButton1:
                // The quit keys open the dialog only while esc is true, so they do nothing during
                // the enemy's turn.
                case KeyCode.Escape:
                    if (esc)
                    {
                    QuitGameShow();
                    }
                    break;
                case KeyCode.Menu:
                    break;

            }
        }
        if (e.isKey && e.type == EventType.KeyUp)
        {
            switch (e.keyCode)
            {
                case (KeyCode)10:
                case KeyCode.Return:
                case KeyCode.JoystickButton0:
                    break;
            }
        }
        
    }

    /// <summary>
    /// The power label is the fill percent truncated to an integer, so 0.505 shows "50%". It
    /// reflects the bar, not the derived power. The angle prints as a plain number, such as "45".
    /// </summary>
    public void ValueChange()
    {
        //方法里的值变化后，还是要视频设置到对应位置
        ObjectInfo._instance.powerValue.text = (int)(ObjectInfo._instance.powerImage.fillAmount * 100) + "%";
        ObjectInfo._instance.angleValue.text = angle + string.Empty;

    }

    //进行开始器的初始设置
    public void StartGame()
    {
        // Starts play after the camera tour: opens input, requests the aim line, plays the
        // round-start sound and starts the clock.
        isStart = true;
        isShowLine = true;
        if (isStart && isAnticipation && isSend && ObjectInfo._instance.quiteGameBg.transform.localScale == new Vector3(0, 0, 0))
        {
            isCountPower = true;
        }

        // The value panel is revealed only when the player is on the left; FixedUpdate positions
        // it.
        if (posCount == 1)
        {
            ObjectInfo._instance.valueBg.transform.localScale = new Vector3(1, 1, 1);
            Vector2 pos = Camera.main.WorldToScreenPoint(player.transform.position);
        }
        ObjectInfo._instance.soundEffectAuido.clip = Resources.Load("Audio/SoundEffect/huihekaishi") as AudioClip;
        ObjectInfo._instance.soundEffectAuido.Play();



        // When the enemy opens the match, its first shot is computed here, once, from its shoot
        // point. Later enemy turns get this from BountEnd.
        if (posCount==2&&isFirstShell)
        {
            isFirstShell = false;

            RailwayLineShow._instance.CountPowerAndAngle(EnemyController._instance.shootPos.transform.position);
        }
       





        // Arms and unpauses the countdown; FixedUpdate then schedules the first tick.
        isCountDown = true;
        isCount = false;





        // Adds to static lists on PlayerShellMove and EnemyShellMove. Calling StartGame more than once
        // would add duplicate entries.
        ExplodeAdd();
    }
    /// <summary>
    /// Copies angle and power into the active side's stored aim, then into deliverAngle and
    /// deliverPower, with the sign flipped for the right-hand side.
    /// </summary>
    public void PowerAndAngle()
    {
        if (isPlayerStart)
        {
            playerAngle = angle;
            playerPower = power;


            // Player on the left keeps positive values; player on the right is negated.
            if (posCount == 1)
            {
                //identify position 1 on the left side
                    deliverAngle = angle;
                    deliverPower = power;
            }
            //determine that the 2-player on the right side
            else
            {
                    deliverAngle = -angle;
                    deliverPower = -power;


            }


        }
        else
        {
            enemyAngle = angle;
            enemyPower = power;

            // posCount 1 puts the enemy on the right, so its values are negated; on the left they
            // stay positive.
            if (posCount == 1)
            {
                //identify position 1  left
                    deliverAngle = -angle;
                    deliverPower = -power;

            }
            //identify position 2 right
            else
            {
                    deliverAngle = angle;
                    deliverPower = power;
            }
        }
    }
    /// <summary>
    /// On the player's turn it shows the divider and the player's aim line, re-enables the quit key
    /// and hides the enemy's line. The line is rotated to z = angle − 90, so 45° becomes −45.
    /// </summary>
    public void LineShow()
    {
        if (isPlayerStart)
        {
            ObjectInfo._instance.powerSplit.gameObject.SetActive(true);
            PlayerController._instance.line.SetActive(true);
            _instance.esc = true;
            EnemyController._instance.line.SetActive(false);
            PlayerController._instance.line.transform.localRotation = Quaternion.Euler(0, 270, angle - 90);
        }
        else
        {
        }

        // The one-shot request from FixedUpdate is cleared in both branches.
        isShowLine = false;
    }
    

   


   
    /// <summary>
    /// Hands over the turn: 1 gives it to the player and any other value gives it to the enemy.
    /// Either way, it then resets the clock to 20, restarts the countdown and requests the aim
    /// line.
    /// </summary>
    public void BountEnd(int i)
    {
        if (i == 1)
        {
            isPlayerStart = true;

            // Player power is recomputed from the bar and the saved playerAngle is restored,
            // because the enemy branch sets power to 35.
            if (ObjectInfo._instance.powerImage.fillAmount <= 0.3f)
            {
                power = ObjectInfo._instance.powerImage.fillAmount * maxPower * 2;
                fhPower = power;
                playerPower = power;
            }
            else
            {
                power = fhPower + (ObjectInfo._instance.powerImage.fillAmount - 0.3f) * 25;
                playerPower = power;
            }
            angle = playerAngle;
            ObjectInfo._instance.powerSplit.transform.localPosition = new Vector3(ObjectInfo._instance.powerImage.fillAmount * 588 - 294, ObjectInfo._instance.powerSplit.transform.localPosition.y, ObjectInfo._instance.powerSplit.transform.localPosition.z);
            isSend = true;

        }
        else
        {
            // Enemy turn: power is reset to 35 and RailwayLineShow computes the enemy's shot. The
            // sign object is hidden, and isSend is set to false so player input stays blocked.
            isPlayerStart = false;
            power = 35;

            RailwayLineShow._instance.CountPowerAndAngle(EnemyController._instance.shootPos.transform.position);

            ObjectInfo._instance.sign.SetActive(false);
            isSend = false;
        }
        // Common reset: a 20-second clock, the countdown armed and unpaused, and the digits
        // redrawn.
        timeTimer = 20;
        isCount = false;
        ValueChange();
     
        isCountDown = true;
        isShowLine = true;
        NumberShow();
        isAnticipation = true;
        shellCount = 1f;
        isCountPower = false;


    }
    /// <summary>
    /// Hides the quit dialog, re-enables the quit key and moves the camera to the named character,
    /// offset 6 units toward the other side: +6 for the left-hand one, −6 for the right-hand one.
    /// Names other than "player" and "enemy" move no camera. It also pauses the clock.
    /// </summary>
    public void CameraFollow(string name)
    {
        ObjectInfo._instance.quiteGameBg.transform.localScale= new Vector3(0, 0, 0);
        _instance.esc = true;
        Zhandouesc = 0;
        if (name == "player"&&posCount==1)
        {

            CameraController._instance.CameraWhetherMove(player.transform.position + new Vector3(offset, 0, 0), "player");
        }
        else if(name == "player" && posCount == 2)
        {

            CameraController._instance.CameraWhetherMove(player.transform.position - new Vector3(offset, 0, 0), "player");
        }
        else if (name == "enemy" && posCount == 1)
        {

            CameraController._instance.CameraWhetherMove(enemy.transform.position - new Vector3(offset, 0, 0), "enemy");
        }
        else if (name == "enemy" && posCount == 2)
        {

            CameraController._instance.CameraWhetherMove(enemy.transform.position + new Vector3(offset, 0, 0), "enemy");
        }
        isCountDown = false;
        isCount = true;
        
       
    }

    //boom timeout 
    public void TimeOut()
    {
        
        // The turn ends without a shot: firing is blocked, the clock sound stops, the trajectory
        // display resets and the camera moves to the other side. The value panel is hidden and the
        // clock paused, and BountEnd is what starts the next turn.
        isSend = false;
        ObjectInfo._instance.timeAudio.Stop();
        RailwayLineShow._instance.RestPos();
        if (isPlayerStart)
        {
            CameraFollow("enemy");
        }
        else
        {
            CameraFollow("player");
        }
        ObjectInfo._instance.valueBg.transform.localScale = new Vector3(0, 0, 0);
       
             isCountDown = false;
        isCount = true;
   
       
        
    }

    //血量减少动画
    public void HarmShow(string name, float damage)
    {
        // The text reads minus the damage, so 12.5 shows "-12.5". It is placed at the hit
        // character's local position with fixed offsets, then tweened to full size over 1 s;
        // Update hides it when it gets there.
        ObjectInfo._instance.harmShowText.text ="-"+ damage;
        if (name == "player")
        {
            ObjectInfo._instance.harmShowText.transform.localPosition = new Vector3(player.transform.localPosition.x - 30, player.transform.localPosition.y + 180, player.transform.localPosition.z);
        }
        else
        {
            ObjectInfo._instance.harmShowText.transform.localPosition = new Vector3(enemy.transform.localPosition.x + 10, enemy.transform.localPosition.y + 180, enemy.transform.localPosition.z);
        }
        iTween.ScaleTo(ObjectInfo._instance.harmShowText.gameObject, new Vector3(1, 1, 1), 1);

        isDisappear = true;
    }

    //胜利失败
    public void RestGameShow()
    {
        // Player hp is checked first, so if both sides reach 0 the result is a loss (result 2); an
        // enemy kill is a win (result 1). Either outcome is passed to MainScript and sent as an
        // analytics event. If neither hp is at 0, no sprite or result is set, but the panel still
        // opens.
        if (PlayerController._instance.hp <= 0)
        {
            ObjectInfo._instance.restGameBg.GetComponent<Image>().sprite = ObjectInfo._instance.stateArray[0];
            GameInfo.result = 2;
            MainScript.instance.result(GameInfo.result);
            Umeng.Analytics.Event("userLose");
        }
        else if (EnemyController._instance.hp <= 0)
        {
            ObjectInfo._instance.restGameBg.GetComponent<Image>().sprite = ObjectInfo._instance.stateArray[1];
            GameInfo.result = 1;
            MainScript.instance.result(GameInfo.result);
            Umeng.Analytics.Event("userWin");
        }
        // The 0.8 scale is the state Anticipation checks. Clearing isStart stops angle, power,
        // firing and the quit dialog.
        ObjectInfo._instance.restGameBg.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        ObjectInfo._instance.quiteGameBg.transform.localScale = new Vector3(0, 0, 0);
        ObjectInfo._instance.restartButton.Select();
        isStart = false;
    }

    //延时退出
    public void DelayedQuit() {
        // Shows the result panel after half a second.
        Invoke("RestGameShow", 0.5f);
    }

    //开启退出页面物体执行的事件
    public void QuitGameShow()
    {
        //游戏失败事件开启后，即游戏结束，没有退出事件
        if (isStart)
        {
            // Each press is counted, and a second press while the dialog is still open closes it
            // again, so the key toggles. Opening also resets the selection to the quit entry and
            // restores normal time scale.
            Zhandouesc++;
            ObjectInfo._instance.quiteGameBg.transform.localScale = new Vector3(1, 1, 1);
            index = 0;
            ObjectInfo._instance.quiteArray[index].Select();
            ObjectInfo._instance.soundEffectAuido.clip = Resources.Load("Audio/SoundEffect/quxiaofanhui") as AudioClip;
            ObjectInfo._instance.soundEffectAuido.Play();
            Time.timeScale = 1;

            if(Zhandouesc==2&&ObjectInfo._instance.quiteGameBg.transform.localScale== new Vector3(1, 1, 1))
            {
                ObjectInfo._instance.quiteGameBg.transform.localScale = new Vector3(0, 0, 0);
                Zhandouesc = 0;
            }
        }
    }
    /// <summary>
    /// Starts the outbound pan; Start schedules this one second in.
    /// </summary>
    public void CameraTour()
    {
        isTour = true;

    }
    public void TourEnd()
    {
        // Ends the intro tour so FixedUpdate's pan code stops. StartGame follows 1 s later.
        isRest = false;
        isEndMove = false;
        Invoke("StartGame", 1);
    }

    //出生位置
    public void birthPos()
    {
        // Places both characters by map: posCount 1 puts the player in the left range and the
        // enemy in the right range, and posCount 2 swaps them. For example, map 1 uses x in
        // −28..−15 on the left and 28..35 on the right. Maps 3, 4, 6 and 8 share the left range
        // −28..−30 and differ on the right; maps 4 and 6 match exactly.
        if (posCount == 1)
        {
            if (sceneIndex == 1)
            {
                player.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -15f), -5.5f, -1.9f);
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(28f, 35f), -5.6f, -1.9f);
            }
            if (sceneIndex == 2)
            {
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(11f, 23f), 0, -1.9f);
                player.transform.position = new Vector3(UnityEngine.Random.Range(-30f, -25f), -2, -1.9f);
            }
            if (sceneIndex == 3)
            {
                player.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -30f), -5.5f, -1.9f);
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(9f, 33f), -5.6f, -1.9f);
            }
            if (sceneIndex == 4)
            {
                player.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -30f), -5.5f, -1.9f);
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(9f, 18f), -5.6f, -1.9f);
            }
            if (sceneIndex == 5)
            {
                player.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -15f), -5.5f, -1.9f);
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(28f, 35f), -5.6f, -1.9f);
            }
            if (sceneIndex == 7)
            {
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(11f, 23f), 0, -1.9f);
                player.transform.position = new Vector3(UnityEngine.Random.Range(-30f, -25f), -2, -1.9f);
            }
            if (sceneIndex == 8)
            {
                player.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -30f), -5.5f, -1.9f);
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(9f, 11f), -5.6f, -1.9f);
            }
            if (sceneIndex == 6){
                player.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -30f), -5.5f, -1.9f);
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(9f, 18f), -5.6f, -1.9f);
            }


        }
        else
        {

            if (sceneIndex == 1)
            {
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -15f), -5.5f, -1.9f);
                player.transform.position = new Vector3(UnityEngine.Random.Range(28f, 35f), -5.6f, -1.9f);
            }
            if (sceneIndex == 2)
            {
                player.transform.position = new Vector3(UnityEngine.Random.Range(11f, 23f), 0, -1.9f);
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(-30f, -25f), -2, -1.9f);
            }
            if (sceneIndex == 3)
            {
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -30f), -5.5f, -1.9f);
                player.transform.position = new Vector3(UnityEngine.Random.Range(9f, 33f), -5.6f, -1.9f);
            }
            if (sceneIndex == 4)
            {
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -30f), -5.5f, -1.9f);
                player.transform.position = new Vector3(UnityEngine.Random.Range(9f, 18f), -5.6f, -1.9f);
            }

            if (sceneIndex == 5)
            {
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -15f), -5.5f, -1.9f);
                player.transform.position = new Vector3(UnityEngine.Random.Range(28f, 35f), -5.6f, -1.9f);
            }
            if (sceneIndex == 7)
            {
                player.transform.position = new Vector3(UnityEngine.Random.Range(11f, 23f), 0, -1.9f);
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(-30f, -25f), -2, -1.9f);
            }
            if (sceneIndex == 8)
            {
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -30f), -5.5f, -1.9f);
                player.transform.position = new Vector3(UnityEngine.Random.Range(9f, 11f), -5.6f, -1.9f);
            }
            if (sceneIndex == 6)
            {
                enemy.transform.position = new Vector3(UnityEngine.Random.Range(-28f, -30f), -5.5f, -1.9f);
                player.transform.position = new Vector3(UnityEngine.Random.Range(9f, 18f), -5.6f, -1.9f);
            }
        }


    }

    //随机选择地图并随机两扇的出生位置
    public void LocationRandom(int i)
    {
        // posCount is 1 or 2, because the integer upper bound is exclusive, and birthPos then
        // spawns both characters from it.
        posCount = UnityEngine.Random.Range(1, 3);
        birthPos();
    }

    /// <summary>
    /// Left spawn: x in −29..−27 at height −4.9.
    /// </summary>
    public void ScenePosLeft2(GameObject go)
    {

        go.transform.position = new Vector3(UnityEngine.Random.Range(-29f, -27f), -4.9f, -1.33f);
    }
    public void ScenePosRight2(GameObject go)
    {
        // j is 0, 1 or 2, so the near range 8..18 is used one time in three and 30..36 otherwise.
        int j = UnityEngine.Random.Range(0, 3);
        if (j == 1)
        {
            go.transform.position = new Vector3(UnityEngine.Random.Range(8f, 18f), -4.9f, -1.33f);
        }
        else
        {
            go.transform.position = new Vector3(UnityEngine.Random.Range(30f, 36f), -4.9f, -1.33f);
        }

    }
    public void ScenePosLeft1(GameObject go)
    {
        // Picks x in −30..−20 at height −3.4 one time in three, and otherwise x in −12..0 at −5.8.
        int i = UnityEngine.Random.Range(0, 3);
        if (i == 1)
        {
            go.transform.position = new Vector3(UnityEngine.Random.Range(-30f, -20f), -3.4f, -1.33f);
        }
        else
        {
            go.transform.position = new Vector3( UnityEngine.Random.Range(-12f , 0f), -5.8f, -1.33f);
        }
    }
    public void ScenePosRight1(GameObject go)
    {
        // Picks the raised spot (x 15..24, height −1) one time in three, and otherwise x 32..35 at
        // −5.8.
        int i = UnityEngine.Random.Range(0, 3);
        if (i == 1)
        {
            go.transform.position = new Vector3(UnityEngine.Random.Range(15f, 24f), -1f, -1.33f);
        }
        else
        {
            go.transform.position = new Vector3(UnityEngine.Random.Range(32f, 35f), -5.8f, -1.33f);
        }
    }
    public void ScenePosLeft3(GameObject go)
    {
        // Picks x in −33..−28 one time in three, and otherwise the fixed x −10.
        int i = UnityEngine.Random.Range(0, 3);
        if (i == 1)
        {
            go.transform.position = new Vector3(UnityEngine.Random.Range(-33f, -28f), -4.9f, -1.33f);
        }
        else
        {
            go.transform.position = new Vector3(-10, -4.9f, -1.33f);
        }
    }
    public void ScenePosRight3(GameObject go)
    {
        // Picks x in 8..14 one time in three, and otherwise x in 27..31.
        int j = UnityEngine.Random.Range(0, 3);
        if (j == 1)
        {
            go.transform.position = new Vector3(UnityEngine.Random.Range(8f, 14f), -4.9f, -1.33f);
        }
        else
        {
            go.transform.position = new Vector3(UnityEngine.Random.Range(27f, 31f), -4.9f, -1.33f);
        }
    }
    /// <summary>
    /// Pauses the clock: CountDown stops decrementing and re-arming, and FixedUpdate schedules no
    /// new tick.
    /// </summary>
    public void TimePause()
    {
        isCount = true;
        isCountDown = false;
    }
    public void ExplodeAdd()
    {
        // Chooses each side's explosion effect by GameObject name. Any name other than the two
        // checked gets shaBaozha.
        if (player.name == "sunwukong")
        {
            PlayerShellMove.explodeArray.Add(ObjectInfo._instance.sunBaozha);
        }
        else if (player.name == "zhubajie")
        {
            PlayerShellMove.explodeArray.Add(ObjectInfo._instance.zhuBaozha);
        }
        else
        {
            PlayerShellMove.explodeArray.Add(ObjectInfo._instance.shaBaozha);
        }
        if (enemy.name == "sunwukong")
        {
            EnemyShellMove.explodeArray.Add(ObjectInfo._instance.sunBaozha);
        }
        else if (enemy.name == "zhubajie")
        {
            EnemyShellMove.explodeArray.Add(ObjectInfo._instance.zhuBaozha);
        }
        else
        {
            EnemyShellMove.explodeArray.Add(ObjectInfo._instance.shaBaozha);
        }
    }

   
}
