using UnityEngine;
using SOLMEREN.Lib;
/// <summary>
/// Unity messages forward to virtual hooks; subclasses override OnAwake, OnStart and OnDestroyEvent
/// rather than redefining Awake, Start or OnDestroy.
/// </summary>
public class UIBasePanel : MonoBehaviour {
    /// <summary>
    /// 继承后调用awake方法的接口  唤醒的时候就可以使用任意组件了 但是组件的激活状态无影响
    /// </summary>
    void Awake()
    {
        OnAwake();
    }
    /// <summary>
    /// 需要调用awake方法的子类继承该方法
    /// </summary>
    public virtual void OnAwake()
    {

    }
    /// <summary>
    /// 开始
    /// </summary>
    void Start()
    {
        OnStart();
    }
    /// <summary>
    /// 需要调用start方法的子类继承该方法
    /// </summary>
    public virtual void OnStart()
    {

    }

    /// <summary>
    /// 销毁当前面板会自动调用该方法（也就是自动执行OnDestory方法）
    /// 一切删除掉的面板逻辑都要在该方法中执行，而不是写在OnDestroy方法中
    /// </summary>
    void OnDestroy()
    {
        // Subclass cleanup runs before unused panel assets are released.
        OnDestroyEvent();
        //清除面板资源
        SceneManager.UIUnusedAssets();
    }
    /// <summary>
    /// 需要调用Destroy方法的子类继承该方法,不是OnDestroy方法
    /// </summary>
    public virtual void OnDestroyEvent()
    {

    }


    /// <summary>
    /// 显示当前面板的方法
    /// </summary>
    public void ShowPanel()
    {
        //激活自身
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏关闭当前面板的方法
    /// </summary>
    public void ClosePanel()
    {
        //失活自身
        this.gameObject.SetActive(false);
        // The hook runs after the object is already inactive.
        OnCloseEvent();
    }

    /// <summary>
    /// 关闭当前面板触发方法
    /// </summary>
    public virtual void OnCloseEvent()
    {

    }

    /// <summary>
    /// 销毁面板
    /// </summary>
    public void DestoryPanel()
    {
        //销毁自身
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 加载一个ui有子类客制化实现
    /// </summary>
    /// <param name="uiPath"></param>
    public static UIBasePanel LoadUiPanel(string uiPath)
    {
        return null;
    }
}
