/*
 * Runs the fifth level with fixed position steps on each click rather than physics. A playerA
 * click pushes the enemy up and playerA down by 0.2; a playerB click moves playerB left by 0.2.
 * Touching the enemy with a Player-tagged collider loads Level6.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Level
{
    public class Level5 : MonoBehaviour
    {
        GameObject enemyObj;
        Enemy enemy;
        GameObject ball;
        Button playerA;
        Button playerB;
        Rigidbody2D rdB;
        GameObject playerBObj;
        GameObject playerAObj;
        void Start()
        {
            playerA = transform.Find("playerA").GetComponent<Button>();
            playerA.onClick.AddListener(() => {
                StratDownA();
            });//注册按键响应

            playerB = transform.Find("playerB").GetComponent<Button>();
            rdB = transform.Find("playerB").GetComponent<Rigidbody2D>();
            playerB.onClick.AddListener(() => {
                StratDownB();
            });//注册按键响应
            playerBObj =transform.Find("playerB").gameObject;
            playerAObj = transform.Find("playerA").gameObject;


            enemy = transform.Find("enemy").GetComponent<Enemy>();
            enemy.RemoveEvent += onRemove;
            enemyObj = transform.Find("enemy").gameObject;
        }

        private void StratDownA()
        {
            // Unity's overloaded null check is true once the enemy has been destroyed, so later
            // clicks move only playerA.
            if (enemyObj!=null)
            {
                enemyObj.transform.position += new Vector3(0, 0.2f, 0);
            }
            // World-space steps, so each click moves the same distance regardless of frame time.
            playerAObj.transform.position += new Vector3(0, -0.2f, 0);
        }

        private void StratDownB()
        {
            playerBObj.transform.position += new Vector3(-0.2f, 0, 0);
        }
        private void onRemove()
        {
            Debug.Log("委托事件-吃到西瓜了");
            gameObject.SetActive(false);//关掉自己
            GameManager.Instance.NextLevel("Level6");
        }
    }
}
