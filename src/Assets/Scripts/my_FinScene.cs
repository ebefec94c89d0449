using UnityEngine;
using UnityEngine.SceneManagement;

public class my_FinScene : MonoBehaviour
{
    /**************************
     * 変数宣言部
     * 
     **************************/
    public string tgt_scene;
    public float tgt_time = 5f;

    // Start is called before the first frame update
    void Start()
    {
        // Invoke looks up do_action by name, so renaming it silently stops the scene change after
        // tgt_time seconds.
        Invoke("do_action", tgt_time);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void do_action()
    {
        SceneManager.LoadScene(tgt_scene);
    }
}
