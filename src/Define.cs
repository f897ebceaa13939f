/// <summary>
/// Callback signature with no arguments and no result, named for signalling completion.
/// </summary>
public delegate void Complete();
