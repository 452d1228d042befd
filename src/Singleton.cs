using UnityEngine;

/// <summary>
/// The one instance of T: the scene's own if there is one, else a new object made for it, kept
/// across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    // Made inactive so that T's Awake and OnEnable run after Instance is set.
                    GameObject obj = new GameObject(typeof(T).Name);
                    obj.SetActive(false);
                    instance = obj.AddComponent<T>();
                    DontDestroyOnLoad(obj);
                    obj.SetActive(true);
                }
                else
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }
}
