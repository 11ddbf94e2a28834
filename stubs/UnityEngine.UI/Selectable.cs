// Stand-in for UnityEngine.UI's base components: Selectable, Graphic and MaskableGraphic.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
    }

    public class Graphic : UIBehaviour
    {
    }

    public class MaskableGraphic : Graphic
    {
    }
}
