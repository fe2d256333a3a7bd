/*
 * Declares a parameterless callback delegate type with no return value.
 */
using UnityEngine;

public delegate void FinishActionDelegate();
