/*
 * Shows the result popup after an outfit purchase. StartLayer unpacks the character and set from
 * the layer data, plays the intro animation, fills the labels and spawns a particle after a short
 * delay. The share button posts a localized message with a screenshot to Twitter. The button is
 * hidden once save data reports that the character-plus-outfit key was already shared, and it is
 * re-checked whenever Base raises ChangeLookChangeButtonState while the popup is enabled.
 */
using UnityEngine;
using System.Collections;

public class PopupBuyLookChangeItem : BCLayer
{
    private LookChangeSetData lookChangeSetData;
    private CharacterList who;

    public UILabel labelShareReward;
    public UILabel labelDescription;
    public UILabel labelDialogue;
    public UI2DSprite spriteBg;

    public CharacterManager characterManager;

    public Transform particleParentObj;
    public GameObject particleObj;
    public Animation CharacterDataAni;
    public GameObject AniObj;

    public GameObject btShareObj;

    public new Collider2D collider;

    public screenShot _screenShot;

    private void Start()
    {
        Sprite _sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle("p08_bg");
        if (_sprite != null)
        {
            spriteBg.sprite2D = Singleton<BaseSingleton>.Instance.GetImageFromBundle("p08_bg");
        }
    }

    private void OnEnable()
    {
        AniObj.SetActive(false);
        collider.enabled = true;
        // Subscribed here and removed in OnDisable, so the share button is only updated while the
        // popup is showing.
        Base.ChangeLookChangeButtonState += SetBtShare;
    }

    public override void StartLayer()
    {
        base.StartLayer();
        AniObj.SetActive(true);
        CharacterDataAni.Play();
        // data must be a LookChangeItem_SendObject, as sent by the purchase callback; any other
        // type makes this cast throw.
        LookChangeItem_SendObject _sendObj = (LookChangeItem_SendObject)data;
        lookChangeSetData = _sendObj.lookChangeSetData;
        who = _sendObj.who;
        // The share reward shown is always the fixed value 300.
        labelShareReward.text = 300.ToString();

        SetUI();
        StartCoroutine(CreateParticle());

        SetBtShare();
    }

    /// <summary>
    /// Reapplies the character and labels every physics step; until StartLayer sets
    /// lookChangeSetData, SetUI returns at once.
    /// </summary>
    private void FixedUpdate()
    {
        SetUI();

    }

    private void OnDisable()
    {
        Base.ChangeLookChangeButtonState -= SetBtShare;

        // Destroys every spawned particle, so a reopened popup starts with none.
        if (particleParentObj.childCount > 0)
        {
            for (int i = 0; i < particleParentObj.childCount; i++)
            {
                Destroy(particleParentObj.GetChild(i).gameObject);
            }
        }
    }

    //개별 의상 구매창 관련
    private void SetUI()
    {
        if (lookChangeSetData == null)
            return;

        //캐릭터 의상 참조
        characterManager.Who(who);

        labelDescription.text = string.Format(Localization.Get("text44"), lookChangeSetData.name);

        //메시지 창 초기화
        labelDialogue.text = Singleton<GetXmlData>.Instance.listLookChangeDialogue[(int)who].message;

    }

    private IEnumerator CreateParticle()
    {
        // The particle appears 0.2 seconds after StartLayer, under particleParentObj at its local
        // origin with unit scale.
        yield return new WaitForSeconds(0.2f);

        GameObject newParticle = Instantiate(particleObj);
        newParticle.transform.parent = particleParentObj;
        newParticle.transform.localPosition = Vector2.zero;
        newParticle.transform.localScale = Vector3.one;
    }

    public void OnClickbutton()
    {
        Debug.LogError("여기");
    }
    /// <summary>
    /// 공유버튼
    /// </summary>
    public void OnClickBtShare()
    {
        //공유키 설정
        Singleton<BaseSingleton>.Instance.shareKeyLookChange = string.Format("{0}{1}", Singleton<Strings>.Instance.BoyNames[(int)who], lookChangeSetData.name);
        Singleton<BaseSingleton>.Instance.currentShareType = SnsShareType.LOOKCHAGE;

        // text45, googleUrl and text221 are joined with spaces into one format string, then filled
        // with name, outfit name, happy points and membership points as arguments 0 to 3.
        string twitter = string.Format(Localization.Get("text45") + " " + Localization.Get("googleUrl") + " " + Localization.Get("text221"), Singleton<Strings>.Instance.BoyNames[(int)who], lookChangeSetData.name, lookChangeSetData.happyPoint, lookChangeSetData.membershipPoint);

        Debug.LogError(twitter);
        Singleton<TwitterManager>.Instance.TwitterPostSend(twitter, _screenShot.takeScreenShotTexture());

        // Disables the popup's collider for two seconds after posting, then enables it again.
        StartCoroutine(BlockBtShare());
    }


    private IEnumerator BlockBtShare()
    {
        collider.enabled = false;

        yield return new WaitForSeconds(2f);

        collider.enabled = true;
    }

    private void SetBtShare()
    {
        string key = string.Format("{0}{1}", Singleton<Strings>.Instance.BoyNames[(int)who], lookChangeSetData.name);
        // The key is the character name joined directly to the outfit name, the same form
        // OnClickBtShare stores in shareKeyLookChange.
        if (Singleton<SaveData>.Instance.IsShareLookChange(key))
        {
            btShareObj.SetActive(false);
        }
        else
        {
            btShareObj.SetActive(true);
        }
    }
}
