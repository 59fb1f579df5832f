/*
 * An enemy projectile that launches from the AI's power and angle, tilts to follow its arc, and
 * resolves the hit when it enters a trigger. Start takes power and angle from EnemyAIController
 * and makes the camera trace the shell. It sets the Rigidbody velocity once from the rotation of
 * the object tagged "paowuxian"; after that physics moves the shell and FixedUpdate only turns it.
 * OnTriggerEnter acts on the other collider's tag: Head, Hrunk and Foot harm the player, while
 * Ground only ends the shot. Any of these four tags destroys the shell. Every trigger then resets
 * shared display and sound state.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyShellMove : MonoBehaviour
{

    //射出角度
    public float Angle = 45;

    //重力
    public float Gravity = -30;

    //回位速度
    private Vector3 GravitySpeed = Vector3.zero;

    public float Power;

    Vector3 MoveSpeed;
    float dTime = 0;
    Vector3 currentAngle;

    //伤害数字
    int damage = 10;

    /// <summary>
    /// Copied once when the component is constructed, so PlayerController._instance must already
    /// exist then, and later changes are not seen.
    /// </summary>
    private int windAngle = PlayerController._instance.windAngle;

    private bool isPlay = true;

    //爆炸半径
    private float radius;

    //是否爆炸
    private float explode;

    //部位伤害
    private float partDamage;

    //是否输出伤害
    private bool isHarm;

    //爆炸类型
    private string explodeName;

    /// <summary>
    /// Static, so explosion effects are pooled across all shells and outlive each shell; entries
    /// can become null once destroyed, hence the null check in ExplodeManager.
    /// </summary>
    public static List<GameObject> explodeArray = new List<GameObject>();

    GameObject go;
    // Use this for initialization
    void Start()
    {
        // Random.Range on floats includes both ends: an AI power of 12 gives a launch power from 9
        // to 15.
        Power = Random.Range(EnemyAIController._instance.Power - 3f,EnemyAIController._instance.Power+3f);

        Angle = EnemyAIController._instance.Angle;

        //初始化弹丸弧度
        currentAngle = Vector3.zero;

        // Tracing starts here, and the body-part and Ground cases in OnTriggerEnter call
        // StopTrace.
        CameraController._instance.PositionTrace(gameObject);

        // sunwukong 25, zhubajie 20, any other name 22. The Head case repeats this table but names
        // shaseng for 22, so with any other enemy name a head hit calls PlayerHarm with nothing
        // and leaves partDamage at 0.
        if (GameController._instance.enemy.name == "sunwukong")
        {
            damage = 25;
        }
        else if (GameController._instance.enemy.name == "zhubajie")
        {
            damage = 20;
        }
        else
        {
            damage = 22;
        }

        //设定弹丸爆炸类型
        if (this.name == "bianpao1(Clone)")
        {
            // Unity names clones as the prefab name plus "(Clone)", so the effect and radius
            // follow the prefab; any unlisted shell falls back to zhubajie_baozha.
            explodeName = "sunwukong_baozha";
            radius = 2.5f;
        }
        else if (this.name == "huanggua1(Clone)")
        {
            explodeName = "shaseng_huangguabaozha";
            radius = 3f;
        }
        else if (this.name == "luobo1(Clone)")
        {
            explodeName = "shaseng_luobobaozha";
            radius = 3f;
        }
        else if (this.name == "qiezi1(Clone)")
        {
            explodeName = "shaseng_qiezibaozha";
            radius = 3f;
        }
        else
        {
            explodeName = "zhubajie_baozha";
            radius = 3f;
        }


        // Angle adds to the launcher's z rotation in degrees. The direction (-sin z, cos z) points
        // straight up at z 0 and left at z 90. At z 45 with Power 12 the speed is 11.4, so the
        // velocity is about (-8.06, 8.06).
        float z = GameObject.FindGameObjectWithTag("paowuxian").transform.rotation.eulerAngles.z + Angle ;
        z = Mathf.Deg2Rad * z;  //转为弧度
        // MoveSpeed, from which FixedUpdate tilts the shell, is the launch velocity itself.
        GetComponent<Rigidbody>().velocity = MoveSpeed = new Vector2(-Mathf.Sin(z), Mathf.Cos(z)) * Power * 0.95f;  //发射速度为定值


    }

    /// <summary>
    /// The tilt comes from the launch velocity, elapsed time and this class's Gravity, not from the
    /// Rigidbody's measured velocity.
    /// </summary>
    void FixedUpdate()
    {
        // dTime grows by one fixed step per call, so after 0.2 s with Gravity -30 the vertical
        // term is -6.
        GravitySpeed.y = Gravity * (dTime += Time.fixedDeltaTime);
        //利用反正切算出每一帧的弧度
        currentAngle.z = Mathf.Atan((MoveSpeed.y + GravitySpeed.y) / MoveSpeed.x) * Mathf.Rad2Deg;

        // Example: launch velocity (-8, 8) after 0.2 s gives atan(2 / -8), about -14 degrees. Atan
        // stays between -90 and 90, and an x of 0 divides to infinity, giving 90 or -90.
        transform.eulerAngles = currentAngle;
    }

    //结束飞行
    void AddForce(Vector3 pos)
    {
        // Called after the harm in each body-part case, never for Ground.
        PlayerController._instance.Thrust(pos);
    }

    void HitAudio()
    {
        // Only chazi(Clone) and bianpao1(Clone) load a clip; for any other shell, Play replays
        // whatever clip playerAudio already holds.
        switch (this.name)
        {
            //孙悟空的攻击音效
            case "chazi(Clone)":
                ObjectInfo._instance.playerAudio.clip = ((AudioClip)Resources.Load("Music/Sunwukong/InjuredMusic2"));
                break;
            //猪八戒的攻击音效
            case "bianpao1(Clone)":
                ObjectInfo._instance.playerAudio.clip = ((AudioClip)Resources.Load("Music/Zhubajie/InjuredMusic2"));
                break;

            default: break;
        }
        ObjectInfo._instance.playerAudio.Play();
    }

    void HitSound()
    {
        // chazi1 and chazi2 use zhuSound, bianpao uses sunSound, and huanggua1, luobo1 and qiezi1
        // use shaSound; other names play nothing.
        switch (this.name)
        {
            case "chazi1(Clone)": ObjectInfo._instance.zhuSound.Play(); break;
            case "chazi2(Clone)": ObjectInfo._instance.zhuSound.Play(); break;
            case "bianpao(Clone)": ObjectInfo._instance.sunSound.Play(); break;
            case "huanggua1(Clone)": ObjectInfo._instance.shaSound.Play(); break;
            case "luobo1(Clone)": ObjectInfo._instance.shaSound.Play(); break;
            case "qiezi1(Clone)": ObjectInfo._instance.shaSound.Play(); break;

            default: break;
        }
    }

    /// <summary>
    /// Reuses an inactive pooled effect of the same prefab if one exists; otherwise it creates one
    /// and adds it to the shared list, so the list grows by at most one per call.
    /// </summary>
    public void ExplodeManager()
    {
        for (int i = 0; i < explodeArray.Count; i++)
        {
            if (explodeArray[i] != null && explodeArray[i].name == explodeName + "(Clone)" && explodeArray[i].activeSelf == false)
            {
                explodeArray[i].transform.position = this.transform.position;
                explodeArray[i].SetActive(true);
                // Zeroing the DestroyObject timer restarts its two-second countdown; Stop then
                // Play restarts the particles, so the first child must carry a ParticleSystem.
                explodeArray[i].GetComponent<DestroyObject>().count = 0f;
                explodeArray[i].transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                explodeArray[i].transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                return;
            }
        }
        // Resources.Load looks the prefab up by path under a Resources folder, without extension.
        var obj = Instantiate(Resources.Load("Effect/Prefab/" + explodeName),
            this.transform.position, Quaternion.identity) as GameObject;
        explodeArray.Add(obj);
    }



    /// <summary>
    /// Runs for every trigger entered, including tags the switch ignores. The code after the switch
    /// always hides EnemyController's line, stops timeAudio, calls RailwayLineShow.RestPos and sets
    /// valueBg to zero scale.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            case "Head":
                if (explode == 0)
                {
                    // partDamage holds the amount so the code after the switch can display it.
                    if (GameController._instance.enemy.name == "sunwukong")
                    {
                        PlayerController._instance.PlayerHarm(25);
                        partDamage = 25f;
                    }
                    else if (GameController._instance.enemy.name == "zhubajie")
                    {
                        PlayerController._instance.PlayerHarm(20);
                        partDamage = 20f;
                    }
                    else if (GameController._instance.enemy.name == "shaseng")
                    {
                        PlayerController._instance.PlayerHarm(22);
                        partDamage = 22f;
                    }

                    // Destroy takes effect after the current frame, so the rest of this handler
                    // still runs on this shell; explode keeps a second part entered meanwhile from
                    // harming again.
                    Destroy(gameObject);
                    explode = 1;
                    CameraController._instance.StopTrace();


                    // These are separate ifs over distinct names, so at most one matches; a shell
                    // with an unlisted name spawns no effect here.
                    if (this.name == "bianpao(Clone)")
                    {
                        Instantiate(Resources.Load("Effect/Prefab/sunwukong_baozha"), transform.position, Quaternion.identity);
                    }
                    if (this.name == "huanggua1(Clone)")
                    {
                        go = Instantiate(Resources.Load("Effect/Prefab/shaseng_huangguabaozha"),
                            transform.position, Quaternion.identity) as GameObject;
                        // The three shaseng effects are turned 90 degrees about z; the others keep
                        // the identity rotation.
                        go.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    }
                    if (this.name == "luobo1(Clone)")
                    {
                        go = Instantiate(Resources.Load("Effect/Prefab/shaseng_luobobaozha"),
                            transform.position, Quaternion.identity) as GameObject;
                        go.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    }
                    if (this.name == "qiezi1(Clone)")
                    {
                        go = Instantiate(Resources.Load("Effect/Prefab/shaseng_qiezibaozha"),
                            transform.position, Quaternion.identity) as GameObject;
                        go.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    }
                    if (this.name == "chazi1(Clone)")
                    {
                        Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"), transform.position, Quaternion.identity);
                    }
                    else if (this.name == "chazi2(Clone)")
                    {
                        Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"), transform.position, Quaternion.identity);
                    }

                    // Shakes mainCamera by up to 0.1 on each axis for one second.
                    iTween.ShakePosition(ObjectInfo._instance.mainCamera, new Vector3(0.1f, 0.1f, 0.1f), 1f);

                    AddForce(this.transform.position);

                    //弹丸击中音效
                    HitSound();
                }
                break;
            // Trunk and foot harm a flat 12 and 8 whatever the enemy. They choose between only
            // sunwukong_baozha for bianpao(Clone) and zhubajie_baozha otherwise, and unlike Head
            // they also play HitAudio.
            case "Hrunk":
                if (explode == 0)
                {
                    PlayerController._instance.PlayerHarm(12);
                    partDamage = 12f;

                    Destroy(gameObject);
                    explode = 1;
                    CameraController._instance.StopTrace();

                    if (this.name == "bianpao(Clone)")
                    {
                        Instantiate(Resources.Load("Effect/Prefab/sunwukong_baozha"), transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"), transform.position, Quaternion.identity);
                    }

                    iTween.ShakePosition(ObjectInfo._instance.mainCamera, new Vector3(0.1f, 0.1f, 0.1f), 1f);

                    AddForce(this.transform.position);

                    HitSound();
                    //被击打时的角色受伤声音
                    HitAudio();                   
                }
                break;           
            case "Foot":
                if (explode == 0)
                {
                    PlayerController._instance.PlayerHarm(8);
                    partDamage = 8f;

                    Destroy(gameObject);
                    explode = 1;
                    CameraController._instance.StopTrace();

                    if (this.name == "bianpao(Clone)")
                    {
                        Instantiate(Resources.Load("Effect/Prefab/sunwukong_baozha"), transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"), transform.position, Quaternion.identity);
                    }

                    AddForce(this.transform.position);

                    HitSound();
                    HitAudio();
                    iTween.ShakePosition(ObjectInfo._instance.mainCamera, new Vector3(0.1f, 0.1f, 0.1f), 1f);

                }
                break;
            // No explode guard and no harm; the camera is handed back to the player through
            // GameController.CameraFollow before the shell is removed.
            case "Ground":
                GameController._instance.CameraFollow("player");

                CameraController._instance.StopTrace();
                Destroy(gameObject);
                if (this.name == "bianpao(Clone)")
                {
                    Instantiate(Resources.Load("Effect/Prefab/sunwukong_baozha"), transform.position, Quaternion.identity);
                }
                if (this.name == "huanggua1(Clone)")
                {
                    go = Instantiate(Resources.Load("Effect/Prefab/shaseng_huangguabaozha"),
                        transform.position, Quaternion.identity) as GameObject;
                    go.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,90));
                }
                if (this.name == "luobo1(Clone)")
                {
                    go = Instantiate(Resources.Load("Effect/Prefab/shaseng_luobobaozha"),
                        transform.position, Quaternion.identity) as GameObject;
                    go.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                }
                if (this.name == "qiezi1(Clone)")
                {
                    go = Instantiate(Resources.Load("Effect/Prefab/shaseng_qiezibaozha"),
                       transform.position, Quaternion.identity) as GameObject;
                    go.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                }
                if (this.name == "chazi1(Clone)")
                {
                    Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"), transform.position, Quaternion.identity);
                }
                else if (this.name == "chazi2(Clone)")
                {
                    Instantiate(Resources.Load("Effect/Prefab/zhubajie_baozha"), transform.position, Quaternion.identity);
                }
                HitSound();
                iTween.ShakePosition(ObjectInfo._instance.mainCamera, new Vector3(0.1f, 0.1f, 0.1f), 1f);
                break;
            default:
                break;
        }
        // For body parts the stored amount is shown once for "player" and then cleared, so a later
        // trigger on the same shell shows nothing.
        if (other.tag != "Ground" && partDamage != 0)
        {
            GameController._instance.HarmShow("player",partDamage);
            partDamage = 0;
        }
        EnemyController._instance.line.SetActive(false);
        // isPlay is per shell, so soundEffectAuido plays once per shell even when several triggers
        // fire.
        if (isPlay)
        {
            ObjectInfo._instance.soundEffectAuido.Play();
            isPlay = false;
        }
        ObjectInfo._instance.timeAudio.Stop();
        RailwayLineShow._instance.RestPos();
        ObjectInfo._instance.valueBg.transform.localScale = new Vector3(0,0,0);
    }

}
