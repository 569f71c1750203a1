/*
 * A disposable scope that is pushed onto AppRuntime.CurrentScope when constructed and popped on
 * Dispose. Nested scopes inherit the parent's flags through bitwise OR. Scopes must therefore be
 * disposed in reverse order of creation, as nested using blocks do.
 */
using MyCmn;
using System;

/// <summary>
/// 【子类别：开发者功能】【类别：运行时期作用域】
/// MyRunTimeScope 实质上是一个运行时期作用域的概念。将一段较小的代码范围进行包裹，并且在这个包裹中进行程序运行环境的设置。
/// 作用域可以嵌套，内层作用域会合并上一级作用域的配置，释放时恢复为上一级作用域。
/// </summary>
[Serializable]
public class MyRunTimeScope : IDisposable
{
    /// <summary>
    /// ThreadStatic initializers run only on one thread; other threads see null, which the
    /// constructor replaces.
    /// </summary>
    [ThreadStatic]
    static object _Sync_Config = new object();
    /// <summary>
    /// 启用了的配置项
    /// </summary>
    public MyRuntimeEnum Config;
    /// <summary>
    /// 上一级作用域
    /// </summary>
    public MyRunTimeScope Parent
    {
        get { return _Parent; }
        set { _Parent = value; }
    }

    MyRunTimeScope _Parent;

    /// <summary>
    /// 如果发生错误是否已经记录错误
    /// </summary>
    public bool ErrorLoged { get; set; }

    public MyRunTimeScope(MyRuntimeEnum config)
    {
        if (_Sync_Config == null)
        {
            _Sync_Config = new object();
        }
        if (AppRuntime.CurrentScope == null)
        {
            AppRuntime.CurrentScope = this;
        }
        else
        {
            // The inner scope keeps its own flags plus every flag enabled in the enclosing scope.
            config = config | AppRuntime.CurrentScope.Config;
            this.Parent = AppRuntime.CurrentScope;
            AppRuntime.CurrentScope = this;
        }
        this.Config = config;
    }

    #region IDisposable 成员

    /// <summary>
    /// 最后调用者
    /// </summary>
    public void Dispose()
    {
        // Restores the enclosing scope; for an outermost scope this sets CurrentScope back to
        // null.
        AppRuntime.CurrentScope = this.Parent;
    }

    #endregion
}
