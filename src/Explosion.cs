/*
 * Spawns explosion effects when doExplosion is called, chosen by the explosionType string. A
 * "bomb" plays its sound at the main camera and places four copies of the prefab around this
 * object, each given the damage value and the shooter flag read from this object's
 * AttackingWeapon. A "sword" places a single copy with no damage set, and any other value does
 * nothing.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public GameObject explosionPrefab;
    public AudioClip bombExpolsionClip;
    public int damage;
    /// <summary>
    /// Compared by exact string; only "bomb" and "sword" produce an effect.
    /// </summary>
    public string explosionType = "bomb";
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void bombExplosion()
    {
        GameObject explosion1 = Instantiate(explosionPrefab);
        GameObject explosion2 = Instantiate(explosionPrefab);
        GameObject explosion3 = Instantiate(explosionPrefab);
        GameObject explosion4 = Instantiate(explosionPrefab);
        // All four clouds start on this object before any offsets.
        explosion1.transform.position = gameObject.transform.position;
        explosion2.transform.position = gameObject.transform.position;
        explosion3.transform.position = gameObject.transform.position;
        explosion4.transform.position = gameObject.transform.position;


        //these two effects only differce in left or right.
        int coin = Random.Range(0, 2);
        // The second cloud lands one unit to the left or right, at random.
        if (Random.Range(0, 2) == 0)
        {
            explosion2.transform.position = new Vector3(explosion2.transform.position.x - 1, explosion2.transform.position.y, explosion2.transform.position.z);
        }
        else
        {
            explosion2.transform.position = new Vector3(explosion2.transform.position.x + 1, explosion2.transform.position.y, explosion2.transform.position.z);
        }

        //these effects only differ with the random up right left right
        if (Random.Range(0, 2) == 0)
        {
            explosion3.transform.position = new Vector3(explosion3.transform.position.x - .5f, explosion2.transform.position.y - 1, explosion2.transform.position.z);
            explosion4.transform.position = new Vector3(explosion4.transform.position.x + .5f, explosion2.transform.position.y + 1, explosion2.transform.position.z);
        }
        else
        {
            explosion3.transform.position = new Vector3(explosion3.transform.position.x + .5f, explosion2.transform.position.y - 1, explosion2.transform.position.z);
            explosion4.transform.position = new Vector3(explosion4.transform.position.x - .5f, explosion2.transform.position.y + 1, explosion2.transform.position.z);
        }

        // Each cloud needs the damage value and owner flag, since hits are dealt by the clouds and
        // not by this object.
        explosion1.GetComponent<EnemyCloud>().damage = damage;
        explosion2.GetComponent<EnemyCloud>().damage = damage;
        explosion3.GetComponent<EnemyCloud>().damage = damage;
        explosion4.GetComponent<EnemyCloud>().damage = damage;

        // Requires an AttackingWeapon on the same object.
        explosion1.GetComponent<EnemyCloud>().isplayer1Bomb = GetComponent<AttackingWeapon>().shotByPlayer1;
        explosion2.GetComponent<EnemyCloud>().isplayer1Bomb = GetComponent<AttackingWeapon>().shotByPlayer1;
        explosion3.GetComponent<EnemyCloud>().isplayer1Bomb = GetComponent<AttackingWeapon>().shotByPlayer1;
        explosion4.GetComponent<EnemyCloud>().isplayer1Bomb = GetComponent<AttackingWeapon>().shotByPlayer1;
    }

    public void doExplosion()
    {

        if(explosionType == "bomb")
        {
            // The sound plays at the main camera's position and not at the bomb.
            AudioSource.PlayClipAtPoint(bombExpolsionClip, Camera.main.transform.position);
            bombExplosion();
        }

        if(explosionType == "sword")
        {
            Debug.Log("Do sword explosion");
            GameObject swordHitExplosion = Instantiate(explosionPrefab);
            swordHitExplosion.transform.position = gameObject.transform.position;

        }
    }
}
