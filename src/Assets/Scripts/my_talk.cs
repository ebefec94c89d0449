/*
 * Types lines from a text asset into txt_talk, one character every displaySpeedPerCharacter
 * seconds, and pauses delayBetweenTalks between lines. After the last line it waits, clears the
 * text, waits a further 3 seconds and starts again from the top. flg_wait stops typing while a
 * restart scheduled by Invoke is pending. do_talk switches to another asset and cancels pending
 * invokes, so an old restart cannot clear the new text.
 */
using UnityEngine;
using UnityEngine.UI;

public class my_talk : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public TextAsset[] tgt_txtdata_talk_s;
    public Text txt_talk;
    string[] str_talk_s;
    int currentSceneIndex;
    int currentTalkIndex;
    int currentCharIndex;
    float timer;
    bool flg_wait;
    public Image obj_waku;
    public float displaySpeedPerCharacter = 0.1f;
    public float delayBetweenTalks = 1f;


    /**********************************************************
     * start
     * 目的：起動時処理
     * 使用箇所：
     * 
     * 
     **********************************************************/
    void Start()
    {
        currentSceneIndex = 0;
        set_init_talk();
        StartNewTalk();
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
        timer += Time.deltaTime;
        // With the 0.1 default, about ten characters appear per second; the frame image shows only
        // while the text is not empty.
        if (displaySpeedPerCharacter <= timer)
        {
            timer = 0f;
            DisplayNextCharacter();
            obj_waku.gameObject.SetActive(txt_talk.text != "");
        }
    }

    // 一文字ずつ表示
    void DisplayNextCharacter()
    {
        if (flg_wait == true)
        {
            return;
        }
        if (currentCharIndex < str_talk_s[currentTalkIndex].Length)
        {
            txt_talk.text += str_talk_s[currentTalkIndex][currentCharIndex].ToString();
            currentCharIndex++;
        }
        else if (currentTalkIndex <= str_talk_s.Length)
        {
            flg_wait = true;
            currentTalkIndex++;
            // After the last line the index wraps to 0, and StartNewTalk_re clears the text and
            // adds 3 seconds on top of the delay.
            if (str_talk_s.Length <= currentTalkIndex)
            {
                currentTalkIndex = 0;
                Invoke("StartNewTalk_re", delayBetweenTalks);
            }
            else
            {
                Invoke("StartNewTalk", delayBetweenTalks);
            }
        }
    }
    void StartNewTalk()
    {
        flg_wait = false;
        currentCharIndex = 0;
        txt_talk.text = "";
    }
    void StartNewTalk_re()
    {
        txt_talk.text = "";
        Invoke("StartNewTalk", 3f);
    }
    void MyMethod(int value)
    {
        Debug.Log("Value: " + value.ToString());
    }
    void set_init_talk()
    {
        currentTalkIndex = 0;
        currentCharIndex = 0;
        txt_talk.text = "";
        // An empty line has no characters, so it goes straight to the pause before the next line.
        str_talk_s = tgt_txtdata_talk_s[currentSceneIndex].text.Split('\n');
    }
    public void do_talk(int tgt_idx_talk)
    {
        // This cancels both the StartNewTalk and StartNewTalk_re invokes, so a switch during a
        // pause cannot later wipe the new line.
        CancelInvoke();
        currentSceneIndex = tgt_idx_talk;
        set_init_talk();
        StartNewTalk();
    }
}
