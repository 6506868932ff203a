/// <summary>
/// Parameterless void callback signature; any such method can be assigned.
/// </summary>
public delegate void OnFullSCreenExitClosedListener();
