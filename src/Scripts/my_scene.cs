using UnityEngine;
using UnityEngine.SceneManagement;

public class my_scene : MonoBehaviour
{
   
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
         
    }
    /// <summary>
    /// LoadScene needs the name to be in the build's scene list.
    /// </summary>
    void do_scene(string tgt_scene)
    {
        SceneManager.LoadScene(tgt_scene);
    }
    public void call_do_startscene()
    {
        do_scene("StartScene");
    }
    public void call_do_gamescene()
    {
        do_scene("GameScene");
    }
    public void call_do_scene_xx(string tgt_scene)
    {
        do_scene(tgt_scene);
    }
    public void call_do_novel(int tgt_idx)
    {
        // Set before loading, since my_novel reads it in Start.
        my_global.now_novel_idx = tgt_idx;
        SceneManager.LoadScene("NovelScene");
    }
}
