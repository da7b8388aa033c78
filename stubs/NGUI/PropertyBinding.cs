// Stand-in for NGUI's PropertyBinding: copies a value between two PropertyReferences as it changes.
using UnityEngine;

public class PropertyBinding : MonoBehaviour
{
	public enum UpdateCondition { OnStart, OnUpdate, OnLateUpdate, OnFixedUpdate }

	public enum Direction { SourceUpdatesTarget, TargetUpdatesSource, BiDirectional }

	public PropertyReference source;
	public PropertyReference target;
	public Direction direction = Direction.SourceUpdatesTarget;
	public UpdateCondition update = UpdateCondition.OnUpdate;
	public bool editMode = true;

	object mLastValue = null;

	void Start()
	{
		UpdateTarget();
		if (update == UpdateCondition.OnStart)
			enabled = false;
	}

	void Update()
	{
		if (update == UpdateCondition.OnUpdate)
			UpdateTarget();
	}

	/// <summary>
	/// This stub has no FixedUpdate, so with OnFixedUpdate the binding runs only once, in Start;
	/// NGUI's PropertyBinding also updates in FixedUpdate.
	/// </summary>
	void LateUpdate()
	{
		if (update == UpdateCondition.OnLateUpdate)
			UpdateTarget();
	}

	public void UpdateTarget()
	{
		if (source == null || target == null || !source.isValid || !target.isValid)
			return;
		if (direction == Direction.SourceUpdatesTarget)
			target.Set(source.Get());
		else if (direction == Direction.TargetUpdatesSource)
			source.Set(target.Get());
		else if (source.GetPropertyType() == target.GetPropertyType())
		{
			object current = source.Get();
			if (mLastValue == null || !mLastValue.Equals(current))
			{
				mLastValue = current;
				target.Set(current);
			}
			else
			{
				current = target.Get();
				if (!mLastValue.Equals(current))
				{
					mLastValue = current;
					source.Set(current);
				}
			}
		}
	}
}
