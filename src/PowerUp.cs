using UnityEngine;

public class PowerUp : MonoBehaviour
{
    /// <summary>
    /// Never assigned in the code shown.
    /// </summary>
    private GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
