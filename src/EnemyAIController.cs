using UnityEngine;

public class EnemyAIController : MonoBehaviour {

    public static EnemyAIController _instance;

    //敌人对我的攻击力
    //攻击角度
    public float Power, Angle;

    //难度
    private int gameDifficulty;

    //敌方数值范围
    //比我们方高对方大
    private int numberRange;

    //索引
    private int index;

    //+-
    private int count;

    private bool isFirst;

	// Use this for initialization
	void Start () {
        // Integer Range excludes the upper bound, so Power starts at 10 to 14 and gameDifficulty
        // is 1 to 3, giving numberRange 3, 2 or 1.
        Power = Random.Range(10, 15);
	    gameDifficulty = Random.Range(1,4);
        switch (gameDifficulty)
        {
            case 1:
                numberRange = 3;
                break;
            case 2:
                numberRange = 2;
                break;
            case 3:
                numberRange = 1;
                break;
        }

        _instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 方法名称：GainInfo()
    /// 功  能： 获取玩家信息
    /// </summary>
    /// <param name="power">力量值</param>
    /// <param name="angle">角度</param>
    public void GainInfo(float power,float angle)
    {
        index = Random.Range(0, 6);

        //敌人误差范围
        int errorRange = Random.Range(0,11);

        //判断正负+-
        count = Random.Range(1,3);
        // The chance of error falls with index: index 0 errs on errorRange 1 to 10 (10 of 11), and
        // index 5 never does. The miss is numberRange degrees (3, 2 or 1: fewer at a higher
        // difficulty), with its sign taken from count.
        if (errorRange > index * 2)
        {
            if (count == 1)
            {
                Angle = angle + numberRange;
            }
            else
            {
                Angle = angle - numberRange;
            }
        }
        else if(errorRange <= index * 2)
        {
            Angle = angle;
        }

        Power = power;

        Power = power;

        Invoke("ShootShell", 2f);
    }

    public void ShootShell()
    {
        // Fires only once per FirstShell call, so a duplicate Invoke does not shoot twice.
        if (isFirst)
        {
            GameController._instance.TimePause();
            EnemyController._instance.ShootShell(0, 0);
            isFirst = false;
        }
    }

    public void FirstShell()
    {
        isFirst = true;
    }
}
