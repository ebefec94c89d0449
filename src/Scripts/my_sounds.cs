using UnityEngine;

public class my_sounds : MonoBehaviour
{

    public AudioSource[] audioSource_s;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void call_sound_on(int tgt_idx)
    {
        audioSource_s[tgt_idx].volume = 1f;
        audioSource_s[tgt_idx].Play();
    }
    public void call_sound_off(int tgt_idx)
    {
        // This only mutes; the clip keeps playing. call_sound_on restores full volume and restarts
        // it.
        audioSource_s[tgt_idx].volume = 0f;
    }
    public void call_sound_off_all()
    {
        for (int i = 0; i < audioSource_s.Length; i++)
        {
            call_sound_off(i);
        }
    }
}
