/*
 * Boss enemy that wakes when the player comes within 10 units on x, then loops through waiting,
 * rising and falling, firing gears while airborne. Update picks jump state changes from a ground
 * box cast and frame counters. FixedUpdate applies the matching velocity and counts shots, and
 * Shotend spawns each gear. Baster hits lower m_hp by 2, and at zero the Delete animation starts.
 */
using UnityEngine;

public class MetalmanMove : MonoBehaviour
{
    // ジャンプの状態
    public enum JumpState
    {
        Ready,
        Stay,
        End,
        NoJump
    }

    //敵キャラの体力
    [SerializeField]
    private int m_hp;
    //作成するギアオブジェクト
    [SerializeField]
    private GameObject m_Gear;

    //跳ねてる時間を計測。
    [SerializeField]
    private float m_jumpCount;

    //ジャンプ時間のリミット。この時間が経ったら下りに行く。
    [SerializeField]
    private float m_jumpLimit;


    //jumpの制御キー
    [SerializeField]
    private JumpState jumpState = JumpState.NoJump;

    //prayerが当たった時に促す変数

    [SerializeField] private int m_damagepoint;

    [SerializeField] private int m_jumpPower;

    private GameObject m_Player;

    private GameObject m_State;

    private Animator anim;

    //ギアを生成する数
    private int m_jumppowerSelect;

    //ギアを生成する間隔をはかる変数
    [SerializeField]
    private float m_shotCount;
    //ギアを生成する間隔

    [SerializeField] private float m_shotLimit;

    //ジャンプして下りる時の力
    [SerializeField] private float m_downPower;

    [SerializeField]
    private float m_jumpIntervalCount;

    [SerializeField]
    private float m_jumpIntervalLimit;

    [SerializeField]
    private float m_speed;

    bool death;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        // Number of Update frames to wait on the ground before a jump; the float overload returns
        // a value from 100 to 300.
        m_jumpIntervalLimit = Random.Range(100f, 300f);

        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_State = GameObject.FindGameObjectWithTag("State");

        // The int overload excludes its upper bound, so this is 1, 2 or 3; it scales jump lift and
        // also limits the gear count.
        m_jumppowerSelect = Random.Range(1, 4);


    }
    //地面に触れているかを見る処理
    private void OnDrawGizmos()
    {
        // DrawCube takes a full size, so doubling the cast's half extents gives a 0.8 by 0.04 by
        // 1.0 box, drawn at the far end of the 0.7 sweep.
        Gizmos.DrawCube(transform.position - transform.up * 0.7f, new Vector3(0.4f, 0.02f, 0.5f) * 2);
    }

    //視界に入ったら動く。
    void Update()
    {
        RaycastHit Ground;
        bool isGraund = Physics.BoxCast(transform.position, new Vector3(0.4f, 0.02f, 0.5f), -transform.up, out Ground, Quaternion.identity, 0.7f);

        // Runs once because the Start bool gates it; e.g. a boss at x 30 wakes when the player
        // passes x 20.
        if ((transform.position.x - 10) < m_Player.transform.position.x && !anim.GetBool("Start"))
        {
            m_Player.GetComponent<ActionAudio>().Boss();

            anim.SetBool("Start", true);
        }


        //視界に入った時に実行される処理
        if (anim.GetBool("Start") == true)
        {
            // Landing ends a fall; leaving the ground while idle goes straight to falling.
            if (Ground.collider != null && jumpState == JumpState.End)
            {
                anim.SetBool("Jump", false);

                jumpState = JumpState.NoJump;

            }
            else if (Ground.collider == null && jumpState == JumpState.NoJump)
            {
                jumpState = JumpState.End;
            }
            switch (jumpState)
            {
                case (JumpState.NoJump):


                    m_jumpIntervalCount++;
                    if (m_jumpIntervalCount >= m_jumpIntervalLimit)
                    {
                        anim.SetBool("Shot", false);
                        anim.SetBool("Jump", true);

                        m_jumppowerSelect = Random.Range(1, 4);

                        jumpState = JumpState.Ready;

                    }
                    break;

                case (JumpState.Ready):


                    jumpState = JumpState.Stay;

                    break;

                case (JumpState.Stay):

                    // m_jumpCount rises in FixedUpdate, so this limit is counted in physics steps;
                    // reaching it rerolls the wait and resets both counters.
                    if (m_jumpCount >= m_jumpLimit)
                    {
                        m_jumpIntervalLimit = Random.Range(100f, 300f);


                        jumpState = JumpState.End;

                        m_jumpIntervalCount = 0f;

                        m_jumpCount = 0;


                    }


                    break;

                case (JumpState.End):

                    break;
            }



        }
        // The death flag stops the sound and animation from repeating while hp stays at or below
        // zero.
        if (m_hp <= 0 && !death)
        {
            m_Player.GetComponent<ActionAudio>().Dead();

            anim.SetBool("Delete", true);

            death = true;
        }
    }
    private void FixedUpdate()
    {
        //jumpStateが状態によって処理を変える。
        switch (jumpState)
        {
            case (JumpState.NoJump):
                break;

            //Settingを取得するまでの最初の瞬間に発生する状態。

            case (JumpState.Ready):
                break;

            case (JumpState.Stay):


                // Lift grows with m_jumppowerSelect, which the shot block below lowers, so each
                // gear fired during Stay weakens the rise; at 0 it adds nothing.
                GetComponent<Rigidbody>().velocity += Vector3.up
                    * m_jumpPower * m_jumppowerSelect * Time.deltaTime;

                m_jumpCount++;

                break;

            case (JumpState.End):

                GetComponent<Rigidbody>().velocity += Vector3.down
                    * m_downPower * Time.deltaTime;

                break;

        }
        //打ち出すギアの処理
        if (jumpState == JumpState.Stay || jumpState == JumpState.End)
        {





            m_shotCount++;

            // The test passes while the counter is 0 or more, so a start of 3 allows shots at 3,
            // 2, 1 and 0, four in all; this step only sets the Shot animation.
            if (m_shotCount >= m_shotLimit && m_jumppowerSelect + 1 > 0)
            {

                anim.SetBool("Jump", false);
                anim.SetBool("Shot", true);
                m_jumppowerSelect--;
                m_shotCount = 0;

            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "Baster")
        {

            // Returns one shot slot to the player, since PlayerAction caps its bullets with
            // shotInterval.
            m_Player.GetComponent<PlayerAction>().shotInterval--;

            Destroy(collision.gameObject);

            m_hp -= 2;
        }

        if (collision.gameObject == m_Player && !m_Player.GetComponent<PlayerAction>().ghostInterval)
        {

            m_Player.GetComponent<PlayerAction>().Damage(gameObject);
            m_State.GetComponent<CharacterState>().nomalhp -= m_damagepoint;



        }



    }
    private void Shotend()
    {
        // Velocity is the offset to the player times m_speed, so speed grows with distance: a
        // player 4 units away with m_speed 2 gives 8.
        GameObject Gearball = Instantiate(m_Gear, transform.position, Quaternion.identity);


        Gearball.GetComponent<Rigidbody>().velocity =
               (m_Player.transform.position - transform.position) * m_speed;
        anim.SetBool("Shot", false);

    }


    public void BossDelete()
    {
        Destroy(gameObject);
    }
    public void animOff()
    {
        anim.SetBool("Delete", false);
    }

    public void Clear()
    {
        m_Player.GetComponent<ActionAudio>().Clear();
        m_State.GetComponent<CharacterState>().Clear();

    }
}
