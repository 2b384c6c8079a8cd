// Stand-in for the Unity engine, not the engine: the camera, rays against sphere colliders, and sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		public	static	Camera	main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }

		public Vector3 ViewportToScreenPoint(Vector3 position) {
			return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
		}

		/// <summary>
		/// From the camera along its rotation, with a 60° vertical field of view.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			float	tan = MathF.Tan(MathF.PI / 6);
			Vector3	view = new Vector3((position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height,
									   (position.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray(transform.position, transform.localRotation * view);
		}
	}

	public struct Ray
	{
		public	Vector3	origin;
		public	Vector3	direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = new Vector3(System.Numerics.Vector3.Normalize(direction.numerics));
		}
	}

	public struct RaycastHit
	{
		public	Transform	transform;
	}

	/// <summary>
	/// A sphere centred on its object.
	/// </summary>
	public class SphereCollider : Component
	{
		public	float	radius = 0.5f;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest sphere that the ray enters within maxDistance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			foreach (SphereCollider sphere in Object.Loaded().OfType<SphereCollider>()) {
				System.Numerics.Vector3 toCentre = sphere.transform.position.numerics - ray.origin.numerics;
				float along = System.Numerics.Vector3.Dot(toCentre, ray.direction.numerics);
				// NaN where the ray passes the sphere by, and no comparison holds for NaN.
				float distance = along - MathF.Sqrt(sphere.radius * sphere.radius - toCentre.LengthSquared() + along * along);
				if (distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo.transform = sphere.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Component
	{
		/// <summary>
		/// Each clip played, with its volume, for the host to print.
		/// </summary>
		public	static	List<string>	played = new List<string>();

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) {
			played.Add(clip.name + " " + volume);
		}
	}

	public static class AudioListener
	{
		public	static	float	volume = 1;
	}
}
