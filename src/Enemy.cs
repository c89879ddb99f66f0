using UnityEngine;

/// <summary>
/// Death handling for ordinary enemies; when isCustom is set, EnemyDropping handles the drop and
/// this class only deals contact damage and knockback.
/// </summary>
public class Enemy : MonoBehaviour
{
    public GameObject rupeePrefab;         // 루피 프리팹
    public GameObject restoreHeartPrefab;  // 하트 프리팹
    public GameObject bombPrefab;          // 폭탄 프리팹
    public GameObject keyPrefab;           // 열쇠 프리팹
    
    //현재 체력, 공격력
    //체력이 0이면 죽음
    //적 시작 체력 설정용 체력
    public int damage = 1;
    /// <summary>
    /// Copied into Health.currentHealth in Start, so it overrides whatever starting value the
    /// Health component holds.
    /// </summary>
    public int curhealth = 2;
    

    public bool isCustom = false;          // 커스텀 몬스터 여부
    private bool dropped = false;          // 루팅 여부
    private Health health;                 // 체력 스크립트 참조
    private void Start()
    {
        // Health 스크립트를 할당
        health = GetComponent<Health>();
        // Health 스크립트가 존재할 때만 currentHealth를 curhealth로 설정
        if (health != null)
        {
            health.currentHealth = curhealth;
        }
    }
    private void Update()
    {
        // Polled every frame; the dropped flag keeps the drop and death setup to a single frame
        // after Health reports death.
        lootDrop();  // 루팅 처리
    }
    private void lootDrop()
    {
        if (!isCustom)  // 커스텀 몬스터가 아닐 경우
        {
            Debug.Log("why???");

            // The dropped flag matters because isDied stays true while the death animation plays,
            // so without it loot would spawn every frame.
            if (health != null && health.isDied() && !dropped)  // 체력이 0 이하이고 루팅이 안된 경우
            {
                if (keyPrefab != null)  // 열쇠 프리팹이 존재할 경우
                {
                    // A key prefab replaces the random roll entirely, so a key-carrying enemy
                    // never drops other loot.
                    Instantiate(keyPrefab, transform.position, Quaternion.identity);  // 열쇠 생성
                }
                else
                {
                    
                    // The upper bound is exclusive, giving 0 to 5: rupee on 0-2 (50%), heart on 3,
                    // bomb on 4, and nothing on 5. A roll whose prefab is unassigned also drops
                    // nothing.
                    int randomNumber = Random.Range(0, 6);  // 0 ~ 5 사이의 난수 생성

                    // 난수 값에 따라 생성
                    if (randomNumber <= 2 && rupeePrefab != null)  // 0, 1, 2가 나오면 루피 생성
                    {
                        Instantiate(rupeePrefab, transform.position, Quaternion.identity);  // 루피 생성
                    }
                    else if (randomNumber == 3 && restoreHeartPrefab != null)  // 3이 나오면 하트(복구) 생성
                    {
                        Instantiate(restoreHeartPrefab, transform.position, Quaternion.identity);  // 하트 생성
                    }
                    else if (randomNumber == 4 && bombPrefab != null)  // 4가 나오면 폭탄 생성
                    {
                        Instantiate(bombPrefab, transform.position, Quaternion.identity);  // 폭탄 생성
                    }
                }

                // EnemyMovement 컴포넌트가 있을 경우, 움직임을 멈추도록 설정
                if (gameObject.GetComponent<EnemyMovement>() != null)
                {
                    // Stopping movement first keeps the corpse from drifting while the death
                    // animation plays.
                    gameObject.GetComponent<EnemyMovement>().move = false;
                }

                // Rigidbody의 운동을 정지시켜 물리적 상호작용 방지
                gameObject.GetComponent<Rigidbody>().isKinematic = true;

                // Animator 컴포넌트 활성화하여 사망 애니메이션 재생
                gameObject.GetComponent<Animator>().enabled = true;
                // The Animator is enabled here because the death state is driven by the "died"
                // parameter.
                gameObject.GetComponent<Animator>().SetBool("died", true);

                // 루팅 처리가 완료되었음을 표시
                dropped = true;
            }
        }
    }

    //플레이어 혹은 무기와의 충돌처리만
    //플레이어는 데미지
    private void OnTriggerEnter(Collider collision)
    {
        //트리거된 오브젝트가 무엇인지 확인하기 위해
        GameObject other = collision.gameObject;

        //플레이어일 경우
        if (other.tag == "Player" && gameObject.tag == "Wallmaster")
        {
            //잡혔다는거 인정
            gameObject.GetComponent<WallmasterMovement>().grabbed = true;
        }
        else if (other.tag == "Player" && !other.gameObject.GetComponent<Damage>().KnockingBack)
        {
            // This assumes every non-Wallmaster enemy that touches the player has an
            // EnemyMovement.
            EnemyMovement enemyMove = GetComponent<EnemyMovement>();  // 적의 이동 관련 스크립트 참조

            Vector3 direction = Vector3.zero;  // 방향 초기화
            // Direction codes: 0 down, 1 up, 2 left, anything else right. The knockback follows
            // the enemy's facing, not the relative positions.
            int dir = enemyMove.getDir();  // 적의 현재 공격 방향 가져오기

            if (dir == 0)  // 아래쪽으로 공격
            {
                direction = new Vector3(0, -1, 0);
            }
            else if (dir == 1)  // 위로 공격
            {
                direction = new Vector3(0, 1, 0);
            }
            else if (dir == 2)  // 왼쪽으로 공격
            {
                direction = new Vector3(-1, 0, 0);
            }
            else  // 오른쪽으로 공격
            {
                direction = new Vector3(1, 0, 0);
            }

            // 플레이어의 체력을 감소시키고, 넉백 방향을 전달
            other.GetComponent<Health>().changeHealth(-damage, direction);
        }

        // 트리거된 오브젝트가 공격 무기인지 확인
        if (other.CompareTag("AttackingWeapon"))
        {
            // 무기의 애니메이션 이벤트를 체크하고 무기가 되돌아가는 상태인지 확인
            if (other.GetComponent<AnimationEvent>() != null && other.GetComponent<AttackingWeapon>().returnAsDestroy
                && other.GetComponent<AnimationEvent>().returning && other.GetComponent<AttackingWeapon>().shotByEnemy)
            {
                // 무기를 회수하는 과정에서 적 자신의 충돌이 발생하지 않도록 처리
                other.GetComponent<AttackingWeapon>().returnAsDestroy = false;

                // 무기를 즉시 파괴
                other.GetComponent<AttackingWeapon>().selfDestory(0f, false);
            }
        }

    }
}
