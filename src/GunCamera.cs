/*
 * This component adds no behaviour; it only appears under a custom Add Component menu path.
 */
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Tank Controller/Camera/Gun Camera")]
public class GunCamera : MonoBehaviour
{
}
