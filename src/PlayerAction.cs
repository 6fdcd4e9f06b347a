/*
 * Player controller: Update reads input and a downward box cast to run the jump state machine,
 * sliding and shot animation release, while FixedUpdate applies movement, jump velocity,
 * knockback, shooting and death checks. The shared State object's CharacterState holds hp and a
 * checkpoint position, BossPoint. Start spawns at BossPoint when it is non-zero, and FixedUpdate
 * fills it once the Check object is passed. Other scripts drive this one through Damage, through
 * the public speedMin and speedMax band that Militite rewrites, and through shotInterval, which
 * MetalmanMove lowers on a hit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerAction : MonoBehaviour
{
    // ジャンプの状態
    public enum JumpState
    {
        Ready,
        Stay,
        End,
        NoJump
    }


    //ジャンプさせる変数

    private int jumpCount;

    //スライディングしているか


    public bool sliding;

    //重力用のポインタ

    private Rigidbody rigidbody;

    //アニメーション用のポインタ

    private Animator animation;

    //バスターの生成物
    [SerializeField]
    private GameObject baster;

    //バスターの表現用の物

    [SerializeField]
    private GameObject tamebaster;

    //打つことになる狙いをつける挙動(右）

    [SerializeField]
    private Transform shotPointRight;
    //打つことになる狙いをつける挙動(左）

    [SerializeField]
    private Transform shotPointLeft;


    [SerializeField] private bool cameramoving;

    private GameObject state;

    /// <summary>
    /// Set by Damage; while it is true, movement, jumping, sliding and shooting input are ignored
    /// and the damage animation flags stay set.
    /// </summary>
    public bool damegeInterval;

    /// <summary>
    /// Also set by Damage; while it is true the object stays on the PlayerDamage layer and GearMove
    /// and MetalmanMove skip contact damage.
    /// </summary>
    public bool ghostInterval;

    [SerializeField] private int damegenockback;

    //攻撃を設定する挙動

    public int shotInterval;
    //連射を与える数値

    [SerializeField] private int shotPossible;
    //バスターの連射を制限する挙動

    [SerializeField] private int shotIntervalLimit = 3;
    //プレイヤーが一定時間打つことができなくなる関数

    [SerializeField] private int shotPossibleInterval = 20;

    //時速保存
    private float velocityX;

    private float velocityY;

    //攻撃を食らった時にダメージを与える側が変更出来る数値
    [SerializeField] private int damegepoint;



    //ジャンプの状態
    [SerializeField]
    private JumpState jumpState = JumpState.NoJump;

    //ジャンプするときの高さ
    [SerializeField] private float jumpPower = 3;

    //ジャンプして下りる時の力
    [SerializeField] private float downPower = 3;

    //ジャンプ時間
    [SerializeField] private int jumpLimit = 25;

    //バスターを撃つ時に出す速度の変数
    private int shotPower = 850;

    //走ってる時の小と大の速度を変更出来る変数
    public float speedMin = 8;
    public float speedMax = 10;


    /// <summary>
    /// Original band saved in Start and restored while airborne, so a belt's band does not outlast
    /// leaving it.
    /// </summary>
    private float speedMinContena;
    private float speedMaxContena;

    private GameObject CheckPoint;


    // Start is called before the first frame update
    void Start()
    {
        state = GameObject.FindGameObjectWithTag("State");

        rigidbody = GetComponent<Rigidbody>();//リジットボディーのキャッシュをポイントに入れる。

        animation = GetComponent<Animator>();

        speedMinContena = speedMin;

        speedMaxContena = speedMax;

        CheckPoint = GameObject.FindGameObjectWithTag("Check");

        // A non-zero BossPoint places the player at the stored checkpoint; Result sets it back to
        // zero on clear, game over, continue and stage select.
        if(state.GetComponent<CharacterState>().BossPoint != Vector3.zero)
        {
            transform.position = state.GetComponent<CharacterState>().
                BossPoint;

        }

    }
    ///床との当たり判定を作り確かめるためのDrawCube
    private void OnDrawGizmos()
    {
        // Each cube is the full size of one cast box in Update, drawn at the end of its 0.7 sweep:
        // ground, right and left.
        Gizmos.DrawCube(transform.position - transform.up
            * 0.7f, new Vector3(0.4f, 0.02f, 0.5f) * 2);

        Gizmos.DrawCube(transform.position + transform.right
            * 0.7f, new Vector3(0.02f, 0.3f, 0.5f) * 2);

        Gizmos.DrawCube(transform.position - transform.right
            * 0.7f, new Vector3(0.02f, 0.3f, 0.5f) * 2);

    }

    // Update is called once per frame
    void Update()
    {
        //地面との当たり判定の変数
        RaycastHit Ground;
        // Half extents are 0.4 by 0.02 by 0.5, swept 0.7 down; Ground.collider is null when
        // nothing is hit and drives landing, sliding and the speed band.
        bool isGraund = Physics.BoxCast(transform.position, new Vector3(0.4f, 0.02f, 0.5f), -transform.up, out Ground, Quaternion.identity, 0.7f);
        //右側の当たり判定変数
        RaycastHit right;
        bool righthit = Physics.BoxCast(transform.position, new Vector3(0.02f, 0.3f, 0.5f), transform.right, out right, Quaternion.identity, 0.7f);
        //左側の当たり判定変数
        RaycastHit Left;
        bool Lefthit = Physics.BoxCast(transform.position, new Vector3(0.02f, 0.3f, 0.5f), -transform.right, out Left, Quaternion.identity, 0.7f);

        velocityX = GetComponent<Rigidbody>().velocity.x;

        velocityY = GetComponent<Rigidbody>().velocity.y;

        //加速しなかったときはアニメーションを無にする。


        if (velocityX <= 1 && velocityX >= -1)
        {
            // Clearing both flags when x speed is within 1 of zero is what Militite reads as
            // standing still.
            animation.SetBool("MoveLeft", false);

            animation.SetBool("MoveRight", false);
        }
        //特定のキーを入力していないとき慣性を殺す処理
        if (Input.GetAxisRaw("Horizontal") == 0 && jumpState == JumpState.Stay)
        {


            // With no horizontal input while rising, x speed is dropped and only y is kept.
            rigidbody.velocity = new Vector3(0, velocityY);
        }

        //スライディングをしていない処理
        if (Ground.collider == false && !sliding && !damegeInterval)
        {
            // A null UnityEngine.Object compares equal to false, so this runs while airborne.
            speedMin = speedMinContena;
            speedMax = speedMaxContena;
        }
        //スライディング処理
        if (Input.GetKey(KeyCode.LeftShift) && Ground.collider != null
             && !damegeInterval)
        {
            animation.SetBool("Sliding", true);

            sliding = true;

            if (!animation.GetBool("Return"))
            {
                animation.SetBool("MoveRight", true);

                // Slide speed uses the band raised by 2: with the default 8 to 10, x speed 3
                // becomes 10 and 11 stays 11; Return picks the sign.
                rigidbody.velocity = new Vector3(
               Mathf.Clamp(Mathf.Abs(velocityX), speedMin + 2, speedMax + 2),
                velocityY);
            }
            else if (animation.GetBool("Return"))
            {
                animation.SetBool("MoveLeft", true);

                rigidbody.velocity = new Vector3(
                 -Mathf.Clamp(Mathf.Abs(velocityX), speedMin + 2, speedMax + 2),
                  velocityY);
            }
        }
        else if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            animation.SetBool("Sliding", false);


            animation.SetBool("MoveRight", false);
            animation.SetBool("MoveLeft", false);

            // sliding blocks jumping, walking input and shooting until the key is released.
            sliding = false;
        }

        //撃つアニメーションの解除

        if (Input.GetKeyUp(KeyCode.F) || Input.GetKeyUp(KeyCode.Joystick1Button3))
        {

            animation.SetBool("Shot", false);
        }



        //jumpStateが状態によって処理を変える。
        if (Ground.collider != null && jumpState == JumpState.End && !damegeInterval)
        {
            // End becomes NoJump only on ground; walking off an edge in NoJump goes straight to
            // End without passing Stay.
            GetComponent<ActionAudio>().LandSound();

            jumpState = JumpState.NoJump;

        }
        else if (Ground.collider == null && jumpState == JumpState.NoJump && !damegeInterval)
        {
            jumpState = JumpState.End;
        }


        switch (jumpState)
        {
            case (JumpState.NoJump):
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button1))
                {

                    //スライディングの途中で飛ばないようにする処理。
                    if (sliding == false && !damegeInterval)
                    {
                        // Ready lasts one Update before Stay; in Ready, FixedUpdate only sets
                        // animation, so lift starts with Stay.
                        jumpState = JumpState.Ready;


                    }

                }

                break;

            case (JumpState.Ready):


                jumpState = JumpState.Stay;

                break;

            case (JumpState.Stay):

                //spaceキーを話したら下り状態に移行。

                if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Joystick1Button1))
                {
                    // Releasing the button early ends the rise, so shorter presses give lower
                    // jumps.
                    jumpState = JumpState.End;

                    jumpCount = 0;

                }
                //ジャンプしている時間が最大値に達したら勝手に降りる処理。

                if (jumpCount >= jumpLimit)
                {
                    // jumpCount rises once per FixedUpdate, so jumpLimit 25 is 0.5 s at Unity's
                    // default 0.02 s fixed step.
                    jumpState = JumpState.End;

                    jumpCount = 0;

                }


                break;

            case (JumpState.End):

                break;
        }
    }


    void FixedUpdate()
    {
        //体力がなくなると死亡する処理

        if (state.GetComponent<CharacterState>().nomalhp <= 0 &&
            !GetComponent<Animator>().GetBool("Death"))
        {
            // The Death bool guards this, so the sound plays once while hp stays at or below zero.
            GetComponent<ActionAudio>().Dead();

            GetComponent<Animator>().
            SetBool("Death", true);
        }

        // Stored once, because later passes see a non-zero BossPoint and skip.
        if (transform.position.x >= CheckPoint.transform.position.x
            && state.GetComponent<CharacterState>().BossPoint 
            == Vector3.zero)
        {
            state.GetComponent<CharacterState>().BossPoint = CheckPoint.transform.position;
        }


        //ダメージアニメーションから回復する処理

        if (!damegeInterval)
        {
            animation.SetBool("DamageLeft", false);

            animation.SetBool("DamageRight", false);

        }
        //ダメージアニメーションの時勝手に吹っ飛ばされる処理
        if (animation.GetCurrentAnimatorStateInfo(0).shortNameHash.Equals(
            Animator.StringToHash("PlayerNockBackLeft")))
        {
            // Holds x velocity fixed for as long as the animator's base layer is in that state;
            // e.g. damegenockback 5 gives -5 for PlayerNockBackLeft.
            rigidbody.velocity = new Vector3(-damegenockback, velocityY);
        }
        else if (animation.GetCurrentAnimatorStateInfo(0).shortNameHash.Equals(
            Animator.StringToHash("PlayerNockBackRight")))
        {
            rigidbody.velocity = new Vector3(damegenockback, velocityY);
        }
        //無敵状態解除。
        if (!ghostInterval)
        {
            // Once ghostInterval is false, the object goes back to the Player layer that Damage
            // changed.
            gameObject.layer = LayerMask.NameToLayer("Player");
        }


        //右矢印（D）で右に進む。方向確認して向きプラグインを書き加える


        if (Input.GetAxisRaw("Horizontal") > 0f && !sliding && !damegeInterval)

        {
            animation.SetBool("Return", false);

            animation.SetBool("MoveLeft", false);

            animation.SetBool("MoveRight", true);

            // The band clamp means input reaches speedMin at once and never exceeds speedMax: with
            // the defaults, from rest x becomes 8, 9 stays 9 and 12 drops to 10.
            rigidbody.velocity = new Vector3(Mathf.Clamp(Mathf.Abs(velocityX),
                speedMin, speedMax), velocityY);

        }

        //左矢印（A）で左に進む。方向確認して向きプラグインを書き加える

        if (Input.GetAxisRaw("Horizontal") < 0f && !sliding && !damegeInterval)
        {
            animation.SetBool("Return", true);

            animation.SetBool("MoveRight", false);

            animation.SetBool("MoveLeft", true);

            rigidbody.velocity = new Vector3(-Mathf.Clamp(Mathf.Abs(velocityX), speedMin, speedMax),
                velocityY);
        }


        //連射に待機時間を作る

        shotPossible++;


        // shotInterval counts shots not yet given back; MetalmanMove decrements it on a hit, and
        // this clamp keeps it within 0 to shotIntervalLimit.
        if (shotInterval < 0)
        {
            shotInterval = 0;
        }
        else if (shotIntervalLimit < shotInterval)
        {
            shotInterval = shotIntervalLimit;
        }


        //Fを押すと弾が出るようにする処理

        if (Input.GetKey(KeyCode.F) || Input.GetKey(KeyCode.Joystick1Button3))
        {
            // Firing needs a free slot, e.g. fewer than 3 counted shots, and at least
            // shotPossibleInterval steps, 20 by default, since the last shot.
            if (shotInterval < shotIntervalLimit 
                && !sliding && !damegeInterval
                && shotPossible >= shotPossibleInterval)
            {

                animation.SetBool("Shot", true);

                if (!animation.GetBool("Return"))
                {
                    GetComponent<ActionAudio>().ShotSound();

                    GameObject Bullet = Instantiate(baster, shotPointRight.position, Quaternion.identity);


                    // A single AddForce call with the default force mode, so shotPower sets the
                    // bullet's starting push.
                    Bullet.GetComponent<Rigidbody>().AddForce(Vector3.right * shotPower);
                    shotInterval++;

                    shotPossible = 0;

                }
                else if (animation.GetBool("Return"))
                {
                    GetComponent<ActionAudio>().ShotSound();

                    GameObject Bullet = Instantiate(baster, shotPointLeft.position, Quaternion.identity);


                    Bullet.GetComponent<Rigidbody>().AddForce(Vector3.left * shotPower);
                    shotInterval++;
                    shotPossible = 0;

                }
            }

        }

        //jumpStateが状態によって処理を変える。
        switch (jumpState)
        {
            case (JumpState.NoJump):
                animation.SetBool("Jump", false);

                break;

            // This switch runs after the movement block, so in any airborne state the move flags
            // set above end the step false.
            case (JumpState.Ready):
                animation.SetBool("Jump", true);

                animation.SetBool("MoveLeft", false);

                animation.SetBool("MoveRight", false);

                break;

            case (JumpState.Stay):

                animation.SetBool("Jump", true);

                animation.SetBool("MoveLeft", false);

                animation.SetBool("MoveRight", false);

                //v = vo = (a * t)の処理→Gravityに置き換えるとAddforceの半分になる。
                rigidbody.velocity += Vector3.up
                   * jumpPower * Time.deltaTime;

                jumpCount++;

                break;

            case (JumpState.End):

                animation.SetBool("Jump", true);

                animation.SetBool("MoveLeft", false);

                animation.SetBool("MoveRight", false);

                rigidbody.velocity += Vector3.down
                    * downPower * Time.deltaTime;



                break;

        }
    }

    public void Damage(GameObject Suspect)
    {
        GetComponent<ActionAudio>().Damage();

        damegeInterval = true;

        ghostInterval = true;

        gameObject.layer = LayerMask.NameToLayer("PlayerDamage");

        // Knockback points away from the hit source: a player at x 3 and a gear at 5 gives
        // DamageLeft, and equal x also goes left.
        if (gameObject.transform.position.x
        <= Suspect.transform.position.x)
        {
            animation.SetBool("DamageLeft", true);

        }
        else if (gameObject.transform.position.x
        > Suspect.transform.position.x)
        {
            animation.SetBool("DamageRight", true);

        }



    }

    public void Dead()
    {
        state.GetComponent<CharacterState>().Death();
    }

    public void animOff()
    {
        GetComponent<Animator>().SetBool("Death", false);

    }
}
