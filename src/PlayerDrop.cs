/*
 * Scatters rupee pickups around this object when lootDrop is called. It spawns one rupeePrefab per
 * coin and takes each one out of the Inventory on the same object. Offsets are whole units, and
 * near the room's edges they point inward so the drops stay inside the room range.
 */
using UnityEngine;

public class PlayerDrop : MonoBehaviour
{
    public GameObject rupeePrefab;
    public float roomRangeX = 5.4f;
    public float roomRangeY = 2.9f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Drops up to num rupees, one per loop pass, and stops as soon as the inventory is empty.
    /// </summary>
    public void lootDrop(int num)
    {
        int num2 = UnityEngine.Random.Range(0, 20);
        for(int i=0; i<num; i++)
        {
            int xOffset = 0;
            int yOffset = 0;
            // The inventory is checked before each spawn, so lootDrop(5) with 3 rupees spawns
            // exactly 3.
            if (this.GetComponent<Inventory>().GetRupees() <= 0)
            {
                break;
            }

            // Integer Random.Range leaves out its upper bound. Near the left edge the offset is 1
            // or 2, and near the right edge it is -2 or -1. Elsewhere it runs from -2 to 2, with 0
            // bumped to 1, so a drop never shares this object's x (and, below, its y).
            if(this.transform.localPosition.x <= -roomRangeX)
            {
                xOffset = UnityEngine.Random.Range(1, 3);
            }
            else if(this.transform.localPosition.x >= roomRangeX)
            {
                xOffset = UnityEngine.Random.Range(-2, 0);
            }
            else
            {
                xOffset = UnityEngine.Random.Range(-2, 3);
                if(xOffset == 0)
                {
                    xOffset++;
                }
            }

            if (this.transform.localPosition.y <= -roomRangeY)
            {
                yOffset = UnityEngine.Random.Range(1, 3);
            }
            else if (this.transform.localPosition.y >= roomRangeY)
            {
                yOffset = UnityEngine.Random.Range(-2, 0);
            }
            else
            {
                yOffset = UnityEngine.Random.Range(-2, 3);
                if(yOffset == 0)
                {
                    yOffset++;
                }
            }

            // z is forced to 0 whatever the dropper's depth.
            Vector3 pos = new Vector3(this.transform.position.x + xOffset, this.transform.position.y + yOffset, 0);
            Instantiate(rupeePrefab, pos, Quaternion.identity);
            this.GetComponent<Inventory>().AddRupees(-1);
        }

    }
}
