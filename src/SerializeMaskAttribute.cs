/*
 * Gives a member's bit mask and left shift for packing; the constants are masks of the low 4, 8,
 * 12 and 16 bits.
 */
using System;

public class SerializeMaskAttribute : Attribute
{
	public const int MASK_4_BIT = 15;

	public const int MASK_8_BIT = 255;

	public const int MASK_12_BIT = 4095;

	public const int MASK_16_BIT = 65535;

	public readonly int mask;

	public readonly byte shift;

	public SerializeMaskAttribute(int pMask, byte pShift = 0)
	{
		mask = pMask;
		shift = pShift;
	}
}
