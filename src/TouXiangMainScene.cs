/*
 * Builds the row of hero portraits on the main scene and moves the highlight over the portraits
 * and over the mode choices. setInfo makes one portrait for each entry in the player's role list,
 * then draws both highlights, so GameInfo.currentHero and currentChoose must already be valid
 * indexes. addEventdirectionBtn steps those shared GameInfo indexes and redraws the highlights.
 */
using UnityEngine;
using System.Collections.Generic;
public class TouXiangMainScene : MonoBehaviour {
    public Transform mask;
    public List<GameObject> touXiangs= new List<GameObject>();
    public BtnChangeTool mask1;
    public List<GameObject> playChooses = new List<GameObject>();
    // Use this for initialization
    void Start () {
        
	}

    
	// Update is called once per frame
	void Update () {
	
	}
    public void setInfo(){
        for (int i = 0; i < GameConfigure.myInfo.role_list.Count;i++ )
        {
            // x = 140*i - 160, so the first three portraits sit at -160, -20 and 120.
            GameObject touXiang1 = GameInfo.createObj(mask, LoadingPath.UITool + "touXiangTool", new Vector3(140*i-160,0,0), Vector3.zero);
            // The role id is turned into a string for the lookup in herosData.
            HerosInfo info = GameConfigure.herosData.getHerosInfoForID(GameConfigure.myInfo.role_list[i] + "");
            touXiang1.GetComponent<TouXiangTool>().setTouXiang(info.icon);
            touXiangs.Add(touXiang1);
        }
        viewZhuangTai();
        viewPlayChooseZhuangTai();
    }
    public void addEventdirectionBtn(string str)
    {
        switch (str)
        {
            // "right" moves to a lower index and "left" to a higher one, and each stops at the
            // ends instead of wrapping; "up" and "down" do the same for the mode choices.
            case "right":
                if (GameInfo.currentHero == 0)
                {
                    return;
                }
                GameInfo.currentHero--;
                viewZhuangTai(); break;
            case "left":
                if (GameInfo.currentHero == touXiangs.Count - 1)
                {
                    return;
                }
                GameInfo.currentHero++;
                viewZhuangTai(); break;
            case "up":
                if (GameInfo.currentChoose == 0)
                {
                    return;
                }
                GameInfo.currentChoose--;
                viewPlayChooseZhuangTai(); break;
            case "down":
                if (GameInfo.currentChoose == playChooses.Count - 1)
                {
                    return;
                }
                GameInfo.currentChoose++;
                viewPlayChooseZhuangTai(); break;
        }
    }
    private void viewZhuangTai()
    {
        for (int i = 0; i < touXiangs.Count; i++)
        {
            touXiangs[i].transform.localScale = Vector3.one;
        }
        // Every portrait is reset to scale 1 first, so only the current one stays enlarged at 1.3.
        touXiangs[GameInfo.currentHero].transform.localScale =new Vector3(1.3f,1.3f,1.3f);
    }

    /// <summary>
    /// 模式选择状态
    /// </summary>
    private void viewPlayChooseZhuangTai()
    {      
        for (int i = 0; i < playChooses.Count; i++) 
        {
            playChooses[i].transform.localScale=Vector3.one;
        }
        playChooses[GameInfo.currentChoose].transform.localScale=new Vector3(1.1f,1.1f,1.1f);
    }

    public int returnCurrentNum()
    {
        return GameInfo.currentHero;
    }

}
