/*
 * Element data that builds a GlassShell on the field; the cell carries no settings for it, so
 * SetData ignores its input.
 */
namespace Match3Engine
{
    using Match3Engine.Core;
    using UnityEngine;

    public class GlassShellElementData : BaseElementData
    {
        public override void SetData(Match3Level.CellData cell)
        {
            // This class has no properties to initialize
        }

        public override MonoBehaviour GenerateNewElement(Match3Engine.Core.Element parentElement)
        {
            var fieldManager = GameManager.Match3Module.FieldManager;
            var glassShell = fieldManager.GetNewElement<GlassShell>("GlassShell", parentElement);
            glassShell.Initialize();
            // Registers the new shell across a 3x3 block starting at the parent slot, which
            // OnRemoved later walks.
            fieldManager.InitMultiChip<GlassShell>(parentElement as Slot, 3, fieldManager.Match3Field);
            glassShell.transform.localScale = Vector3Int.one;
            return glassShell;
        }

        public override int GetChipGenerationId()
        {
            return -1;
        }
    }
}
