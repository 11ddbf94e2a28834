/*
 * A chip that, when exploded or matched next to with any colour, plays its toaster effect and
 * animation once. When the animation ends it collects itself and is destroyed.
 */
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
    public class Toaster : Chip
    {
        public override bool OnExplode()
        {
            OnInteract();
            return true;
        }

        public void OnInteract()
        {
            // destroing makes repeat explosions or nearby matches during the animation do nothing.
            if (destroing)
            {
                return;
            }

            destroing = true;
            MechanicSet mechanicSet = MechSet;
            ParticleEffectBase particleEffectBase;
            if (mechanicSet)
            {
                particleEffectBase = mechanicSet.GetEffect<ParticleEffectBase>("Toaster");
                if (particleEffectBase)
                {
                    particleEffectBase.Spawn(_tr, _tr.position);
                }
            }

            // Animate(1) here is paired with Animate(-1) in OnAnimEnd, which runs once the
            // animation length has passed.
            MonoSingleton<SessionAssistant>.Instance.Animate(1);
            float animationLength = GetAnimationLength("Toaster3");
            PlayAnimation("Toaster3");
            InvokeHelper.Invoke(OnAnimEnd, animationLength);
        }

        public override string MechSetName => "Toaster";

        private void OnAnimEnd()
        {
            var logic = SessionAssistant.logic;
            // The collected item starts 0.7 units above the toaster.
            var collectItem = new CollectItemData()
            {
                id = (int)ChipType.Toaster,
                mechSettingsName = MechSetName,
                bornPos = transform.position + new Vector3(0, 0.7f, 0),
                item = transform
            };
            logic.Collect(collectItem);
            MonoSingleton<SessionAssistant>.Instance.Animate(-1);
            DestroyChip();
        }

        public override bool OnMatchNear(int nearId)
        {
            OnInteract();
            return true;
        }
    }
}
