// Stand-in for Unity's AssetBundle: a set of loaded objects. None ship, so WWW.assetBundle gives none.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		private readonly List<Object> assets;

		internal AssetBundle(IEnumerable<Object> assets) { this.assets = new List<Object>(assets); }

		public Object[] LoadAllAssets() { return assets.ToArray(); }

		public T[] LoadAllAssets<T>() where T : Object { return assets.OfType<T>().ToArray(); }

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (var asset in assets) Object.Destroy(asset);
			}
			assets.Clear();
		}
	}
}
