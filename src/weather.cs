/*
 * Each frame, places this object six units above the assigned camera, shifted along world X.
 */
using System;
using UnityEngine;

[Serializable]
public class weather : MonoBehaviour
{
    public Transform myCamTrans;
    private Transform myTrans;
    private Vector3 myTempPos;
    private float myTempPosX;

    public weather()
    {
        myTempPos = Vector3.zero;
    }

    public virtual void Start()
    {
        myTrans = transform;
    }

    public virtual void Update()
    {
        myTempPos = myCamTrans.position;
        myTempPos.y = (myTempPos.y + 6);
        // Vector3.Angle gives 0 to 180 degrees, so the X shift runs from 0 to 60 units; 90 degrees
        // gives 30.
        myTempPos.x = (myTempPos.x + ((Vector3.Angle(myCamTrans.forward, myTrans.forward) / 360) * 120));
        myTrans.position = myTempPos;
    }

    public virtual void Main()
    {
    }
}
