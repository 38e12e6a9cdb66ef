/*
 * Shows and hides one panel under the current NGUI root. The prefab is instantiated on first
 * launch and reactivated afterwards, while closing destroys it so the next launch instantiates it
 * again.
 */
using UnityEngine;

public class ManagerThimblerig : Singleton<ManagerThimblerig> {

    [Header("PANEL RULETA A INSTANCIAR")]
    public GameObject pnThimblerig;
    private GameObject pnThimblerigDummy;
    
    public void LaunchThimblerig(){
        if (pnThimblerigDummy == null)
        {
            pnThimblerigDummy = NGUITools.AddChild(UIRootController.currentUIRoot, pnThimblerig);
        }
        else
        {
            pnThimblerigDummy.gameObject.SetActive(true);
        }
    }
    
    public void CloseThimblerig()
    {
        if (pnThimblerigDummy != null)
        {
            Destroy(pnThimblerigDummy);
        }
    }
}
