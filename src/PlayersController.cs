/*
 * Drives one hero in the shooting scene: it shows and hides the aiming line, creates the hero's
 * shell, and plays the hero's sounds and animator triggers. ShootShell reads the shot power from
 * the scene's power bar and sets the "isAttack" trigger. ShellManager spawns the shell at shootPos
 * and passes it myInfo through ShellMove.setInfo. A shell's hit comes back as Thrust, which pushes
 * the hero two units away from the hit and reports the damage through JFSocket, either at once or
 * later through ziDanOver, with the value field carrying the amount between them.
 */
using UnityEngine;

public class PlayersController : MonoBehaviour {
    public AudioSource AttackMusic;
    public AudioSource DeadMusic;
    public AudioSource[] InjuredMusics;
    public AudioSource BiShaMusic;
    public AudioSource ChuChangMusic;
    public AudioSource JiesuoMusic;
    public AudioSource WinMusic;
    public GameObject line;//一级防止射击前预判路线显示隐藏
    public GameObject Arrows;
    public bool viewline = false;
    public GameObject shootPos;
    public GameObject spark;
    public GameObject attackEffects;//攻击特效，眼睛
    public EnemyInfo myInfo;
    /// <summary>
    /// Damage from the latest Thrust call, kept so that ziDanOver, which runs later, can send it.
    /// </summary>
    public int value;
    // Use this for initialization
    void Start () {
        
	}

	// Update is called once per frame
	void Update () 
    {
        
    }

    /// <summary>
    /// viewline is set even when line is null, but the power bar and Arrows are shown only when
    /// there is a line, so Arrows must be assigned wherever line is.
    /// </summary>
    public void viewLine()
    {
        viewline = true;
        if(line!=null)
        {
            ShootScene.instance.powerSplit.gameObject.SetActive(true);
            line.SetActive(true);
            Arrows.SetActive(true);
        }
    }
    public void viewArrows()
    {
        Arrows.SetActive(true);
    }
    /// <summary>
    /// 使用子弹
    /// </summary>
    public void ShellManager()
    {
        GameObject shell;
        // Range with int bounds leaves out the upper bound, so i is 0, 1 or 2 and each of the
        // three Shaseng shells has a one in three chance.
        int i = UnityEngine.Random.Range(0, 3);
        // The hero is told apart by its clone name; any name other than these two falls to the
        // last branch, which picks chazi1 for pk_pos "1p" and chazi2 for any other value.
        if(this.name=="Sunwukong(Clone)")
        {
            shell = Instantiate(Resources.Load("Shell/Player/bianpao"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, shootPos.transform.position.z), Quaternion.identity) as GameObject;
        }
        else if(this.name=="Shaseng(Clone)")
        {
            if(i==0)
            {
                shell = Instantiate(Resources.Load("Shell/Player/huanggua"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, shootPos.transform.position.z), Quaternion.identity) as GameObject;
            }
            else if(i==1)
            {
                shell = Instantiate(Resources.Load("Shell/Player/luobo"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, shootPos.transform.position.z), Quaternion.identity) as GameObject;
            }
            else
            {
                shell = Instantiate(Resources.Load("Shell/Player/qiezi"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, shootPos.transform.position.z), Quaternion.identity) as GameObject;
            }
        }
        else
        {
            if(myInfo.pk_pos=="1p")
            {
                shell = Instantiate(Resources.Load("Shell/Player/chazi1"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, shootPos.transform.position.z), Quaternion.identity) as GameObject;
            }
            else
            {
                shell = Instantiate(Resources.Load("Shell/Player/chazi2"), new Vector3(shootPos.transform.position.x, shootPos.transform.position.y, shootPos.transform.position.z), Quaternion.identity) as GameObject;
            }
        }
        if(spark!=null)
        {
            spark.SetActive(false);
        }
      
        // setInfo gives the shell its launch angle, power and side from myInfo, so myInfo must be
        // filled in before a shot.
        shell.GetComponent<ShellMove>().setInfo(myInfo);
        attackEffects.SetActive(false);
        attackEffects.GetComponent<ParticleSystem>().Stop();
        Debug.Log(shell.name);

    }

    void AttackMusicPlay()
    {
        AttackMusic.Play();
    }

    public void ShootShell()
    {
        if (AttackMusic != null)
        {
            if(this.name=="Sunwukong(Clone)")
            {
                AttackMusic.Play();
            }
            else
            {
                AttackMusic.Play();
            }
        }
        if (line != null)
        {
            line.SetActive(false);
            Arrows.SetActive(false);
            // Power is the bar's fill times 100, so a fill of 0.63 gives 63; it is read only when
            // a line is assigned.
            ShootScene.instance.power = ShootScene.instance.powerImage.fillAmount * 100;
        }
        GetComponent<Animator>().SetTrigger("isAttack");
    }
    /// <summary>
    /// 击中伤害
    /// </summary>
    /// <param name="pos"></param>
    public void Thrust(Vector3 pos,int _value, bool isMove)
    {
        GameInfo.isMove = true;
        value = _value;
        // With JFSocket's attack flag set and no knockback, damage is sent at once with winId 0,
        // and the method returns before any animation or sound. With knockback, sending waits
        // GameInfo.moveTime + 1 seconds so that ziDanOver can record the position after the move.
        if (JFSocket.GetInstance().attack)
        {
            if (!isMove)
            {
                Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                JFSocket.GetInstance().Damage(_value, 0);
                return;
            }
            else
            {
                Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
                Invoke("ziDanOver", GameInfo.moveTime + 1);

            }
        }
        if (isMove)
        {
            GetComponent<Animator>().SetTrigger("isAttacked1");
            if (InjuredMusics.Length != 0)
            {
                InjuredMusics[UnityEngine.Random.Range(0, InjuredMusics.Length)].Play();
            }
            // The hero is pushed away from the hit point: a hit more than 0.05 to its left sends
            // it 2 units right, and a hit within 0.05 either way moves nothing. Near the edge it
            // is sent to where it already stands: at x 56, 56 + 1 >= 57, so it stays; at x 50 it
            // goes to 52.
            if (pos.x < transform.position.x - 0.05f)
            {
                if (transform.position.x + 1 >= 57)
                {
                    iTween.MoveTo(this.gameObject, new Vector3(transform.position.x, transform.position.y, transform.position.z), GameInfo.moveTime);
                }
                else
                {
                    iTween.MoveTo(this.gameObject, new Vector3(transform.position.x + 2, transform.position.y, transform.position.z), GameInfo.moveTime);
                   
                }
                Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
            }
            else if (pos.x > transform.position.x + 0.05f)
            {
                // Mirror of the other edge: at x -6.6, -6.6 - 1 = -7.6 is below -7.5, so it stays;
                // at x 0 it goes to -2.
                if (transform.position.x - 1 < -7.5f)
                {
                    iTween.MoveTo(this.gameObject, new Vector3(transform.position.x , transform.position.y, transform.position.z),  GameInfo.moveTime);
                }
                else
                {
                    iTween.MoveTo(this.gameObject, new Vector3(transform.position.x - 2, transform.position.y, transform.position.z), GameInfo.moveTime);
                }
                Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
                Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
            }
        }
        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
   
    }
    void ziDanOver()
    {
        // Cancelling its own pending calls means that if two hits queued ziDanOver, the first run
        // clears the second. Only one Damage is then sent, carrying the value from the later
        // Thrust.
        CancelInvoke("ziDanOver");
        int winId=0;
        Debug.Log("ziDanOver");
        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
        // This hero's local position is stored as the enemy position in the server info before the
        // damage is sent.
        GameConfigure.serverInfo.enemyInfo.myPos = this.transform.localPosition;
        Debug.Log(ShootScene.instance.myPlayer.transform.localPosition);
        Debug.Log(ShootScene.instance.enemyPlayer.transform.localPosition);
        JFSocket.GetInstance().Damage(value, winId); 
    }
    public void win()
    {
        if (WinMusic != null)
        {
            WinMusic.Play();
        }
        // Each known hero name is turned to its own fixed yaw; any other name keeps its rotation.
        if(this.name == "Sunwukong(Clone)")
        {
            this.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
        else if(this.name == "Zhubajie(Clone)")
        {
            this.transform.rotation = Quaternion.Euler(0, 198, 0);
        }
        else if(this.name == "Shaseng(Clone)")
        {
            this.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        GetComponent<Animator>().SetTrigger("isWin");
        GetComponent<Animator>().SetTrigger("isWinStand");
    }

    public void dead()
    {
        if (DeadMusic != null)
        {
            DeadMusic.Play();
        }
        GetComponent<Animator>().SetTrigger("isdead");
        // The siwang effect appears 0.5 seconds after the death trigger, at wherever the hero is
        // at that moment.
        Invoke("siwang", 0.5f);
    }
    void siwang()
    {
        Instantiate(Resources.Load("Effect/Prefab/siwang"), transform.position, Quaternion.identity);
    }
    public void biSha()
    {
        if(BiShaMusic!=null)
        {
            BiShaMusic.Play();
        }
        
    }
    public void chuChang()
    {
        if(ChuChangMusic!=null)
        {
            ChuChangMusic.Play();
        }
        
    }
    public void Jiesuo()
    {
        if(JiesuoMusic!=null)
        {
            JiesuoMusic.Play();
        }
    }
    public void InjuredMusicsplay()
    {
        if(InjuredMusics.Length!=0)
        {
            InjuredMusics[UnityEngine.Random.Range(0, InjuredMusics.Length)].Play();
        }
       
    }
    public void AttackEffectsShow()//攻击眼睛特效
    {
        attackEffects.SetActive(true);
        // Stopping before Play restarts the particles from the beginning, even if they were still
        // running.
        attackEffects.GetComponent<ParticleSystem>().Stop();
        attackEffects.GetComponent<ParticleSystem>().Play();
    }
    public void CancelAnimatiorMove()
    {

    }
    public void SparkShow()
    {
        // Unlike ShellManager, this has no null check, so spark must be assigned.
        spark.SetActive(true);
        Debug.Log("Spark");
    }
    public void RecoverAnimatorMove()
    {

    }
    public void DeathShow()
    {
       
    }
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.tag);
        switch (other.tag)
        {
            case "zidan":
                // A "zidan" collider that touches the hero is turned off, so it raises no further
                // trigger events.
                other.enabled = false;
                break;
        }
    }
}
