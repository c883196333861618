/*
 * Toggles background music from a UI image: each onClick call alternates between stopping and
 * playing the music through SoundManager and swaps the sprite to match.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundController : MonoBehaviour
{
    private bool istop;
    private Image soundImg;
    public Sprite onState;
    public Sprite offState;
    private void Start()
    {
        soundImg = GetComponent<Image>();
    }

    public void onClick()
    {
        // istop starts false, so the first click stops the music.
        if (!istop)
        {
            istop = true;
            SoundManager.Instance.StopBgMusic();
            soundImg.sprite = offState;
        }
        else
        {
            istop = false;
            SoundManager.Instance.PlayBgMusic();
            soundImg.sprite = onState;
        }
    }
}
