/*
 * Parses a JSON campaign message into a CampaignTrackinggMessage and passes a non-empty source to
 * ManagerAnalitycs attribution. Only the source field is read.
 */
using UnityEngine;

public class CampaignTracking : MonoBehaviour
{
    void campaignTrackingRequestCallbackInternal(string message)
    {
        CampaignTrackinggMessage campaignTrackinggMessage = new CampaignTrackinggMessage();
        // FromJsonOverwrite fills only the keys present in the JSON, so a missing source stays
        // null and the check below drops it.
        JsonUtility.FromJsonOverwrite(message, campaignTrackinggMessage);

        if(campaignTrackinggMessage.source != null && campaignTrackinggMessage.source.Length > 0){
            Singleton<ManagerAnalitycs>.instance.Atributtion(campaignTrackinggMessage.source);
        }
    }
}

public class CampaignTrackinggMessage
{
    public string source;
    public string medium;
    public string term;
    public string content;
    public string campaign;
}
