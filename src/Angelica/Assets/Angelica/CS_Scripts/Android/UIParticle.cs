using UnityEngine;

/// <summary>
/// A widget that shows a particle or model object (modelGameObject) in the UI: the object is put under the widget on the widget's layer.
/// </summary>
public class UIParticle : UIWidget
{
	public Transform mModel;

	protected override void OnUpdate()
	{
		base.OnUpdate();
		if (modelGameObject == null) {
			mModel = null;
			return;
		}
		if (mModel == null || mModel.gameObject != modelGameObject) {
			mModel = modelGameObject.transform;
			AttachModel();
		}
	}

	protected virtual void AttachModel()
	{
		mModel.parent = cachedTransform;
		mModel.localPosition = Vector3.zero;
		NGUITools.SetLayer(modelGameObject, gameObject.layer);
	}
}
