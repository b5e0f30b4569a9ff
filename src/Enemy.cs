/*
 * Drops an enemy from a random height at its starting x and z. Hitting the ground costs health and
 * clicking it scores, and either way it respawns. A shared static flag lets UIManager end the
 * round by destroying every enemy.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public GameObject explode;
    public GameObject fire;

    private Rigidbody rgd;
    private Vector3 initPos;

    private int yMin = 12;
    private int yMax = 20;
    private float spMin = 2f;
    private float spMax = 3f;

    /// <summary>
    /// UIManager clears this on a win or game over, and each Start sets it back to true.
    /// </summary>
    public static bool active;

    void Start()
    {
        active = true;

        initPos = transform.position;
        rgd = gameObject.GetComponent<Rigidbody>();
        Respawn();
    }

    void Update()
    {
        if (!active)
        {
            Destroy(gameObject);
        }
    }

    public void Respawn(){
        Vector3 tmpPos = initPos;
        // This is the integer overload, so yMax is excluded and heights run from 12 to 19.
        tmpPos.y = UnityEngine.Random.Range(yMin,yMax);
        transform.position = tmpPos;
        rgd.velocity = Vector3.down * UnityEngine.Random.Range(spMin,spMax);
        //ensure enemy becomes faster in higher level
        spMin = 2f + UIManager.score/100;
    }

    void OnCollisionEnter(Collision col){
        if (col.gameObject.tag == "ground")
        {
            Instantiate(fire, transform.position, transform.rotation);
            Respawn();
            UIManager.ReduceHealth();
        }
        
        
    }

    void OnMouseDown(){
        UIManager.IncreaseScore();
        Instantiate(explode, transform.position, transform.rotation);
        Respawn(); 
    }
}
