using UnityEngine;
/// <summary>
/// 캐릭터 옷 변경 씬
/// 변경될 캐릭터의 화보를 출력/미리보기
/// </summary>
public class CharacterLookChangeManager : MonoBehaviour 
{
    
    public CharacterManager characterManager_Origin;            // 원본 캐릭터

    public CharacterManager_Preview characterManager_Preview;   // 미리보기 캐릭터

    const string aniName_PreviewOn = "LookChangePreviewAni";    // 미리보기 On 애니메이션 이름

    public Animator ani;

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so only an enabled manager redraws the full
        // look when the premium state changes.
        Base.ChangePremiumState += SetOriginFull;
    }

    void OnDisable()
    {
        Base.ChangePremiumState -= SetOriginFull;
    }

    public void Init(CharacterList _character)
    {
        characterManager_Origin.Who(_character);            // IdleAni 로 실행
        characterManager_Preview.Who(_character);           // IdleAni 로 실행, 바로 Disable
        // The preview stays hidden until StartPreview sets its look and turns it on.
        characterManager_Preview.gameObject.SetActive(false);
    }

    // 화보 전체보기 연출
    public void SetOriginFull()
    {
        characterManager_Origin.SetLookFull();
    }

    // 미리보기 화보 연출
    public void StartPreview(int _index)
    {
        characterManager_Preview.SetLookPreview(_index);                // 인덱스에 맞는 캐릭터이미지로 변경
        characterManager_Preview.gameObject.SetActive(true);            // 미리보기 캐릭터 켜기
        // Plays after the object is activated.
        ani.Play(aniName_PreviewOn);                                  // 미리보기 연출
    }

    public void EndPreview()                                        // 미리보기 연출 끄기
    {
        characterManager_Preview.gameObject.SetActive(false);
    }
}
