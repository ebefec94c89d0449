using UnityEngine;

public class my_same_pos : MonoBehaviour
{
    public GameObject tgt_obj;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void do_action()
    {
        // Snaps tgt_obj to this object's world position once per call and does not follow it
        // afterwards.
        tgt_obj.transform.position = this.gameObject.transform.position;
    }
}
