using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class my_chk_score : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public Button tgt_btn;

    /**********************************************************
     * start
     * 目的：起動時処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    // Start is called before the first frame update
    void Start()
    {
        // Only slot 1 is checked. A missing key reads as 0, so the button stays disabled until a
        // score has been saved there.
        int tmp_score = PlayerPrefs.GetInt("key_my_score_1", 0);
        Debug.Log(tmp_score);
        if (tmp_score <= 0)
        {
            tgt_btn.interactable = false;
        }
        else
        {
            tgt_btn.interactable = true;
        }
    }


    /**********************************************************
     * Update
     * 目的：自動処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    // Update is called once per frame
    void Update()
    {

    }
}
