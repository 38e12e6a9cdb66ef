/*
 * Creates popup prefabs as children of the current NGUI root. The car-deny popup is then given the
 * car id through its GUIWdCarDeny component.
 */
using UnityEngine;

public class ManagerPopUps : Singleton<ManagerPopUps>
{
  public GameObject pnTicketTimer;

  public GameObject pnCarDeny;
  
  public void LaunchTicketTimer()
  {
    NGUITools.AddChild(UIRootController.currentUIRoot, pnTicketTimer);
  }
  
  public void LaunchCarDeny(int carId)
  {
      // The prefab must carry a GUIWdCarDeny component, or the next line fails.
      GameObject go = NGUITools.AddChild(UIRootController.currentUIRoot, pnCarDeny);
      go.GetComponent<GUIWdCarDeny>().UpdateInfo(carId);
  }
}
