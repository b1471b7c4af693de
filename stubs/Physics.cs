// Stand-in for the Unity engine (not the engine itself): raycasts against box colliders, whose box
// is the object's world position and scale (rotation ignored), and the collision that the host
// sends with OnCollisionEnter or OnCollisionStay.
using System;

namespace UnityEngine
{
	public class BoxCollider : Component {}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int (LayerMask mask) {return mask.value;}
		public static implicit operator LayerMask (int value) {return new LayerMask {value = value};}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest hit on an active box collider whose object's layer is in the mask.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			var found = false;
			direction = direction.normalized;
			foreach (var o in Player.objects)
			{
				if (!o.activeInHierarchy || (layerMask & (1 << o.layer)) == 0 || !o.GetComponent<BoxCollider>()) continue;
				float distance;
				Vector3 normal;
				if (HitBox(o.transform, origin, direction, out distance, out normal) && distance <= maxDistance && (!found || distance < hitInfo.distance))
				{
					hitInfo = new RaycastHit {point = origin + direction * distance, normal = normal, distance = distance};
					found = true;
				}
			}
			return found;
		}

		static bool HitBox (Transform box, Vector3 origin, Vector3 direction, out float enter, out Vector3 normal)
		{
			var center = box.position;
			var half = box.lossyScale * 0.5f;
			float[] o = {origin.x - center.x, origin.y - center.y, origin.z - center.z}, d = {direction.x, direction.y, direction.z}, h = {Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z)};
			float exit = float.MaxValue;
			enter = float.MinValue;
			normal = Vector3.zero;
			for (var i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (Math.Abs(o[i]) > h[i]) return false;
					continue;
				}
				var near = (-Math.Sign(d[i]) * h[i] - o[i]) / d[i];
				var far = (Math.Sign(d[i]) * h[i] - o[i]) / d[i];
				if (near > enter)
				{
					enter = near;
					var n = new float[3];
					n[i] = -Math.Sign(d[i]);
					normal = new Vector3(n[0], n[1], n[2]);
				}
				exit = Math.Min(exit, far);
			}
			return enter <= exit && enter >= 0;
		}
	}
}
