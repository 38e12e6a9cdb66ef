/*
 * Starts a coroutine when CustomDestroy is called that destroys this component's GameObject after
 * two seconds of scaled game time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingDestroyer : MonoBehaviour {

    public void CustomDestroy()
    {
        StartCoroutine(CustomDestroyCorutine());
    }

    private IEnumerator CustomDestroyCorutine()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
