/*
 * Keeps the chosen main-menu entry as GameInfo.currentChoose and shows it by scale. Up and down
 * move the index within 0 to Count minus 1; each move returns every entry to scale 1 and enlarges
 * the chosen one to 1.2.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayChooseMainScene : MonoBehaviour {

    public List<GameObject> playChooses = new List<GameObject>();
    public Transform mask;
   
	void Start () {
        Debug.Log(playChooses.Count);
        viewPlayChooseZhuangTai();
    }
	
	void Update () {
		
	}
	public void setInfo(){
	
	

	}
    public void addEventdirectionBtn(string str)
    {
        switch (str)
        {
            case "up":
                if (GameInfo.currentChoose == 0)
                {
                    return;
                }
                GameInfo.currentChoose--;
                viewPlayChooseZhuangTai();
                break;
            case "down":
                // The last index is the upper stop, and a press at either end returns without
                // redrawing.
                if (GameInfo.currentChoose == playChooses.Count - 1)
                {
                    return;
                }
                GameInfo.currentChoose++;
                viewPlayChooseZhuangTai();
                break;
        }
    }

    void viewPlayChooseZhuangTai(){
        for (int i = 0; i < playChooses.Count;i++){
            playChooses[i].transform.localScale = Vector3.one;
        }
        playChooses[GameInfo.currentChoose].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Debug.Log(GameInfo.currentChoose);

        }
    public int returnCurrentNum()
    {
        return GameInfo.currentChoose;
    }
}
