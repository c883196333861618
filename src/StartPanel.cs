/*
 * Wires the menu's two buttons: start loads the scene at build index 1, and exit calls
 * Application.Quit, which has no effect inside the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartPanel : MonoBehaviour
{
    private Button startBtn;
    private Button exitBtn;
    // Start is called before the first frame update
    void Start()
    {
        startBtn = transform.Find("startBtn").GetComponent<Button>();
        startBtn.onClick.AddListener(() =>{ SceneManager.LoadScene(1); });
        exitBtn = transform.Find("exitBtn").GetComponent<Button>();
        exitBtn.onClick.AddListener(() => { Application.Quit(); });
    }
}
