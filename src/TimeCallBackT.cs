/// <summary>
/// Declares a void callback delegate that takes one argument of type T.
/// </summary>
public delegate void TimeCallBack<T>(T arg1);
