/// <summary>
/// Declares a void callback delegate that takes three arguments, of types T, U and V in order.
/// </summary>
public delegate void TimeCallBack<T, U, V>(T arg1, U arg2, V arg3);
