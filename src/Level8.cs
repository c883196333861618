/*
 * Runs a level where clicking player A switches its body to Dynamic so physics moves it, and
 * clicking player B applies an upward impulse and calls Patrol.Jump. Each frame, Update compares
 * both players' y positions with "endline". A fall below it destroys the level and reloads
 * "Level8". The enemy's RemoveEvent instead hides the level and loads "Complete".
 */
using UnityEngine;
using UnityEngine.UI;

public class Level8 : MonoBehaviour
{
    /// <summary>
    /// Player B's impulse strength; the resulting velocity change is 16 divided by the body's mass.
    /// </summary>
    private float jumpSpeed = 16;
    private Enemy enemy;
    private GameObject enemyObj;
    private Button playerA;
    private Button playerB;
    private Rigidbody2D rdB;
    private Rigidbody2D rdA;
    private GameObject playerBObj;
    private GameObject playerAObj;
    private GameObject endline;
    // Start is called before the first frame update
    void Start()
    {
        playerA = transform.Find("playerA").GetComponent<Button>();
        rdA = transform.Find("playerA").GetComponent<Rigidbody2D>();
        playerA.onClick.AddListener(() => { StratDownA(); });
        playerB = transform.Find("playerB").GetComponent<Button>();
        rdB = transform.Find("playerB").GetComponent<Rigidbody2D>();
        playerB.onClick.AddListener(() => { StratDownB(); });
        playerAObj = transform.Find("playerA").gameObject;
        playerBObj = transform.Find("playerB").gameObject;
        enemy = transform.Find("enemy").GetComponent<Enemy>();
        enemy.RemoveEvent += onRemove;
        endline = transform.Find("endline").gameObject;

    }

    void StratDownA() {
        // Until this click, player A keeps whatever body type the scene gave it. Dynamic makes
        // gravity and collisions move it.
        rdA.bodyType = RigidbodyType2D.Dynamic;

    }

    void StratDownB() {
        rdB.AddForce(Vector2.up * jumpSpeed, ForceMode2D.Impulse);
        playerBObj.GetComponent<Patrol>().Jump();
    }

    private void Update() {
        // The comparison is in world y, so any point strictly below the endline's pivot counts as
        // out of bounds.
        if (playerAObj.transform.position.y < endline.transform.position.y) {
            Debug.Log("出边界A");
            // Destroy takes effect at the end of the frame, so the check for player B below still
            // runs this frame.
            Destroy(gameObject);
            GameManager.Instance.NextLevel("Level8", true);
        }
        if (playerBObj.transform.position.y < endline.transform.position.y) {
            Debug.Log("出边界B");
            Destroy(gameObject);
            GameManager.Instance.NextLevel("Level8", true);
        }
    }
    void onRemove() {
        Debug.Log("委托事件-吃到西瓜了");
        // Deactivating stops Update, so the boundary checks cannot restart the level after it is
        // completed.
        this.gameObject.SetActive(false);
        GameManager.Instance.NextLevel("Complete", true);
    }

}
