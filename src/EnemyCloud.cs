using UnityEngine;

/// <summary>
/// Damage area that hits each target with Health at most once in total: after the first hit, damage
/// drops to zero for all later targets.
/// </summary>
public class EnemyCloud : MonoBehaviour
{
    // 적이 플레이어에게 입히는 데미지
    public int damage = 0;

    // 폭탄이 플레이어 1인지 여부를 나타내는 플래그 (true: 플레이어 1, false: 플레이어가 아님)
    public bool isplayer1Bomb = true;

    // Start는 첫 번째 프레임 업데이트 전에 호출됨
    void Start()
    {
        // 시작 시 초기화할 코드는 없음
    }

    // 매 프레임마다 호출됨
    void Update()
    {
        // 매 프레임마다 실행할 코드는 없음
    }

    // 다른 콜라이더가 트리거 내에 머물러 있을 때 호출됨
    private void OnTriggerStay(Collider other)
    {
        // 충돌한 오브젝트에서 Health 컴포넌트 찾기
        Health health = other.gameObject.GetComponent<Health>();

        // Health 컴포넌트가 존재하는 경우
        if (health != null)
        {
            // 플레이어가 자신의 폭탄에 의해 데미지를 받지 않도록 처리
            // 플레이어 1이 자신의 폭탄에 데미지를 받는 경우 방지
            if (other.CompareTag("Player") && health.isPlayer1 == isplayer1Bomb)
            {
                // 같은 플레이어의 폭탄일 경우 데미지를 적용하지 않음
                return;
            }

            // 플레이어의 체력을 감소시킴
            health.changeHealth(-damage, new Vector3());

            // 데미지가 0이 아니면 0으로 변경하여 데미지를 한번만 입히게 함
            if (damage != 0)
            {
                // Once zeroed, later stays still call changeHealth with 0 damage, so the cloud
                // stays harmless until damage is set again.
                damage = 0;
            }
        }
    }
    
}
