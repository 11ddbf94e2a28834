using System;
using Match3Engine;
using Match3Engine.Core;

namespace Core.InputModule.GameHandlers
{
    /// <summary>
    /// The hammer booster's tap: the tapped element takes one hit, a board event of its own. The
    /// hammer is used once a hit takes effect.
    /// </summary>
    public class HammerHandlerVisitor : IHandlerVisitor
    {
        public bool Used { get; private set; }

        /// <summary>
        /// The tapped slot's ability (a lock) takes the hit, else its chip by its kind.
        /// </summary>
        public void OnSlotClick(Slot slot)
        {
            Ability ability = slot.GetChildFromList<Ability>();
            if (ability != null)
            {
                ability.OnHammerClick(this);
                return;
            }
            Chip chip = slot.GetChild<Chip>();
            if (chip != null)
            {
                chip.OnClick(this);
            }
        }

        public void OnClick(Chip chip)
        {
            chip.OnHammerClick(this);
        }

        public void OnClick(Turtle turtle)
        {
            turtle.OnHammerClick(this);
        }

        public void OnClick(Umbrella umbrella)
        {
            umbrella.OnHammerClick(this);
        }

        public void ApplyHammer(Element target, Func<bool> hit)
        {
            SessionAssistant.Instance.EventCount++;
            Used |= hit();
        }
    }
}
