using UnityEngine;

namespace Match3Engine.Core
{
    /// <summary>
    /// The art of an element as layers: the renderers of its child objects, top to bottom.
    /// </summary>
    public class ArtRootVerticalGroup : ArtRootComponent
    {
        public override Renderer[] GetRenders()
        {
            return GetComponentsInChildren<Renderer>(true);
        }

        public override string GetLayer()
        {
            Renderer[] renders = GetRenders();
            return renders.Length > 0 ? renders[0].sortingLayerName : "Default";
        }

        public override void SetLayer(string layer)
        {
            foreach (Renderer render in GetRenders())
            {
                render.sortingLayerName = layer;
            }
        }

        public override int GetOrderLayer()
        {
            Renderer[] renders = GetRenders();
            return renders.Length > 0 ? renders[0].sortingOrder : 0;
        }

        /// <summary>
        /// The first layer takes the order, each next one the order after it.
        /// </summary>
        public override void SetOrderLayer(int layer)
        {
            Renderer[] renders = GetRenders();
            for (int i = 0; i < renders.Length; i++)
            {
                renders[i].sortingOrder = layer + i;
            }
        }

        /// <summary>
        /// Shows only the layer at index (none when there is no such layer).
        /// </summary>
        public override void SwitchRenders(int index)
        {
            Renderer[] renders = GetRenders();
            for (int i = 0; i < renders.Length; i++)
            {
                renders[i].gameObject.SetActive(i == index);
            }
        }

        public override void IncreaseRenderOrderInLayer(int count)
        {
            foreach (Renderer render in GetRenders())
            {
                render.sortingOrder += count;
            }
        }

        public override void DecreaseRenderOrderInLayer(int count)
        {
            IncreaseRenderOrderInLayer(-count);
        }
    }
}
