/*
 * Plays one looping iTween animation on this object, chosen by typ_action: a position shake, a
 * scale punch, a ping-pong ScaleBy, or a ping-pong MoveBy. tgt_x and tgt_y feed the shake, ScaleBy
 * and MoveBy, while move_time is used only by ScaleBy and MoveBy. do_action stops any running
 * tweens on the object before starting a new one. do_action_on starts one without stopping the
 * others, so tweens can stack.
 */
using UnityEngine;

public class my_act : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public float tgt_x;
    public float tgt_y;
    // 1 - ゆれ
    // 2 - Punch
    // 3 - ScaleBy
    // 4 - MoveBy
    public int typ_action;
    public float move_time = 0.3f;
    public bool flg_auto_start;

    /**********************************************************
     * start
     * 目的：起動時処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    void Start()
    {
        // With the flag set, the tween starts on load through do_action, so it begins after a
        // stop.
        if (flg_auto_start == true)
        {
            do_action();
        }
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
    public void call_action()
    {
        if (typ_action == 1)
        {
            iTween.ShakePosition(
                gameObject,
                iTween.Hash(
                    "y", tgt_y,
                    "x", tgt_x,
                    "time", 2.0f,
                    "loopType", iTween.LoopType.loop
                )
            );
        }
        else if (typ_action == 2)
        {
            // The punch amounts are fixed at 1.5 on both axes, so tgt_x and tgt_y have no effect
            // on this type.
            iTween.PunchScale(
                gameObject,
                iTween.Hash(
                    "x", 1.5,
                    "y", 1.5,
                    "time", 2.0f,
                    "loopType", iTween.LoopType.loop
                )
            );
        }
        else if (typ_action == 3)
        {
            iTween.ScaleBy(
               gameObject,
               iTween.Hash(
                   "y", tgt_y,
                   "x", tgt_x,
                   "easeType", iTween.EaseType.linear,
                   "time", move_time,
                   "isLocal", true,
                   "loopType", "pingPong"
               )
           );
        }
        else
        {
            // Moves by tgt_x and tgt_y in local space over move_time, then back again, repeating.
            iTween.MoveBy(
                gameObject,
                iTween.Hash(
                    "y", tgt_y,
                    "x", tgt_x,
                    "easeType", iTween.EaseType.linear,
                    "time", move_time,
                    "isLocal", true,
                    "loopType", "pingPong"
                )
            );
        }
    }
    public void do_action()
    {
        do_action_off();
        call_action();
    }
    public void do_action_on()
    {
        call_action();
    }
    public void do_action_off()
    {
        // Stops every iTween on this object, not only the one started by this component.
        iTween.Stop(gameObject);
    }
}
