// Stand-in for the engine's Component, Behaviour and Transform: the hierarchy (parent, children,
// Find) and positions/rotations carried through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		/// <summary>
		/// This compares the text only, so a tag missing from the tag list just gives false here;
		/// Unity reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string value)
		{
			return owner.tag == value;
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return owner.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return owner.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			owner.SendMessage(methodName, value);
		}

		// Called when the object leaves the active hierarchy (scripts get OnDisable instead).
		internal virtual void Deactivated()
		{
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				// Only scripts react to the change. Disabling an AudioSource here leaves its
				// playing state set, so it reads as playing again once re-enabled; Unity stops it.
				if (this is MonoBehaviour b)
				{
					Engine.Refresh(b);
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return isEnabled && owner.activeInHierarchy; }
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 scale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		// Moving under an inactive (or active) parent changes activation, as in Unity.
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			bool wasActive = owner.activeInHierarchy;
			if ((object)parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			else
			{
				Engine.roots.Remove(owner);
			}
			parentTransform = (object)newParent == null ? null : newParent;
			if ((object)parentTransform != null)
			{
				parentTransform.children.Add(this);
			}
			else
			{
				Engine.roots.Add(owner);
			}
			// Only position and rotation are kept. localScale stays as it was, whereas Unity also
			// adjusts the local scale to keep the world scale under the new parent.
			if (worldPositionStays)
			{
				position = worldPos;
				rotation = worldRot;
			}
			if (wasActive != owner.activeInHierarchy)
			{
				Engine.RefreshTree(owner);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return children[index];
		}

		// A direct child by name, or a path of names separated by '/'; inactive children count.
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale
		{
			get { return scale; }
			set { scale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = (object)parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = (object)parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPos + localRot * Vector3.Scale(scale, point);
			return (object)parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = (object)parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			p = Quaternion.Inverse(localRot) * (p - localPos);
			return new Vector3(p.x / scale.x, p.y / scale.y, p.z / scale.z);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		// Turns forward toward the point with world up; a zero direction leaves the rotation.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 1e-12f)
			{
				rotation = Quaternion.LookRotation(direction);
			}
		}
	}
}
