/*
 * Keeps a saved counter in PlayerPrefs under "key_my_score_" plus tgt_idx. It shows the counter
 * with digit grouping and adds one on each do_add_score call, capped at 9,999,999.
 */
using UnityEngine;
using UnityEngine.UI;

public class my_score : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public Text txt_score;
    public int tgt_idx;
    string my_key;

    /**********************************************************
     * start
     * 目的：起動時処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    void Start()
    {
        // do_add_score and show_score both rely on Start having built this key.
        my_key = "key_my_score_" + tgt_idx.ToString();
        show_score();
    }
    public void do_add_score()
    {
        int tmp_score = PlayerPrefs.GetInt(my_key, 0);
        tmp_score += 1;
        // At 9,999,998 one more add reaches the cap, and every later add stays at 9,999,999.
        if (9999999 <= tmp_score)
        {
            tmp_score = 9999999;
        }
        PlayerPrefs.SetInt(my_key, tmp_score);
        show_score();
    }
    void show_score()
    {
        if (txt_score == null)
        {
            return;
        }
        int tmp_score = PlayerPrefs.GetInt(my_key, 0);
        // "N0" means grouped with no decimals, so 12345 shows as 12,345 under an English culture.
        txt_score.text = tmp_score.ToString("N0");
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
