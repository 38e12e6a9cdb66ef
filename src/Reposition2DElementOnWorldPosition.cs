/*
 * Snaps this object to a target transform's world position; a context-menu entry tries it with
 * testingTranfsorm.
 */
using UnityEngine;

public class Reposition2DElementOnWorldPosition : MonoBehaviour {

    public Transform testingTranfsorm;

    [ContextMenu("TestReposition")]
    public void TestReposition()
    {
        Reposition(testingTranfsorm);
    }

    public void Reposition(Transform target)
    {
        transform.position = target.position;
    }
}
