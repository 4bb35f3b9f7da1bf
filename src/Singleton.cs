/// <summary>
/// 单例的基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> where T : new()
{
    /// <summary>
    /// 单例的对象
    /// </summary>
    protected static T sInstance;

    /// <summary>
    /// It is set before the constructor runs, so an Instance access during T's construction returns
    /// the still-default sInstance.
    /// </summary>
    protected static bool IsCreate;

    public static T Instance
    {
        get
        {

            if (!IsCreate)
                CreateInstance();

            return sInstance;              
        }
    }

    public static T Init()
    {
        return Instance;
    }

    public static void CreateInstance()
    {
        if (IsCreate)
            return;

        IsCreate = true;
        sInstance = new T();
    }

    /// <summary>
    /// After release, the next Instance access builds a fresh T.
    /// </summary>
    public static void ReleaseInstance()
    {
        sInstance = default(T);
        IsCreate = false;
    }
}
