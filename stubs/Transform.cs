// Stand-in for the Unity engine (not the engine itself): the transform hierarchy, with the members
// that src/ calls. The world pose combines the parents' position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get {return parentT;}
			set
			{
				var p = position;
				var r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get {return parentT != null ? parentT.TransformPoint(localPosition) : localPosition;}
			set {localPosition = parentT != null ? parentT.InverseTransformPoint(value) : value;}
		}

		public Quaternion rotation
		{
			get {return parentT != null ? parentT.rotation * localRotation : localRotation;}
			set {localRotation = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value;}
		}

		public Vector3 eulerAngles {get {return rotation.eulerAngles;} set {rotation = Quaternion.Euler(value);}}
		public Vector3 localEulerAngles {get {return localRotation.eulerAngles;} set {localRotation = Quaternion.Euler(value);}}

		/// <summary>
		/// Setting it turns the object so that its up is that direction.
		/// </summary>
		public Vector3 up {get {return rotation * Vector3.up;} set {rotation = Quaternion.FromToRotation(Vector3.up, value);}}

		public int childCount {get {return children.Count;}}
		public Transform GetChild (int index) {return children[index];}

		internal Vector3 lossyScale {get {return parentT != null ? Vector3.Scale(parentT.lossyScale, localScale) : localScale;}}

		internal Vector3 TransformPoint (Vector3 point)
		{
			var p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentT != null ? parentT.TransformPoint(p) : p;
		}

		internal Vector3 InverseTransformPoint (Vector3 point)
		{
			if (parentT != null) point = parentT.InverseTransformPoint(point);
			var p = Quaternion.Inverse(localRotation) * (point - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate (Vector3 translation) {position = position + rotation * translation;}

		public void LookAt (Vector3 worldPosition) {LookAt(worldPosition, Vector3.up);}

		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			var forward = worldPosition - position;
			if (forward.magnitude > 1e-6f) rotation = Quaternion.LookRotation(forward, worldUp);
		}

		/// <summary>
		/// Walks the path through children, inactive ones too; a leading "/" starts at a root
		/// object.
		/// </summary>
		public Transform Find (string name)
		{
			if (!name.StartsWith("/")) return Walk(name.Split('/'), 0);
			var parts = name.Substring(1).Split('/');
			foreach (var o in Player.objects)
				if (o.transform.parentT == null && o.name == parts[0]) return o.transform.Walk(parts, 1);
			return null;
		}

		internal Transform Walk (string[] parts, int from)
		{
			if (from == parts.Length) return this;
			foreach (var child in children)
				if (child.go.name == parts[from]) return child.Walk(parts, from + 1);
			return null;
		}

		internal IEnumerable<Transform> Tree ()
		{
			yield return this;
			foreach (var child in children.ToArray())
				foreach (var t in child.Tree()) yield return t;
		}
	}
}
