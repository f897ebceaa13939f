/// <summary>
/// Two callback signatures: one receives an integer, the other takes no arguments.
/// </summary>
public delegate void IntegerHandler(int i);
public delegate void TickHandler();
