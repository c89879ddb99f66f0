/*
 * Throws a boomerang for an enemy. attack turns a facing code into a unit vector and spawns the
 * projectile 0.8 units ahead along it. It then sets the projectile's direction, flags it as enemy
 * fire and gives AnimationEvent this object as the return target.
 */
using UnityEngine;

public class GoriyaAttack : MonoBehaviour
{
    public GameObject boomerang;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void attack(int dir)
    {
        Vector2 facingDirVector2 = getFacingDirVector2(dir);
        GameObject projectile = Instantiate(boomerang);
        projectile.transform.position = new Vector3(transform.position.x + facingDirVector2.x * 0.8f, transform.position.y + facingDirVector2.y * 0.8f, transform.position.z);
        projectile.GetComponent<AnimationEvent>().returnTarget = this.gameObject;
        projectile.GetComponent<AttackingWeapon>().setDirection(facingDirVector2);
        projectile.GetComponent<AttackingWeapon>().shotByEnemy = true;
        // Parenting makes the boomerang follow its thrower's transform.
        projectile.transform.parent = this.gameObject.transform;

    }

    // 0 bottom, 1 up,2 left,3 right
    public Vector2 getFacingDirVector2(int faceDir)
    {
        if (faceDir == 0)
        {
            return new Vector2(0.0f, -1.0f);
        }
        else if (faceDir == 1)
        {
            return new Vector2(0.0f, 1.0f);
        }
        else if (faceDir == 3)
        {
            return new Vector2(1.0f, 0.0f);
        }
        else
        {
            // Any code other than 0, 1 or 3, including 2, yields left.
            return new Vector2(-1.0f, 0.0f);
        }
    }
}
