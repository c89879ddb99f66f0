using UnityEngine;

/// <summary>
/// Loot for enemies flagged isCustom, such as the boss, which get coins scattered around them
/// instead of the single drop in Enemy.
/// </summary>
public class EnemyDropping : MonoBehaviour
{
    // 루팅할 아이템들의 프리팹
    public GameObject rupeePrefab;    // 루피 프리팹 (Rupee)
    public GameObject bombPrefab;     // 폭탄 프리팹 (Bomb)
    public GameObject swordPrefab;    // 검 프리팹 (Sword)
    public GameObject boomberangPrefab; // 부메랑 프리팹 (Boomerang)

    bool dropped = false;  // 아이템이 이미 드랍되었는지 확인하는 변수
    Health health;         // 적의 체력 관리 스크립트 참조 변수

    // 커스텀 몬스터 여부 (bossInst에서 true로 변경됨)
    public bool isCustom = false;  

    // 아이템이 드랍될 때 방의 범위를 고려한 평균 위치를 벗어나지 않도록 설정
    public float roomRangeX = 5.4f;
    /// <summary>
    /// Slightly inside the spawner's 5.5 and 3.0 range, so an enemy at the edge counts as being at
    /// the wall.
    /// </summary>
    public float roomRangeY = 2.9f;

    // Start는 첫 번째 프레임 업데이트 전에 한 번 호출됨
    void Start()
    {
        // Health 스크립트를 현재 게임 오브젝트(적)에서 가져와 할당
        health = GetComponent<Health>();
    }

    // 매 프레임마다 호출되는 함수
    void Update()
    {
        lootDrop();  // 아이템 드랍 함수 호출
    }

    // 아이템 드랍 함수 (적이 죽으면 아이템을 드랍)
    void lootDrop()
    {
        // 커스텀 몬스터 여부가 true일 경우만 아이템 드랍 처리
        if (isCustom)
        {
            // 적의 체력이 0 이하이고, 아직 아이템을 드랍하지 않았다면
            if (health != null && health.isDied() && !dropped)
            {
                // 0~19 사이의 랜덤 값 생성
                int x = Random.Range(0, 20);

                // 각각의 아이템을 드랍 (5%씩)
                if (x == 0)  // 5% 확률로 검 드랍
                {
                    // The sword, bomb and boomerang rolls each have a 1 in 20 chance. An
                    // unassigned prefab makes Instantiate throw here.
                    Instantiate(swordPrefab, transform.position, Quaternion.identity);
                }
                else if (x == 1)  // 5% 확률로 폭탄 드랍
                {
                    Instantiate(bombPrefab, transform.position, Quaternion.identity);
                }
                else if (x == 2)  // 5% 확률로 부메랑 드랍
                {
                    Instantiate(boomberangPrefab, transform.position, Quaternion.identity);
                }
                else  // 나머지 85% 확률로 루피 드랍
                {
                    // 체력의 2배 만큼 루피를 드랍
                    for (int number = health.initHealth * 2; number > 0; number--)
                    {
                        // int Random.Range excludes its upper bound, so each offset is -1, 0 or 1.
                        int a, b;  // 랜덤 오프셋 값 (X, Y 좌표에 적용)

                        // X축 방의 끝에 있으면 한쪽으로만 오프셋 설정
                        if (transform.localPosition.x <= -roomRangeX)
                        {
                            // At the left wall, x never moves left, which keeps coins from
                            // spawning past the wall.
                            a = Random.Range(0, 2);  // 왼쪽 끝에 있으면 오른쪽으로만 이동
                        }
                        else if (transform.localPosition.x >= +roomRangeX)
                        {
                            a = Random.Range(-1, 1);  // 오른쪽 끝에 있으면 왼쪽으로만 이동
                        }
                        else
                        {
                            a = Random.Range(-1, 2);  // 그 외에는 좌우로 랜덤하게 이동
                        }

                        // Y축 방의 끝에 있으면 한쪽으로만 오프셋 설정
                        if (transform.localPosition.y <= -roomRangeY)
                        {
                            b = Random.Range(0, 2);  // 아래쪽 끝에 있으면 위로만 이동
                        }
                        else if (transform.localPosition.y >= +roomRangeY)
                        {
                            b = Random.Range(-1, 1);  // 위쪽 끝에 있으면 아래로만 이동
                        }
                        else
                        {
                            b = Random.Range(-1, 2);  // 그 외에는 위아래로 랜덤하게 이동
                        }

                        // 루피가 드랍될 위치 (적의 위치 + X, Y 오프셋)
                        Vector3 v = new Vector3(transform.position.x + a, transform.position.y + b, 0);

                        // 루피 프리팹을 인스턴스화하여 드랍
                        Instantiate(rupeePrefab, v, Quaternion.identity);
                    }
                }

                // 적의 이동을 멈추게 함
                if (gameObject.GetComponent<EnemyMovement>() != null)
                {
                    // The same death setup as Enemy, so a boss with both scripts is frozen and
                    // animated consistently.
                    gameObject.GetComponent<EnemyMovement>().move = false;
                }

                // 적의 물리적 움직임을 정지시킴
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                gameObject.GetComponent<Animator>().enabled = true;  // 애니메이터 활성화 (사망 애니메이션 재생)
                gameObject.GetComponent<Animator>().SetBool("died", true);  // 사망 애니메이션 설정

                // 아이템이 드랍되었음을 표시
                dropped = true;
            }
        }
    }
}
