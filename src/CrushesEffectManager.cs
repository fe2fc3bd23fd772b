/*
 * An empty component that declares no fields and has no behaviour.
 */
using UnityEngine;

public class CrushesEffectManager : MonoBehaviour
{
}
