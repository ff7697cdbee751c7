/// <summary>
/// Declares the Enter and Exit steps every concrete mode must implement.
/// </summary>
public abstract class BaseMode {

    public abstract void Enter();

    public abstract void Exit();
}
