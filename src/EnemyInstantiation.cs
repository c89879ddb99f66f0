using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns timed enemy waves or a boss at the room's right edge, parented to this room transform so
/// childCount limits the total.
/// </summary>
public class EnemyInstantiation : MonoBehaviour
{
    public GameObject keesePrefab;   // 키스 프리팹
    public GameObject gelPrefab;     // 겔 프리팹
    public GameObject stalfoPrefab;  // 스토펄로스 프리팹
    public GameObject goriyaPrefab;  // 고리야 프리팹
    public GameObject bossPrefab;    // 보스 프리팹


    /// <summary>
    /// Spawn points sit at x = roomRangeX in room-local space, so enemies enter from the right
    /// side.
    /// </summary>
    public float roomRangeX = 5.5f;  // 방의 X축 범위
    public float roomRangeY = 3.0f;  // 방의 Y축 범위

    // 처음에는 31초로 시작해 첫 프레임에 곧바로 적 생성
    // 그 이후 10초에서 25초 사이에 랜덤하게 적 생성
    public float countTime = 31;

    // Start는 첫 번째 프레임 업데이트 전에 한번만 호출됨
    void Start()
    {
        // 31 exceeds every threshold (at most 24), so the first wave spawns on the first frame.
        countTime = 31;  // 시작 시 카운트 타이머를 31초로 설정
    }

    // 매 프레임마다 호출됨
    void Update()
    {
        // The threshold is re-rolled every frame, so the actual wait is biased toward the low end
        // of 10 to 24 seconds.
        countTime += Time.deltaTime;  // 카운트 타이머를 실시간으로 증가시킴

        // 카운트 타이머가 10초에서 25초 사이의 무작위 시간을 넘으면
        if (countTime > UnityEngine.Random.Range(10, 25))
        {
            // Reset even when the child cap blocks spawning, so a full room waits for a whole new
            // interval.
            countTime = 0;  // 타이머를 초기화

            // 자식 오브젝트가 7개 이하일 때만 적을 생성 (적 생성에 대한 제한)
            if (transform.childCount <= 7)
            {
                // Split of 0-9: keese 10%, stalfos 30%, gel 10%, goriya 10%, the two mixed waves
                // 10% each, and boss 20% (on 8 or 9).
                int n = UnityEngine.Random.Range(0, 10);  // 0에서 9 사이의 무작위 숫자

                // 무작위 숫자에 따라 다른 적 생성
                if (n == 0)  // 10% 확률로 키스 3마리 생성
                {
                    Wave(3, keesePrefab);
                }
                else if (n >= 1 && n <= 3)  // 30% 확률로 스토펄로스 2마리 생성
                {
                    Wave(2, stalfoPrefab);
                }
                else if (n == 4)  // 10% 확률로 겔 3마리 생성
                {
                    Wave(3, gelPrefab);
                }
                else if (n == 5)  // 10% 확률로 고리야 2마리 생성
                {
                    Wave(2, goriyaPrefab);
                }
                else if (n == 6)  // 10% 확률로 키스 2마리와 스토펄로스 2마리 생성
                {
                    Wave(2, keesePrefab);
                    Wave(2, stalfoPrefab);
                }
                else if (n == 7)  // 10% 확률로 스토펄로스 1마리와 고리야 1마리 생성
                {
                    Wave(1, stalfoPrefab);
                    Wave(1, goriyaPrefab);
                }
                else  // 나머지 20% 확률로 보스 생성
                {
                    bossInst();  // 보스 생성
                }
            }
        }
    }

    // 지정된 개수의 적을 무리짓게 하는 메소드
    public void Wave(int num, GameObject prefab)
    {
        // 음수일 경우 실행하지 않음
        if (num < 0)
        {
            // A count of zero also spawns nothing, because the loops below don't run.
            return;
        }

        // 겔이 아닌 몬스터를 무리 생성하는 경우
        if (prefab.tag != "Gel")
        {
            for (int i = 0; i < num; i++)
            {
                // 방의 오른쪽 끝에서 적을 무작위 Y축 위치에 생성
                Vector3 v = new Vector3(roomRangeX, Random.Range(-roomRangeY, roomRangeY), 0f);
                v = transform.TransformPoint(v);  // 방 기준 위치를 월드 좌표로 변환
                GameObject enemy = Instantiate(prefab, v, Quaternion.identity);  // 적 생성
                enemy.transform.parent = transform;  // 적을 현재 오브젝트의 자식으로 설정

                // 적의 이동 및 방향 변경을 무작위로 설정
                EnemyMovement enemyMovement = enemy.GetComponent<EnemyMovement>();
                if (enemyMovement != null)
                {
                    // 방향 변경 시간과 속도 변경 시간 설정
                    enemyMovement.nextChangeDir = Time.time + UnityEngine.Random.Range(3f, 7f);
                    enemyMovement.nextChangeSpeed = Time.time + 0.5f;
                }
            }
        }
        else  // 겔 몬스터는 서로 다른 정수 Y축 위치에서만 나타나도록 설정
        {
            // Only seven distinct integer Y positions exist (-3 to 3), so more gels can't each get
            // a unique row.
            if (num > 7)
            {
                return;  // 겔은 7마리를 초과할 수 없음
            }

            // 무작위로 겔이 생성될 위치 설정
            List<int> v = new List<int>();
            for (int start = -3; start <= 3; start++)
            {
                v.Add(start);  // 3, 2, 1, 0, -1, -2, -3 위치에 적을 배치
            }

            for (int j = 0; j < num; j++)
            {
                // 리스트 내에서 무작위로 위치를 선택
                int n = UnityEngine.Random.Range(0, v.Count);
                int z = v[n];
                // Removing the used row keeps two gels from sharing a row.
                v.Remove(z);  // 선택한 위치를 리스트에서 제거

                // 선택한 위치에 적 생성
                Vector3 vector = new Vector3(roomRangeX, z, 0f);
                vector = transform.TransformPoint(vector);
                GameObject enemy = Instantiate(prefab, vector, Quaternion.identity);
                enemy.transform.parent = transform;  // 적을 현재 오브젝트의 자식으로 설정

                // 적의 이동 및 방향 변경을 무작위로 설정
                EnemyMovement enemyMovement = enemy.GetComponent<EnemyMovement>();
                BatMove enemyBatMove = enemy.GetComponent<BatMove>();
                if (enemyMovement != null)
                {
                    enemyMovement.nextChangeDir = Time.time + UnityEngine.Random.Range(3f, 7f);
                    enemyMovement.nextChangeSpeed = Time.time + 0.5f;
                }

                // 적의 이동 설정
                if (enemyBatMove != null)
                {
                    // This uses enemyMovement even though only BatMove was checked, so it assumes
                    // BatMove objects also carry EnemyMovement.
                    enemyMovement.nextChangeDir = Time.time + 0.5f;
                    enemyMovement.nextChangeSpeed = Time.time + 0.5f;
                }
            }
        }
    }

    // 보스 생성 메소드
    public void bossInst()
    {
        // 보스는 방의 오른쪽에서 나타남
        Vector3 v = new Vector3(roomRangeX, 0, 0);
        v = transform.TransformPoint(v);  // 보스 생성 위치를 월드 좌표로 변환
        GameObject boss = Instantiate(bossPrefab, v, Quaternion.identity);  // 보스 생성
        boss.transform.parent = transform;  // 보스를 방 오브젝트의 자식으로 설정

        // 보스 관련 스크립트의 isCustom 속성 설정
        boss.GetComponent<shotDargonBall>().isCustom = true;
        boss.GetComponent<Enemy>().isCustom = true;
        boss.GetComponent<EnemyDropping>().isCustom = true;
    }

    // 모든 자식 객체를 삭제하는 메소드
    public void destoyAllChild()
    {
        // No threshold between 10 and 24 is reached again for about a million seconds, so spawning
        // effectively stops.
        countTime = -1000000;  // 타이머를 매우 낮은 값으로 설정해 다시 생성되지 않도록 함

        // 모든 자식 오브젝트를 삭제
        foreach (Transform child in transform)
        {
            // Destroy is deferred to the end of the frame, so changing the children while looping
            // over them is not a problem.
            Destroy(child.gameObject);  // 자식 게임 오브젝트 삭제
        }
    }
}
