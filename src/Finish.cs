/*
 * Wires the child button named backBtn to load the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Finish : MonoBehaviour
{
    private Button backBtn;
    void Start()
    {
        backBtn = transform.Find("backBtn").GetComponent<Button>();
        backBtn.onClick.AddListener(() => { SceneManager.LoadScene(0); });//注册按键响应
    }

}
