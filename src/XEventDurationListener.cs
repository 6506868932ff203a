/// <summary>
/// Delegate named XEventListener, taking a name string and an integer id.
/// </summary>
public delegate void XEventListener(string name, int id);
