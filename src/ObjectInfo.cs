using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide holder of UI, audio, character and prefab references; other scripts read these
/// through the static instance.
/// </summary>
public class ObjectInfo : MonoBehaviour
{
    public static ObjectInfo _instance;
    public Image unitImage;
    public Image decadeImage;
    public Image centerImage;

    public Image leftHpImage;
    public Image rightHpImage;

    public Sprite[] numberArray;

    //数字变化动画
    public GameObject[] dotArray;               //0号球

    //力度 角度人物图片
    public Image valueBg;
    public Text powerValue;
    public Text angleValue;
    public Image powerImage;

    public GameObject mainCamera;

    //左上伤害值显示
    public Text harmShowText;

    //胜利之后重新我想开始界面
    public GameObject restGameBg;
    public Button restartButton;        //重新开始

    //游戏结束推出界面
    public GameObject quiteGameBg;
    /// <summary>
    /// Index 0 is the quit button; other slots are read by code elsewhere.
    /// </summary>
    public Button[] quiteArray;         //0提出

    //回合剩余时间进度条
    public Slider plan;

    //风向标
    public GameObject sign;

    //音效系统
    public AudioSource playerAudio;         //人物音乐;
    public AudioSource enemyAudio;          //敌方人物音乐
    public AudioSource bgAudio;             //背景音乐
    public AudioSource musicAudio;          //音效
    public AudioSource soundEffectAuido;    //游戏声音特效
    public AudioSource timeAudio;           //回合倒计时音乐

    public GameObject[] player;             //0，孙悟空              1 ，猪八戒                   2 ，沙憎
    public GameObject[] enemyPlayer;        //0 , 孙悟空             1 , 猪八戒                   2 , 沙憎

    //血条
    public Image[] headImage;            //12345    左侧人物头像
    public Image[] rightHeadImage;       //56789    右侧人物头像
    public Sprite[] headSpriteArray;     //0,孙悟空         1,猪八戒         2,沙憎


    /// <summary>
    /// The order here matches sceneIndex; RailwayLineShow treats index 1 as the scene with
    /// obstacles.
    /// </summary>
    public GameObject[] sceneArray;         //0-岩浆     1-游乐场   2-云        3 - 火云        4-魅影鬼域

    public Sprite[] stateArray;             //0- 人物状态图          1-   力度条状态图

    public Image arrows;            //左侧箭头指示


    //障碍物
    public GameObject[] ObstacleArray;      //0 - 风火轮          1 - 烟囱1         2 - 烟囱2  

    //孙悟空音效
    public AudioSource sun;
    public AudioSource zhu;
    public AudioSource sha;

    public AudioSource sunSound;        //孙悟空胜利音效
    public AudioSource zhuSound;        //孙悟空失败音效
    public AudioSource shaSound;        //狙击枪音效


    public GameObject sunBaozha;        //孙悟空爆炸特效
    public GameObject zhuBaozha;        //猪八戒爆炸特效
    public GameObject shaBaozha;        //狙击枪爆炸特效

    //子弹预制体
    public GameObject bainpao;          //棒炮
    public GameObject[] chazi;          //插子



    //力度分割线
    public Image powerSplit;
    //风舒适化两个图片
    public Image windBg;                //风力背景图
    public Image windNum;               //风力数值
    /// <summary>
    /// Indexed by wind strength, so it needs one sprite per value from 0 to 10.
    /// </summary>
    public Sprite[] windNumrray;        //0 - 10

    //风场景预制体  云 ingMist1  ingMist2    火云   myth1   myth2

    public GameObject[] Winds;      //0 - 云  ingMist1     1 - 云 ingMist2      2 - 火云   myth1    3 - 火云   myth2

    //风里图片
    public Image windSprite;
    public Sprite[] windSpriteArray;            //0 - 左边      1 - 右边


    // Use this for initialization
    void Start()
    {
        // Set in Start, not Awake, so any script reading _instance from its own Awake sees null
        // until this Start has run.
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
