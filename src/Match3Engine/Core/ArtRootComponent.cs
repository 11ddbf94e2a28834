/*
 * Abstract contract for a chip's art root: subclasses read and set the sorting layer and order,
 * expose the renderers and switch render sets by index.
 */
using UnityEngine;

namespace Match3Engine.Core
{
	public abstract class ArtRootComponent : MonoBehaviour
	{
		public abstract string GetLayer();
		public abstract void SetLayer(string layer);

		public abstract int GetOrderLayer();
		public abstract void SetOrderLayer(int layer);
		public abstract Renderer[] GetRenders();
		public abstract void SwitchRenders(int index);

		public abstract void IncreaseRenderOrderInLayer(int count);
		public abstract void DecreaseRenderOrderInLayer(int count);
	}
}
