// Stand-in for Unity's Camera: orthographic or perspective projection, the view matrix from its
// transform, and the screen and viewport conversions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;
		float? aspectSet;
		Matrix4x4? projectionSet;

		public float aspect { get => aspectSet ?? (float)Screen.width / Screen.height; set => aspectSet = value; }
		public bool projectionChanged => projectionSet.HasValue;

		public static Camera main => All().FirstOrDefault(c => c.tag == "MainCamera");
		internal static IEnumerable<Camera> All() => Engine.Live().OfType<Camera>();

		public Matrix4x4 projectionMatrix {
			get => projectionSet ?? DefaultProjection();
			set => projectionSet = value;
		}

		Matrix4x4 DefaultProjection() {
			var m = new Matrix4x4();
			float n = nearClipPlane, f = farClipPlane;
			if (orthographic) {
				m[0, 0] = 1 / (orthographicSize * aspect);
				m[1, 1] = 1 / orthographicSize;
				m[2, 2] = -2 / (f - n);
				m[2, 3] = -(f + n) / (f - n);
				m[3, 3] = 1;
			} else {
				float t = 1 / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
				m[0, 0] = t / aspect;
				m[1, 1] = t;
				m[2, 2] = -(f + n) / (f - n);
				m[2, 3] = -2 * f * n / (f - n);
				m[3, 2] = -1;
			}
			return m;
		}

		// Camera space looks down -z, so the view matrix flips z after the inverse of the transform.
		public Matrix4x4 worldToCameraMatrix {
			get {
				var flip = Matrix4x4.identity;
				flip[2, 2] = -1;
				return flip * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 v = worldToCameraMatrix.MultiplyPoint(p);
			Vector4 clip = projectionMatrix * new Vector4(v.x, v.y, v.z, 1);
			return new Vector3((clip.x / clip.w + 1) / 2, (clip.y / clip.w + 1) / 2, -v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		/// <summary>
		/// Unity maps the point through the camera's projection matrix and pixel rect. This stub
		/// rebuilds it from orthographicSize or fieldOfView over the whole screen, so a
		/// projectionMatrix set by a script has no effect here.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 s) {
			float nx = s.x / Screen.width * 2 - 1, ny = s.y / Screen.height * 2 - 1;
			float h = orthographic ? orthographicSize : s.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return transform.TransformPoint(new Vector3(nx * h * aspect, ny * h, s.z));
		}
	}
}
