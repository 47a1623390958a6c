/*
 * Loads the Home scene five seconds after this object starts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GoBackHome : MonoBehaviour
{
    public GoBackHome() { }
    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(5f);
        Application.LoadLevel("Home");
    }
}
