// Stands in for part of Unity: Camera, SphereCollider, Physics.Raycast and Rigidbody (no renderer, no collisions).
using System;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;

		/// <summary>The active camera on an object tagged "MainCamera".</summary>
		public static Camera main {
			get { return (Camera)Engine.findComponents(typeof(Camera)).FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		float tangent {
			get { return (float)Math.Tan(fieldOfView * Math.PI / 360); }
		}

		float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float x = (2 * position.x / Screen.width - 1) * tangent * aspect;
			float y = (2 * position.y / Screen.height - 1) * tangent;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		/// <summary>Pixels, origin bottom-left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (local.z * tangent * aspect) + 1) / 2 * Screen.width, (local.y / (local.z * tangent) + 1) / 2 * Screen.height, local.z);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public static class Physics {
		/// <summary>The nearest SphereCollider of an active object that the ray enters within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (SphereCollider sphere in Engine.findComponents(typeof(SphereCollider)).Cast<SphereCollider>().Where(s => s.enabled)) {
				Vector3 scale = sphere.transform.lossyScale;
				float radius = sphere.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
				Vector3 toCenter = sphere.transform.position - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction);
				float squared = radius * radius - (toCenter.sqrMagnitude - along * along);
				if (squared < 0) {
					continue;
				}
				float distance = along - (float)Math.Sqrt(squared);
				// A ray starting inside a sphere hits its far side here, unlike Unity, which does
				// not detect colliders around the ray's origin.
				if (distance < 0) {
					distance = along + (float)Math.Sqrt(squared);
				}
				if (distance < 0 || distance > maxDistance || (hit && distance >= hitInfo.distance)) {
					continue;
				}
				hit = true;
				hitInfo = new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = sphere };
			}
			return hit;
		}
	}

	/// <summary>Integrates its forces each fixed step (semi-implicit Euler), then clears them.</summary>
	public class Rigidbody : Component {
		public float mass = 1;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		Vector3 force;
		Vector3 torque;

		public void AddForce(Vector3 f) {
			force += f;
		}

		public void AddTorque(Vector3 t) {
			torque += t;
		}

		internal void step(float dt) {
			// No gravity is applied, unlike Unity, where a Rigidbody uses gravity by default.
			velocity += force / mass * dt;
			transform.position += velocity * dt;
			angularVelocity = (angularVelocity + torque / mass * dt) * (1 / (1 + dt * angularDrag));
			if (angularVelocity.magnitude > maxAngularVelocity) {
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			}
			float degrees = angularVelocity.magnitude * dt * 180 / (float)Math.PI;
			if (degrees > 0) {
				transform.rotation = Quaternion.AngleAxis(degrees, angularVelocity) * transform.rotation;
			}
			force = Vector3.zero;
			torque = Vector3.zero;
		}
	}
}
