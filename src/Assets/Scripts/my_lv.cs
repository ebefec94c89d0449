/*
 * Drives the character's excitement level. call_my_lv takes one level number and sets the
 * animation speed, the BGM pitch, a second animator's state, a face icon, and the heart and breath
 * effects. Start hides the effects and records the animator's starting speed, which every level
 * adds to. A call with the same level as the last one does nothing.
 */
using UnityEngine;
using UnityEngine.UI;


public class my_lv : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public my_sounds tgt_my_sounds;
    public Image eff_faceXX;
    public Sprite[] eff_face_s;
    public Animator tgt_chara_ani;
    public Animator tgt_ani_v;
    /// <summary>
    /// This is read from tgt_chara_ani in Start, and each level's speed is this base plus two per
    /// level.
    /// </summary>
    float def_speed;
    public AudioSource tgt_bgm;
    public GameObject obj_p_heart;
    public GameObject obj_p_toiki;
    /// <summary>
    /// It starts at 0, so a first call with level 0 returns at once and leaves everything as Start
    /// set it.
    /// </summary>
    int old_lv;


    /**********************************************************
     * start
     * 目的：起動時処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    void Start()
    {
        eff_faceXX.gameObject.SetActive(false);
        obj_p_heart.SetActive(false);
        obj_p_toiki.SetActive(false);
        def_speed = tgt_chara_ani.GetFloat("speed");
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
    public void call_my_lv(int tmp_lv)
    {
        if(old_lv == tmp_lv)
        {
            return;
        }
        old_lv = tmp_lv;

        // アニメの速度をあげていく
        float tgt_speed = def_speed + (2 * tmp_lv);
        // For example, a base of 1 and level 3 give a speed of 7.
        tgt_chara_ani.SetFloat("speed", tgt_speed);

        
        if (tmp_lv <= 1)
        {
            tgt_bgm.pitch = 1f;
        }
        else
        {
            // Pitch rises by 0.1 per level above 1, so level 2 gives 1.1 and level 3 gives 1.2.
            tgt_bgm.pitch = 1 + (0.1f * (tmp_lv - 1));
        }
        

        //モーション変更
        if (tmp_lv <= 0)
        {
            tgt_ani_v.SetInteger("stt",0);
        }
        else if (tmp_lv == 1)
        {
            tgt_ani_v.SetInteger("stt", 1);
        }
        else if (tmp_lv == 2)
        {
            tgt_ani_v.SetInteger("stt", 2);
        }
        else if (tmp_lv == 3)
        {
            tgt_ani_v.SetInteger("stt", 3);
        }

        // お顔アイコン
        if (tmp_lv <= 0)
        {
            obj_p_heart.SetActive(false);
            obj_p_toiki.SetActive(false);
            eff_faceXX.gameObject.SetActive(false);
            // Level 0 or below hides all three effects and returns here, before the sprite lookup
            // would use index -1.
            return;
        }
        eff_faceXX.gameObject.SetActive(true);
        // Sprites sit one index below the level, so level 1 uses eff_face_s[0]; the array needs an
        // entry for every level used.
        eff_faceXX.sprite = eff_face_s[tmp_lv - 1];


        //ハート
        if (2 <= tmp_lv)
        {
            if (obj_p_heart.activeSelf == false)
            {
                obj_p_heart.SetActive(true);
            }
        }
        else
        {
            obj_p_heart.SetActive(false);
        }
        
        //吐息
        if (3 <= tmp_lv)
        {
            if (obj_p_toiki.activeSelf == false)
            {
                obj_p_toiki.SetActive(true);
            }
        }
        else
        {
            obj_p_toiki.SetActive(false);
        }
    }
}
