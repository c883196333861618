/*
 * Starts background music and loads the Level1 panel when the scene starts.
 */
using UnityEngine;

public class GameLauch : MonoBehaviour
{
    private void Start()
    {
        SoundManager.Instance.PlayBgMusic();
        GameManager.Instance.NextLevel("Level1");
    }
}
