/*
 * Runs the first level. Clicking targetBtn turns its body dynamic so physics can move it. When the
 * Enemy on appleBtn is touched by a Player-tagged collider, the level hides itself and loads
 * Level2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace Level
{
    public class Level1 : MonoBehaviour
    {
        Button targetBtn;
        Image appleBtn;
        Rigidbody2D rd;
        Enemy enemy;

        void Start()
        {
            Debug.Log("打印---");
            targetBtn = transform.Find("targetBtn").GetComponent<Button>();
            rd = transform.Find("targetBtn").GetComponent<Rigidbody2D>();
            targetBtn.onClick.AddListener(() => {
                StratDown();
            });//注册按键响应

            appleBtn = transform.Find("appleBtn").GetComponent<Image>();
            enemy = transform.Find("appleBtn").GetComponent<Enemy>();
            enemy.RemoveEvent += onRemove;

        }

        private void StratDown()
        {
            // Switching to Dynamic lets gravity and collisions act on the body.
            rd.bodyType = RigidbodyType2D.Dynamic;
        }
        private void onRemove()
        {
            Debug.Log("委托事件-吃到西瓜了");
            gameObject.SetActive(false);//关掉自己，因为我们这个是级别一的层级，我们直接出发层级一的跳转代码即可
            GameManager.Instance.NextLevel("Level2");
        }
    }

}
