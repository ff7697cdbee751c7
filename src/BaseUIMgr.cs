/// <summary>
/// Base of every screen manager (*UIMgr). A manager registers itself with UISystem under its
/// view's UIName in its constructor; UISystem then calls Init once after the view prefab is loaded
/// under the UI root, Open each time the screen is shown, Close when it is hidden and Destroy when
/// its view is deleted. Init is required; the other steps are optional for a screen.
/// </summary>
public abstract class BaseUIMgr
{
    /// <summary>
    /// Binds the view: runs once, after the screen's scene object exists (UISystem.LoadUI).
    /// </summary>
    public abstract void Init();

    /// <summary>
    /// Runs each time the screen is shown (UISystem.ShowUI). A screen without per-show work keeps
    /// this default, which leaves the view as Init bound it.
    /// </summary>
    public virtual void Open()
    {
    }

    /// <summary>
    /// Runs when the screen is hidden (UISystem.CloseUI); UISystem has already deactivated the
    /// view. Overrides that call base.Close have nothing further to undo here.
    /// </summary>
    public virtual void Close()
    {
    }

    /// <summary>
    /// Runs when the screen's view is deleted (UISystem.DelUI); the view object is already gone.
    /// </summary>
    public virtual void Destroy()
    {
    }
}
