/*
 * Keeps a single TCP client for the match server that sends newline-terminated JSON requests and
 * turns each received JSON line into changes to shared game state. beginServer resolves the host
 * and waits up to three seconds for the connect. It then starts a background thread running
 * ReceiveSocket, which reads one line at a time and switches on its "service" field. Several
 * handlers reply at once through the send methods (connect sends Match, pk_matchd sends Init,
 * damage and attack_success send NewRound or Disconnect), so sends happen on the receive thread as
 * well as on the caller's thread. Results reach the rest of the game only through public flags,
 * message, GameInfo and GameConfigure.serverInfo, which other code polls, while Closed shuts the
 * socket and drops the reference.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using LitJson;

/// <summary>
/// Construction goes only through GetInstance, so every caller shares the one socket, the num
/// counter and the flag fields below for the life of the process.
/// </summary>
public class JFSocket
{
    private Socket clientSocket;
    private static JFSocket instance;//单例实例
    /// <summary>
    /// Status text for display; each handler that sets it overwrites the previous text, so only the
    /// latest server event is kept.
    /// </summary>
    public string message = string.Empty;
    /// <summary>
    /// Holds "Attack" after myAttack and "Damage" after Damage. Damage sends only while this reads
    /// "Attack", which limits it to one Damage message per attack.
    /// </summary>
    public string sendMessage = string.Empty;
    /// <summary>
    /// True when the server's "attack" field is 1 in a ready or exchange_attack message, and false
    /// for any other value. It picks which side the scene locks onto and which branch the attacked
    /// handler takes.
    /// </summary>
    public bool attack;
    public bool exchange_attack;
    public bool harmShowText;
    /// <summary>
    /// Sequence counter sent as "num/uid" in the Rand field and incremented after each use, e.g.
    /// num 3 gives "3/" followed by the uid, and the next message uses 4. It starts at 0 and is not
    /// reset here, so it keeps counting across matches.
    /// </summary>
    int num;
    /// <summary>
    /// goToAI and goToAI1 are only ever set to true in this class. goToAI1 is set on connect, wait
    /// and both disconnect messages, and goToAI only on the two disconnect messages.
    /// </summary>
    public bool goToAI;
    public bool goToAI1;
    /// <summary>
    /// Set by the started message and cleared by attacked.
    /// </summary>
    public bool started;
    public bool arrow;
    /// <summary>
    /// Set by the disconnect and disconnected messages and cleared by connect. While it is true,
    /// match, Init and Ready send nothing. The other send methods do not check it.
    /// </summary>
    public bool disconnect;
    /// <summary>
    /// Always ends up as the sign of the server's raw wind value (-1, 0 or 1), whichever side this
    /// client plays. See the exchange_attack handler.
    /// </summary>
    public int wind;
    public bool windOk;
    /// <summary>
    /// Only written when a pk_matchd message has map &gt; 4. Otherwise it keeps whatever the
    /// previous match left in it.
    /// </summary>
    public string obstaclesJson;
    static Dictionary<string, int> ai;
    private JFSocket()
    {

    }

    //单例模式获得实例
    public static JFSocket GetInstance()
    {
        if (instance == null)
        {
            instance = new JFSocket();
        }
        return instance;
    }

    #region 连接服务器
    /// <summary>  
    /// 连接服务器  
    /// </summary>  
    public void beginServer()
    {
        // A new socket is created on every call, and the reference to any previous one is replaced
        // without closing it here.
        clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        //获得要连接的远程服务器应用程序的IP地址和端口号
        string strDNSHost = "test.game.example";
        IPHostEntry hostEntry = Dns.GetHostEntry(strDNSHost);
        // Only the first resolved address is tried. There is no fallback to the others.
        IPAddress address = hostEntry.AddressList[0];
        // The port is fixed.
        IPEndPoint endpoint = new IPEndPoint(address, 12508);
        IAsyncResult result = clientSocket.BeginConnect(endpoint, new AsyncCallback(connectCallback), clientSocket);
        // Blocks the calling thread for up to 3000 ms. The wait handle is signalled when the
        // connect attempt completes, whether it succeeded or failed. A true result therefore only
        // means the attempt finished, and ReceiveSocket's Connected check is what catches a
        // refused connection.
        bool success = result.AsyncWaitHandle.WaitOne(3000, true);
        if (!success)
        {
            //超时  
            Debug.Log("connect time out");
            // After a timeout no receive thread is started and clientSocket is null.
            Closed();
        }
        else
        {
            //开启一个线程连接 不然连接服务器卡顿  
            Thread thread = new Thread(new ThreadStart(ReceiveSocket));
            // As a background thread it does not keep the process alive at quit.
            thread.IsBackground = true;
            thread.Start();
        }
    }

    /// <summary>
    /// Closes the socket but keeps the reference. A ReadLine blocked in ReceiveSocket then fails,
    /// and its catch ends the receive loop.
    /// </summary>
    public void closeThread()
    {
        if (clientSocket != null)
        {
            clientSocket.Close();
        }
    }

    /// <summary>  
    /// 回调连接  
    /// </summary>  
    /// <param name="asyncConnect"></param>  
    private void connectCallback(IAsyncResult asyncConnect)
    {

        Debug.Log(asyncConnect.AsyncWaitHandle.WaitOne(1000, true) + "tttttttt");



    }
    /// <summary>
    /// Called from the connect handler on the receive thread, so it is the first request after the
    /// server accepts the client.
    /// </summary>
    private void match()
    {
        if (!disconnect)
        {


            JsonData jd = new JsonData();

            jd["Action"] = "Match";
            jd["uid"] = GameInfo.uid;
            // int.Parse throws on a non-numeric hero id. On the receive thread that exception
            // reaches ReceiveSocket's catch and stops the receive loop.
            jd["rid"] = int.Parse(GameInfo.currentHeroId);
            jd["versionId"] = GameInfo.versionId;
            SendMessage(jd.ToJson() + "\n");
            Debug.Log("Match");

        }
    }

    /// <summary>
    /// Sent in reply to pk_matchd after the player and obstacle data have been stored.
    /// </summary>
    private void Init()
    {
        if (!disconnect)
        {


            JsonData jd = new JsonData();

            jd["Action"] = "Init";
            SendMessage(jd.ToJson() + "\n");
            Debug.Log("Init");

        }
    }

    /// <summary>
    /// Reads myHeroInfo, which the start handler replaces with a fresh EnemyInfo, so that handler
    /// must have filled it before this is called.
    /// </summary>
    public void Ready()
    {
        if (!disconnect)
        {


            JsonData jd = new JsonData();

            jd["Action"] = "Ready";
            // Position goes out as "x,y,z" from the float components, e.g. (1.5, 2, 0) becomes
            // "1.5,2,0". The ready handler parses the enemy's position back with
            // GameInfo.stringToVector3.
            jd["pos"] = GameConfigure.serverInfo.myHeroInfo.myPos.x + "," + GameConfigure.serverInfo.myHeroInfo.myPos.y + "," + GameConfigure.serverInfo.myHeroInfo.myPos.z;
            Debug.Log(GameConfigure.serverInfo.myHeroInfo.myPos.x + " myHeroX1");
            SendMessage(jd.ToJson() + "\n");
            Debug.Log("Ready");
        }
    }

    /// <summary>
    /// Unlike match, Init and Ready, this does not check the disconnect flag.
    /// </summary>
    public void myStart()
    {
        JsonData jd = new JsonData();

        jd["Action"] = "Start";
        jd["Rand"] = num + "/" + GameInfo.uid;
        num++;
        SendMessage(jd.ToJson() + "\n");
        Debug.Log("myStart");
    }

    /// <summary>
    /// Sets sendMessage to "Attack" before sending, which lets the next Damage call go out.
    /// </summary>
    public void myAttack()
    {
        JsonData jd = new JsonData();
        sendMessage = "Attack";
        jd["Action"] = "Attack";
        // The casts truncate toward zero, e.g. an angle of 45.9 is sent as 45 and a power of 0.7
        // as 0.
        jd["angle"] = (int)ShootScene.instance.angle;
        jd["power"] = (int)ShootScene.instance.power;
        jd["Rand"] = num + "/" + GameInfo.uid;
        num++;
        SendMessage(jd.ToJson() + "\n");
        Debug.Log("myAttack");
    }

    /// <summary>
    /// Builds a Damage report but only sends it when the last send recorded was an attack. A second
    /// call before the next myAttack builds the message and drops it.
    /// </summary>
    public void Damage(int _value, int fall)
    {
        JsonData jd = new JsonData();
        jd["Action"] = "Damage";
        Debug.Log(GameConfigure.serverInfo.enemyInfo.myPos.x + " enemyX");

        // The enemy position is included only when GameInfo.isMove is set. Clearing the flag means
        // each move is reported once.
        if (GameInfo.isMove)
        {
            GameInfo.isMove = false;
            jd["mpos"] = GameConfigure.serverInfo.enemyInfo.myPos.x + "," + GameConfigure.serverInfo.enemyInfo.myPos.y + "," + GameConfigure.serverInfo.enemyInfo.myPos.z;
            Debug.Log(GameConfigure.serverInfo.enemyInfo.myPos.x + " enemyX1");
        }
        jd["value"] = _value;
        // fall is sent as a string, while value stays a JSON number.
        jd["fall"] = fall + "";
        jd["Rand"] = num + "/" + GameInfo.uid;
        // num advances even when the message is not sent, so Rand values can skip numbers.
        num++;
        if (sendMessage == "Attack")
        {

            sendMessage = "Damage";
            SendMessage(jd.ToJson() + "\n");
            Debug.Log("Damage");
        }
    }

    /// <summary>
    /// The damage and attack_success handlers call this while both sides still have haters above
    /// zero.
    /// </summary>
    public void NewRound()
    {
        Debug.Log("NewRound");
        // Cleared before sending. The damage and attack_success handlers set it again when the
        // next hit arrives.
        GameInfo.isEnemyAttack = false;
        JsonData jd = new JsonData();

        jd["Action"] = "NewRound";
        jd["Rand"] = num + "/" + GameInfo.uid;
        num++;
        SendMessage(jd.ToJson() + "\n");
        Debug.Log("NewRound");
    }
    public void AttackTimeOut()
    {//AttackTimeOut
        JsonData jd = new JsonData();

        jd["Action"] = "AttackTimeOut";
        jd["Rand"] = num + "/" + GameInfo.uid;
        num++;
        SendMessage(jd.ToJson() + "\n");
    }

    public void myEscape()
    {
        JsonData jd = new JsonData();

        jd["Action"] = "Escape";
        jd["Rand"] = num + "/" + GameInfo.uid;
        num++;
        SendMessage(jd.ToJson() + "\n");
    }

    /// <summary>
    /// Only informs the server. The socket stays open, and no Rand is attached.
    /// </summary>
    public void Disconnect()
    {
        JsonData jd = new JsonData();

        jd["Action"] = "Disconnect";
        SendMessage(jd.ToJson() + "\n");
    }
    #endregion

    /// <summary>
    /// 接收服务器消息
    /// </summary>
    private void ReceiveSocket()
    {
        string recvStr;
        StreamReader reader = null;

        while (true)
        {
            // Checked once per line. Connected reflects the socket's last operation, so a failed
            // connect from beginServer ends the thread here.
            if (!clientSocket.Connected)
            {
                Debug.Log("Failed to clientSocket server");
                GameInfo.isClientSocket = false;
                Closed();
                break;
            }

            try
            {
                // Each message is one UTF-8 JSON line, as SendMessage writes them; the reader puts
                // back together a line split across reads and parts lines that came in one read.
                reader = reader ?? new StreamReader(new NetworkStream(clientSocket), Encoding.UTF8);
                recvStr = reader.ReadLine();
                // No line means the server closed the connection. The socket is closed here but
                // kept referenced, and GameInfo.isClientSocket is left unchanged.
                if (recvStr == null)
                {//服务器断开  
                    clientSocket.Close();
                    break;
                }
                // Lines of two characters or fewer, such as an empty line or "{}", are logged and
                // skipped without being parsed.
                if (recvStr.Length > 2)
                {
                    Debug.Log(recvStr);
                    // Malformed JSON, or a message without "service", throws here. The catch then
                    // ends the loop, and the socket stays open with nothing reading it.
                    JsonData j_Data = JsonMapper.ToObject(recvStr);
                    // Stored before the switch, so a service value with no matching case still
                    // updates serverInfo.service and changes nothing else.
                    GameConfigure.serverInfo.service = j_Data["service"].ToString();

                    switch (j_Data["service"].ToString())
                    {

                        case "connect":
                            {//连接成功
                                // Clearing disconnect first is needed because match sends nothing
                                // while it is set.
                                disconnect = false;
                                goToAI1 = true;
                                GameInfo.isGameOver = false;
                                GameConfigure.serverInfo.client_id = j_Data["client_id"].ToString();
                                match();
                            }
                            break;
                        case "wait":
                            {
                                goToAI1 = true;
                            }
                            break;
                        case "pk_matchd":
                            {//匹配成功
                                GameConfigure.serverInfo.group = int.Parse(j_Data["group"].ToString());
                                GameConfigure.serverInfo.map = int.Parse(j_Data["map"].ToString());

                                // Both player records are kept as raw JsonData. The start handler
                                // later decides which one belongs to this client.
                                GameConfigure.serverInfo.p1 = j_Data["players"]["1p"];
                                GameConfigure.serverInfo.p2 = j_Data["players"]["2p"];
                                // Obstacle data is read only for map numbers above 4. For maps 0
                                // to 4 the key is not read at all.
                                if (GameConfigure.serverInfo.map > 4)
                                {
                                    GameConfigure.serverInfo.obstacles = j_Data["obstacles"];
                                    obstaclesJson = GameConfigure.serverInfo.obstacles.ToJson();
                                      
                                }
                                Init();

                            }
                            break;
                        case "start":
                            {//start
                                GameConfigure.serverInfo.pk_pos = j_Data["pk_pos"].ToString();
                                // Both info objects are replaced, which discards positions, wind,
                                // angle and power from any earlier match.
                                GameConfigure.serverInfo.enemyInfo = new EnemyInfo();
                                GameConfigure.serverInfo.myHeroInfo = new EnemyInfo();
                                // "1p" maps p1 to this client and p2 to the enemy. Any other
                                // pk_pos value is treated as 2p.
                                if (GameConfigure.serverInfo.pk_pos == "1p")
                                {
                                    GameConfigure.serverInfo.enemyInfo.pk_pos = "2p";
                                    GameConfigure.serverInfo.enemyInfo.haters = int.Parse(GameConfigure.serverInfo.p2["haters"].ToString());
                                    GameConfigure.serverInfo.enemyInfo.role_id = GameConfigure.serverInfo.p2["role_id"].ToString();
                                    GameConfigure.serverInfo.enemyInfo.uid = GameConfigure.serverInfo.p2["uid"].ToString();

                                    GameConfigure.serverInfo.myHeroInfo.pk_pos = "1p";
                                    GameConfigure.serverInfo.myHeroInfo.haters = int.Parse(GameConfigure.serverInfo.p1["haters"].ToString());
                                    GameConfigure.serverInfo.myHeroInfo.role_id = GameConfigure.serverInfo.p1["role_id"].ToString();
                                    GameConfigure.serverInfo.myHeroInfo.uid = GameConfigure.serverInfo.p1["uid"].ToString();
                                }
                                else
                                {

                                    GameConfigure.serverInfo.enemyInfo.pk_pos = "1p";
                                    GameConfigure.serverInfo.enemyInfo.haters = int.Parse(GameConfigure.serverInfo.p1["haters"].ToString());
                                    GameConfigure.serverInfo.enemyInfo.role_id = GameConfigure.serverInfo.p1["role_id"].ToString();
                                    GameConfigure.serverInfo.enemyInfo.uid = GameConfigure.serverInfo.p1["uid"].ToString();

                                    GameConfigure.serverInfo.myHeroInfo.pk_pos = "2p";
                                    GameConfigure.serverInfo.myHeroInfo.haters = int.Parse(GameConfigure.serverInfo.p2["haters"].ToString());
                                    GameConfigure.serverInfo.myHeroInfo.role_id = GameConfigure.serverInfo.p2["role_id"].ToString();
                                    GameConfigure.serverInfo.myHeroInfo.uid = GameConfigure.serverInfo.p2["uid"].ToString();
                                }
                                GameInfo.isBeginLoadMap = true;

                            }
                            break;
                        case "wait_ready":
                            {

                                Debug.Log("等待对手信息成功*****");
                                message = "等待对手信息成功*****";
                            }
                            break;
                        case "ready":
                            {
                                // The key follows the enemy's slot, e.g. when this client is 1p
                                // the enemy is 2p and "2p_position" is read. This client's own
                                // position is not taken from this message.
                                if (GameConfigure.serverInfo.enemyInfo.pk_pos == "1p")
                                {
                                    GameConfigure.serverInfo.enemyInfo.myPos = GameInfo.stringToVector3(j_Data["position"]["1p_position"].ToString());
                                }
                                else
                                {
                                    GameConfigure.serverInfo.enemyInfo.myPos = GameInfo.stringToVector3(j_Data["position"]["2p_position"].ToString());
                                }
                                // Any value other than 1 makes this client the defender.
                                if (int.Parse(j_Data["attack"].ToString()) == 1)
                                {
                                    attack = true;
                                }
                                else
                                {
                                    attack = false;
                                }
                                GameInfo.isCreateEnemy = true;



                            }
                            break;
                        case "wait_start":
                            {
                                message = "等待对方开始*****";
                            }
                            break;
                        case "started":
                            {
                                started = true;
                                arrow = true;

                                // isMain tells ShootScene which character to control and follow
                                // for the turn.
                                if (attack)//如果是我攻击，锁定Main
                                {
                                    message = "开始攻击，按任意键*****";

                                    ShootScene.instance.isMain = true;
                                }
                                else//如果是敌人攻击，锁定敌人
                                {
                                    message = "等待1p操作*****";

                                    ShootScene.instance.isMain = false;
                                }
                            }
                            break;
                        case "attacked":
                            {
                                started = false;
                                // The attacker only gets a status line. The defender copies the
                                // enemy's shot parameters, and isEnemyfaSheZiDan signals the scene
                                // to play that shot.
                                if (attack)
                                {
                                    message = "传输角度和力度*****按任意键继续******";
                                }
                                else
                                {
                                    message = "对方传输角度和力度*****";
                                    // angle and power must be integers in text form, or int.Parse
                                    // throws and the receive loop ends.
                                    GameConfigure.serverInfo.enemyInfo.angle = int.Parse(j_Data["angle"].ToString());
                                    Debug.Log(GameConfigure.serverInfo.enemyInfo.angle);
                                    GameConfigure.serverInfo.enemyInfo.power = int.Parse(j_Data["power"].ToString());
                                    Debug.Log(GameConfigure.serverInfo.enemyInfo.power);
                                    GameInfo.isEnemyfaSheZiDan = true;
                                }




                            }
                            break;
                        // This client was hit. Both sides' haters come from the message, and the
                        // keys are chosen by this client's slot.
                        case "damage":
                            {
                                GameInfo.isEnemyAttack = true;

                                message = "被攻击了*****掉落：" + j_Data["value"].ToString() + "血*****";
                                ShootScene.instance.attackedFormEnemy = int.Parse(j_Data["value"].ToString());
                                if (GameConfigure.serverInfo.pk_pos == "1p")
                                {
                                    GameConfigure.serverInfo.myHeroInfo.haters = int.Parse(j_Data["haters"]["1p_haters"].ToString());
                                    GameConfigure.serverInfo.enemyInfo.haters = int.Parse(j_Data["haters"]["2p_haters"].ToString());
                                }
                                else
                                {
                                    GameConfigure.serverInfo.myHeroInfo.haters = int.Parse(j_Data["haters"]["2p_haters"].ToString());
                                    GameConfigure.serverInfo.enemyInfo.haters = int.Parse(j_Data["haters"]["1p_haters"].ToString());
                                }
                                // The server's mpos is applied to this client's own position.
                                GameConfigure.serverInfo.myHeroInfo.myPos = GameInfo.stringToVector3(j_Data["mpos"].ToString());
                                // Example: as 1p with "1p_haters" of 0, the game ends as a loss
                                // and Disconnect is sent. At 12 it would send NewRound instead.
                                if (GameConfigure.serverInfo.myHeroInfo.haters <= 0)//游戏结束
                                {
                                    GameInfo.isGameOver = true;
                                    GameInfo.isWin = false;
                                    Debug.Log("lose");
                                    Disconnect();
                                }
                                else
                                {//得到攻击后向服务器发送信息
                                    NewRound();
                                }
                                harmShowText = true;
                            }
                            break;
                        // Mirrors the damage handler for a hit this client landed. Only the
                        // enemy's haters and position are updated.
                        case "attack_success":
                            {
                                GameInfo.isEnemyAttack = true;

                                message = "攻击成功，击掉对方：" + j_Data["value"].ToString() + "血*****";
                                if (GameConfigure.serverInfo.pk_pos == "1p")
                                {
                                    GameConfigure.serverInfo.enemyInfo.haters = int.Parse(j_Data["haters"]["2p_haters"].ToString());
                                }
                                else
                                {
                                    GameConfigure.serverInfo.enemyInfo.haters = int.Parse(j_Data["haters"]["1p_haters"].ToString());
                                }
                                GameConfigure.serverInfo.enemyInfo.myPos = GameInfo.stringToVector3(j_Data["mpos"].ToString());
                                // Reaching zero or below ends the game as a win. Otherwise the
                                // next round is requested.
                                if (GameConfigure.serverInfo.enemyInfo.haters <= 0)//游戏结束
                                {
                                    GameInfo.isGameOver = true;
                                    GameInfo.isWin = true;
                                    Debug.Log("win");
                                    Disconnect();
                                }
                                else
                                {//得到攻击后向服务器发送信息
                                    NewRound();
                                }


                            }
                            break;
                        case "attack_fail":
                            {
                                message = "自己打自己";
                            }
                            break;
                        case "game_continue":
                            {
                                message = "game_continue";
                            }
                            break;
                        case "wait_round_start":
                            {
                                message = "wait_round_start";
                            }
                            break;
                        // Each side gets the raw wind with opposite signs depending on slot, and
                        // then both are reduced to -1, 0 or 1. Example: a raw 3 as 1p gives mine
                        // 1, enemy -1 and wind 1. As 2p it gives enemy 1, mine -1 and wind 1
                        // again.
                        case "exchange_attack":
                            {
                                message = "交换攻击方";
                                if (GameConfigure.serverInfo.pk_pos == "1p")
                                {
                                    GameConfigure.serverInfo.myHeroInfo.wind = int.Parse(j_Data["wind"].ToString());
                                    GameConfigure.serverInfo.enemyInfo.wind = int.Parse(j_Data["wind"].ToString()) * -1;



                                    if (GameConfigure.serverInfo.myHeroInfo.wind == 0)
                                    {
                                        GameConfigure.serverInfo.myHeroInfo.wind = 0;
                                    }
                                    else if (GameConfigure.serverInfo.myHeroInfo.wind > 0)
                                    {
                                        GameConfigure.serverInfo.myHeroInfo.wind = 1;
                                    }
                                    else
                                    {
                                        GameConfigure.serverInfo.myHeroInfo.wind = -1;
                                    }
                                    if (GameConfigure.serverInfo.enemyInfo.wind == 0)
                                    {
                                        GameConfigure.serverInfo.enemyInfo.wind = 0;
                                    }
                                    else if (GameConfigure.serverInfo.enemyInfo.wind > 0)
                                    {
                                        GameConfigure.serverInfo.enemyInfo.wind = 1;
                                    }
                                    else
                                    {
                                        GameConfigure.serverInfo.enemyInfo.wind = -1;
                                    }
                                    wind = GameConfigure.serverInfo.myHeroInfo.wind;
                                    Debug.Log("mywind " + wind);
                                }
                                else
                                {
                                    GameConfigure.serverInfo.enemyInfo.wind = int.Parse(j_Data["wind"].ToString());
                                    GameConfigure.serverInfo.myHeroInfo.wind = int.Parse(j_Data["wind"].ToString()) * -1;


                                    if (GameConfigure.serverInfo.myHeroInfo.wind == 0)
                                    {
                                        GameConfigure.serverInfo.myHeroInfo.wind = 0;
                                    }
                                    else if (GameConfigure.serverInfo.myHeroInfo.wind > 0)
                                    {
                                        GameConfigure.serverInfo.myHeroInfo.wind = 1;
                                    }
                                    else
                                    {
                                        GameConfigure.serverInfo.myHeroInfo.wind = -1;
                                    }
                                    if (GameConfigure.serverInfo.enemyInfo.wind == 0)
                                    {
                                        GameConfigure.serverInfo.enemyInfo.wind = 0;
                                    }
                                    else if (GameConfigure.serverInfo.enemyInfo.wind > 0)
                                    {
                                        GameConfigure.serverInfo.enemyInfo.wind = 1;
                                    }
                                    else
                                    {
                                        GameConfigure.serverInfo.enemyInfo.wind = -1;
                                    }
                                    wind = GameConfigure.serverInfo.enemyInfo.wind;
                                    Debug.Log("enemywind " + wind);
                                }
                                // As in the ready handler, only a value of 1 makes this client the
                                // attacker.
                                if (int.Parse(j_Data["attack"].ToString()) == 1)
                                {
                                    attack = true;
                                }
                                else
                                {
                                    attack = false;
                                }
                                if (attack)//如果是我攻击，锁定Main
                                {
                                    ShootScene.instance.isMain = true;
                                }
                                else//如果是敌人攻击，锁定敌人
                                {


                                    ShootScene.instance.isMain = false;
                                    // Set only when the turn passes to the enemy, and it is never
                                    // cleared in this class.
                                    exchange_attack = true;
                                }
                                // Signals that the wind and side values for the new turn are in
                                // place.
                                windOk = true;

                            }
                            break;
                        case "game_over":
                            {
                                message = "游戏结束，你" + j_Data["result"].ToString() + "了*****按任意键*****";
                                // Only the exact string "win" counts as a win. Any other result,
                                // including an unexpected one, is recorded as a loss.
                                if (j_Data["result"].ToString() == "win")
                                {

                                    Debug.Log("win");
                                    GameInfo.isWin = true;
                                }
                                else
                                {
                                    Debug.Log("lose");
                                    GameInfo.isWin = false;
                                }
                                GameInfo.isGameOver = true;
                                Disconnect();
                                Debug.Log(GameConfigure.serverInfo.enemyInfo.haters);
                                Debug.Log(GameConfigure.serverInfo.myHeroInfo.haters);
                            }
                            break;
                        // Treated as a win for this client. The fields set here are the lower-case
                        // dismsg and disstep.
                        case "disconnect":
                            {
                                GameInfo.dismsg = j_Data["msg"].ToString();
                                GameInfo.disstep = j_Data["step"].ToString();
                                GameInfo.client = int.Parse(j_Data["client"].ToString());
                                goToAI1 = true;
                                goToAI = true;
                                Debug.Log("dis");
                                Debug.Log("lose");
                                GameInfo.isGameOver = true;
                                GameInfo.isWin = true;
                                disconnect = true;
                                message = "断开连接*****";
                            }
                            break;
                        // Records the game as lost only when the enemy still has haters and this
                        // client has none. Every other combination counts as a win, e.g. 0 against
                        // 30 is a loss and 10 against 30 is a win.
                        case "disconnected":
                            {
                                //处理AI逻辑
                                GameInfo.Dismsg = j_Data["msg"].ToString();
                                GameInfo.Disstep = j_Data["step"].ToString();
                                goToAI1 = true;
                                goToAI = true;
                                Debug.Log("disconnected");
                                Debug.Log("lose");
                                if (GameConfigure.serverInfo.enemyInfo.haters > 0 && GameConfigure.serverInfo.myHeroInfo.haters <= 0)
                                {
                                    GameInfo.isGameOver = true;
                                    GameInfo.isWin = false;
                                }
                                else
                                {
                                    GameInfo.isGameOver = true;
                                    GameInfo.isWin = true;
                                }
                                Debug.Log(GameConfigure.serverInfo.enemyInfo.haters);
                                Debug.Log(GameConfigure.serverInfo.myHeroInfo.haters);
                                disconnect = true;
                                message = "断开连接*****";
                            }
                            break;
                    }

                }
                else
                {

                    Debug.Log("Length is now > 2");
                }
            }
            catch (Exception e)
            {
                // Any exception ends the receive thread without closing the socket or changing
                // GameInfo.isClientSocket.
                Debug.Log("Failed to clientSocket error." + e);
                break;
            }
        }
    }

    //拆分数据包  
    private void SplitPackage(byte[] bytes, int index)
    {
        byte[] len_Bytes = new byte[2];
        int nextIndex = index + 2;

        Array.Copy(bytes, index, len_Bytes, 0, 2);
        short len = BitConverter.ToInt16(len_Bytes, 0);
        if (len > 0)
        {
            byte[] body = new byte[len];
            Array.Copy(bytes, nextIndex, body, 0, len);
            int curIndex = nextIndex + len;
            SplitPackage(bytes, curIndex);
        }
    }

    /// <summary>  
    /// 发送字符串  
    /// </summary>  
    /// <param name="str"></param>  
    public void SendMessage(string str)
    {
        byte[] data = Encoding.UTF8.GetBytes(str);
        // When the socket is not connected it is closed but the reference is kept, and the message
        // is dropped silently. A null clientSocket throws here.
        if (!clientSocket.Connected)
        {
            clientSocket.Close(); return;
        }
        try
        {
            IAsyncResult result = clientSocket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(sendCallback), clientSocket);
            // Blocks the calling thread for up to five seconds. When called from the receive
            // thread, incoming lines wait until the send completes. A timeout closes the socket.
            bool success = result.AsyncWaitHandle.WaitOne(5000, true);
            if (!success)
            {//超时  
                clientSocket.Close();
                Debug.Log("Failed to SendMessage server");
            }

        }
        catch
        {
            Debug.Log("send message error");
        }

    }

    /// <summary>  
    /// 发送协议 'Struct'  
    /// </summary>  
    /// <param name="obj"></param>  
    public void SendMessage(object obj)
    {
        if (!clientSocket.Connected)
        {
            clientSocket.Close(); return;
        }
        try
        {
            // The cast to short wraps for structures larger than 32767 bytes.
            short len = (short)(Marshal.SizeOf(obj));
            byte[] len_Bytes = BitConverter.GetBytes(len);
            byte[] body_Bytes = StructToBytes(obj);
            byte[] sendBytes = new byte[len_Bytes.Length + body_Bytes.Length];
            Array.Copy(len_Bytes, 0, sendBytes, 0, len_Bytes.Length);
            Array.Copy(body_Bytes, 0, sendBytes, len_Bytes.Length, body_Bytes.Length);
            // Marshal.SizeOf of a short is 2, so this equals sendBytes.Length.
            int length = Marshal.SizeOf(len) + Marshal.SizeOf(obj);

            IAsyncResult result = clientSocket.BeginSend(sendBytes, 0, length, SocketFlags.None, new AsyncCallback(sendCallback), clientSocket);
            bool success = result.AsyncWaitHandle.WaitOne(5000, true);
            if (!success)
            {//超时  
                clientSocket.Close();
                Debug.Log("Time out");
            }
        }
        catch (Exception e)
        {
            Debug.Log("send message error:" + e);
        }

    }
    /// <summary>
    /// Copies the structure into freshly allocated unmanaged memory and then into a managed array.
    /// The finally block frees the unmanaged buffer even when marshalling throws.
    /// </summary>
    public byte[] StructToBytes(object structObj)
    {
        int size = Marshal.SizeOf(structObj);
        IntPtr buffer = Marshal.AllocHGlobal(size);
        try
        {
            // false because the buffer is new and holds no earlier structure to release.
            Marshal.StructureToPtr(structObj, buffer, false);
            byte[] bytes = new byte[size];
            Marshal.Copy(buffer, bytes, 0, size);
            return bytes;
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }
    /// <summary>
    /// bytes must hold at least the structure's unmanaged size, or Marshal.Copy throws. Any extra
    /// bytes are ignored.
    /// </summary>
    public object BytesToStruct(byte[] bytes, Type structType)
    {
        int size = Marshal.SizeOf(structType);
        IntPtr buffer = Marshal.AllocHGlobal(size);
        try
        {
            Marshal.Copy(bytes, 0, buffer, size);
            return Marshal.PtrToStructure(buffer, structType);
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }

    /// <summary>  
    /// 发送回调  
    /// </summary>  
    /// <param name="asyncSend"></param>  
    private void sendCallback(IAsyncResult asyncSend)
    {
    }


    /// <summary>  
    /// 断开连接  
    /// </summary>  
    public void Closed()
    {
        // Shutdown is attempted only on a connected socket, and any socket is closed, a pending
        // connect too. Either way the reference is cleared, so later calls that use clientSocket
        // without a null check will throw.
        if (clientSocket != null && clientSocket.Connected)
        {
            clientSocket.Shutdown(SocketShutdown.Both);//禁止发送和接受数据
        }
        if (clientSocket != null) clientSocket.Close();
        clientSocket = null;
    }
}
