// Stand-in for Unity's AssetBundle, not Unity itself. Unity's bundle format can't be read here: LoadFromFile always returns null.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) => null;
		public string[] GetAllAssetNames() => new string[0];
		public T LoadAsset<T>(string name) where T : Object => null;
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
