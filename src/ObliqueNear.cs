/*
 * Before each cull, bends the attached camera's projection so its near plane lies on a horizontal
 * plane through the plane object, cutting away geometry on one side of it. Boundary holds a
 * min/max pair of 2D points, both starting at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class Boundary
{
    public Vector2 min;
    public Vector2 max;
    
    public Boundary ()
    {
        min = Vector2.zero;
        max = Vector2.zero;
    }
}

[Serializable]
public class ObliqueNear : MonoBehaviour
{
    public Transform plane;
    
    public virtual Matrix4x4 CalculateObliqueMatrix ( Matrix4x4 projection,   Vector4 clipPlane )
    {
        // q is the camera-space frustum corner opposite the clip plane; scaling the plane by
        // 2/dot(plane, q) puts that corner on the far plane.
        var q = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1, 1);
        var c = clipPlane * (2 / Vector4.Dot(clipPlane, q));
        // Indices 2, 6, 10 and 14 form the third row in Unity's column-major order, and that row
        // becomes the scaled plane minus the fourth row.
        projection[2] = c.x - projection[3];
        projection[6] = c.y - projection[7];
        projection[10] = c.z - projection[11];
        projection[14] = c.w - projection[15];
        return projection;
    }
    
    public virtual void OnPreCull ()
    {
        var projection = camera.projectionMatrix;
        var worldToCamera = camera.worldToCameraMatrix;
        var planePosition = worldToCamera.MultiplyPoint(plane.position);
        var planeNormal = worldToCamera.MultiplyVector(-Vector3.up).normalized;
        var clipPlane = new Vector4();
        // The Vector3 converts to a Vector4 with w 0, and w is then set so the plane passes
        // through the plane object's position.
        clipPlane = planeNormal;
        clipPlane.w = -Vector3.Dot(planeNormal, planePosition);
        camera.projectionMatrix = CalculateObliqueMatrix(projection, clipPlane);
    }
}
