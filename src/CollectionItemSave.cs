/*
 * Save record for one shop item, keyed by SaveId. Three booleans are packed into a single Flags
 * enum stored under "f". Each property reads or writes one bit through CheckFlags and SetFlags.
 */
using System;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<CollectionItemSave>))]
public class CollectionItemSave
{
	[Flags]
	public enum SaveFlags
	{
		None = 0,
		Locked = 0x1,
		IsAvailable = 0x2,
		AvailableInMyShop = 0x4
	}

	[ExtendedDataMember("si")]
	public int SaveId { get; set; }

	[ExtendedDataMember("f")]
	public SaveFlags Flags { get; set; }

	public bool Locked
	{
		get
		{
			return CheckFlags(SaveFlags.Locked);
		}
		set
		{
			SetFlags(SaveFlags.Locked, value);
		}
	}

	public bool IsAvailable
	{
		get
		{
			return CheckFlags(SaveFlags.IsAvailable);
		}
		set
		{
			SetFlags(SaveFlags.IsAvailable, value);
		}
	}

	public bool AvailableInMyShop
	{
		get
		{
			return CheckFlags(SaveFlags.AvailableInMyShop);
		}
		set
		{
			SetFlags(SaveFlags.AvailableInMyShop, value);
		}
	}

	public void SetFlags(SaveFlags flags, bool value)
	{
		if (value)
		{
			Flags |= flags;
		}
		else
		{
			// Clears only the given bits. For example, Flags 3 with Locked cleared becomes 2.
			Flags = (SaveFlags)((int)Flags & ~(int)flags);
		}
	}

	public bool CheckFlags(SaveFlags flags)
	{
		// True only when all given bits are set. Passing None always returns true.
		return (Flags & flags) == flags;
	}
}
