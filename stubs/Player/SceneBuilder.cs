// Plays the scene files' part. There are no scene files: each scene is built here from a table
// of the components on its objects, the prefabs and popups its fields hold, the arrays it
// indexes (with their sizes) and the objects that start inactive. Every other serialized
// reference left empty is connected by one rule: to the scene's own component of that type if
// it has one, else to a new child object carrying that component.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class SceneBuilder
{
    // Keys name a field as "DeclaringType.field".
    readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
    readonly Dictionary<string, int> sizes = new Dictionary<string, int>();
    readonly Dictionary<string, Type[]> objects = new Dictionary<string, Type[]>();
    readonly HashSet<string> inactive = new HashSet<string>();
    readonly HashSet<string> leftEmpty = new HashSet<string>();
    readonly Dictionary<string, Func<int, Type>> elementTypes = new Dictionary<string, Func<int, Type>>();
    readonly Dictionary<string, Action<object, int>> elementSetups = new Dictionary<string, Action<object, int>>();
    readonly Dictionary<Type, Action<Component>> componentSetups = new Dictionary<Type, Action<Component>>();

    /// <summary>
    /// The NGUI button whose On Click calls a method, found from the method's component (and its
    /// arguments): a disabled button takes no tap.
    /// </summary>
    public static readonly Dictionary<string, Func<Component, object[], UIButton>> clickButtons = new Dictionary<string, Func<Component, object[], UIButton>>
    {
        { "StoryManager.OnClickStoryBox", (c, a) => ((StoryManager)c).storyboxManager.btStoryBox },
        { "StoryBoxManager.OnClickBtChoice", (c, a) => ((ChoiceLayout)a[0]).BtChoice },
        { "IntroManager.OnClickIntro", (c, a) => ((IntroManager)c).button },
        { "RoomParty.OnClickBtJoin", (c, a) => ((RoomParty)c).btJoin },
        { "ArrivalAlarmManager.OnClickMessageBox", (c, a) => ((ArrivalAlarmManager)c).button },
        { "DatecutManager.OnClickNext", (c, a) => ((DatecutManager)c).btNext },
        { "LookChangeItemManager.OnClickBtOpen", (c, a) => ((LookChangeItemManager)c).btOpen },
        { "ItemData.OnClickBtPlay", (c, a) => ((ItemData)c).btPlay },
        { "ItemData.OnClickBtPreview", (c, a) => ((ItemData)c).BtPreview },
        { "Item_None.OnClickBtPlay", (c, a) => ((Item_None)c).itemData.btPlay },
        { "SelEnding.OnClickBtEnding", (c, a) => ((BtEndingLayout)a[0]).button },
        { "collectionViewLayout.OnClickBtEndingStory", (c, a) => ((BtEndingLayout)a[0]).button },
        { "PopupCharge.OnClickBtEvent", (c, a) => ((PopupCharge)c).eventBts[(int)(ChargeEventType)a[0] - 1] },
    };

    static readonly Type[] widgetTypes = { typeof(UIRect), typeof(UIWidgetContainer), typeof(UIInput), typeof(UITweener), typeof(TextFx.TextFxNGUI), typeof(AudioObject) };

    public SceneBuilder()
    {
        FieldTable();
        ComponentTable();
    }

    /// <summary>
    /// Scenes are not loaded from scene files but built in code by name; a name this switch does
    /// not list throws ArgumentException, whereas Unity logs an error for a scene it cannot load.
    /// </summary>
    public void Build(string sceneName)
    {
        switch (sceneName)
        {
            case "Boot": BuildBoot(); break;
            case "Permission": Root("Permission", typeof(Permission)); break;
            case "Main": Root("Main", typeof(Main), typeof(PremiumManager), typeof(TopbarManager), typeof(TimeEventRewardManager)); break;
            case "Choice": BuildChoice(); break;
            case "Story": Root("Story", typeof(Story), typeof(StoryManager)); break;
            case "RoomNight": Root("RoomNight", typeof(RoomNight), typeof(RoomManager), typeof(TopbarManager)); break;
            case "RoomDate": Root("RoomDate", typeof(RoomDate)); break;
            case "RoomParty": Root("RoomParty", typeof(RoomParty)); break;
            case "SelEnding": Root("SelEnding", typeof(SelEnding)); break;
            case "Skinship": Root("Skinship", typeof(Skinship)); break;
            case "Voice": Root("Voice", typeof(Voice), typeof(DV_VoiceSubTitle), typeof(TopbarManager)); break;
            case "Collection": BuildCollection(); break;
            default: throw new ArgumentException("No such scene: " + sceneName);
        }
    }

    // ---------- the scenes ----------

    void BuildBoot()
    {
        var boot = new GameObject("Boot");
        foreach (Type t in new[] { typeof(Camera), typeof(Base), typeof(BaseSingleton), typeof(PopupManager_Base), typeof(BaseBannerManager), typeof(IntroManager), typeof(AudioController), typeof(Day7InappManager) })
            Setup(Child(boot, t.Name, t).GetComponent(t));
        Wire(boot);
    }

    void BuildChoice()
    {
        var root = new GameObject("Choice");
        foreach (Type t in new[] { typeof(ChoiceScene), typeof(RoomManager), typeof(TopbarManager) }) Setup(root.AddComponent(t));
        GameObject phone = Child(root, "Phone", typeof(Select_Phone));
        root.GetComponent<ChoiceScene>().phoneTran = phone.transform;
        Wire(root);
    }

    void BuildCollection()
    {
        GameObject root = new GameObject("Collection");
        Collection collection = root.AddComponent<Collection>();
        Setup(root.AddComponent<TopbarManager>());
        for (int i = 1; i <= 5; i++)
        {
            Type tabType = i == 5 ? typeof(collectionTabLayout_Boy5) : typeof(collectionTabLayout);
            GameObject tab = Child(root, "tab" + i, tabType);
            ((collectionTabLayout)tab.GetComponent(tabType)).who = (CharacterList)i;
            if (i == 5)
            {
                var boy5 = tab.GetComponent<collectionTabLayout_Boy5>();
                boy5.tabCollider = tab.AddComponent<BoxCollider2D>();
                collection.tabBoy5 = boy5;
            }
        }
        Wire(root);
    }

    GameObject Root(string name, params Type[] components)
    {
        var root = new GameObject(name);
        foreach (Type t in components) Setup(root.AddComponent(t));
        Wire(root);
        return root;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>A prefab: outside the world until Instantiate copies it.</summary>
    GameObject Prefab(string name, params Type[] components)
    {
        var go = new GameObject(name);
        EngineHost.MakePrefab(go);
        foreach (Type t in components) Setup(go.AddComponent(t));
        Wire(go);
        return go;
    }

    /// <summary>A popup prefab: its layer is a copy made at each opening.</summary>
    GameObject Popup(Type layerType, Action<BCLayer> setup = null)
    {
        GameObject go = Prefab(layerType.Name, layerType);
        var layer = (BCLayer)go.GetComponent(layerType);
        layer.isPrefab = true;
        setup?.Invoke(layer);
        return go;
    }

    void Setup(Component c)
    {
        for (Type t = c.GetType(); t != null; t = t.BaseType)
            if (componentSetups.TryGetValue(t, out Action<Component> setup)) setup(c);
    }

    // ---------- the generic rule ----------

    void Wire(GameObject root)
    {
        // Unity leaves a serialized reference that the scene file does not set empty; here every
        // such reference is filled. Filling can add child objects with components of their own, so
        // passes repeat over the whole tree until one finds no component it has not already wired.
        var done = new HashSet<Component>();
        bool more = true;
        while (more)
        {
            more = false;
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                if (!done.Add(c)) continue;
                more = true;
                WireFields(c, root);
            }
        }
    }

    static IEnumerable<FieldInfo> PublicFields(Type type)
    {
        // Only public fields of types outside the engine's assembly are walked; a private field
        // marked SerializeField, which Unity would also fill from the scene file, keeps whatever
        // its initialiser set.
        for (Type t = type; t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                yield return f;
    }

    static bool IsWidget(Type t)
    {
        return t.Assembly == typeof(GameObject).Assembly || widgetTypes.Any(w => w.IsAssignableFrom(t));
    }

    void WireFields(Component c, GameObject root)
    {
        foreach (FieldInfo f in PublicFields(c.GetType()))
        {
            string key = f.DeclaringType.Name + "." + f.Name;
            Type t = f.FieldType;
            object value = f.GetValue(c);
            // These keys stay null, as an unassigned Unity field would.
            if (leftEmpty.Contains(key)) continue;

            if (t == typeof(string))
            {
                if (value == null) f.SetValue(c, string.Empty);
            }
            else if (t.IsArray)
            {
                // An unset array field is given an array: one whose elements are not UnityEngine
                // objects is made empty, and one of objects gets the size from the sizes table (0
                // when the key is absent), each element a new child named like spriteLook[0].
                if (value != null && ((Array)value).Length > 0) continue;
                Type element = t.GetElementType();
                sizes.TryGetValue(key, out int size);
                Array array = Array.CreateInstance(element, typeof(UnityEngine.Object).IsAssignableFrom(element) ? size : 0);
                for (int i = 0; i < array.Length; i++)
                {
                    Type made = elementTypes.TryGetValue(key, out Func<int, Type> pick) ? pick(i) : element;
                    object item = MakeChild(c, key, string.Format("{0}[{1}]", f.Name, i), made == typeof(GameObject) ? null : made);
                    if (elementSetups.TryGetValue(key, out Action<object, int> setup)) setup(item, i);
                    array.SetValue(item, i);
                }
                f.SetValue(c, array);
            }
            else if (t == typeof(GameObject))
            {
                // A GameObject field holds a fresh prefab when the prefabs table lists its key;
                // otherwise a new child object carrying the components the objects table names for
                // that key.
                if ((UnityEngine.Object)value != null) continue;
                if (prefabs.TryGetValue(key, out Func<GameObject> make))
                    f.SetValue(c, make());
                else
                {
                    var go = (GameObject)MakeChild(c, key, f.Name, null);
                    if (objects.TryGetValue(key, out Type[] carried))
                        foreach (Type carriedType in carried) Setup(go.AddComponent(carriedType));
                    f.SetValue(c, go);
                }
            }
            else if (typeof(Component).IsAssignableFrom(t))
            {
                if ((UnityEngine.Object)value != null) continue;
                // A field typed as an engine or widget component always gets its own new child, so
                // two UILabel fields never share a label; any other type reuses the first matching
                // component under the root, and a BCScene type with none there stays null.
                Component existing = IsWidget(t) ? null : root.GetComponentsInChildren<Component>(true).FirstOrDefault(t.IsInstanceOfType);
                if (existing != null) f.SetValue(c, existing);
                else if (!typeof(BCScene).IsAssignableFrom(t)) f.SetValue(c, MakeChild(c, key, f.Name, t));
            }
        }
    }

    object MakeChild(Component owner, string key, string name, Type componentType)
    {
        GameObject go = Child(owner.gameObject, name);
        // Keys in the inactive table start switched off, as objects saved inactive in a scene
        // would.
        if (inactive.Contains(key)) go.SetActive(false);
        if (componentType == null) return go;
        if (componentType == typeof(Transform)) return go.transform;
        Component made = go.AddComponent(componentType);
        Setup(made);
        return made;
    }

    // ---------- the table ----------

    void FieldTable()
    {
        // Prefabs and popups the fields hold.
        prefabs["Base.touchPrefab"] = () => Prefab("TouchParticle", typeof(TouchObjManager));
        prefabs["PopupManager_Base.ToastMessageObj"] = () => Prefab("ToastMessage", typeof(ToastMessage));
        prefabs["PopupManager_Base.popupCardObj"] = () => Popup(typeof(PopupCard));
        prefabs["PopupManager_Base.popupCardGuidObj"] = () => Popup(typeof(PopupCardGuide));
        prefabs["PopupManager_Base.popupLeakMoneyObj"] = () => Popup(typeof(PopupLeakMoney));
        prefabs["PopupManager_Base.popupWarnObj"] = () => Popup(typeof(PopupWarn));
        prefabs["PopupManager_Base.popupLikeObj"] = () => Popup(typeof(PopupLike));
        prefabs["PopupManager_Base.popupBuyLookChangeItem"] = () => Popup(typeof(PopupBuyLookChangeItem));
        prefabs["PopupManager_Base.popupIsBuyPartyItem"] = () => Popup(typeof(PartyEnterPopup));
        prefabs["PopupManager_Base.popupLevelUpMembership"] = () => Popup(typeof(PopupLevelUpMembership));
        prefabs["PopupManager_Base.popupIsBuySpecialItemObj"] = () => Popup(typeof(PopupIsBuySpecialDateItem));
        prefabs["PopupManager_Base.popupChargeObj"] = () => Popup(typeof(PopupCharge));
        prefabs["PopupManager_Base.popupChangeNameObj"] = () => Popup(typeof(PopupChangeName));
        prefabs["PopupManager_Base.popupResourceDownloadObj"] = () => Popup(typeof(PopupResourceDownload));
        prefabs["PopupManager_Base.popupCuponRewardObj"] = () => Popup(typeof(PopupCuponReward));
        prefabs["PopupManager_Base.popupAttendObj"] = () => Popup(typeof(PopupAttendManager));
        prefabs["PopupManager_Base.popupReviewObj"] = () => Popup(typeof(PopupReviewManager));
        prefabs["PopupManager_Base.popupPremiumCoinObj"] = () => Popup(typeof(PopupPremium), l => ((PopupPremium)l).popupPremiumType = PopupPremiumType.COIN);
        prefabs["PopupManager_Base.popupPremiumPajamaObj"] = () => Popup(typeof(PopupPremium), l => ((PopupPremium)l).popupPremiumType = PopupPremiumType.PAJAMA);
        prefabs["PopupManager_Base.PopupFacebookOpenUrl"] = () => Popup(typeof(PopupOpenUrl));
        prefabs["PopupManager_Base.PopupTwitterOpenUrl"] = () => Popup(typeof(PopupOpenUrl));
        prefabs["PopupManager_Base.PopupInstagramOpenUrl"] = () => Popup(typeof(PopupOpenUrl));
        prefabs["PopupManager_Base.PopupYoutubeOpenUrl"] = () => Popup(typeof(PopupOpenUrl));
        prefabs["PopupBuyLookChangeItem.particleObj"] = () => Prefab("LookChangeParticle", typeof(LookChangeParticleManager));
        prefabs["PopupManager_Main.PopupSettingObj"] = () => Popup(typeof(PopupSetting));
        prefabs["PopupManager_Main.PopupChangeNameObj"] = () => Popup(typeof(PopupChangeName));
        prefabs["PopupManager_Main.PopupCupon"] = () => Popup(typeof(PopupCupon));
        prefabs["TopbarManager.MoneyAniPrefab"] = () => Prefab("MoneyAni", typeof(MoneyAni));
        prefabs["PopupManager_Select.popupSelect"] = () => Popup(typeof(PopupSelect));
        prefabs["PopupManager_Story.PopupIsBuyNoteObj"] = () => Popup(typeof(PopupIsBuyNote));
        prefabs["StoryBoxManager.choicePointPrefab"] = () => Prefab("PointAni", typeof(PointManager));
        prefabs["StoryManager.partyEnterObj"] = () => Prefab("PartyEnter", typeof(PartyEnterManager));
        prefabs["PopupManager_RoomNight.popupIsBuyLookChangeItem"] = () => Popup(typeof(PopupIsBuyLookChangeItem));
        prefabs["LookChangeItemManager.lookChangeItemPrefab"] = () => Prefab("LookChangeItem", typeof(LookChangeItem));
        prefabs["RoomNight.lookChangeParticlePrefab"] = () => Prefab("LookChangeParticle", typeof(LookChangeParticleManager));
        prefabs["PopupManager_RoomParty.popupRoomPartyIsBuyItemObj"] = () => Popup(typeof(PopupRoomPartyIsBuyItem));
        prefabs["PopupManager_Voice.popupIsWatchVideoObj"] = () => Popup(typeof(PopupIsWatchVideo));
        prefabs["PopupManager_Voice.popupIsBuyAudioItemObj"] = () => Popup(typeof(PopupIsBuyAudioItem));
        prefabs["Voice.itemDataPrefab"] = VoiceRowPrefab;
        prefabs["PopupManager_Collection.PopupIllust"] = () => Popup(typeof(PopupIllust));

        // Arrays the code indexes, with their sizes.
        sizes["CharacterManager.spriteLook"] = Enum.GetValues(typeof(LookChangeItemType)).Length;
        sizes["StoryManager.characterPos"] = 3;
        sizes["StoryBoxManager.choicePointAniParent"] = Enum.GetValues(typeof(StoryChoiceType)).Length;
        sizes["Select_Phone.SelectObjs"] = Enum.GetValues(typeof(SelectType)).Length;
        sizes["Select_Phone.underLineObjs"] = 5;
        sizes["Select_Phone.m_UnderLineObjs_Select"] = 5;
        sizes["PopupLike.sliders"] = 5;
        sizes["PopupLike.sliderValue"] = 5;
        sizes["PopupLike.sliderValueBg"] = 5;
        sizes["PopupIsBuySpecialDateItem.viewObj"] = 2;
        sizes["LookChangeItem.ButtonObjs"] = Enum.GetValues(typeof(LookChangeState)).Length;
        sizes["PartyEnterChoice.choiceObjs"] = 2;
        sizes["PartyEnterChoice.choiceLabels"] = 2;
        sizes["RoomParty.particlePrefab"] = 2;
        sizes["SelEnding.btEndingLayouts"] = 3;
        sizes["Skinship.btSkinshipLayout"] = 9;
        sizes["ItemData.stateObj"] = 3;
        sizes["collectionViewLayout.btCollectionImageLayouts"] = Enum.GetValues(typeof(CutSaveType)).Length - 1;
        sizes["collectionViewLayout.btEndingStoryLayouts"] = Enum.GetValues(typeof(EndingType)).Length - 1;
        sizes["TopbarManager.OnOffGrids"] = 3;
        sizes["PopupCharge.socialObjs"] = 4;

        elementTypes["Skinship.btSkinshipLayout"] = i => i == 8 ? typeof(BtBirdkissLayout) : typeof(BtSkinshipLayout);
        elementSetups["Skinship.btSkinshipLayout"] = (o, i) => ((BtSkinshipLayout)o).type = (SkinshipType)(i + 1);
        elementSetups["SelEnding.btEndingLayouts"] = (o, i) => ((BtEndingLayout)o).endingType = (EndingType)(i + 1);
        elementSetups["collectionViewLayout.btEndingStoryLayouts"] = (o, i) => ((BtEndingLayout)o).endingType = (EndingType)(i + 1);
        elementSetups["collectionViewLayout.btCollectionImageLayouts"] = (o, i) => ((BtCollectionImageLayout)o).type = (CutSaveType)(i + 1);
        elementSetups["RoomParty.particlePrefab"] = (o, i) =>
        {
            var particle = (GameObject)o;
            // These particles are taken out of the scene and marked as prefabs, so they exist only
            // as sources to copy.
            particle.transform.SetParent(null, false);
            EngineHost.MakePrefab(particle);
        };
        elementSetups["Select_Phone.SelectObjs"] = (o, i) => SelectView((GameObject)o, (SelectType)i);
        elementSetups["TopbarManager.OnOffGrids"] = (o, i) => TopbarGrid((GameObject)o, i);

        // Scene objects the fields hold, with the components they carry.
        objects["Base.illustObj"] = new[] { typeof(BaseIllustManager) };
        objects["StoryManager.itemcutObj"] = new[] { typeof(ItemcutManager) };
        objects["StoryManager.minicutObj"] = new[] { typeof(MinicutManager) };
        objects["StoryManager.datecutObj"] = new[] { typeof(DatecutManager) };
        objects["StoryManager.illustObj"] = new[] { typeof(CutManager) };
        objects["StoryManager.TopbarObj"] = new[] { typeof(TopbarManager) };
        objects["Skinship.TopbarObj"] = new[] { typeof(TopbarManager) };
        objects["PopupManager_Skinship.popupSkinshipDescriptionObj"] = new[] { typeof(PopupSkinshipDescription) };

        // Objects that start inactive.
        foreach (string key in new[] {
            "Base.illustObj", "Permission.m_PermissionPopup",
            "StoryManager.itemcutObj", "StoryManager.minicutObj", "StoryManager.datecutObj", "StoryManager.illustObj",
            "StoryManager.arrivalAlarm", "StoryManager.alphaEffectObj",
            "StoryBoxManager.sadDescriptionObj", "StoryBoxManager.btSkip",
            "ChoiceLayout.sadPointObj", "Choice1Layout.ChargeChoiceObj",
            "RoomDate.MessageArrivalObj", "RoomDate.MessageObj", "RoomParty.coverObj",
            "PopupManager_Skinship.popupSkinshipDescriptionObj", "BtBirdkissLayout.BirdKissDescriptionObj",
            "Skinship.SelectObj", "Skinship.ActionDescriptionObj", "Skinship.dialogueObj",
            "PopupIllust.twinkleObj", "PopupBuyLookChangeItem.AniObj", "PopupLevelUpMembership.AniObj" })
            inactive.Add(key);

        // References that stay empty: a prefab can't point into a scene, and a playing sound is made at run time.
        foreach (string key in new[] {
            "PopupManager_Base.currentScene", "PopupSetting.popupManager", "LookChangeItem.roomNight",
            "ItemData.audioObject", "CameraShake.camTransform" })
            leftEmpty.Add(key);
    }

    void ComponentTable()
    {
        // Each Animation gets a clip named after its object with a fixed length of 0.5 seconds, in
        // place of a clip asset with its own length.
        componentSetups[typeof(Animation)] = c => ((Animation)c).clip = new AnimationClip { name = c.name, length = 0.5f };
        componentSetups[typeof(AudioController)] = c => AudioItems((AudioController)c);
        componentSetups[typeof(PopupResourceDownload)] = c =>
        {
            for (int i = 1; i <= 5; i++)
                Child(c.gameObject, "DownBt" + i, typeof(DownBtLayout)).GetComponent<DownBtLayout>().who = (CharacterList)i;
        };
        componentSetups[typeof(PopupSetting)] = c =>
        {
            foreach (SettingSoundType type in Enum.GetValues(typeof(SettingSoundType)))
            {
                GameObject row = Child(c.gameObject, "Volume" + type, typeof(PopupSettingSliderLayout));
                var layout = row.GetComponent<PopupSettingSliderLayout>();
                layout.settingSoundType = type;
                layout.slider = Child(row, "slider", typeof(UISlider)).GetComponent<UISlider>();
                layout.slider.onChange.Add(new EventDelegate(layout, "ChangeSliderValue"));
            }
        };
        componentSetups[typeof(PopupCharge)] = c =>
        {
            var charge = (PopupCharge)c;
            int count = Enum.GetValues(typeof(ChargeEventType)).Length;
            charge.eventBts = new UIButton[count];
            charge.labels = new UILabel[count];
            for (int i = 0; i < count; i++)
            {
                GameObject slot = Child(c.gameObject, ((ChargeEventType)(i + 1)).ToString());
                charge.eventBts[i] = Child(slot, "button", typeof(UIButton)).GetComponent<UIButton>();
                Child(slot, "guide");
                charge.labels[i] = Child(slot, "label", typeof(UILabel)).GetComponent<UILabel>();
            }
            foreach (FreeChargeType type in Enum.GetValues(typeof(FreeChargeType)))
                Child(c.gameObject, type.ToString(), typeof(FreeChargeLayout)).GetComponent<FreeChargeLayout>().freeChargeType = type;
        };
        componentSetups[typeof(TopbarManager)] = c =>
        {
            foreach (FreeChargeType type in Enum.GetValues(typeof(FreeChargeType)))
                Child(c.gameObject, "Topbar" + type, typeof(FreeChargeLayout)).GetComponent<FreeChargeLayout>().freeChargeType = type;
        };
        componentSetups[typeof(PartyEnterManager)] = c =>
        {
            // The door's choices and message box sit on its ChoiceObj and MessageBoxObj.
            var manager = (PartyEnterManager)c;
            manager.ChoiceObj = Child(c.gameObject, "ChoiceObj", typeof(PartyEnterChoice));
            manager.MessageBoxObj = Child(c.gameObject, "MessageBoxObj", typeof(PartyEnterMessageBox));
        };
        componentSetups[typeof(Skinship)] = c =>
            ((Skinship)c).labelAction = Child(c.gameObject, "labelAction", typeof(UILabel), typeof(TextFx.TextFxNGUI)).GetComponent<UILabel>();
        componentSetups[typeof(StoryManager)] = c =>
        {
            // The story box: the box object carries its manager, with the box button inside.
            var story = (StoryManager)c;
            story.storyBoxObj = Child(c.gameObject, "storyBoxObj");
            story.storyboxManager = story.storyBoxObj.AddComponent<StoryBoxManager>();
            Setup(story.storyboxManager);
        };
        componentSetups[typeof(StoryBoxManager)] = c =>
        {
            // The choice buttons sit on the choice panel.
            var box = (StoryBoxManager)c;
            box.choiceObj = Child(c.gameObject, "choiceObj");
            box.choiceObj.SetActive(false);
            box.choiceLayouts = new ChoiceLayout[3];
            for (int i = 0; i < box.choiceLayouts.Length; i++)
            {
                Type type = i == 0 ? typeof(Choice1Layout) : typeof(ChoiceLayout);
                box.choiceLayouts[i] = (ChoiceLayout)Child(box.choiceObj, "choiceLayouts[" + i + "]", type).GetComponent(type);
                box.choiceLayouts[i].choiceType = (StoryChoiceType)i;
            }
        };
        componentSetups[typeof(CharacterLookChangeManager)] = c =>
        {
            var manager = (CharacterLookChangeManager)c;
            manager.characterManager_Origin = Child(c.gameObject, "characterManager_Origin", typeof(CharacterManager)).GetComponent<CharacterManager>();
            GameObject preview = Child(c.gameObject, "characterManager_Preview", typeof(CharacterManager_Preview));
            preview.SetActive(false);
            manager.characterManager_Preview = preview.GetComponent<CharacterManager_Preview>();
        };
    }

    /// <summary>The phone's views, in SelectType order: the name view holds the sign-up form, the select view the five icons.</summary>
    static void SelectView(GameObject view, SelectType type)
    {
        view.name = type.ToString();
        if (type == SelectType.NAME) view.AddComponent<Select_Phone_Name>();
        if (type != SelectType.SELECT) return;
        for (int i = 1; i <= 5; i++)
        {
            Type iconType = i == 5 ? typeof(IconSelect_Boy5) : typeof(IconSelect);
            ((IconSelect)Child(view, "icon" + i, iconType).GetComponent(iconType)).who = (CharacterList)i;
        }
    }

    /// <summary>A top bar button row: seven buttons, the social ones (named after their site) at 4 to 6.</summary>
    static void TopbarGrid(GameObject grid, int index)
    {
        string[][] socials = { new[] { "facebook", "twitter", "youtube" }, new[] { "facebook", "youtube", "instagram" }, new[] { "coupon", "notice", "event" } };
        for (int i = 0; i < 4; i++) Child(grid, "button" + i);
        foreach (string name in socials[index]) Child(grid, name);
    }

    GameObject VoiceRowPrefab()
    {
        var row = new GameObject("ItemData");
        EngineHost.MakePrefab(row);
        ItemData item = row.AddComponent<ItemData>();
        item.itme_None = Child(row, "itme_None", typeof(Item_None)).GetComponent<Item_None>();
        item.item_Play = Child(row, "item_Play", typeof(Item_Play)).GetComponent<Item_Play>();
        Wire(row);
        return row;
    }

    static void AudioItems(AudioController controller)
    {
        var items = new Dictionary<string, List<string>>
        {
            { "BGM", new List<string> { "bgm_main", "bgm_mobile", "bgm_char", "bgm_love", "bgm_room2", "bgm_story", "bgm_date", "bgm_sad", "bgm_ending" } },
            { "EFFECT", new List<string> { "button", "se_mobile", "se_11", "popup", "loveup", "letter_open", "change", "se_door", "se_phone" } },
            { "VOICE", new List<string>() },
        };
        for (int who = 1; who <= 5; who++)
        {
            items["BGM"].Add("bgm_room_" + who);
            foreach (string kind in new[] { "INTRODUCE", "LEVELUP" }) items["VOICE"].Add(string.Format("BOY{0}_{1}", who, kind));
            for (int n = 1; n <= 3; n++)
                foreach (string kind in new[] { "BOOK", "SONG", "RESOURCE" }) items["VOICE"].Add(string.Format("BOY{0}_{1}_{2}", who, kind, n));
            for (int n = 1; n <= 20; n++) items["VOICE"].Add(string.Format("BOY{0}_SKINSHIP_{1:D2}", who, n));
        }
        foreach (var pair in items)
        {
            var category = new AudioCategory { Name = pair.Key };
            controller.AudioCategories.Add(category);
            foreach (string id in pair.Value)
                AudioController.AddToCategory(category, new AudioItem { Name = id, Loop = pair.Key == "BGM" ? AudioItem.LoopMode.LoopSubitem : AudioItem.LoopMode.DoNotLoop });
        }
        // The main menu's music sits in the controller itself; the game attaches every other clip when it plays it.
        foreach (string id in new[] { "bgm_main", "bgm_mobile" })
        {
            AudioItem item = controller.AudioCategories[0].AudioItems.First(i => i.Name == id);
            item.subItems[0].Clip = Resources.Load<AudioClip>("Audio/BGM/" + id);
        }
    }
}
