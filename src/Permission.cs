using UnityEngine;

public class Permission : BCScene {

    public UI2DSprite spritePermission1;
    public UI2DSprite spritePermission3;
    public UI2DSprite spritePermission4;
    public UI2DSprite spritePermission5;

    public GameObject m_PermissionPopup;

    private void Start()
    {
        spritePermission1.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/Permission/{0}", Singleton<BaseSingleton>.Instance.DV_GetPermissionImageNameForLanguage("1")));
        spritePermission3.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/Permission/{0}", Singleton<BaseSingleton>.Instance.DV_GetPermissionImageNameForLanguage("3")));
        spritePermission4.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/Permission/{0}", Singleton<BaseSingleton>.Instance.DV_GetPermissionImageNameForLanguage("4")));
        spritePermission5.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/Permission/{0}", Singleton<BaseSingleton>.Instance.DV_GetPermissionImageNameForLanguage("5")));
    }

    public void OnClick()
    {
        m_PermissionPopup.SetActive(true);
    }

    public void PopupApplyClicked()
    {
        #if UNITY_ANDROID
        Day7AdPlugin.AndroidInterface.requestPermission();
        #endif

        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, SceneList.Main.ToString());
    }
}
