/*
 * Runs the sixth level. Clicking playerA gives its body an upward impulse of 10, and clicking the
 * blockB child of playerB destroys that block. When playerA's Ball trigger catches another
 * Ball-tagged object, playerB is moved to x = 0. Touching the enemy with a Player-tagged collider
 * loads Level7.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Level
{
    public class Level6 : MonoBehaviour
    {
        Enemy enemy;
        GameObject enemyObj;
        Ball ball;
        Button playerA;
        Button playerB;
        Button blockB;
        Rigidbody2D rdB;
        Rigidbody2D rdA;
        GameObject playerBObj;
        private float jumpSpeed = 10;
        bool canDestory = false;
        void Start()
        {
            playerA = transform.Find("playerA").GetComponent<Button>();
            rdA = transform.Find("playerA").GetComponent<Rigidbody2D>();
            playerA.onClick.AddListener(() => {
                StratDownA();
            });//注册按键响应
            // The Ball component sits on playerA itself, so its trigger reports what playerA
            // catches.
            ball = rdA.GetComponent<Ball>();
            ball.RemoveEvent += onBallRemove;
            playerB = transform.Find("playerB").GetComponent<Button>();
            rdB = transform.Find("playerB").GetComponent<Rigidbody2D>();
            playerB.onClick.AddListener(() => {
                StratDownB();
            });//注册按键响应
            playerBObj = transform.Find("playerB").gameObject;

            enemy = transform.Find("enemy").GetComponent<Enemy>();

            blockB = playerBObj.transform.Find("blockB").GetComponent<Button>();
            blockB.onClick.AddListener(() => {
                // blockB is looked up again by name at click time; its button goes with it, so it
                // can be pressed only while the block exists.
                Destroy(playerBObj.transform.Find("blockB").gameObject);
            } );

                enemy.RemoveEvent += onRemove;
            enemyObj = transform.Find("enemy").gameObject;
        }

        private void StratDownA()
        {
            // Impulse mode applies the push at once, changing velocity by 10 divided by the body's
            // mass on each click.
            rdA.AddForce(Vector2.up * jumpSpeed, ForceMode2D.Impulse);
        }

        private void StratDownB()
        {
        }
        private void onBallRemove()
        {
            // Only x is reset; y is kept, and assigning a Vector2 sets z to 0.
            playerBObj.transform.position = new Vector2(0, playerBObj.transform.position.y);
            canDestory = true;
        }

        private void onRemove()
        {
            Debug.Log("委托事件-吃到西瓜了");
            gameObject.SetActive(false);//关掉自己
            GameManager.Instance.NextLevel("Level7");
        }
    }
}
