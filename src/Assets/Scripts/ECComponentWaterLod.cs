/*
 * Builds LOD water rings from four tile-width counts and records the innermost ring present.
 * InitLodWater removes earlier ring containers, stores the counts in the base class's edit fields
 * and lets the base class build the rings and set quality. It then finds the first nonzero count.
 * InitLodWaterNew also gathers the ring containers under one lodTotalContainer.
 */
using UnityEngine;

[AddComponentMenu("Game/WaterLod")]
public class ECComponentWaterLod : ECComponentWaterLodPreview {

	private float innerMostWaterBound = 0;
	private int innerMostLodLevel = -1;

	public bool IsInited
	{
		get { return Inited; }
	}

	public float InnerMostWaterBound
	{
		get { return innerMostWaterBound; }
	}

	public int InnerMostLodLevel
	{
		get { return innerMostLodLevel; }
	}

	public void InitLodWater(int l0, int l1, int l2, int l3, int quality)
	{
		ClearWaters();
		lodTileWidthNum0Edit = l0;
		lodTileWidthNum1Edit = l1;
		lodTileWidthNum2Edit = l2;
		lodTileWidthNum3Edit = l3;
		InitLodWater(l0, l1, l2, l3);
		SetQuality(quality);

		int[] widths = { l0, l1, l2, l3 };
		innerMostLodLevel = -1;
		innerMostWaterBound = 0;
		// The first positive count sets level and bound: counts (0, 4, 8, 16) with tileWidth 10
		// give level 1 and bound 40. All counts zero leave -1 and 0.
		for (int i = 0; i < widths.Length; ++i)
		{
			if (widths[i] > 0)
			{
				innerMostLodLevel = i;
				innerMostWaterBound = widths[i] * tileWidth;
				break;
			}
		}
	}

	// all rings under one container, which the foam fills
	public void InitLodWaterNew(int l0, int l1, int l2, int l3, int quality)
	{
		InitLodWater(l0, l1, l2, l3, quality);

		Transform total = new GameObject("lodTotalContainer").transform;
		total.parent = transform;
		total.localPosition = Vector3.zero;
		// Walking from the last child keeps indices valid while children move; moved containers
		// end up in reverse order, and the new container, named differently, stays in place.
		for (int i = transform.childCount - 1; i >= 0; --i)
		{
			Transform child = transform.GetChild(i);
			if (child.name.StartsWith("ContainerLod"))
				child.parent = total;
		}
	}

	private void ClearWaters()
	{
		for (int i = transform.childCount - 1; i >= 0; --i)
		{
			Transform child = transform.GetChild(i);
			if (child.name.StartsWith("ContainerLod") || child.name == "lodTotalContainer")
			{
				// Detaching first removes the child at once, since Destroy takes effect only at
				// the end of the frame.
				child.parent = null;
				Object.Destroy(child.gameObject);
			}
		}
	}
}
