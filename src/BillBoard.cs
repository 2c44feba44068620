/*
 * Turns this object every frame to face the same direction as the main camera; UpdateImmediate
 * does the same on demand.
 */
using UnityEngine;

  public class BillBoard : MonoBehaviour {


    void Update()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
        if (Camera.main)
        {
            Vector3 lookAt = transform.position + Camera.main.transform.forward;
            transform.LookAt(lookAt);
        }
    }

    public void UpdateImmediate()
    {
        OnUpdate();
    }
}
