/*
 * A serializable class with no fields or methods.
 */
using System;

[Serializable]
public class EmptyBehaviour
{
}
