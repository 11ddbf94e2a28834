using Match3Engine.Core;

namespace Match3Engine
{
    /// <summary>
    /// The rope lock a level cell (locks) puts on its slot: the slot's chip cannot be swapped
    /// while it holds. A hammer hit or a clear of the slot takes it off, as any ability goes.
    /// </summary>
    public class LockAbility : Ability
    {
        public override void DestroyAbility()
        {
            GetSlot().LockSwap = false;
            base.DestroyAbility();
        }
    }
}
