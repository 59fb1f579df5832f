/*
 * Flies one shell and resolves its first hit. setInfo sets the rigidbody's launch velocity from
 * the shooter's angle and power plus the tilt of the "paowuxian" object, and it must run before
 * FixedUpdate reads myInfo. Each physics step then tilts the shell along its path and has the
 * scene camera follow it. On the first trigger contact, the shell spawns the explosion effect for
 * its prefab name, destroys itself and works out the damage, which AddForce passes to the hurt
 * hero's PlayersController.Thrust and shows on screen. Both heroes' positions are set from the
 * server info before and after the hit is resolved.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShellMove : MonoBehaviour {
    /// <summary>
    /// 物体受到的重力加速度 Gm/s
    /// </summary>
    public float Gravity=0f;
  /// <summary>
  /// 物体在XY轴向的速度
  /// </summary>
    Vector3 MoveSpeed;
    //物体的重力速度
    Vector3 GravitySpeed = Vector3.zero;
    //用于累积计时
    float dTime;

    //相当于弧度制，角度值，决定物体与轨道的方向
    public Vector3 currentAngle;
    public static List<GameObject> explodeArray = new List<GameObject>();
    int damage;
    //爆炸范围
    private float radius=0;
    //爆炸系数
    private float explode=0;//爆炸力
    private int partDamage=0;     //玩家受到的爆炸伤害
    bool isHarm;
    private string explodeName;
    /// <summary>
    /// Set by setInfo; FixedUpdate and every hit branch read it.
    /// </summary>
    private EnemyInfo myInfo;
    /// <summary>
    /// The shooter's pk_pos; the hero whose pk_pos equals it is the shooter, and hitting that hero
    /// pushes nothing back.
    /// </summary>
    public string target;
    private bool isPlayer=true;//是不是玩家
    /// <summary>
    /// DateTime.Now as text, which in the default format holds whole seconds, so two events in the
    /// same second give equal strings.
    /// </summary>
    public string time;
    public string time1;
    public bool blood;
    private GameObject go;
    private float wind=1;
    int windAngle=1;//风方向
    // Use this for initialization
    void Start() {
       
    }
    public void setInfo(EnemyInfo _info)
    {
        myInfo = _info;
        windAngle = ShootScene.instance.windAngle;
        //设置初始速度
        float Angle = myInfo.angle;
        float Power = myInfo.power;
        currentAngle = Vector3.zero;
        target = _info.pk_pos;
        // The launch angle is the "paowuxian" object's z rotation plus myInfo.angle. For example,
        // a tilt of 30 plus an angle of 15 gives 45 degrees, and with power 100 the velocity is
        // about (-35.4, 35.4).
        float degree = GameObject.FindGameObjectWithTag("paowuxian").transform.rotation.eulerAngles.z+Angle;
        //将角度转换成弧度
        degree = Mathf.Deg2Rad * degree;
        // With degree in radians, the direction is (-sin, cos), so 0 degrees points straight up.
        // Half the power is used as the speed, so power 100 fires at 50 units per second. The
        // tilt follows this same velocity.
        GetComponent<Rigidbody>().velocity = MoveSpeed = new Vector2(-Mathf.Sin(degree),Mathf.Cos(degree)) * Power * 0.5f;
        
    }
    void FixedUpdate()
    {
        // At power 0 MoveSpeed is zero, so the slope below would divide zero by zero; such a shell
        // skips the tilt and the camera follow.
        if (myInfo.power == 0)
        {
            return;
        }
        //移动规律
        GravitySpeed.y = Gravity * (dTime += Time.fixedDeltaTime);
        //移动物体方向与轨道一致
        currentAngle.z = Mathf.Atan((MoveSpeed.y + GravitySpeed.y) / MoveSpeed.x) * Mathf.Rad2Deg;
        transform.eulerAngles = currentAngle;
        // The camera is pointed at the shell on every physics step while it flies.
        ShootScene.instance.moveCamera.gotoWithObj(this.transform);
        
    }


    /// <summary>
    /// 计算伤害
    /// </summary>
    /// <param name="pos"></param>
    void AddForce(Vector3 pos, bool isMove)
    {
        // The hurt side depends only on the shooter: a shell from the local side (myInfo.pk_pos
        // equal to the server's pk_pos) goes to the enemy player, and any other shell goes to the
        // local player. partDamage must be set before this call.
        if (myInfo.pk_pos == GameConfigure.serverInfo.pk_pos)//如果是，那么该子弹伤害对方
        {
            ShootScene.instance.enemyPlayer.GetComponent<PlayersController>().Thrust(pos, partDamage, isMove);//敌方受到伤害
            enemyplayerHarmShow();
        }
        else//我方受到伤害
        {
            ShootScene.instance.myPlayer.GetComponent<PlayersController>().Thrust(pos, partDamage, isMove);//我方受到伤害
            myplayerHarmShow();
        }

    }

    /// <summary>
    /// 显示我方伤害
    /// </summary>
    void myplayerHarmShow()
    {
        // Zero damage shows nothing, so a hit that does no harm leaves the damage text as it was.
        if (partDamage != 0)
        {
            ShootScene.instance.myplayerHarmShow();
            ShootScene.instance.harmShowText.text = "-" + partDamage;
        }
    }
    /// <summary>
    /// 显示敌方伤害
    /// </summary>
    void enemyplayerHarmShow()
    {
        if (partDamage != 0)
        {
            ShootScene.instance.enemyplayerHarmShow();
            ShootScene.instance.harmShowText.text = "-" + partDamage;
        }
    }
    #region 碰撞检测
    void OnTriggerEnter(Collider other)
    {
        // A shell hits once: once its explosion is made, what else it meets in the same step is
        // left alone.
        if (go != null)
        {
            return;
        }
        Debug.Log(other.tag);
        GameInfo.isMove = true;
        // Both heroes are first snapped to the positions held in the server info, and the same is
        // done again at the end of this method.
        ShootScene.instance.myPlayer.transform.localPosition=GameConfigure.serverInfo.myHeroInfo.myPos;
        ShootScene.instance.enemyPlayer.transform.localPosition = GameConfigure.serverInfo.enemyInfo.myPos;
        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition); 
        // The effect is picked by this shell's clone name; any other name, such as chazi1 or
        // chazi2, gets zhubajie_baozha. The luobo, qiezi and huanggua effects are turned 90
        // degrees about z.
        if (this.name == "bianpao(Clone)")
        {
            go = Instantiate(Resources.Load("Effect/Prefab/sunwukong_baozha"), transform.position, Quaternion.identity) as GameObject;
        }
        else if (this.name == "luobo(Clone)")
        {
            go = Instantiate(Resources.Load("Effect/Prefab/shaseng_luobobaozha"), transform.position, Quaternion.identity) as GameObject;
            go.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
        }
        else if(this.name=="qiezi(Clone)")
        {
            go = Instantiate(Resources.Load("Effect/Prefab/shaseng_qiezibaozha"), transform.position, Quaternion.identity) as GameObject;
            go.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
        }
        else if(this.name=="huanggua(Clone)")
        {
            go = Instantiate(Resources.Load("Effect/Prefab/shaseng_huangguabaozha"), transform.position, Quaternion.identity) as GameObject;
            go.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
        }
        else
        {
            go = Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"), transform.position, Quaternion.identity) as GameObject;
        }
        
        // Unity destroys the object at the end of the frame, so the rest of this method still runs
        // on this shell.
        Destroy(this.gameObject);
        switch (other.tag)
        {
            // Untagged colliders are treated as heroes: the other object must have a
            // PlayersController, which the comparison below reads.
            case "Untagged":
                this.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                time = System.DateTime.Now.ToString();
                // Hitting the other side's hero sets partDamage to the shooting side's hero Attack
                // and pushes that hero back from this shell's position. Hitting the shooter's own
                // hero sends a hit with no knockback and with partDamage still 0, since this is
                // the shell's first and only hit.
                if (target != other.GetComponent<PlayersController>().myInfo.pk_pos)
                {
                    if (myInfo.pk_pos == GameConfigure.serverInfo.pk_pos)
                    {
                        partDamage = ShootScene.instance.myHeros.Attack;
                        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                    }
                    else
                    {
                        //换成玩家属性伤害
                        partDamage = ShootScene.instance.enemyHeros.Attack;
                        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                    }
                    AddForce(this.transform.position, true);
                    Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                    Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                }
                else
                {
                    Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                    Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                    AddForce(Vector3.zero, false);
                    Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                    Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                }
                HitSound();
                Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                break;
            case "Ground":
                this.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                // A ground hit counts as a hero hit only when the recorded time string matches the
                // hero-hit time to the second. The check at the top leaves a ground hit after a
                // hero hit alone, so time is still null here.
                time1 = System.DateTime.Now.ToString();
                if (time == time1)
                {
                    if (myInfo.pk_pos == GameConfigure.serverInfo.pk_pos)
                    {
                        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                        JFSocket.GetInstance().Damage(ShootScene.instance.myHeros.Attack, 0);
                        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                    }
                    else
                    {
                        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                        JFSocket.GetInstance().Damage(ShootScene.instance.enemyHeros.Attack, 0);
                        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition );
                        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                    }
                    Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                    Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                    AddForce(this.transform.position, true);
                    Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                    Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                }
                else
                {
                    
                    Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                    Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                    // partDamage is zeroed so that a plain ground hit shows no number; Thrust
                    // still runs and, when JFSocket's attack flag is set, sends damage 0.
                    partDamage = 0;
                    AddForce(Vector3.zero, false);
                    Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                    Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                }

                Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                // Within this method, only ground hits shake the camera.
                iTween.ShakePosition(ShootScene.instance.MainCamera, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
                HitSound();
                break;
        }
        Debug.Log(GameConfigure.serverInfo.myHeroInfo.haters + "  my");
        Debug.Log(GameConfigure.serverInfo.enemyInfo.haters + "  enemy");
        // Hero positions are set from the server info again once the hit is resolved.
        ShootScene.instance.myPlayer.transform.localPosition = GameConfigure.serverInfo.myHeroInfo.myPos;
        ShootScene.instance.enemyPlayer.transform.localPosition = GameConfigure.serverInfo.enemyInfo.myPos;
        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
        GameInfo.isMove = true;
    }

    /// <summary>
    /// Plays the scene's hit sound for this shell's prefab name; names not in the list play
    /// nothing.
    /// </summary>
    void HitSound()
    {
        switch (this.name)
        {
            case "chazi1(Clone)":
            case "chazi2(Clone)":
                ShootScene.instance.zhuSound.Play();
                break;
            case "bianpao(Clone)":
                ShootScene.instance.sunSound.Play();
                break;
            case "luobo(Clone)":
            case "qiezi(Clone)":
            case "huanggua(Clone)":
                ShootScene.instance.shaSound.Play();
                break;
        }
    }
    #endregion
}
