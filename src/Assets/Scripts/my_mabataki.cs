/*
 * Blinks a face overlay in bursts, toggling it several times at random short gaps. It then hides
 * the overlay and waits 1 to 3 seconds before the next burst. The two methods schedule each other
 * by name through Invoke.
 */
using UnityEngine;

public class my_mabataki : MonoBehaviour
{
    public GameObject eff_face_mabataki;

    int cnt_mabataki;
    int now_mabataki;

    float wait_mabataki;

    void Start()
    {
        call_mabataki_start();
    }

    void Update()
    {

    }
    void call_mabataki_start()
    {
        // Integer Random.Range excludes its upper bound, so a burst has 3 to 8 toggles.
        cnt_mabataki = Random.Range(3, 9);
        now_mabataki = 0;
        call_mabataki();
    }
    void call_mabataki()
    {
        now_mabataki++;

        if (now_mabataki <= cnt_mabataki )
        {
            eff_face_mabataki.SetActive(!eff_face_mabataki.activeSelf);
            float tgt_time = Random.Range(0.05f, 0.5f);
            Invoke("call_mabataki", tgt_time);
        }
        else
        {
            eff_face_mabataki.SetActive(false);
            wait_mabataki = Random.Range(1f, 3f);
            Invoke("call_mabataki_start", wait_mabataki);
        }
    }
}
