/*
 * Pushes a rigidbody ball by device tilt and spins it by the distance it travelled, so it appears
 * to roll.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class RollABall : MonoBehaviour
{
    public Vector3 tilt = Vector3.zero;
    public float speed;
    private float circ;
    private Vector3 previousPosition;
    
    public virtual void Start ()
    {
        circ = 2 * Mathf.PI * collider.bounds.extents.x;
        previousPosition = transform.position;
    }
    
    public virtual void Update ()
    {
        tilt.x = -Input.acceleration.y;
        tilt.z = Input.acceleration.x;
        rigidbody.AddForce(tilt * speed * Time.deltaTime);
    }
    
    public virtual void LateUpdate ()
    {
        var movementDMinusY = transform.position - previousPosition;
        // Displacement (dx, dz) becomes Euler angles (dz, 0, -dx) scaled to degrees. With radius
        // 0.5, circ is about 3.14, so moving 3.14 along x gives one -360 turn about z.
        movementDMinusY = new Vector3(movementDMinusY.z, 0, -movementDMinusY.x);
        transform.Rotate(movementDMinusY / circ * 360, Space.World);
        previousPosition = transform.position;
    }
}
