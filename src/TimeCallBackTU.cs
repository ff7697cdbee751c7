/// <summary>
/// Declares a void callback delegate that takes two arguments, of types T and U in order.
/// </summary>
public delegate void TimeCallBack<T, U>(T arg1, U arg2);
