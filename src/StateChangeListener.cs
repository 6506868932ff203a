/*
 * Callback signature taking the current UIWindowBase from the Doodle namespace.
 */
using Doodle;

public delegate void StateChangeListener(UIWindowBase currentState);
