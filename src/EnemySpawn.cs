/*
 * Spawns one copy of m_Enemy when this object's x lies between the two camera marker objects found
 * in Start, then stays disarmed until the rearm test below sets m_spawn again.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public GameObject m_Enemy;     //死んだときにもう一度敵を生成するようの変数

    private GameObject m_cameraright;

    private GameObject m_cameraleft;

    bool m_spawn;



    // Start is called before the first frame update
    void Start()
    {


        m_cameraright = GameObject.FindGameObjectWithTag("cameraright");

        m_cameraleft = GameObject.FindGameObjectWithTag("cameraleft");

        m_spawn = true;


    }

    // Update is called once per frame
    void Update()
    {

        if (m_spawn)
        {
            // Inside means left marker x <= spawner x <= right marker x.
            if (m_cameraright.transform.position.x >= transform.position.x

        && m_cameraleft.transform.position.x <= transform.position.x)
            {
                Instantiate(m_Enemy, transform.position, Quaternion.identity);

                m_spawn = false;

            }

        }

        //カメラの範囲外に出たら初期位置に戻る。

        if (!m_spawn
            && m_cameraright.transform.position.x < transform.position.x

        || m_cameraleft.transform.position.x > transform.position.x)
        {

            // Reached when disarmed and the right marker is left of the spawner, or whenever the
            // left marker is right of it.
            m_spawn = true;

        }



    }

}
