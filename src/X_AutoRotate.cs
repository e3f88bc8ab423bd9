/*
 * Rotates the object about one world axis: a horizontal drag turns it directly and sets the spin
 * direction, and once the drag ends with Auto on it settles into a steady spin at angularSpeed in
 * that direction.
 */
using UnityEngine;

public class X_AutoRotate : MonoBehaviour
{
    
    public enum Axis
    {
        X,
        Y,
        Z,
    }
    
    public GestureRecognition gest;
    public bool Auto = true;
    public float angularSpeed = 100f;
    public Axis axis = Axis.Y;
    public int refe = 1;
    
    private Transform trans;
    private float HandlingAngle;
    private float HandlingOverTime;
    
    private void Awake()
    {
        trans = this.transform;
    }

    private void Update()
    {
        float angle;
        if (gest.isMove)
        {
            // The drag angle is applied per frame without deltaTime scaling; dragging right
            // (positive x) gives a negative angle and sets refe to -1.
            angle = -gest.deltaMove.x;
            
            if (gest.deltaMove.x > 0)
            {
                refe = -1;
            }
            else if (gest.deltaMove.x < 0)
            {
                refe = 1;
            }

            HandlingAngle = angle;
            HandlingOverTime = Time.time;
        }
        else if (Auto)
        {
            if (Mathf.Abs(HandlingAngle) > angularSpeed)
            {
                // The Lerp weight stays 0 for 1.5 s after release, then jumps to 0.45 and reaches
                // 1 near 3.3 s; e.g. HandlingAngle -300 with target -100 at 2 s uses weight 0.6,
                // giving -180 times deltaTime.
                angle = Mathf.Lerp(HandlingAngle, refe * angularSpeed, (Time.time - HandlingOverTime < 1.5f ? 0 : (Time.time - HandlingOverTime) * 0.3f)) * Time.deltaTime;
            }
            else
            {
                angle = refe * angularSpeed * Time.deltaTime;
            }
        }
        else
        {
            angle = 0;
        }
        
        switch (axis)
        {
            case Axis.X:
                trans.Rotate(angle, 0, 0, Space.World);
                break;
            case Axis.Y:
                trans.Rotate(0, angle, 0, Space.World);
                break;
            case Axis.Z:
                trans.Rotate(0, 0, angle, Space.World);
                break;
        }
    }
}
