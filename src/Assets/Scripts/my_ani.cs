using UnityEngine;

public class my_ani : MonoBehaviour
{
    private Animator animator;
    public int tgt_stt;
    public float tgt_speed = 1;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        call_ani();         
    }

    // Update is called once per frame
    void Update()
    {
        // Pushed every frame, so changes to tgt_stt or tgt_speed take effect on the next frame.
        call_ani();
    }
    private void call_ani()
    {
        animator.SetInteger("stt", tgt_stt);
        animator.speed = tgt_speed;
    }
}
