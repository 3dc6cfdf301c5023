// Stand-in for UnityEngine.Transform and RectTransform: position is the parent's position plus localPosition.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) Player.ActivationChanged(gameObject, !was);
		}

		/// <summary>Links the transform under a parent with no life-cycle calls, as a copy is put together.</summary>
		internal void AttachTo(Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add(this);
		}

		public Transform Find(string name)
		{
			foreach (Transform c in children)
				if (c.name == name) return c;
			return null;
		}

		public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
	}
}
