/*
 * An empty script component, with no fields or behaviour of its own.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class homeManager : MonoBehaviour
{
}
