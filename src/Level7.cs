/*
 * Sets up a level in which clicking player A pushes its rigidbody upward, and clicking player B's
 * child "blockB" button destroys that button. A chain of seven prefab links is hinged from "ballB"
 * down to the enemy. The Ball on player A raises RemoveEvent, which moves player B back to x = 0.
 * The enemy's RemoveEvent hides this level and asks GameManager for "Level8".
 */
using UnityEngine;
using UnityEngine.UI;

public class Level7 : MonoBehaviour
{
    /// <summary>
    /// Each chain link is an instance of this prefab, which must carry both a HingeJoint2D and a
    /// Rigidbody2D because createJoint reads both.
    /// </summary>
    public GameObject ballPerfabs;
    /// <summary>
    /// This is an impulse, so player A's velocity change is 12 divided by its mass, for example 12
    /// units per second for a mass of 1.
    /// </summary>
    private float jumpSpeed = 12;
    private Enemy enemy;
    private Ball ball;
    private GameObject enemyObj;
    private Button playerA;
    private Button playerB;
    private Button blockB;
    private Rigidbody2D rdB;
    private Rigidbody2D rdA;
    /// <summary>
    /// firstHead is the fixed top of the chain that the first link hangs from.
    /// </summary>
    private GameObject playerBObj; Rigidbody2D firstHead;
    // Start is called before the first frame update
    void Start()
    {
        playerA = transform.Find("playerA").GetComponent<Button>();
        rdA = transform.Find("playerA").GetComponent<Rigidbody2D>();
        playerA.onClick.AddListener(() => { StratDownA(); });
        ball = rdA.GetComponent<Ball>();//获取ball对象
        ball.RemoveEvent += onBallRemove;//注册事件
        playerB = transform.Find("playerB").GetComponent<Button>();
        rdB = transform.Find("playerB").GetComponent<Rigidbody2D>();
        playerB.onClick.AddListener(() => { StratDownB(); });
        playerBObj = transform.Find("playerB").gameObject;
        enemy = transform.Find("enemy").GetComponent<Enemy>();
        blockB = playerBObj.transform.Find("blockB").GetComponent<Button>();
        // The lambda looks blockB up again when clicked, so a second click never reaches it,
        // because the button is destroyed with its object.
        blockB.onClick.AddListener(() => { Destroy(playerBObj.transform.Find("blockB").gameObject); });//删除unity自带按钮！！！！！
        firstHead = transform.Find("ballB").GetComponent<Rigidbody2D>();

        enemy.RemoveEvent += onRemove;
        enemyObj = transform.Find("enemy").gameObject;
        // This must stay after enemyObj and firstHead are assigned, because createJoint uses both.
        createJoint();
    }

    /// <summary>
    /// Each pass hinges a new link to the previous body in rb, then advances rb to that link, so
    /// after seven passes rb is the last link and the enemy hangs from it. Links spawn at the
    /// level's position, and the joints then pull them into line.
    /// </summary>
    void createJoint()
    {
        var rb = firstHead;
        for (var i = 0; i < 7; i++) {
            var link = Instantiate(ballPerfabs, this.transform.position, Quaternion.identity);
            link.transform.SetParent(transform, false);
            link.transform.localScale = new Vector3(0.5f, 0.5f, 0);
            var joint = link.GetComponent<HingeJoint2D>();
            // With auto-configure on, Unity would overwrite the manual connectedAnchor below.
            joint.autoConfigureConnectedAnchor = false;
            joint.anchor = new Vector2(0, 0);
            joint.connectedBody = rb;
            // connectedAnchor is in the connected body's local space, so each link hangs 80 local
            // units below the previous one.
            joint.connectedAnchor = new Vector2(0, -80);
            rb = link.GetComponent<Rigidbody2D>();
        }
        var enemyJoint = enemyObj.GetComponent<HingeJoint2D>(); //end tail
        enemyJoint.autoConfigureConnectedAnchor = false;
        enemyJoint.connectedAnchor = new Vector2(0, -80);
        enemyJoint.connectedBody = rb;
    }
    void StratDownA() {
        rdA.AddForce(Vector2.up * jumpSpeed, ForceMode2D.Impulse);
    }

    void StratDownB() {

    }
    void onBallRemove() {
        // Only the x coordinate resets; player B keeps its current height.
        playerBObj.transform.position = new Vector2(0, playerBObj.transform.position.y);
    }

    void onRemove() {
        Debug.Log("委托事件-吃到西瓜了");
        this.gameObject.SetActive(false);
        GameManager.Instance.NextLevel("Level8", true);
    }

}
