/*
 * A ninja with no code of its own beyond requiring a NinjaTapDirectionAction component.
 */
using UnityEngine;

[RequireComponent(typeof(NinjaTapDirectionAction))]
public class KnifeNinja : Ninja
{
}
