/*
 * Runs the third level. Each click on the ball button adds one charge, capped at 20 and shown in
 * its child Text. Each click on the player spends the current charge as an upward impulse, then
 * lowers it by one. Touching the enemy with a Player-tagged collider loads Level4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Level
{
    public class Level3 : MonoBehaviour
    {
        Button playerA;
        Rigidbody2D rdA;
        Enemy enemy;
        GameObject enemyObj;
        GameObject ball;
        private int buffValue = 0;

        void Start()
        {
            playerA = transform.Find("player").GetComponent<Button>();
            rdA = transform.Find("player").GetComponent<Rigidbody2D>();
            playerA.onClick.AddListener(() => {
                StratDownA();
            });//注册按键响应
            enemy = transform.Find("enemy").GetComponent<Enemy>();
            enemy.RemoveEvent += onRemove;
            enemyObj = transform.Find("enemy").gameObject;
            ball = transform.Find("ball").gameObject;
            ball.GetComponent<Button>().onClick.AddListener(() => {
                // At 20, another click gives 21, which is clamped back to 20.
                buffValue += 1;
                if (buffValue > 20)
                {
                    buffValue = 20;
                }
                ball.GetComponentInChildren<Text>().text = buffValue+"";

            });
        }

        private void StratDownA()
        {
            // The impulse uses the value before the decrement: with a charge of 3, the push is 3
            // and the text then shows 2; at 0 the push is zero.
            rdA.AddForce(Vector2.up * buffValue,ForceMode2D.Impulse);
            buffValue -= 1;
            if (buffValue <= 0)
            {
                buffValue = 0;
            }
            ball.GetComponentInChildren<Text>().text = buffValue + "";
        }
        private void onRemove()
        {
            Debug.Log("委托事件-吃到西瓜了");
            gameObject.SetActive(false);//关掉自己
            GameManager.Instance.NextLevel("Level4");
        }

        // Update is called once per frame
        void Update()
        {


        }
    }
}
