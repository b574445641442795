// Stand-in for the engine's Transform and RectTransform (not the engine itself): only what the game's scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionField;
		Quaternion localRotationField = Quaternion.identity;
		Vector3 localScaleField = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get => localPositionField; set => localPositionField = value; }
		public Quaternion localRotation { get => localRotationField; set => localRotationField = value.normalized; }
		public Vector3 localScale { get => localScaleField; set => localScaleField = value; }
		public Vector3 localEulerAngles { get => localRotationField.eulerAngles; set => localRotationField = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => parentField != null ? parentField.TransformPoint(localPositionField) : localPositionField;
			set => localPositionField = parentField != null ? parentField.InverseTransformPoint(value) : value;
		}

		public Quaternion rotation
		{
			get => parentField != null ? parentField.rotation * localRotationField : localRotationField;
			set => localRotation = parentField != null ? Quaternion.Inverse(parentField.rotation) * value : value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		/// <summary>
		/// The product of the local scales alone, as in this stub. Unity's lossyScale can differ
		/// under a rotated parent with non-uniform scale.
		/// </summary>
		public Vector3 lossyScale => parentField != null ? Vector3.Scale(parentField.lossyScale, localScaleField) : localScaleField;

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localRotationField * Vector3.Scale(localScaleField, p) + localPositionField;
			return parentField != null ? parentField.TransformPoint(v) : v;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentField != null ? parentField.InverseTransformPoint(p) : p;
			v = Quaternion.Inverse(localRotationField) * (v - localPositionField);
			return new Vector3(Div(v.x, localScaleField.x), Div(v.y, localScaleField.y), Div(v.z, localScaleField.z));
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero)
				rotation = Quaternion.LookRotation(d);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
			=> localRotation = localRotationField * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// Hierarchy

		public Transform parent => parentField;

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentField != null)
					t = t.parentField;
				return t;
			}
		}

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentField)
				return;
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			LinkParent(p);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool active = gameObject.activeInHierarchy;
			if (wasActive && !active)
				Runtime.Deactivated(gameObject);
			else if (!wasActive && active)
				Runtime.Activated(gameObject);
		}

		// Moves this transform under p keeping its local values, without lifecycle calls.
		internal void LinkParent(Transform p)
		{
			parentField?.children.Remove(this);
			parentField = p;
			p?.children.Add(this);
		}

		internal virtual void CopyLocal(Transform from)
		{
			localPositionField = from.localPositionField;
			localRotationField = from.localRotationField;
			localScaleField = from.localScaleField;
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part)
					{
						next = c;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		// Walks the children by index, as the engine does.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++)
				yield return children[i];
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

		// Kept as the local x/y offset (anchors are not modelled: nothing is drawn).
		public Vector2 anchoredPosition
		{
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		internal override void CopyLocal(Transform from)
		{
			base.CopyLocal(from);
			if (from is RectTransform r)
				sizeDelta = r.sizeDelta;
		}
	}
}
