/*
 * Plays voice clips from voice_s on one AudioSource. call_voice changes the clip only when the
 * index differs or when stopping, so asking to play the current index does nothing. call_voice_on
 * and call_voice_off call it with true and false.
 */
using UnityEngine;

public class my_voice : MonoBehaviour
{
    public bool flg_auto_start;
    public bool flg_loop;
    public bool flg_randam;
    public AudioClip[] voice_s;
    public AudioSource audioSource;
    public int now_voice_idx;


    void Start()
    {
        audioSource.clip = voice_s[now_voice_idx];
        if (flg_auto_start == true)
        {
            audioSource.Play();
            // loop is set after Play and still applies to the clip that is playing.
            audioSource.loop = flg_loop;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void call_voice_oneshot(int tgt_idx)
    {
        // Plays the clip once and turns looping off, whatever the current index is.
        now_voice_idx = tgt_idx;
        Debug.Log("call");
        audioSource.clip = voice_s[tgt_idx];
        audioSource.Play();
        audioSource.loop = false;
    }
    public void call_voice(int tgt_idx,bool flg)
    {
        // A false flag always passes this check, so a stop works even for the current index.
        if (now_voice_idx != tgt_idx || flg == false)
        {
            now_voice_idx = tgt_idx;
            audioSource.clip = voice_s[tgt_idx];
            if (flg == true)
            {
                audioSource.Play();
            }
            else
            {
                audioSource.Stop();
            }
        }
    }
    public void call_voice_on(int tgt_idx)
    {
        call_voice(tgt_idx, true);
    }

    public void call_voice_off()
    {
        call_voice(0, false);
    }
}
