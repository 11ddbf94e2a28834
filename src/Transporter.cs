using System;
using Match3Engine;

/// <summary>
/// A piece of a conveyor loop; Prev and Next are its neighbours in the loop (trNum the loop,
/// trId the order).
/// </summary>
public class Transporter : Substrate
{
    public int trNum;
    public int trId;
    [NonSerialized] public Transporter Prev;
    [NonSerialized] public Transporter Next;

    /// <summary>
    /// The side the piece carries chips to (Null when the next piece is not beside it).
    /// </summary>
    public Side Direction { get; private set; }

    public void Initialize()
    {
        Direction = Side.Null;
        foreach (Side side in Match3Engine.Utils.Straight)
        {
            if (slot[side] == Next.slot)
            {
                Direction = side;
            }
        }
    }
}
