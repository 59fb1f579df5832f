/*
 * Reports this device's session events to an HTTP endpoint as form posts and keeps the object
 * alive across scene loads. Start registers the first instance, keeps the screen awake, posts a
 * "begin" event and starts a loop that posts a "wait" event every nine seconds. matchSend, result
 * and endSend post further events, each through its own myUpInfo coroutine, and errors are only
 * logged.
 */
using UnityEngine;
using System.Collections;

public class MainScript : MonoBehaviour
{
    public static MainScript instance;
    // Use this for initialization
    void Start()
    {
        // Only the first instance is stored, but every instance's Start still posts "begin" and
        // starts its own heartbeat loop.
        if (instance == null)
        {
            instance = this;
        }
        // -1 is Unity's SleepTimeout.NeverSleep.
        Screen.sleepTimeout = -1;
        StartCoroutine(myUpdate());
        startSend();
        // Keeps the object, and with it the running coroutines, alive through scene changes.
        DontDestroyOnLoad(gameObject);
    }

    void peng()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Both userid and devid carry the device's unique identifier.
    /// </summary>
    public void startSend()
    {
        WWWForm form = new WWWForm();
        form.AddField("gameid", "31");
        form.AddField("userid", SystemInfo.deviceUniqueIdentifier);
        form.AddField("devid", SystemInfo.deviceUniqueIdentifier);
        form.AddField("versionId", GameInfo.versionId1);
        form.AddField("platformid", "3");
        form.AddField("remain", 0);
        form.AddField("state", "begin");
        StartCoroutine(myUpInfo(form));
        Debug.Log("startSend");

    }
    public void matchSend(int matchNum)
    {
        WWWForm form = new WWWForm();
        form.AddField("gameid", "31");
        form.AddField("userid", SystemInfo.deviceUniqueIdentifier);
        form.AddField("devid", SystemInfo.deviceUniqueIdentifier);
        form.AddField("versionId", GameInfo.versionId1);
        form.AddField("platformid", "3");
        form.AddField("pkMatchid", matchNum);
        form.AddField("remain", 0);

        StartCoroutine(myUpInfo(form));
        Debug.Log(matchNum + "  matchSend");

    }
    /// <summary>
    /// Unlike the other events, this one has no platformid or state field. The match id comes from
    /// GameInfo.pkMatch.
    /// </summary>
    public void result(int type)
    {
        WWWForm form = new WWWForm();
        form.AddField("gameid", "31");
        form.AddField("userid", SystemInfo.deviceUniqueIdentifier);
        form.AddField("devid", SystemInfo.deviceUniqueIdentifier);
        form.AddField("versionId", GameInfo.versionId1);
        form.AddField("pkMatchid", GameInfo.pkMatch);
        form.AddField("result", type);

        StartCoroutine(myUpInfo(form));
        Debug.Log(type + "  result");

    }
    public void endSend()
    {
        WWWForm form = new WWWForm();
        form.AddField("gameid", "31");
        form.AddField("userid", SystemInfo.deviceUniqueIdentifier);
        form.AddField("devid", SystemInfo.deviceUniqueIdentifier);
        form.AddField("versionId", GameInfo.versionId1);
        form.AddField("platformid", "3");
        form.AddField("state", "end");

        StartCoroutine(myUpInfo(form));
        Debug.Log("endSend");
    }

    IEnumerator myUpInfo(WWWForm form)
    {
        WWW w = new WWW("http://www.stats.example/dc.php", form);
        yield return w;
        // Failures are logged with no retry, so a lost event is not sent again.
        if (w.error != null)
        {
            Debug.Log("error");
        }
        StopCoroutine("myUpInfo");
    }

    IEnumerator myUpdate()
    {
        while (true)
        {

            WWWForm form = new WWWForm();
            form.AddField("gameid", "31");
            form.AddField("userid", SystemInfo.deviceUniqueIdentifier);
            form.AddField("devid", SystemInfo.deviceUniqueIdentifier);
            form.AddField("versionId", GameInfo.versionId1);
            form.AddField("platformid", "3");
            form.AddField("state", "wait");

            WWW w = new WWW("http://www.stats.example/dc.php", form);
            yield return w;
            if (w.error != null)
            {
                MonoBehaviour.print("错误:" + w.error);
            }
            // The next post starts nine seconds after the previous one finishes, so the interval
            // is nine seconds plus the request time.
            yield return new WaitForSeconds(9);
        }
    }

}
