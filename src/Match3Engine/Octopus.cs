/*
 * A chip with hit points held in Power that loses one per explosion or nearby match, swapping its
 * art to match. At zero it destroys every octopus chip on the field that shares its id.
 */
using System.Collections.Generic;

namespace Match3Engine
{
    public class Octopus : Chip, IPower
    {
        private int _octopusId;

        public override string MechSetName => "Octopus";

        public int Power { get; set; }

        public void Initialize(int id, int level)
        {
            _octopusId = id;
            Power = level;
            // The render index is one below the level, so level 3 shows render 2.
            OnPowerChanged(Power);
        }

        public override bool OnMatchNear(int nearId)
        {
            return OnInteract();
        }

        public override bool OnExplode()
        {
            return OnInteract();
        }

        bool OnInteract()
        {
            // Once power is used up, further hits report false, meaning not handled.
            if (Power < 1)
            {
                return false;
            }

            MechSet.PlayEffect<ParticleEffectBase>("CrushEffect", transform.position);
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName);

            // Decrements before testing, so a hit at power 1 goes straight to DestroyOctopus.
            if ((--Power) > 0)
            {

                OnPowerChanged(Power);
            }
            else
            {
                DestroyOctopus();
            }

            return true;
        }

        public void DestroyOctopus()
        {
            List<Octopus> octopuses = GameManager.Match3Module.FieldManager.Match3Field.GetChips<Octopus>();
            // Pieces sharing the id, this one included, are destroyed together.
            octopuses = octopuses.FindAll(x => x._octopusId == _octopusId);
            for (int i = 0; i < octopuses.Count; i++)
            {
                octopuses[i].DestroyChip();
            }
        }

        public void OnPowerChanged(int toValue) => artRootComponent.SwitchRenders(toValue - 1);
    }


}
