/*
 * Predicts projectile paths by stepping a constant launch velocity plus a vertical gravity
 * velocity that grows with elapsed time, in Time.fixedDeltaTime steps. CountPowerAndAngle stores
 * an origin and raises isStart. The next FixedUpdate then brute-forces power from 1 to maxPower
 * and angle from 90 down to -45, until a simulated path passes within 0.8 units of
 * GameController's player; it hands that pair to EnemyAIController.GainInfo. Each search ends
 * inside that one FixedUpdate call, with either a hit or a fixed fallback pair, and clears
 * isStart. Initialize and Line step a single given shot and log its points.
 */
using UnityEngine;

public class RailwayLineShow : MonoBehaviour
{
    public static RailwayLineShow _instance;
    public float Power;
    public float Angle;
    /// <summary>
    /// Gravity times elapsed time gives the vertical velocity, so its sign sets which way paths
    /// bend; this class never assigns it.
    /// </summary>
    public float Gravity;
    /// <summary>
    /// MoveSpeed is the launch velocity; GravitySpeed carries only the y velocity added by gravity
    /// so far.
    /// </summary>
    private Vector3 MoveSpeed;      //位移速度
    private Vector3 GravitySpeed = Vector3.zero;
    private float dTime;
    private Vector3 currentAngle;       //当前角度

    /// <summary>
    /// shootPos is the moving simulated point; dotPos is the origin that every candidate path
    /// restarts from.
    /// </summary>
    private Vector3 shootPos;
    private Vector3 dotPos;             //点的位置
    private int dotCount;

    private bool isStart;
    private int minAngle;
    /// <summary>
    /// Highest launch speed tried. With angles 90 down to -45, that is 50 × 136 = 6800 candidates,
    /// each up to 501 steps, all run within one FixedUpdate call.
    /// </summary>
    private int maxPower = 50;

    // Use this for initialization
    void Start()
    {
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        // Lowest power is tried first and, for each power, the highest angle, so the first hit is
        // the weakest shot that reaches the target.
        if (isStart)
        {
            if (GameController._instance.posCount == 1)
            {
                // Only scene 1 tests obstacles. A path is dropped within 1.5 of obstacle 0 or
                // within 1.2 of obstacles 1 and 2. These tests come before the target test, so a
                // point near both counts as blocked.
                if (GameController._instance.sceneIndex == 1)
                {
                    for (int Power = 1; Power <= maxPower; Power++)
                    {
                        for (int Angle = 90; Angle >= -45; Angle--)
                        {
                            // The loop variables shadow the fields, so this. is needed to write
                            // the pair that GainInfo receives.
                            this.Power = -Power;
                            this.Angle = -Angle;
                            // Each candidate restarts time, gravity velocity and position from the
                            // origin; otherwise the previous path would carry over into it.
                            dTime = 0;
                            GravitySpeed = Vector3.zero;
                            currentAngle = Vector3.zero;

                            shootPos = dotPos;

                            // Side 1 negates power and angle. For p = 10 and a = 45, Vector3.right
                            // rotated by -45° is (0.71, -0.71), and times -10 that gives (-7.1,
                            // 7.1), up and to the left. The other side keeps both positive and
                            // gets (7.1, 7.1), up and to the right.
                            MoveSpeed = Quaternion.Euler(new Vector3(0, 0, this.Angle)) * Vector3.right * this.Power;

                            for (int i = 0; i <= 500; i++)
                            {
                                // Gravity velocity is recomputed from total elapsed time, then the
                                // position advances by the summed velocity for one step. With
                                // fixedDeltaTime 0.02 and Gravity -10, the first step adds -0.2 to
                                // vertical speed.
                                GravitySpeed.y = Gravity * (dTime += Time.fixedDeltaTime);

                                shootPos += (MoveSpeed + GravitySpeed) * Time.fixedDeltaTime;

                                if (Vector3.Distance(shootPos, ObjectInfo._instance.ObstacleArray[0].transform.position) <= 1.5f)
                                {
                                    break;          //跳过这次层循环
                                }

                                if (Vector3.Distance(shootPos, ObjectInfo._instance.ObstacleArray[1].transform.position) <= 1.2f)
                                {
                                    break;          //跳过这次层循环
                                }

                                if (Vector3.Distance(shootPos, ObjectInfo._instance.ObstacleArray[2].transform.position) <= 1.2f)
                                {
                                    break;          //跳过这次层循环
                                }

                                if (Vector3.Distance(shootPos, GameController._instance.player.transform.position) <= 0.8f)
                                {
                                    //判定条件成立
                                    EnemyAIController._instance.GainInfo(this.Power, this.Angle);

                                    isStart = false;            //是否开始为否

                                    return;         //跳出函数
                                }

                                // A path below y = -10 is abandoned; otherwise it runs at most 501
                                // steps.
                                if (shootPos.y < -10)
                                {
                                    break;          //跳过该次层循环
                                }
                            }

                            // Reached only when the very last candidate also missed, so GainInfo
                            // always receives some pair and isStart is always cleared.
                            if (Power == maxPower && Angle == -45)
                            {
                                //未找到，给条件
                                EnemyAIController._instance.GainInfo(-40, -35);
                                isStart = false;
                                return;
                            }
                        }
                    }

                }
                else
                {
                    for (int Power = 1; Power <= maxPower; Power++)
                    {
                        for (int Angle = 90; Angle >= -45; Angle--)
                        {
                            this.Power = -Power;
                            this.Angle = -Angle;
                            dTime = 0;
                            GravitySpeed = Vector3.zero;
                            currentAngle = Vector3.zero;

                            shootPos = dotPos;

                            MoveSpeed = Quaternion.Euler(new Vector3(0, 0, this.Angle)) * Vector3.right * this.Power;

                            for (int i = 0; i <= 500; i++)
                            {
                                GravitySpeed.y = Gravity * (dTime += Time.fixedDeltaTime);

                                shootPos += (MoveSpeed + GravitySpeed) * Time.fixedDeltaTime;


                                if (Vector3.Distance(shootPos, GameController._instance.player.transform.position) <= 0.8f)
                                {
                                    //判定条件成立
                                    EnemyAIController._instance.GainInfo(this.Power, this.Angle);

                                    isStart = false;            //是否开始为否

                                    return;         //跳出函数
                                }

                                if (shootPos.y < -10)
                                {
                                    break;          //跳过该次层循环
                                }
                            }

                            if (Power == maxPower && Angle == -45)
                            {
                                //未找到，给条件
                                EnemyAIController._instance.GainInfo(-40, -35);
                                isStart = false;
                                return;
                            }
                        }
                    }
                }


            }
            else {
                //右边角色, maxPower , wind; 

                for (int Power = 1; Power <= maxPower; Power++)
                {
                    for (int Angle = 90; Angle >= -45; Angle--)
                    {
                        this.Power = Power;
                        this.Angle = Angle;
                        dTime = 0;
                        GravitySpeed = Vector3.zero;
                        currentAngle = Vector3.zero;

                        shootPos = dotPos;

                        MoveSpeed = Quaternion.Euler(new Vector3(0, 0, this.Angle)) * Vector3.right * this.Power;

                        for (int i = 0; i <= 500; i++)
                        {
                            GravitySpeed.y = Gravity * (dTime += Time.fixedDeltaTime);

                            shootPos += (MoveSpeed + GravitySpeed) * Time.fixedDeltaTime;


                            if (Vector3.Distance(shootPos, GameController._instance.player.transform.position) <= 0.8f)
                            {
                                //判定条件成立
                                EnemyAIController._instance.GainInfo(this.Power, this.Angle);

                                isStart = false;            //是否开始为否

                                return;         //跳出函数
                            }

                            if (shootPos.y < -10)
                            {
                                break;          //跳过该次层循环
                            }
                        }

                        // This side's fallback pair has the opposite signs to side 1's (-40, -35).
                        if (Power == maxPower && Angle == -45)
                        {
                            //未找到，给条件
                            EnemyAIController._instance.GainInfo(40, 35);
                            isStart = false;
                            return;
                        }
                    }
                }
            }

        }
    }

    //初始化参数
    public void Initialize(float power, float angle, float gravity, Vector3 pos)
    {
        this.Power = power;
        this.Angle = angle;

        dTime = 0;
        GravitySpeed = Vector3.zero;
        currentAngle = Vector3.zero;

        // Same launch-velocity formula as the search, without the side negation.
        MoveSpeed = Quaternion.Euler(new Vector3(0, 0, angle)) * Vector3.right * power;

        shootPos = pos;
        dotPos = pos;

        dotCount = 0;       //点变化个数
        Line();
    }

    public void Line()
    {
        // Steps 100 points on from the current shootPos and dTime without resetting them, so a
        // second call continues the same path instead of restarting it.
        for (int i = 0; i < 100; i++)
        {
            GravitySpeed.y = Gravity * (dTime += Time.fixedDeltaTime);

            shootPos += (MoveSpeed + GravitySpeed) * Time.fixedDeltaTime;
            // The direction of travel in degrees, atan(vy / vx) with vx fixed at its launch value;
            // atan keeps the result within -90 to 90, whichever way the shot flies.
            currentAngle.z = Mathf.Atan((MoveSpeed.y + GravitySpeed.y) / MoveSpeed.x) * Mathf.Rad2Deg;

            Debug.Log(shootPos);

        }
    }

    //重置位置
    public void RestPos()
    {
    }

    //得到参数
    public void CountPowerAndAngle(Vector3 pos)
    {
        // FirstShell is called only when no search is pending, so repeated calls before the next
        // FixedUpdate just move the origin.
        if (!isStart)
        {
            EnemyAIController._instance.FirstShell();
        }

        isStart = true;
        dotPos = pos;
        shootPos = pos;

        ObjectInfo._instance.soundEffectAuido.clip = null;
    }

}
