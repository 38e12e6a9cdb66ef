/*
 * Mirrors CloudManager's static events onto two NGUI widgets: wdCloud follows the saving flag and
 * spMustSave follows the pending-save flag.
 */
using UnityEngine;

public class GUICloudState : MonoBehaviour
{
  public UIWidget wdCloud;
  public UISprite spMustSave;

  void OnEnable()
  {
    CloudManager.OnGameCloudSaved += OnGameCloudSaved;
    CloudManager.OnGameCloudMustSaved += OnGameCloudMustSaved;
    // Both widgets start hidden on every enable and only appear when CloudManager raises an event
    // with true.
    NGUITools.SetActive(wdCloud.gameObject, false);
    NGUITools.SetActive(spMustSave.gameObject, false);
  }
  
  void OnDisable()
  {
    // Removing the handlers here stops the static events from calling into this disabled instance.
    CloudManager.OnGameCloudSaved -= OnGameCloudSaved;
    CloudManager.OnGameCloudMustSaved -= OnGameCloudMustSaved;
  }
  
  private void OnGameCloudSaved(bool isSaving)
  {
    NGUITools.SetActive(wdCloud.gameObject, isSaving);
  }
  
  private void OnGameCloudMustSaved(bool mustSave)
  {
    NGUITools.SetActive(spMustSave.gameObject, mustSave);
  }
}
