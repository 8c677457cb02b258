/*
 * Declares a generic void callback type that takes one argument.
 */
using UnityEngine;

public delegate void onEventListener<TDelegateArgsType>(TDelegateArgsType t);
