/*
 * Holds two static values shared across scenes, gamestt and now_novel_idx. Other scripts set
 * now_novel_idx before loading NovelScene, and my_novel reads it there. Because the values are
 * static, they persist through scene loads but are not saved.
 */
using UnityEngine;

public class my_global : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public static int gamestt;
    public static int now_novel_idx;


    /**********************************************************
     * getGameStt
     * 目的：gamesttを取得
     * 使用箇所：
     * 
     * 
     **********************************************************/
    public static int getGameStt()
    {
        return gamestt;
    }


    /**********************************************************
     * start
     * 目的：起動時処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    void Start()
    {

    }
    void Update()
    {

    }

}
