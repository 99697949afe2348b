/*
 * An empty behaviour; Scenes gives one to each weapon object.
 */
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
}
