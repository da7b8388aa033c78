/*
 * Implements a scratch-off surface. When the material uses the named shader, a 128 by 128 mask
 * texture is created, attached to it and made fully opaque. Each touch lowers mask alpha under a
 * brush texture. Init caches the brush pixels and finds the MeshCollider. It also calibrates a
 * screen-to-UV scale from two raycasts. Update sends the first touch to PaintAt while it begins or
 * moves, and to TouchEnd when it ends. PaintAt converts the touch to mask pixels and fills gaps
 * from the previous point. When the finger crosses the collider edge, it paints out to the border.
 * It then applies the texture and recomputes removedRate.
 */
using UnityEngine;
using LuaInterface;

public class GuaGuaLe:MonoBehaviour
{
	public GameObject targetObj;
	public Camera cam;
	/// <summary>
	/// Brush alpha sets how strongly each mask pixel is erased. Its pixels are cached in
	/// brushColors at Init.
	/// </summary>
	public Texture2D brushTexture;
	/// <summary>
	/// Fraction from 0 to 1 of sampled mask pixels with alpha below 0.5. It is set by painting,
	/// MaskAll and ShowAll.
	/// </summary>
	public float removedRate;

	private string shaderName = "Custom/GuaGuaLe/Mask_GuaGuaLe";
	private string propertyName = "_Blend_Texture";
	private int width = 128;
	private int height = 128;
	/// <summary>
	/// Spacing in mask pixels between brush stamps along a stroke.
	/// </summary>
	private int pixelStep = 3;
	private Material mat;
	private Texture2D maskTexture;
	private MeshCollider cld;
	/// <summary>
	/// UV change per screen pixel on each axis. It stays zero until calibration succeeds, and
	/// PaintAt retries calibration while it is zero.
	/// </summary>
	private Vector2 screenSpaceToUVSpace;
	private int brushWidth;
	private int brushHeight;
	private Color[] brushColors;
	private Vector3 lastMousePosition;
	private Vector3 mouseDelta;
	/// <summary>
	/// Mask pixel of the previous stamp. A value of -1 in either coordinate means the last touch
	/// was not on the collider.
	/// </summary>
	private int lastCenterX = -1;
	private int lastCenterY = -1;

	
	// Use this for initialization
	void Start()
	{
		Init();
	}

	void Init()
	{
		if (targetObj == null) {
			targetObj = gameObject;
		}

		if (targetObj != null && targetObj.renderer != null) {
			mat = targetObj.renderer.material;
		}

		if (mat != null && mat.shader.name == shaderName) {
			// Clamp wrapping stops the shader from repeating the mask past the UV edges.
			maskTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
			maskTexture.wrapMode = TextureWrapMode.Clamp;
			mat.SetTexture(propertyName, maskTexture);

			MaskAll();
		}

		if (brushTexture != null) {
			brushColors = brushTexture.GetPixels();
			brushWidth = brushTexture.width;
			brushHeight = brushTexture.height;
		} else {
			Debug.LogError("Missing brushTextures ");
		}

		if (cam == null) {
			// Falls back to whatever camera UICamera reports as current at this moment.
			cam = UICamera.currentCamera;
		}

		cld = GetComponent<MeshCollider>();
		if (cld == null) {
			Debug.LogError("Missing MeshCollider ");
		}

		lastCenterX = -1;
		lastCenterY = -1;
		
		CalculateScreenToUV();
	}

	//计算屏幕坐标系和纹理坐标系的结合系数
	void CalculateScreenToUV()
	{
		// Raycasts the bounds center and the point halfway to bounds.max, then divides the UV
		// difference by the screen difference on each axis. For example, UV x 0.5 and 0.75 at
		// screen x 400 and 500 give 0.0025 UV per pixel.
		MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
		
		if (renderer != null) {
			Bounds bounds = renderer.bounds;
			Vector3 center = bounds.center;
			Vector3 point = (bounds.center + bounds.max) * 0.5f;
			
			Vector3 screenPoint = cam.WorldToScreenPoint(center);
			Vector3 screenPoint2 = cam.WorldToScreenPoint(point);
			RaycastHit hit, hit2;
			if (IsHit(screenPoint, out hit) && IsHit(screenPoint2, out hit2)) {
				Vector2 originUV = hit.textureCoord;
				Vector2 uv = hit2.textureCoord;
				
				screenSpaceToUVSpace = new Vector2(((uv.x - originUV.x) / (screenPoint2.x - screenPoint.x)), (uv.y - originUV.y) / (screenPoint2.y - screenPoint.y));
			
				return;
			} 
		}

		// Reached when there is no MeshRenderer or either ray misses. The scale keeps its previous
		// value.
		Debug.LogWarning("Cal screenSpaceToUVSpace fail");
	}

	void Update()
	{
		if (Input.touchCount >= 1) {
			Touch touch = Input.GetTouch(0);
			// Only the first touch is tracked. A stationary finger matches neither branch and
			// paints nothing.
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved && touch.phase != TouchPhase.Ended) {
				PaintAt(touch.position, touch.deltaPosition, touch.phase == TouchPhase.Began);
			} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				// Resets the last point so the next stroke does not connect to this one.
				TouchEnd();
			}
		} 
	}

	void TouchEnd()
	{
		lastCenterX = -1;
		lastCenterY = -1;
	}

	bool IsHit(Vector3 screenPoint, out RaycastHit hit)
	{
		// The ray is tested against this collider only, up to the far clip plane, so other objects
		// cannot block it.
		bool isHit = cld.Raycast(cam.ScreenPointToRay(screenPoint), out hit, cam.farClipPlane);
		
		return isHit;
	}

	/// <summary>
	/// Stamps the brush every pixelStep mask pixels from the given point, along the screen movement
	/// mapped into UV, until the path leaves the mask.
	/// </summary>
	void PaintToBounder(int centerX, int centerY, Vector2 delta)
	{
		Vector2 dir = new Vector2(delta.x * screenSpaceToUVSpace.x, delta.y * screenSpaceToUVSpace.y);
		
		// A zero delta or a zero calibration gives no direction, so nothing is painted.
		if (dir == Vector2.zero) {
			return;
		}
		dir = dir.normalized;

		//尽量保证画笔到边界处应该划过的点数相同
		float test1 = (1f * pixelStep / Mathf.Max(maskTexture.width, maskTexture.height));
		// The step is pixelStep over the larger mask side (3/128). With dir (1,0), x advances 3
		// pixels per stamp.
		Vector2 deltaP = dir * test1;
		float x = centerX + deltaP.x * maskTexture.width;
		float y = centerY + deltaP.y * maskTexture.height;
		int count = 0;
		while (x >= 0 && x < maskTexture.width && y >= 0 && y < maskTexture.height) {
			PaintMuliplyAt((int)x, (int)y);

			x += deltaP.x * maskTexture.width;
			y += deltaP.y * maskTexture.height;
			count++;
		}
	}

	public void PaintAt(Vector3 mousePosition, Vector2 mouseDelta, bool isBegan)
	{
		if (screenSpaceToUVSpace == Vector2.zero) {
			CalculateScreenToUV();
		}
		
		RaycastHit hit;
		bool isHit = IsHit(mousePosition, out hit);
		// The finger is off the collider. If the previous frame was on it, the stroke is carried
		// to the edge along the movement, then marked as outside.
		if (isHit == false) {
			if (LastIsInCldArea()) {
				PaintToBounder(lastCenterX, lastCenterY, mouseDelta);
				maskTexture.Apply();
				CalculateRemovedRate();
			}
			lastCenterX = -1;
			lastCenterY = -1;
			return;
		}

		Vector2 currentUV = hit.textureCoord;
		// UV times mask size gives the pixel. UV (0.5, 0.25) on a 128 by 128 mask becomes pixel
		// (64, 32).
		currentUV.x *= maskTexture.width;
		currentUV.y *= maskTexture.height;

		int centerX = Mathf.FloorToInt(currentUV.x);
		int centerY = Mathf.FloorToInt(currentUV.y);
		
		if (!LastIsInCldArea()) {
			// The finger has just entered from outside. Painting along the reversed movement joins
			// the stroke to the border.
			PaintToBounder(centerX, centerY, mouseDelta * -1);
		}

		if (LastIsInCldArea() && HasMoved(centerX, centerY)) {
			// Interpolated stamps keep fast swipes free of gaps. Moving from (10,10) to (20,14)
			// gives deltaPixels 10 and stepCount ceil(10/3) = 4, so stamps land at t = 0, 0.25,
			// 0.5, 0.75 and 1.
			int deltaPixels = Mathf.Max(Mathf.Abs(lastCenterX - centerX), Mathf.Abs(lastCenterY - centerY));

			int stepCount = Mathf.CeilToInt((float)deltaPixels / (float)pixelStep);

			for (int i = 0; i <= stepCount; i++) {
				float t = (float)i / (float)stepCount;
				int x = Mathf.FloorToInt(Mathf.Lerp((float)lastCenterX, (float)centerX, t));
				int y = Mathf.FloorToInt(Mathf.Lerp((float)lastCenterY, (float)centerY, t));
				PaintMuliplyAt(x, y);
			}
		} else {
			// First contact or no movement gives a single stamp.
			PaintMuliplyAt(centerX, centerY);
		}
		// A single Apply after all stamps uploads the texture once per frame.
		maskTexture.Apply();

		//计算剥开得比例
		CalculateRemovedRate();

		// Stored after painting so the next frame interpolates from this point.
		lastCenterX = centerX;
		lastCenterY = centerY;
	}

	void CalculateRemovedRate()
	{
		// Samples 100 evenly spaced pixels rather than all of them. With 16384 pixels, sp is
		// 163.84, so indices 0, 163, 327 and so on are read.
		Color[] colors = maskTexture.GetPixels();
		int num = 0;
		int sum = 100;
		float sp = (float)colors.Length / (float)sum;
		for (int i = 0; i < sum; i++) {
			if (colors[Mathf.FloorToInt((i * sp))].a < 0.5f) {
				num++;
			}
		}
		removedRate = (float)num / (float)sum;
	}

	public void MaskAll()
	{
		// White at alpha 1 covers everything and the rate resets to 0. ShowAll writes alpha 0 and
		// sets the rate to 1.
		maskTexture.SetPixels(PureColors(maskTexture.width, maskTexture.height, new Color(1.0f, 1.0f, 1.0f, 1f)));
		maskTexture.Apply();
		removedRate = 0f;
	}

	public void ShowAll()
	{
		maskTexture.SetPixels(PureColors(maskTexture.width, maskTexture.height, new Color(1.0f, 1.0f, 1.0f, 0f)));
		maskTexture.Apply();
		removedRate = 1f;
	}

	/// <summary>
	/// 指定位置在边界时会出现偏移，
	/// 为了不改变画笔的Texture大小，重新设计算法
	/// </summary>
	private void PaintMuliplyAt(int centerX, int centerY)
	{
		// Clamp pen region inside pen sprite
		Vector2 startingPoint = new Vector2(centerX - brushWidth / 2, centerY - brushHeight / 2);
		// The brush rectangle is clipped to the mask. deltaStart and deltaEnd (zero or negative)
		// count the brush columns and rows cut off each side. A 32-wide brush centered at x 5
		// starts at -11, so deltaStart.x is 11 and deltaEnd.x is 0.
		Vector2 endPoint = startingPoint + new Vector2(brushWidth, brushHeight);
		Vector2 clampedStartingPoint = new Vector2(Mathf.Clamp(startingPoint.x, 0, maskTexture.width),
		                                           Mathf.Clamp(startingPoint.y, 0, maskTexture.height));
		Vector2 clampedEndPoint = new Vector2(Mathf.Clamp(endPoint.x, 0, maskTexture.width),
		                                      Mathf.Clamp(endPoint.y, 0, maskTexture.height));
		Vector2 deltaStart = (startingPoint == clampedStartingPoint) ? Vector2.zero : (clampedStartingPoint - startingPoint);
		Vector2 deltaEnd = (endPoint == clampedEndPoint) ? Vector2.zero : clampedEndPoint - endPoint;
		
		Color[] colors = maskTexture.GetPixels((int)clampedStartingPoint.x, 
		                                       (int)clampedStartingPoint.y, 
		                                       (int)(clampedEndPoint.x - clampedStartingPoint.x),
		                                       (int)(clampedEndPoint.y - clampedStartingPoint.y));

		Color[] rendBrushColors;
		// When clipped, only the overlapping brush texels are copied, row by row in GetPixels
		// order, so index i lines up with colors[i].
		if (deltaStart != Vector2.zero || deltaEnd != Vector2.zero) {
			Color[] newBrushColors = new Color[colors.Length];

			int index = 0;
			for (int y = (int)deltaStart.y; y <  (int)deltaEnd.y + brushHeight; y++) {
				for (int x = (int)deltaStart.x; x < (int)deltaEnd.x + brushWidth; x++) {
					newBrushColors[index] = brushColors[y * brushWidth + x];
					index++;
				}
			}

			rendBrushColors = newBrushColors;
		} else {
			rendBrushColors = brushColors;
		}
		
		for (int i = 0; i < rendBrushColors.Length; i++) {
			// Mask alpha is multiplied by one minus brush alpha. Brush alpha 1 clears a pixel and
			// 0.5 halves it, so repeated stamps only ever lower alpha.
			colors[i].a = colors[i].a * (1 - rendBrushColors[i].a);
		}

		maskTexture.SetPixels((int)clampedStartingPoint.x, 
		                      (int)clampedStartingPoint.y, 
		                      (int)(clampedEndPoint.x - clampedStartingPoint.x),
		                      (int)(clampedEndPoint.y - clampedStartingPoint.y), colors);
	}

	private bool HasMoved(int centerX, int centerY)
	{
		return !(lastCenterY == centerY && lastCenterX == centerX);
	}

	private bool LastIsInCldArea()
	{
		// A value of -1 marks no previous point. Init, TouchEnd and off-collider touches set it.
		return !(lastCenterX == -1 || lastCenterY == -1);
	}


	private Color[] PureColors(int width, int height, Color color)
	{
		Color[] retColors = new Color[width * height];
		for (int i = 0; i < retColors.Length; i++) {
			retColors[i] = color;
		}

		return retColors;
	}
}
