// Stand-in for Unity's AssetBundle, not Unity itself. Unity's bundle format can't be read here: LoadFromFile always returns null.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) => null;
		public static AssetBundle LoadFromMemory(byte[] binary) => null;
		public string[] GetAllAssetNames() => new string[0];
		public T LoadAsset<T>(string name) where T : Object => null;
		public Object LoadAsset(string name) => null;
		public bool Contains(string name) => false;
		public void Unload(bool unloadAllLoadedObjects) { }
		public static void UnloadAllAssetBundles(bool unloadAllObjects) { }
	}
}
