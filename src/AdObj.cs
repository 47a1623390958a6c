/*
 * Caches a full-screen ad on start; ShowAd shows it between two AdManager delays.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AdObj : MonoBehaviour
{
    public GameObject manager;

    public AdObj() { }
    public virtual void Start() { AdManager.cacheFullScreenAd(); }
    public virtual IEnumerator ShowAd()
    {
        yield return new WaitForSeconds(AdManager.Delayvar);
        AdManager.showFullScreenAd();
        yield return new WaitForSeconds(AdManager.Delayvar);
        // SendMessage invokes loadNext on each script attached to the object named Game.
        GameObject.Find("Game").SendMessage("loadNext");
    }
}
