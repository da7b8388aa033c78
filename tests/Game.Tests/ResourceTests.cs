/*
 * Checks ResourceManager against bundle files the test writes under the assets path. Each .u3dext
 * file is text: optional dep and special header lines, a blank line, then tab-separated asset
 * rows. Loading the prefab pulls in its material and the material's texture. Repeated loads return
 * the cached object. The cleanup, async and unload-all calls shrink or empty the caches.
 */
using System;
using System.IO;
using System.Text;
using AssetUtility;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ResourceTests
{
	[Fact]
	public void ResourceManagerLoadsABundleWithItsDependenciesCachesAndReleasesThem()
	{
		TestGame.Boot();
		string assets = EntryPointParam.AssetsPath;
		// The dependency path is mixed case while the file names are lower case, so lookup must
		// ignore case, as the load below also shows.
		TestGame.Write(Path.Combine(assets, "arts/res/models/ship.prefab.u3dext"), "dep\tArts/Res/Materials/Hull.mat.u3dext\n\n1\tGameObject\n");
		TestGame.Write(Path.Combine(assets, "arts/res/materials/hull.mat.u3dext"), "dep\tarts/res/textures/hull.png.u3dext\t_MainTex\nspecial\tMaterial\n\n1\tMaterial\tDiffuse\n");
		TestGame.Write(Path.Combine(assets, "arts/res/textures/hull.png.u3dext"), "\n1\tTexture2D\t64x32\n");
		// This bundle exists only under streaming assets, not the assets path, and still loads by
		// its relative name.
		TestGame.Write(Path.Combine(Application.streamingAssetsPath, EntryPoint.GetResBaseRelativePath(), "data/cfg.bytes.u3dext"), "\n1\tTextAsset\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes("hello")) + "\n");

		Object ship = ResourceManager.LoadResource("Arts/Res/Models/Ship.prefab.u3dext");
		Assert.IsType<GameObject>(ship);
		// Three bundles are cached: the prefab, its material and the material's texture.
		Assert.Equal(3, ResourceManager.AssetBundleCacheSize);
		Material mat = (Material)ResourceManager.LoadResource("arts/res/materials/hull.mat.u3dext");
		Assert.Equal(64, mat.GetTexture("_MainTex").width);
		Assert.Same(ship, ResourceManager.LoadResource("arts/res/models/ship.prefab.u3dext"));
		Assert.Null(ResourceManager.LoadResource("missing/none.prefab.u3dext"));
		Assert.Equal("hello", ((TextAsset)ResourceManager.LoadResourceAndCleanUp("data/cfg.bytes.u3dext")).text);

		// LoadResourceAndCleanUp on an already cached prefab releases bundles, so the count must
		// drop.
		int before = ResourceManager.AssetBundleCacheSize;
		ResourceManager.LoadResourceAndCleanUp("arts/res/models/ship.prefab.u3dext");
		Assert.True(ResourceManager.AssetBundleCacheSize < before);

		Object loaded = null;
		// The callback runs on a later frame, so the test ticks up to 100 frames until it fires.
		ResourceManager.AsyncLoadResource("arts/res/textures/hull.png.u3dext", false, false, a => loaded = a);
		Assert.True(TestGame.TickUntil(() => loaded != null, 100));
		Assert.IsType<Texture2D>(loaded);
		ResourceManager.UnloadAllResources();
		Assert.Equal(0, ResourceManager.AssetCacheSize);
	}
}
