/*
 * Adds its own AudioSource in Start and loops bgm_s[0] at volume 0.2. call_chg_bgm swaps the clip
 * and restarts playback on that same source.
 */
using UnityEngine;

public class my_bgm : MonoBehaviour
{
    public AudioClip[] bgm_s;
    AudioSource audioSource;

    void Start()
    {
        // AudioSourceコンポーネントを取得
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = bgm_s[0];
        audioSource.Play();
        audioSource.loop = true;
        audioSource.volume = 0.2f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void call_chg_bgm(int tgt_idx)
    {
        audioSource.clip = bgm_s[tgt_idx];
        audioSource.Play();
    }
}
