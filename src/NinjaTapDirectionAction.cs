using UnityEngine;

// Действие с направлением от ниндзя к точке касания
public class NinjaTapDirectionAction : NinjaTapAction {

    public float lineLength;            // длина луча
    public float colliderRadius;        // радиус области воздействия
    public float force;                 // сила воздействия
    /// <summary>
    /// Set by Action before subclasses use it; measured from the ninja to the touch,
    /// counter-clockwise from the positive x axis, range -180..180.
    /// </summary>
    protected float touchAngle;         // угол к точке касания в градусах
    public DirType directionType = DirType.Finger;

    /// <summary>
    /// Atan2 takes y first; a touch straight above the ninja gives 90, one to the left gives 180.
    /// </summary>
    public override void Action (Vector3 worldTouchPoint) {
        touchAngle = Mathf.Atan2(worldTouchPoint.y - thisTransform.position.y, worldTouchPoint.x - thisTransform.position.x) * Mathf.Rad2Deg;
    }

    // тип направления
    public enum DirType {
        Down = 0,
        Finger = 1
    }
}
