using UnityEngine;
using UnityEngine.SceneManagement;

public class my_reset : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void click_reset()
    {
        // Removes every saved key, including all score slots, before returning to the start scene.
        PlayerPrefs.DeleteAll();
        click_back();
    }
    public void click_back()
    {
        SceneManager.LoadScene("StartScene");
    }
}
