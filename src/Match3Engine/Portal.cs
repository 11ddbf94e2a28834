using System;

namespace Match3Engine
{
    /// <summary>
    /// One end of a portal pair (portald and its negative). Chips fall into the positive end and
    /// come out of the negative one.
    /// </summary>
    public class Portal : Substrate
    {
        public int portald;
        [NonSerialized] public Portal Connected;

        /// <summary>
        /// For the exit end, the slot its chips come from; otherwise null.
        /// </summary>
        public Slot Source { get; private set; }

        public void Initialize()
        {
            Source = Connected != null && portald < 0 ? Connected.slot : null;
        }
    }
}
