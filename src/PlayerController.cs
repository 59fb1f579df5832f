/*
 * Drives one fighter in a turn-based artillery duel. Its GameObject name and GameController's
 * posCount choose the health bar, the starting health and the projectile. It applies damage and
 * falls, and plays the matching voice, effect and camera move. Projectiles are either spawned
 * straight from Resources prefabs (ShellManager) or taken from the static shellList pool
 * (PlayerShellManager), which every instance shares. Shared UI, audio sources and prefabs are read
 * through ObjectInfo._instance, so ObjectInfo's Start must have run before this Start. MovePlayer
 * is called through Invoke by its name string, so renaming it breaks that call without a compile
 * error.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Assigned at the end of Start, so code reading it earlier gets whatever it held before, or
    /// null.
    /// </summary>
    public static PlayerController _instance;

    /// <summary>
    /// Current health: a fall below y = -6 sets it to 0, and damage can push it below 0.
    /// </summary>
    public float hp = 100;
    /// <summary>
    /// Full health for this character and the divisor for the bar fill; Start sets it to 100, 110
    /// or 125.
    /// </summary>
    private float startHp = 100;
    private string shellName;           //玩家发射炮弹名字

    public GameObject shootPos;         //发射炮弹的位置
    private Image playerImage;

    public GameObject spark;                //火花
    public GameObject attackEffects;        //孙悟空攻击特效

    public GameObject line;                 //曲线

    private bool isShell = true;
    private bool isFirst = true;
    private bool isFloated = false;     //开始触发掉落
    private bool isWin = true;        //是否可以攻击自己

    /// <summary>
    /// Static, so it outlives any one PlayerController and is shared by all of them; nothing here
    /// clears it, so each Start appends one more entry.
    /// </summary>
    public static List<GameObject> shellList = new List<GameObject>();          //炮弹列表，让其重复使用

    /// <summary>
    /// Holds the x captured by CancelAnimatiorMove; Update pins the transform to it while isMove is
    /// false.
    /// </summary>
    private float posX;                     //角色移动发生变化的固定X值
    private bool isMove = true;

    /// <summary>
    /// wind and windAngle are rewritten by Wind() from CameraController's getRangeNum each time
    /// ShootShell runs.
    /// </summary>
    public float wind;                 //孙悟空风向影响的力度
    public int windAngle;              //孙悟空风向影响的角度

    // Use this for initialization
    void Start()
    {
        GameController._instance.esc = true;

        // Side 1 uses the left health bar; any other posCount value uses the right one.
        if (GameController._instance.posCount == 1)
        {
            playerImage = ObjectInfo._instance.leftHpImage;
        }
        else
        {
            playerImage = ObjectInfo._instance.rightHpImage;
        }
        //初始化名字
        if (name == "sunwukong")
        {
            // Starting health by GameObject name: 100 here, 110 for shaseng and 125 for every
            // other name, zhubajie included.
            hp = 100;
            startHp = 100;
        }
        else if (name == "shaseng")
        {
            hp = 110;
            startHp = 110;
        }
        else
        {
            hp = 125;
            startHp = 125;
        }


        // shellName is the prefab name that PlayerShellManager matches clones against; zhubajie's
        // also depends on the side, and any name other than these two gets huanggua1.
        if (name == "sunwukong")
        {
            shellName = "bianpao1";

            // Each Start seeds the shared pool with the prefab reference held by ObjectInfo, not a
            // new instance.
            shellList.Add(ObjectInfo._instance.bainpao);            //加入列表
        }
        else if (name == "zhubajie")
        {
            if (GameController._instance.posCount == 1)
            {
                shellName = "chazi11";
                shellList.Add(ObjectInfo._instance.chazi[0]);       //加入列表
            }
            else
            {
                shellName = "chazi22";
                shellList.Add(ObjectInfo._instance.chazi[1]);       //加入列表
            }
        }
        else
        {
            shellName = "huanggua1";

            shellList.Add(ObjectInfo._instance.bainpao);            //加入列表
        }

        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // Falling below y = -6 counts as death. isFirst makes this run only once, and the hp > 0
        // test skips it when damage has already killed the fighter.
        if (transform.position.y <= -6)
        {
            if (isFirst)
            {
                if (hp > 0)
                {
                    // Health and bar are zeroed directly, without PlayerHarm, so the 1-unit death
                    // shift and the harm sound do not happen. MovePlayer then runs after one
                    // second through Invoke.
                    hp = 0;
                    playerImage.fillAmount = hp;

                    //相机重新回跟踪玩家
                    Invoke("MovePlayer", 1f);
                    GameController._instance.DelayedQuit();                                   //死亡时调用游戏结束

                    GetComponent<Animator>().SetTrigger("isdead");
                    DeathAudio();

                    isFirst = false;
                }
            }
        }
        else
        {
            // Giving up sets hp to 0 without PlayerHarm; this plays the death once (isFirst), not
            // every frame. Exact float equality: hp driven below 0 by damage never matches.
            if (hp == 0 && isFirst)
            {
                GetComponent<Animator>().SetTrigger("isdead");
                isFirst = false;
            }
        }


        // While movement is frozen, x is reset to posX every frame; y and z still change, so the
        // fighter can still fall.
        if (!isMove)
        {
            transform.position = new Vector3(posX, transform.position.y, transform.position.z);
        }
    }

    //发射炮弹函数
    public void ShellManager()
    {
        // With int arguments Random.Range excludes the upper bound, so index is 0, 1 or 2. Only
        // the last branch uses it, giving each of its three projectiles a one-in-three chance.
        int index = Random.Range(0, 3);

        if (name == "sunwukong")
        {
            // Spawned at the muzzle's x and y but at the z of GameController's player, so the
            // shell shares that object's depth.
            Instantiate(Resources.Load("Shell/Player/" + "bianpao1"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
        }
        else if (name == "zhubajie")
        {
            if (GameController._instance.posCount == 1)
            {
                Instantiate(Resources.Load("Shell/Player/" + "chazi11"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Shell/Player/" + "chazi22"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
            }
        }
        else
        {
            if (index == 0)
            {
                Instantiate(Resources.Load("Shell/Player/" + "huanggua1"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
            }
            else if (index == 1)
            {
                Instantiate(Resources.Load("Shell/Player/" + "luobo1"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
            }
            else
            {
                Instantiate(Resources.Load("Shell/Player/" + "qiezi1"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z), Quaternion.identity);
            }
        }



        // After firing, the spark and the particle effect turned on by SparkShow and
        // AttackEffectsShow are switched off again.
        if (spark != null)
        {
            spark.SetActive(false);             //关闭火花预制体
        }
        attackEffects.SetActive(false);       //关闭特效
        attackEffects.GetComponent<ParticleSystem>().Stop();    //关闭粒子
    }

    //人物受伤函数
    public void PlayerHarm(int damage)
    {
        // Damage is subtracted first. With startHp 110 and hp 110, damage 22 leaves 88 and a bar
        // fill of 88 / 110 = 0.8.
        hp -= damage;
        if (hp > 0)
        {
            GetComponent<Animator>().SetTrigger("isAttacked1");
            playerImage.fillAmount = hp / startHp;

            //相机重新回跟踪玩家
            Invoke("MovePlayer", 1f);

            HarmAudio();
        }
        else
        {
            // Lethal or greater damage lands here and hp may now be negative. The bar is set to 0,
            // and the body is nudged 1 unit: left for side 1, right otherwise.
            playerImage.fillAmount = 0f;
            GetComponent<Animator>().SetTrigger("isdead");

            if (GameController._instance.posCount == 1)
            {
                transform.position = new Vector3(transform.position.x - 1f, transform.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(transform.position.x + 1f, transform.position.y, transform.position.z);
            }

            DeathAudio();

            GameController._instance.DelayedQuit();                                   //死亡时调用游戏结束
        }
    }

    //孙悟空攻击特殊结算风向

    void Wind()
    {
        // Maps getRangeNum n in -3..3 onto a force factor. On side 1, wind = 1 + 0.2 × n, so n = 2
        // gives 1.4. The other side mirrors it as 1 - 0.2 × n, so n = 2 gives 0.6. A value outside
        // -3..3 leaves wind as it was.
        if (GameController._instance.posCount == 1)
        {
            //左侧角色，风往应该(左侧角色，风往右吹 1 - 4     左侧角色，风往左吹  -1 - -4)
            if (CameraController._instance.getRangeNum == 0)
            {
                wind = 1;
            }

            if (CameraController._instance.getRangeNum == 1)
            {
                wind = 1.2f;
            }

            if (CameraController._instance.getRangeNum == 2)
            {
                wind = 1.4f;
            }

            if (CameraController._instance.getRangeNum == 3)
            {
                wind = 1.6f;
            }

            if (CameraController._instance.getRangeNum == -1)
            {
                wind = 0.8f;
            }

            if (CameraController._instance.getRangeNum == -2)
            {
                wind = 0.6f;
            }

            if (CameraController._instance.getRangeNum == -3)
            {
                wind = 0.4f;
            }


            // windAngle is -n on both sides (n = 2 gives -2); only the force is mirrored by side.
            windAngle = CameraController._instance.getRangeNum * -1;

        }
        else
        {
            //左侧角色，风往应该(左侧角色，风往右吹 1 - 4     左侧角色，风往左吹  -1 - -4)
            if (CameraController._instance.getRangeNum == 0)
            {
                wind = 1;
            }

            if (CameraController._instance.getRangeNum == -1)
            {
                wind = 1.2f;
            }

            if (CameraController._instance.getRangeNum == -2)
            {
                wind = 1.4f;
            }

            if (CameraController._instance.getRangeNum == -3)
            {
                wind = 1.6f;
            }

            if (CameraController._instance.getRangeNum == 1)
            {
                wind = 0.8f;
            }

            if (CameraController._instance.getRangeNum == 2)
            {
                wind = 0.6f;
            }

            if (CameraController._instance.getRangeNum == 3)
            {
                wind = 0.4f;
            }


            windAngle = CameraController._instance.getRangeNum * -1;
        }



    }

    //发射子弹动画事件
    public void ShootShell(float power,float angle)
    {
        // Wind values are refreshed from the current getRangeNum before the attack trigger is set.
        Wind();


        //根据名字播放音乐
        if (name == "sunwukong")
        {
            ObjectInfo._instance.sun.Play();
        }
        else if (name == "zhubajie")
        {
            ObjectInfo._instance.zhu.Play();
        }
        else if (name == "shaseng")
        {
            ObjectInfo._instance.sha.Play();
        }
        // A name outside the three listed plays no voice but still gets the attack trigger.
        GetComponent<Animator>().SetTrigger("isAttack");
    }


    void sunplay()
    {
        ObjectInfo._instance.sun.Play();
    }

    //火花显示动画事件
    public void SparkShow()
    {
        // A timed-out turn shows no spark.
        if (!GameController._instance.isTimeOut)
        {
            spark.SetActive(true);
        }
    }

    //孙悟空特效显示
    public void AttackEffectsShow()
    {
        // Calling Stop before Play restarts the particle system from its beginning, even if it is
        // still playing.
        attackEffects.SetActive(true);
        attackEffects.GetComponent<ParticleSystem>().Stop();
        attackEffects.GetComponent<ParticleSystem>().Play();        //播放粒子
    }

    //玩家胜利函数
    public void PlayerWin()
    {
        WinAudio();

        // A 180° turn about y makes the fighter face the other way for the win pose; both win
        // triggers are set in the same frame.
        transform.rotation = Quaternion.Euler(0, 180, 0);
        GetComponent<Animator>().SetTrigger("isWin");
        GetComponent<Animator>().SetTrigger("isWinStand");

        GameController._instance.DelayedQuit();                                   //调用游戏结束
    }

    //沙憎弹出函数
    public void Thrust(Vector3 pos)
    {
        // Pushes the fighter 2 units away from pos over 2 seconds using iTween. If pos is more
        // than 0.5 to the left, it moves right; if more than 0.5 to the right, it moves left;
        // within 0.5 either way, it does not move. Example: at x = 36.5 with pos to the left, 38.5
        // ≥ 38, so it tweens to its own position and stays put.
        if (pos.x < transform.position.x - 0.5f)
        {
            if (transform.position.x + 2f >= 38)
            {
                //敌人在左方
                iTween.MoveTo(gameObject, new Vector3(transform.position.x, transform.position.y, transform.position.z), 2f);
            }
            else
            {
                //敌人在左方
                iTween.MoveTo(gameObject, new Vector3(transform.position.x + 2f, transform.position.y, transform.position.z), 2f);
            }
        }
        else if (pos.x > transform.position.x + 0.5f)
        {
            // Mirror limit on the other side: at x = -29.5, -31.5 ≤ -31, so it stays where it is.
            if (transform.position.x - 2f <= -31f)
            {
                //敌人在右方
                iTween.MoveTo(gameObject, new Vector3(transform.position.x, transform.position.y, transform.position.z), 2f);
            }
            else
            {
                //敌人在右方
                iTween.MoveTo(gameObject, new Vector3(transform.position.x - 2f, transform.position.y, transform.position.z), 2f);
            }
        }
    }

    //死亡音乐
    public void DeathAudio()
    {
        // playerAudio is one shared source, so a new clip cuts off whatever it was playing. For a
        // name outside the three listed, the previous clip is replayed.
        if (name == "sunwukong")
        {
            ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Music/Sunwukong/DeadMusic");
        }
        else if (name == "zhubajie")
        {
            ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Music/Zhubajie/DeadMusic");
        }
        else if (name == "shaseng")
        {
            ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Music/Shaseng/DeadMusic");
        }

        ObjectInfo._instance.playerAudio.Play();
        // Only the death sound stops the background music; HarmAudio and WinAudio leave it
        // running.
        ObjectInfo._instance.bgAudio.Stop();        //背景音乐暂停;
    }

    //受伤音乐
    void HarmAudio()
    {
        if (name == "sunwukong")
        {
            ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Music/Sunwukong/InjuredMusic1");
        }
        else if (name == "zhubajie")
        {
            ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Music/Zhubajie/InjuredMusic1");
        }
        else if (name == "shaseng")
        {
            ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Music/Shaseng/InjuredMusic1");
        }

        ObjectInfo._instance.playerAudio.Play();
    }

    //胜利音乐
    public void WinAudio()
    {
        if (name == "sunwukong")
        {
            ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Music/Sunwukong/WinMusic");
        }
        else if (name == "zhubajie")
        {
            ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Music/Zhubajie/WinMusic");
        }
        else if (name == "shaseng")
        {
            ObjectInfo._instance.playerAudio.clip = (AudioClip)Resources.Load("Music/Shaseng/WinMusic");
        }

        ObjectInfo._instance.playerAudio.Play();
    }

    //死亡特效显示
    public void DeathShow()
    {
        // Replaces the clip on the shared effect source, then spawns the death effect at the
        // fighter's current position.
        ObjectInfo._instance.soundEffectAuido.clip = (AudioClip)Resources.Load("Audio/SoundEffect/guihun");
        ObjectInfo._instance.soundEffectAuido.Play();

        Instantiate(Resources.Load("Effect/Prefab/siwang"), transform.position, Quaternion.identity);
    }

    //动画相机跟随事件
    public void MovePlayer()
    {
        // Also reached through Invoke by name, one second after a survived hit or a fall.
        GameController._instance.CameraFollow("player");
    }

    //游戏结束相机跟随
    public void MoveEnemy()
    {
        GameController._instance.CameraFollow("enemy");
    }

    //正向动画炮弹对象池
    public void PlayerShellManager()
    {
        // Reuses the first inactive entry named shellName + "(Clone)", which is the name Unity
        // gives instances. Null entries, such as destroyed objects, are skipped.
        for (int i = 0; i < shellList.Count; i++)
        {
            //激活游戏物体且名字相同
            if (shellList[i] != null && shellList[i].name == (shellName + "(Clone)") && !shellList[i].activeSelf)
            {
                // A reused shell is placed at the muzzle, with z taken from GameController's
                // player, and its rotation is reset, so no position or rotation from its last
                // flight carries over.
                shellList[i].transform.position = new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, GameController._instance.player.transform.position.z);
                shellList[i].transform.rotation = Quaternion.Euler(0, 0, 0);

                // A fresh PlayerShellMove is added on every reuse, so the same clone can collect
                // several copies of it.
                shellList[i].AddComponent<PlayerShellMove>();
                shellList[i].SetActive(true);
                return;
            }
        }

        //没有  实例化
        GameObject shellObj = Instantiate(Resources.Load("Shell/Enemy/" + shellName), transform.position, Quaternion.identity) as GameObject;
        // With no free clone, a new one is loaded from Shell/Enemy at the fighter's own position
        // and pooled. It is not moved to the muzzle or given PlayerShellMove here. Its clone name
        // lets later calls reuse it once it is inactive.
        shellList.Add(shellObj);
        return;
    }

    //取消物体移动返回
    public void CancelAnimatiorMove()
    {
        isMove = false;
        posX = transform.position.x;
    }

    //恢复动画移动
    public void RecoverAnimatorMove()
    {
        isMove = true;
    }
}
