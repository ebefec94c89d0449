/*
 * Controls the video gallery. do_chg_video always plays the click sound. For a new index, it
 * switches the VideoPlayer clip and moves the marker to that video's button. It also plays the
 * matching voice and talk, enables only the matching sound object, and sets the excitement level
 * from the index. call_nextprev_video steps the index within bounds, and the remaining public
 * methods load novel chapter 1, show or hide the buttons, or toggle the character.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class my_game : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public VideoPlayer tgt_video_player;
    public VideoClip[] tgt_vide_s;
    public my_scene tgt_my_scene;
    public my_voice tgt_my_voice;
    public GameObject tgt_btn_s;
    public my_talk tgt_my_talk;
    /// <summary>
    /// This starts at 0, so choosing video 0 first only plays the click sound.
    /// </summary>
    int now_video_idx;
    public GameObject[] tgt_sound_s;
    public my_lv tgt_my_lv;
    public AudioSource tgt_click;
    public GameObject tgt_chara;
    public GameObject[] btn_video_s;
    public GameObject tgt_point;


    /**********************************************************
     * start
     * 目的：起動時処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    void Start()
    {
        for(int i=0; i < tgt_sound_s.Length; i++)
        {
            tgt_sound_s[i].SetActive(false);
        }
        tgt_sound_s[0].SetActive(true);
    }


    /**********************************************************
     * Update
     * 目的：自動処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    void Update()
    {
        
    }

    // ビデオ変更
    public void do_chg_video(int tgt_idx)
    {
        tgt_click.Play();
        // Choosing the video already shown only replays the click sound.
        if (now_video_idx != tgt_idx)
        {
            now_video_idx = tgt_idx;
            tgt_my_voice.call_voice(tgt_idx, true);
            tgt_video_player.clip = tgt_vide_s[tgt_idx];
            // btn_video_s and tgt_sound_s need an entry at every video index.
            tgt_point.transform.position = btn_video_s[tgt_idx].transform.position;
            tgt_my_talk.do_talk(tgt_idx);
            for (int i = 0; i < tgt_sound_s.Length; i++)
            {
                tgt_sound_s[i].SetActive(false);
            }
            tgt_sound_s[tgt_idx].SetActive(true);

            // The indexes map to levels as follows: 0 gives 0, 1–3 give 1, 4–6 give 2, and 7 and
            // up give 3; for example, video 5 gives level 2.
            if (tgt_idx <= 0)
            {
                tgt_my_lv.call_my_lv(0);
            }
            else if (tgt_idx <= 3)
            {
                tgt_my_lv.call_my_lv(1);
            }
            else if (tgt_idx <= 6)
            {
                tgt_my_lv.call_my_lv(2);
            }
            else
            {
                tgt_my_lv.call_my_lv(3);
            }
        }
    }
    public void call_nextprev_video(int add)
    {
        int tgt_idx = now_video_idx + add;
        // A step outside the list is ignored; for example, at index 0 a step of -1 gives -1 and
        // returns.
        if (tgt_idx < 0 || tgt_vide_s.Length <= tgt_idx)
        {
            return;
        }
        do_chg_video(tgt_idx);
    }

    public void call_fin_novel()
    {
        tgt_my_scene.call_do_novel(1);
    }

    public void click_ui_show(bool tgt_flg)
    {
        tgt_btn_s.SetActive(tgt_flg);
    }
    public void click_chara()
    {
        tgt_chara.SetActive(!tgt_chara.activeSelf);
    }
}
