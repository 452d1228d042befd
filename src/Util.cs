/*
 * Scene helper with a static instance, plus stateless utilities. Awake keeps one instance and can
 * enable running in the background. SetChangeScreen and UpdateMousePosition map between the real
 * screen and the MAX_SCREENSIZE design resolution for immediate-mode GUI. The remaining helpers
 * pause time, convert colors, set one position axis, search and toggle children, and iRandom
 * shares one seeded System.Random.
 */
using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// Awake also runs in the editor outside play mode.
/// </summary>
[ExecuteInEditMode]
public class Util : MonoBehaviour
{

    private static Util s_instance = null;

    public static Util Instance
    {
        get
        {
            return s_instance;
        }
    }
    public bool RunInBackGround = false;
    void Awake()
    {
        // A second instance destroys its own GameObject and returns before touching s_instance.
        if(s_instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        // The instance comes from a scene search rather than from this.
        s_instance = (Util)FindObjectOfType(typeof(Util));

        if (s_instance == null)
        {
            Debug.LogError("an instance of is need in the scene, but ther is none.");
        }

        if (RunInBackGround)
        {
            Application.runInBackground = true;
        }
    }
	void OnApplicationQuit ()
	{
        // After quit, Instance returns null.
        s_instance = null;
    }

    public Vector2 GetMousePosition()
    {
        return m_vMousePos;
    }

    public void UpdateMousePosition()
    {
        // On a 1600x960 screen v is (0.5, 0.5), so a mouse at (400, 200) becomes (200, 380). The y
        // value is flipped because Input counts from the bottom and GUI counts from the top.
        Vector2 v = new Vector2(MAX_SCREENSIZE.x / Screen.width, MAX_SCREENSIZE.y / Screen.height);
        m_vMousePos = new Vector2(Input.mousePosition.x * v.x, (Screen.height - Input.mousePosition.y) * v.y);
    }

    public Rect GetCenterScreen(float w, float h)
    {
        // With the 800x480 design size, w = 200 and h = 100 give (300, 190, 200, 100).
        return new Rect(MAX_SCREENSIZE.x * 0.5f - w * 0.5f, MAX_SCREENSIZE.y * 0.5f - h * 0.5f, w, h);
    }

    // Application이 변경되었는지 스스로 체크하게 한다.
    public void SetChangeScreen()
    {
        // 어플리케이션 화면 사이즈가 변경되면 다시  변경치 계산해준다.
        int width = Screen.width;
        int height = Screen.height;
        // The sizes start at 0, so the first call always computes the rate. A 1600x960 screen
        // gives SCREENRATE (2, 2).
        if (width != CurScreen_width || height != CurScreen_height)
        {
            CurScreen_width = width;
            CurScreen_height = height;
            SCREENRATE = new Vector2(width / MAX_SCREENSIZE.x, height / MAX_SCREENSIZE.y);
        }

        if (SCREENRATE.x != 1f || SCREENRATE.y != 1f)
        {
            // The GUI is scaled from the top-left corner so design coordinates fill the real
            // screen.
            GUIUtility.ScaleAroundPivot(SCREENRATE, Vector2.zero);
        }
    }

    public int CurScreen_width = 0;
    public int CurScreen_height = 0;

    public Vector2 MAX_SCREENSIZE = new Vector2(800, 480);
    public Vector2 SCREENRATE = Vector2.zero;

    public Vector2 m_vMousePos = Vector2.zero;

    public IEnumerator TimeEventPause(float ScaleFactor, float ResumeTime)
    {
        Time.timeScale = 1.0f;

        // Waiting uses realtimeSinceStartup, which timeScale doesn't affect, so a ScaleFactor of 0
        // still resumes after ResumeTime seconds. The method must run through StartCoroutine.
        Time.timeScale = ScaleFactor;
        float StartTime = Time.realtimeSinceStartup;

        while (true)
        {
            if(Time.realtimeSinceStartup >= (StartTime + ResumeTime))
            {
                Time.timeScale = 1.0f;
                break;
            }
                
            yield return null;
        }
    }

    public static Color Convert_Color(int r, int g, int b)
    {
        // Components in the 0 to 255 range become 0 to 1 with opaque alpha; (255, 0, 51) gives (1,
        // 0, 0.2, 1).
        return new Color(r / 255f, g / 255f, b / 255f, 1.0f);
    }

    public static long GetClientTime()
    {
        // The value is local DateTime.Now ticks as whole seconds, and Convert.ToInt64 rounds to
        // the nearest second.
        TimeSpan time = new TimeSpan(DateTime.Now.Ticks);
        return Convert.ToInt64(time.TotalSeconds);
    }

    public static void SetX(ref Transform transform, float x)
    {
        // Only one world-space axis is replaced; the other two are kept.
        Vector3 p = new Vector3(x, transform.position.y, transform.position.z);
        transform.position = p;
    }

    public static void SetY(ref Transform transform, float y)
    {
        Vector3 p = new Vector3(transform.position.x, y, transform.position.z);
        transform.position = p;
    }

    public static void SetZ(ref Transform transform, float z)
    {
        Vector3 p = new Vector3(transform.position.x, transform.position.y, z);
        transform.position = p;
    }

    // Instantiate 등으로 생성되는 객체에 컴포넌트가 반드시 있어야 한다면 사용된다
    // 없다면 에러 코드를 출력
    public static T GetSafeComponent<T>(GameObject obj) where T : MonoBehaviour
    {
        T component = obj.GetComponent<T>();

        if (component == null)
        {
            Debug.LogError("Expected to find component of type "
                + typeof(T) + " but found none", obj);
        }

        return component;
    }

    public static GameObject FindInChildren(GameObject go, string name)
    {
        // The search includes inactive objects and go itself, returns the first name match, and
        // returns null if there is none.
        foreach (Transform transform in go.GetComponentsInChildren<Transform>(true))
        {
            if (transform.gameObject.name == name)
            {
                return transform.gameObject;
            }
        }
        return null;
    }

    internal static void SetActive(GameObject obj, bool state)
    {
        obj.SetActive(state);
    }

    internal static bool GetActive(GameObject obj)
    {
        // The result is false if any parent is inactive, even when the object itself is active.
        return obj.activeInHierarchy;
    }

    internal static void SetActiveRecursively(GameObject rootObject, bool active)
    {
        rootObject.SetActive(active);

        // GetComponentsInChildren includes the root, so every object in the tree gets the same
        // active state.
        foreach (Transform transform in rootObject.GetComponentsInChildren<Transform>(true))
        {
            transform.gameObject.SetActive(active);
        }
    }

    public static float yieldTime = 0.03f;
}

public sealed class iRandom
{
    /// <summary>
    /// Casting the ticks to int keeps only their low 32 bits as the seed.
    /// </summary>
    static System.Random random = new System.Random((int)DateTime.Now.Ticks);

    public static System.Random Random()
    {
        return random;
    }

    public static int Range(int start, int end)
    {
        // end is exclusive, so Range(0, 3) returns 0, 1 or 2.
        return Random().Next(start, end);
    }
}
