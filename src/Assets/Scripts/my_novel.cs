/*
 * Runs one novel chapter, chosen by my_global.now_novel_idx. Start shows that chapter's effect
 * object and splits its text asset into lines, and each click_talk_next shows the next line. After
 * the last line, the chapter's typ_fin_mode_s entry decides the exit: 1 loads a named scene, 2
 * reloads NovelScene with the next chapter, and any other value shows the choice panel. All the
 * per-chapter arrays are indexed by the same chapter number.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class my_novel : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public int debug_idx;

    public GameObject [] obj_eff_novel_s;
    public GameObject tgt_txt_waku;
    GameObject obj_my_sounds;

    public int[] typ_fin_mode_s;// 1 - タイトルへ

    public Text txt_talk;

    public GameObject obj_eff_sel;

    public string [] next_scene_name_s;

    int now_talk_idx;

    int now_novel_idx;
    public TextAsset[] tgt_txtdata_talk_s;
    string[] str_talk_s;
    // Start is called before the first frame update
    void Start()
    {
        for(int i=0; i< obj_eff_novel_s.Length; i++)
        {
            obj_eff_novel_s[i].SetActive(false);
        }

        now_novel_idx = my_global.now_novel_idx;
        // This splits on '\n' only, so a text asset that ends with a newline gets an empty last
        // line.
        str_talk_s = tgt_txtdata_talk_s[now_novel_idx].text.Split('\n');

        tgt_txt_waku.SetActive(false);
        obj_eff_novel_s[now_novel_idx].SetActive(true);

        obj_my_sounds = GameObject.Find("my_sounds");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void click_talk_next()
    {
        if (obj_my_sounds != null)
        {
            obj_my_sounds.GetComponent<my_sounds>().call_sound_on(0);
        }
        if (now_talk_idx < str_talk_s.Length)
        {
            tgt_txt_waku.SetActive(true);
            txt_talk.text = str_talk_s[now_talk_idx];
            
        }
        else
        {
            if (typ_fin_mode_s[now_novel_idx] == 1)
            {
                SceneManager.LoadScene(next_scene_name_s[now_novel_idx]);
            }
            else if (typ_fin_mode_s[now_novel_idx] == 2)
            {
                my_global.now_novel_idx = now_novel_idx + 1;
                SceneManager.LoadScene("NovelScene");
            }
            else
            {   // 選択肢を表示
                show_sel();
            }
        }
        // The index keeps growing past the end, so each later click runs the ending branch again.
        now_talk_idx++;
    }
    void show_sel()
    {
        obj_eff_sel.SetActive(true);
    }
    /// <summary>
    /// Saves the chosen index in PlayerPrefs under "key_act_idx", then loads ActScene.
    /// </summary>
    public void click_sel(int tgt_idx)
    {
        PlayerPrefs.SetInt("key_act_idx", tgt_idx);
        SceneManager.LoadScene("ActScene");
    }

    public void click_fin(bool flg_reset)
    {
        if (flg_reset == true)
        {
            my_global.gamestt = 0;
        }
        else
        {
            my_global.gamestt = 9;
        }
        SceneManager.LoadScene("NovelScene");
    }
    public void click_back()
    {
        SceneManager.LoadScene("StartScene");
    }
}
