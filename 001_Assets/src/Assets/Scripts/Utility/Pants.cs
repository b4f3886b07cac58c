/*
 * A serializable Garment subtype that adds no fields or behaviour of its own.
 */
using System;

[Serializable]
public class Pants : Garment
{
}
