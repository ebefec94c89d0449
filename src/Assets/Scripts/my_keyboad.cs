/*
 * Lets the keyboard press on-screen buttons. Right arrow, left arrow and Escape each invoke the
 * onClick listeners of their assigned button, as a click would. The other button fields are not
 * read by this code.
 */
using UnityEngine;
using UnityEngine.UI;


public class my_keyboad : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public Button tgt_btn_1;
    public Button tgt_btn_2;
    public Button tgt_btn_3;
    public Button tgt_btn_L;
    public Button tgt_btn_R;
    public Button tgt_btn_c;
    public Button tgt_btn_x;
    public Button tgt_btn_esc;
    public Button tgt_btn_return;

    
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


    /**********************************************************
     * Update
     * 目的：自動処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Debug.Log("R");
            // An unassigned button returns from Update, so any key checked later in the same frame
            // is not handled.
            if (tgt_btn_R == null)
            {
                return;
            }
            // onClick.Invoke calls the listeners directly, without going through the button's
            // interactable check.
            tgt_btn_R.onClick.Invoke();
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Debug.Log("L");
            if (tgt_btn_L == null)
            {
                return;
            }
            tgt_btn_L.onClick.Invoke();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (tgt_btn_esc == null)
            {
                return;
            }
            tgt_btn_esc.onClick.Invoke();
        }
    }

    
}
