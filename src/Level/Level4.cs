/*
 * Runs the fourth level. Clicking the ball shifts both the enemy and the ball 0.1 units left, and
 * clicking the player shifts it 0.1 units right. If the enemy drops below the endline, the level
 * reloads itself; if a Player-tagged collider touches the enemy, the game moves on to Level5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Level
{
    public class Level4 : MonoBehaviour
    {
        GameObject enemyObj;
        Enemy enemy;
        GameObject ball;
        GameObject block;
        GameObject endline;
        void Start()
        {
            enemy = transform.Find("enemy").GetComponent<Enemy>();
            enemy.RemoveEvent += onRemove;
            enemyObj = transform.Find("enemy").gameObject;
            ball = transform.Find("ball").gameObject;
            ball.GetComponent<Button>().onClick.AddListener(() => {
                // Both move by the same step, so the spacing between them stays fixed.
                enemyObj.transform.position +=new Vector3(-0.1f,0,0);
                ball.transform.position += new Vector3(-0.1f, 0, 0);
            });

            block = transform.Find("player").gameObject;
            block.GetComponent<Button>().onClick.AddListener(() => {
                block.transform.position += new Vector3(0.1f, 0, 0);
            });

            endline = transform.Find("endline").gameObject;
        }

        // Update is called once per frame
        void Update()
        {
            if (enemyObj.transform.position.y<endline.transform.position.y)
            {
                // Destroy is deferred to frame end, after which this Update stops, so the restart
                // is requested once per fall.
                Destroy(gameObject);
                GameManager.Instance.NextLevel("Level4");
            }
        }
        private void onRemove()
        {
            Debug.Log("委托事件-吃到西瓜了");
            gameObject.SetActive(false);//关掉自己
            GameManager.Instance.NextLevel("Level5");
        }
    }
}
