// The game's shared enums. Values are saved (ints and names) and index arrays, so the numbers
// and names below must stay as they are.

/// <summary>ME is the player (no character); 1 to 5 are the boys; ONE..NARAE are the story cast.</summary>
public enum CharacterList
{
    ME = 0,
    NONE = 0,
    BOY1 = 1,
    ONE = 1,
    BOY2 = 2,
    BOY3 = 3,
    BOY4 = 4,
    BOY5 = 5,
    NARAE = 6,
    SIL_GUARD = 7,
}

/// <summary>Portrait slots 0 to 2; NONE shows no portrait.</summary>
public enum CharacterPos { NONE = -1, LEFT = 0, CENTER = 1, RIGHT = 2 }

public enum ChargeEventType { TWITTERSHARE = 1, YELLOWFRIEND, FACEBOOKLIKE, TWITTERFOLLOW, YOUTUBE, INSTAGRAM }

public enum ChargeInAppType { INAPP1, INAPP2, INAPP3, INAPP4 }

public enum CutSaveType { NONE = 0, DATE1, DATE2, SPECIALDATE, HAPPYENDING, SLEEP }

public enum CutState { STORY, CHOICE, CHARACTER, LAST }

public enum DownButtonState { NPlay, Play }

/// <summary>NORMAL, SAD and HAPPY follow the order of the ending buttons.</summary>
public enum EndingType { NONE = 0, NORMAL, SAD, HAPPY }

public enum FaceType { COMMON = 0, SMILE, SAD, ANGRY, SHY, NONE }

public enum FreeChargeType { FREECHARGE1, FREECHARGE2, FREECHARGE3, FREECHARGE4, FREECHARGEVIDEO }

public enum ItemState { NONE, PLAY, NPLAY, BLOCK }

public enum ItemType { BOOK = 1, SONG = 2 }

/// <summary>The order of CharacterManager.spriteLook.</summary>
public enum LookChangeItemType { BODY, FACE, EYEBROW, HAIR, ACC, ACC2 }

public enum LookChangeItemViewState { OPEN = 0, CLOSE = 1 }

/// <summary>The order of LookChangeItem.ButtonObjs.</summary>
public enum LookChangeState { NBUY, DRESS, UNDRESS }

/// <summary>Outfit sets: 0 is the default, then BaseSingleton's pajama, uniform and suit.</summary>
public enum LookChangeType { DEFAULT = 0, PAJAMA = 1, UNIFORM = 2, SUIT = 3 }

/// <summary>One row of the grade table each, in this order; VIP is the top.</summary>
public enum MembershipGrade { GREEN = 0, SILVER, GOLD, BLACK, VIP }

public enum PartyEnterState { ENTER, BLOCK, REFUSE, POPUPITEM, ADVICEME, ADVICEGUARD, TOYES, TONO }

public enum PartyType { PAJAMA = 0, FULLMOON = 1 }

public enum PopupPremiumType { COIN, PAJAMA }

public enum PopupRespond { YES, NO, CANCEL }

public enum PremiumType { BIGCOIN, SMALLCOIN, PAJAMA }

/// <summary>The names are the scene names.</summary>
public enum SceneList { Permission, Main, Choice, Story, RoomNight, RoomDate, RoomParty, SelEnding, Collection, Skinship, Voice }

/// <summary>The order of Select_Phone.SelectObjs.</summary>
public enum SelectType { LOGIN, NAME, SELECT }

/// <summary>Index of the saved volume list; the names are the audio categories.</summary>
public enum SettingSoundType { BGM = 0, EFFECT = 1, VOICE = 2 }

public enum SkinshipType { TOUCHHEAD = 1, LEAN = 2, ARMPILLOW = 3, TOUCHHIP = 4, KNEEPILLOW = 5, HOLDHAND = 6, TOUCHHAND = 7, HUG = 8, BIRDKISS = 9 }

public enum SkinshipViewType { NONE = 0, NSELECT = 1, SELECT = 2 }

public enum SnsShareType { LOOKCHAGE, MEMBERSHIP, ILLUST, COMMEND }

public enum StoryAction { NONE = 0, FI, FO, FIO, BLACK, EYETWINKLE, CH_APPEAR, CH_MOVE, SHAKE, ALPHA, ITEMCUT, MINICUT, DATECUT, ILLUSTE, ARRIVAL_ALARM, PARTYENTER, CHECKCLOTHES, CHARGECHOICE }

public enum StoryChoiceType { CHOICE01 = 0, CHOICE02, CHOICE03 }

public enum StoryType { COMMON, PROLOGUE, INTRODUCE, DATE1, DATE2, PARTY1, PARTY2, SPECIALDATE, ENDING }

/// <summary>The reward index the time-event server uses.</summary>
public enum TimeEventType { Growth = 1 }

public enum TwitterType { MESSAGE, IMAGE, CAPTURE }

public enum VideoType { GETCOIN, VOICEPREVIEW }
