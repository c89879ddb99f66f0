using UnityEngine;

public class BoomerangCollector : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Forwards whatever the weapon touches to the collector of the player who threw it. Enemy
    /// shots collect nothing.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(!GetComponent<AttackingWeapon>().shotByEnemy && GetComponent<AttackingWeapon>().shotByPlayer1){
            GameManager.gm.Link.GetComponent<Collector>().collectionList(other.gameObject);
        }else if(!GetComponent<AttackingWeapon>().shotByEnemy && !GetComponent<AttackingWeapon>().shotByPlayer1){
            GameManager.gm.Link2.GetComponent<Collector>().collectionList(other.gameObject);
        }
    }
}
