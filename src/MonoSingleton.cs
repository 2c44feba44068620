using UnityEngine;

//标准模式 Mono
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{

    protected static T mInstance; //静态互有实例

    public static T Instance //存取器
    {
        get
        {
            // Looks for an existing instance in the scene first, then creates one under a
            // persistent "Boot" object. After quitting starts, it returns null.
            if (mInstance == null && !applicationIsQuitting)
            {
                mInstance = FindObjectOfType(typeof(T)) as T;
                if (mInstance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    mInstance = obj.AddComponent<T>();
                    GameObject Boot = GameObject.Find("Boot");
                    if (Boot == null)
                    {
                        Boot = new GameObject("Boot");
                        DontDestroyOnLoad(Boot);
                    }
                    if (Boot != null)
                    {
                        obj.transform.parent = Boot.transform;
                    }
                }
            }
            return mInstance;
        }
    }
    
    public void Startup()
    {
    }


	private static bool applicationIsQuitting = false;
    /// <summary>
    /// When Unity quits, it destroys objects in a random order.
    /// In principle, a Singleton is only destroyed when application quits.
    /// If any script calls Instance after it have been destroyed, 
    ///   it will create a buggy ghost object that will stay on the Editor scene
    ///   even after stopping playing the Application. Really bad!
    /// So, this was made to be sure we're not creating that buggy ghost object.
    /// </summary>
    private void OnApplicationQuit()
    {
        applicationIsQuitting = true;
    }

    public void OnDestroy()
    {
        // Destroying the current singleton clears the reference so Instance can find or build a new one.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }


    void Awake()
    {
        // The first instance to wake up is kept. A later duplicate is destroyed.
        if (mInstance == null)
        {
            mInstance = this as T;
        }
        else if (mInstance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Init();
    }

    protected virtual void Init() { }

    public void DestroySelf()
    {
        Dispose();
        // Clearing the reference lets the next Instance call find or build a new one.
        mInstance = null;
        Destroy(gameObject);
    }

    public virtual void Dispose()
    {

    }

}
