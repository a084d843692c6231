using System;

/// <summary>
/// Base of the UI presenters: a view registers itself when it is injected and disposes the
/// presenter when it goes away. The view stays readable after Dispose.
/// </summary>
public abstract class Presenter<T> : IDisposable
{
    protected T view;

    public virtual void RegisterView(T view)
    {
        this.view = view;
    }

    public virtual void Dispose()
    {
    }
}
