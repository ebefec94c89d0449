/*
 * Handles the start screen. click_start plays sound 0, shows the loading overlay and loads
 * NovelScene after 1.5 seconds. do_next_novel sets the chapter index in my_global and loads
 * NovelScene at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class my_start : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public GameObject obj_eff_loading;
    public my_sounds tgt_my_sounds;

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
    public void click_start()
    {
        tgt_my_sounds.call_sound_on(0);
        obj_eff_loading.SetActive(true);
        // The delay leaves time for the click sound and the overlay to show before the scene is
        // replaced.
        Invoke("do_next_scene", 1.5f);
    }
    /// <summary>
    /// This leaves my_global.now_novel_idx unchanged, so NovelScene opens whichever chapter was
    /// last set, or chapter 0 on a fresh run.
    /// </summary>
    void do_next_scene()
    {
        SceneManager.LoadScene("NovelScene");
    }
    public void do_next_novel(int tgt_idx)
    {
        obj_eff_loading.SetActive(true);
        my_global.now_novel_idx = tgt_idx;
        SceneManager.LoadScene("NovelScene");
    }
}
