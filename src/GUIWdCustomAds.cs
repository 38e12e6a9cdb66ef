/*
 * Stores a close callback given through Init. Close invokes that callback and then destroys this
 * object, so Init must come first.
 */
using UnityEngine;

public class GUIWdCustomAds : MonoBehaviour {

    public DoSomethingOnCloseAds doSomethingOnCloseAds;

    public void Close () {
        doSomethingOnCloseAds();
        Destroy(gameObject);
    }

    public void Init (DoSomethingOnCloseAds doSomethingOnCloseAds) {
        this.doSomethingOnCloseAds = doSomethingOnCloseAds;
    }
}
