// Stand-in for PathologicalGames' UnityConstraints: constraints that turn their transform toward a target every frame.
using UnityEngine;

namespace PathologicalGames
{
	public abstract class ConstraintBaseClass : MonoBehaviour
	{
		public Transform target;

		void LateUpdate() { if (target != null) OnConstraintUpdate(); }

		protected abstract void OnConstraintUpdate();
	}

	/// <summary>Turns around the world up axis only, toward the target.</summary>
	public class TurntableLookAtConstraint : ConstraintBaseClass
	{
		protected override void OnConstraintUpdate()
		{
			Vector3 dir = target.position - transform.position;
			dir.y = 0;
			if (dir.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
	}
}
