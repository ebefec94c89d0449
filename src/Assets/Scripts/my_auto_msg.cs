/*
 * Types out the text already set on tgt_txt when the scene starts. The text is saved, the label is
 * cleared, and DOTween reveals the text linearly over time_show seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class my_auto_msg : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public Text tgt_txt;
    public float time_show;


    /**********************************************************
     * start
     * 目的：起動時処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    void Start()
    {
        string txt = tgt_txt.text;
        // Clearing first makes the label start empty, so the full text does not show before the
        // tween reaches it.
        tgt_txt.text = "";

        tgt_txt.DOText(txt, time_show).SetEase(Ease.Linear);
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

    
}
