/*
 * Moves the camera along x and, after a camera pan, passes control to GameController or to a
 * side's win method. PositionTrace makes FixedUpdate follow a target at a fixed offset, with x
 * clamped to the min and max range and y held at cameraMinPosY, until StopTrace is called.
 * CameraWhetherMove starts CameraMove one second later. CameraMove eases the camera toward a
 * stored x for one second. It then calls GameController.BountEnd with 1 for "player" and 2
 * otherwise, or, once Win has been called, that side's win method.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    //地图位置
    public GameObject targetPos;
    //距离
    public Vector3 offset;

    /// <summary>
    /// Set in Start, so it is null until Start has run and then holds the last camera started;
    /// other scripts such as EnemyShellMove reach the camera through it.
    /// </summary>
    public static CameraController _instance;

    //判断相机是否开始跟踪
    private bool isTrace;

    //相机最高最低范围
    public float cameraMaxPosY;
    public float cameraMinPosY;
    //相机最左最右范围
    public float cameraMaxPosX;
    public float cameraMinPosX;

    //相机第三人称时Z轴固定位置
    public float cameraPosZ;

    //人物的位置
    public Vector3 targetObjectPos;

    //判断相机移动
    private bool isMove;

    private float smothing = 50;
    /// <summary>
    /// Lerp fraction per second in CameraMove: with a 0.02 s fixed step, each step covers 8% of the
    /// remaining distance.
    /// </summary>
    private float smoothing = 4;

    private float count;

    private string roleName;

    public bool isWin;

    public GameObject mask;

    public int b;

    public bool start;
    public bool AIstart;
    public bool Playerstart;

    //随机获取角度数
    public int getRangeNum;

    //角度数
    private int a;

    //角度数量
    private int numCount;

    // Use this for initialization
    void Start()
    {
        _instance = this;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (isTrace && targetPos!= null)//当开始跟踪目标且目标不能为空的时候
        {
            //设置相机的位置
            Vector3 pos = targetPos.transform.position + offset;
            // Example: with min -5, max 5 and pos.x 7, the camera sits at x 5, while z still
            // follows target plus offset.
            if (pos.x <= cameraMinPosX)
            {
                transform.position = new Vector3(cameraMinPosX, cameraMinPosY, pos.z);
            }
            else if (pos.x >= cameraMaxPosX)
            {
                transform.position = new Vector3(cameraMaxPosX, cameraMinPosY, pos.z);
            }
            else
            {
                transform.position = new Vector3(pos.x, cameraMinPosY, pos.z);
            }   
        }
        CameraMove();
    }

    /// <summary>
    /// 开始跟踪
    /// </summary>
    /// <param name="go">目标</param>
    public void PositionTrace(GameObject go)
    {
        targetPos = go;
        // The offset is taken from where the camera is now, so it keeps its present separation
        // from the new target; go must not be null.
        offset = transform.position - targetPos.transform.position;
        isTrace = true;
    }

    /// <summary>
    /// 停止跟踪
    /// </summary>
    public void StopTrace()
    {
        isTrace = false;
    }

    //相机是否需要移动
    public void CameraWhetherMove(Vector3 pos, string name)
    {
        targetObjectPos = pos;
        roleName = name;
        // The string must keep matching the method name Delayed.
        Invoke("Delayed",1f);
    }

    /// <summary>
    /// 方法名称：Delayed()
    /// 功  能： 相机开始移动
    /// </summary>
    public void Delayed()
    {
        isMove = true;
    }

    public void CameraMove()
    {
        if (isMove )
        {
            // count times the pan and is reset only at the end of a pan that does not lead to a
            // win.
            count += Time.fixedDeltaTime;
            if (targetObjectPos.x <= cameraMinPosX)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(cameraMinPosX , -1.43f, transform.position.z), smoothing * Time.fixedDeltaTime);
            }
            else if (targetObjectPos.x >= cameraMaxPosX )
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(cameraMaxPosX + 0.65f, -1.43f, transform.position.z), smoothing * Time.fixedDeltaTime);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(targetObjectPos.x, -1.43f, transform.position.z), smoothing * Time.fixedDeltaTime);
            }

            // The pan ends after about one second of fixed steps whether or not the camera has
            // reached the target x.
            if (count >= 1f)
            {
                if (!isWin)
                {
                    isMove = false;
                    // With posCount 2, a new value goes to winda after the non-player side's pan;
                    // otherwise one goes to windb after the player's.
                    if (GameController._instance.posCount == 2)
                    {
                        if (roleName == "player")
                        {
                            GameController._instance.BountEnd(1);
                        }
                        else
                        {
                            GameController._instance.BountEnd(2);

                            numCount++;
                            // Random.Range(-1, 2) yields -1, 0 or 1, and 0 becomes -1; the loop
                            // rejects a repeat of the last value, so once getRangeNum is -1 or 1
                            // each pick flips it, and a starting 0 accepts the first pick.
                            do 
                            {
                                //随机获取角度数
                                a = Random.Range(-1, 2);

                                //判断角度数是否为0
                                if (a == 0)
                                {
                                    a = -1;
                                }
                            } while (getRangeNum == a);                    

                            //获取角度
                            getRangeNum = a;
                            GameController._instance.winda = getRangeNum;
                            start = true;
                            AIstart = true;
                        }
                    }
                    else
                    {
                        if (roleName == "player")
                        {
                            GameController._instance.BountEnd(1);
                            numCount++;
                            do
                            {
                                //随机获取角度数
                                b = Random.Range(-1,2);

                                //判断角度数是否为0
                                if (b == 0)
                                {
                                    b = -1;
                                }
                            } while (getRangeNum == b);

                            //获取角度
                            getRangeNum = b;
                            GameController._instance.windb = getRangeNum;
                            start = true;
                            Playerstart = true;
                        }
                        else
                        {
                            GameController._instance.BountEnd(2);
                        }

                    }

                    count = 0;
                }
                else
                {
                    // isMove is cleared first, so the win method runs only once.
                    isMove = false;
                    if (roleName == "player")
                    {
                        PlayerController._instance.PlayerWin();
                    }
                    else
                    {
                        EnemyController._instance.EnemyWin();
                    }
                }
                              
            }
        }
    }


    /// <summary>
    /// Only marks the state; the win call happens when the current or next pan finishes.
    /// </summary>
    public void Win()
    {
        isWin = true;
    }
}
