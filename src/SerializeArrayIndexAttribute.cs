/*
 * Names the array slot that ClassToArraySerializer packs a member into.
 */
using System;

public class SerializeArrayIndexAttribute : Attribute
{
	public readonly int index;

	public SerializeArrayIndexAttribute(int pIndex)
	{
		index = pIndex;
	}
}
