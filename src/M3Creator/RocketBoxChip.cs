/*
 * A chip whose first attribute is a power value; each attribute change refreshes the art by
 * matching power minus one.
 */
using UnityEngine;

namespace M3Creator
{
    public class RocketBoxChip : BaseChip
    {
        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            int power = attributes[0].GetIntValue();
            ChangeView(artRoot.imgs, x => x == power - 1);
        }
    }
}
