/*
 * Places one skinship button for the current character and type, shows its lock overlay when that
 * type is not in the owning Skinship's unlocked list, and forwards clicks on unlocked buttons to
 * Skinship. Position and mirroring come from two lookup tables indexed by character row and type
 * column.
 */
using UnityEngine;

public class BtSkinshipLayout : MonoBehaviour { // 버튼 레이아웃
	
	public Skinship skinship;
	public SkinshipType type;
	public GameObject LockObj;

	/// <summary>
	/// Rows are indexed by (int)who - 1 and columns by (int)type - 1, so both values start at 1
	/// here; the table has five rows of eight columns.
	/// </summary>
	private Vector2[,] btPos = new Vector2[,] { 
	  {new Vector2(204, 481), new Vector2(-292,253), new Vector2( 300, 43)    , new Vector2(-310, -67), new Vector2(258, -520), new Vector2(298, -298), new Vector2(-243, -328), new Vector2(-160, 92), }, //리린
    {new Vector2(173, 483),   new Vector2(-277,230), new Vector2( 305, 28)    , new Vector2(-310, 11),  new Vector2(236, -506), new Vector2(307, -363), new Vector2(-257, -252), new Vector2(-160, 92), }, // 아샹
    {new Vector2(131, 430),   new Vector2(228 ,230), new Vector2( 258, 26 )   , new Vector2(-298, -18), new Vector2(-269, -513), new Vector2(192, -256), new Vector2(-305, -286), new Vector2(-218, 92), }, // 호롱
    {new Vector2(183, 405),   new Vector2(-252,180), new Vector2( 290, 10 )   , new Vector2(-305, -21), new Vector2(227, -507) , new Vector2(297, -352), new Vector2(-237, -215), new Vector2(-130, 70), }, // 시계토끼
    {new Vector2(157, 484),   new Vector2(-287,259), new Vector2( 290, 82 )   , new Vector2( 290 ,-70), new Vector2(-270, -506), new Vector2(170, -328), new Vector2(-300, -274), new Vector2(-192, 150), }, // 토끼
	};
	
	/// <summary>
	/// True mirrors the button with a 180 degree Y rotation; the rows and columns are in the same
	/// order as btPos.
	/// </summary>
	private bool[,] btRot = new bool[,] {
		{false, true, false, true , false, false, true, true}, //리린
    {false, true, false, true , false, false, true, true}, // 아샹
    {false, false, false, true , true, false, true, true}, // 호롱
    {false, true, false, true , false, false, true, true}, // 시계토끼
    {false, true, false, false, true, false, true, true}, // 토끼
	};

	public virtual void SetValue() {
    Debug.Log(type);

    // BIRDKISS buttons are left exactly as placed in the scene.
    if (type != SkinshipType.BIRDKISS)
    {
      if (skinship.listSkinship.Contains((int)type))
      {
        LockObj.SetActive(false);
      }
      else {
        LockObj.SetActive(true);
      }
      // A who above 5 or a type above 8 throws IndexOutOfRangeException.
      this.gameObject.transform.localPosition = btPos[(int)skinship.who - 1, (int)type - 1];
      this.gameObject.transform.localRotation = (btRot[(int)skinship.who - 1, (int)type - 1]) ? Quaternion.Euler(0, 180, 0) : Quaternion.Euler(0, 0, 0); 
    }
	}
	
	public virtual void OnClickBtSkinship() {
		// Clicks on locked types are ignored.
		if (skinship.listSkinship.Contains((int)type)) {
			skinship.SetSkinshipTypeForSelect(type);
		}
	}
}
