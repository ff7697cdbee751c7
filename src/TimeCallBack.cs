/// <summary>
/// Declares a void callback delegate with no parameters, and the generic versions take one to three
/// arguments.
/// </summary>
public delegate void TimeCallBack();
