/*
 * Runs the second level, where each player button turns its own body dynamic when clicked. An
 * enemy patrols between the x positions of flagA and flagB. Touching it with a Player-tagged
 * collider hides the level and loads Level3. Once both players have dropped below the check
 * object's y, the level destroys itself and loads a fresh Level2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Level
{
    public class Level2 : MonoBehaviour
    {
        Enemy enemy;
        Button playerA;
        Button playerB;
        Rigidbody2D rdA;
        Rigidbody2D rdB;
        GameObject enemyObj;
        GameObject flagA;
        GameObject flagB;
        GameObject endline;
        GameObject playerAObj;
        GameObject playerBObj;
        /// <summary>
        /// Current patrol direction; true moves the enemy toward +x.
        /// </summary>
        private bool isRight = true;
        /// <summary>
        /// Set to 1 and 2 when each player drops below the check line; both values must be present
        /// for the restart test, and a player that fell once keeps counting.
        /// </summary>
        int tryTimeA=0;
        int tryTimeB=0;
        void Start()
        {
            playerA = transform.Find("playerA").GetComponent<Button>();
            rdA = transform.Find("playerA").GetComponent<Rigidbody2D>();
            playerA.onClick.AddListener(() => {
                StratDownA();
            });//注册按键响应

            playerB = transform.Find("playerB").GetComponent<Button>();
            rdB = transform.Find("playerB").GetComponent<Rigidbody2D>();
            playerB.onClick.AddListener(() => {
                StratDownB();
            });//注册按键响应

            enemy = transform.Find("enemy").GetComponent<Enemy>();
            enemy.RemoveEvent += onRemove;
            enemyObj =transform.Find("enemy").gameObject;
            flagA = transform.Find("flagA").gameObject;
            flagB = transform.Find("flagB").gameObject;
            endline = transform.Find("flagB").gameObject;
            playerAObj = transform.Find("playerA").gameObject;
            playerBObj = transform.Find("playerB").gameObject;

        }

        private void StratDownA()
        {
            rdA.bodyType = RigidbodyType2D.Dynamic;
        }
        private void StratDownB()
        {
            rdB.bodyType = RigidbodyType2D.Dynamic;
        }
        private void onRemove()
        {
            Debug.Log("委托事件-吃到西瓜了");
            // Hiding first stops this Update from moving the enemy and hides the level at once;
            // GameManager then removes the panel.
            gameObject.SetActive(false);//关掉自己
            GameManager.Instance.NextLevel("Level3");
        }

        // Update is called once per frame
        void Update()
        {
            //甲鱼走动
            if (enemyObj.transform.position.x > flagB.transform.position.x)
            {
                // Past flagB's x the enemy turns left and below flagA's x it turns right; in
                // between it keeps its direction, so it bounces between the flags.
                isRight = false;
            }else if (enemyObj.transform.position.x < flagA.transform.position.x)
            {
                isRight = true;
            }
            if (isRight)
            {   
                // Moves one world unit per second.
                enemyObj.transform.Translate(Vector3.right*Time.deltaTime);
                // The x scale of 1 or -1 mirrors the sprite to face its heading; because of the
                // exact-equality checks, any other scale value is never changed.
                if (enemyObj.transform.localScale.x == -1)
                {
                    enemyObj.transform.localScale = new Vector3(1, 1, 0);
                }
            }
            else
            {
                enemyObj.transform.Translate(Vector3.left * Time.deltaTime);
                if (enemyObj.transform.localScale.x == 1)
                {
                    enemyObj.transform.localScale = new Vector3(-1, 1, 0);
                }
            }
            //检测点
            if (playerAObj.transform.position.y < endline.transform.position.y)
            {
                tryTimeA = 1;
                Debug.Log("检测了A");
            }
            if (playerBObj.transform.position.y < endline.transform.position.y)
            {
                tryTimeB = 2;
                Debug.Log("检测了B");
            }
            
            // Destroy takes effect at frame end, so this Update does not run again and the reload
            // is requested once.
            if (tryTimeA == 1 && tryTimeB == 2 && gameObject!=null)
            {
                Destroy(gameObject);
                tryTimeA = 0;
                GameManager.Instance.NextLevel("Level2");
            }
        }
    }
}
