using UnityEngine;
/// <summary>
/// 아이템 상자 관리자
/// </summary>
public class LookChangeItemManager : MonoBehaviour 
{
    public RoomNight roomNight;             // 옷장에 들어있는 캐릭터

    public Transform parentOfItems;         // 아이뎀 생성 위치

    public GameObject lookChangeItemPrefab; // 아이뎀 프리팹

    public UIGrid grid;                     // 그리드

    LookChangeItemViewState lookChangeItemViewState = LookChangeItemViewState.OPEN;    // 상자 상태값

    public Animator ani;                    // 애니메이터 컴포넌트, 인스펙터 뷰
    
    string[] aniName = { "LookChangeItemViewAni_OPEN", "LookChangeItemViewAni_CLOSE" };     // 애니메이션 이름

    public UIButton btOpen;                 // 열림/닫힘 버튼

    public UISprite btImage;             // 열림/닫힘 버튼 이미지

    string[] imageName = { "p05_btn_c_1", "p05_btn_c_2" };     // 이미지 이름

    public int wearItemIndex;               // 해당 캐릭터에 착용시킨 아이템 인덱스

    public GameObject lookChangeGuideMessageObj;

    void Start()
    {
        // The saved worn item for this wardrobe's character; RefreshItemValue compares later saves
        // against it.
        wearItemIndex = Singleton<SaveData>.Instance.characterdata[roomNight.who].wearItemData;

        InitItem();                                                         // 아이템 생성   
        // The animation and open button stay off until SetEnable runs 0.5 seconds later. Invoke
        // finds SetEnable by name, so renaming that method stops this step.
        ani.enabled = false;                                                // 초기화까지 애니메이션 동작 하지 않도록
        btOpen.isEnabled = false;                                           // 초기에 버튼의 돗작을 중지하여 애니메이션 끊기문제 방지
        Invoke("SetEnable", 0.5f);                                          // 초기 연출 및 버튼 활성화
    }

    void OnEnable()
    {
        Base.ChangePremiumState += RefreshItemValue;
    }

    void OnDisable()
    {
        Base.ChangePremiumState -= RefreshItemValue;
    }

    // 초기화 완료 후 연출 및 버튼 활성화
    void SetEnable()
    {
        if (btOpen.isEnabled == false) btOpen.isEnabled = true;
        if (ani.enabled == false) ani.enabled = true;
        SetItemView();
    }

    void SetItemView()
    {
        // The state's enum value indexes both name arrays, so OPEN must be 0 and CLOSE 1 to match
        // their order.
        btImage.spriteName = imageName[(int)lookChangeItemViewState];    // 상태값에 맞는 이미지 등록
        string _aniName = aniName[(int)lookChangeItemViewState];         // 상태값에 맞는 애니메이션 이름
        ani.Play(_aniName);                                              // 애니메이션 출력
    }

    // 상자 여닫기 버튼
    public void OnClickBtOpen()
    {
        // The guide message is shown only while the box is open.
        switch (lookChangeItemViewState)     // 현재 아이템뷰 상태
        {
            case LookChangeItemViewState.OPEN:
                lookChangeItemViewState = LookChangeItemViewState.CLOSE;
                lookChangeGuideMessageObj.SetActive(false);
                break;

            case LookChangeItemViewState.CLOSE:
                lookChangeItemViewState = LookChangeItemViewState.OPEN;
                lookChangeGuideMessageObj.SetActive(true);
                break;
        }

        SetItemView();      // 아이템뷰 출력
    }


    // 옷장에 들어 있는 캐릭터가 착용 가능한 아이템만 생성
    void InitItem()
    {
        // 잠금(0, 기본 교복) 아이템은 리스트에 넣기 않고 시작 인덱스를 1부터
        for (int i = 1; i < roomNight.listLookChangeSetData.Count; i++)                    // 모든 룩 체인지 아이템 데이터 크기만큼 반복
        {
            // The loop starts at 1, so entry 0 never gets an item: with 5 data entries, items 1 to
            // 4 are made. Each item's index equals its data index.
            GameObject instance = Instantiate(lookChangeItemPrefab);      // 아이템 생성
            instance.transform.parent = parentOfItems;                                  // 부모에 담기
            instance.transform.localPosition = Vector3.zero;                            // 위치값 초기화
            instance.transform.localScale = Vector3.one;                                // 스케일값 초기화

            instance.GetComponent<LookChangeItem>().Init(i, roomNight);    // 인덱스값 초기화
        }

        // Runs once, after every item is parented.
        grid.Reposition();                                                              // 그리드 재배치
    }

    public void RefreshItemValue()
    {
        // Only the previously worn item and the newly worn one change display. If the worn index
        // is unchanged, only that one item is refreshed.
        int _previousIndex = wearItemIndex;
        wearItemIndex = Singleton<SaveData>.Instance.characterdata[roomNight.who].wearItemData;

        for (int i = 0; i < parentOfItems.childCount; i++)
        {
            LookChangeItem _item = parentOfItems.GetChild(i).GetComponent<LookChangeItem>();

            if (_item.index == _previousIndex || _item.index == wearItemIndex)
            {
                _item.SetValue();
            }
        }
    }
}

/// <summary>
/// 새로운 룩을 착용하면 넘겨줄 오브젝트, 캐릭터 번호 추가
/// </summary>
public class LookChangeItem_SendObject
{
    public LookChangeSetData lookChangeSetData;       // 착용하려는 아이템 데이터
    public CharacterList who;                         // 착용하려는 대상
}
