using UnityEngine;

// Базовое действие ниндзя при касании экрана
public class NinjaTapAction : MonoBehaviour {

    protected tk2dCamera mainCamera;
    public Ninja ninja;                 // ниндзя, выполняющий действие
    public Projectile projectile;       // шаблон снаряда
    public Transform thisTransform;
    protected bool isAction;            // действие уже выполняется
    public int actionCount = 1;         // количество доступных действий

    /// <summary>
    /// Caches the transform, the Ninja on this object and the tk2dCamera on the object tagged
    /// "MainCamera"; subclasses that declare their own Start must call base.Start so these are set
    /// before Action runs.
    /// </summary>
    public void Start () {
        thisTransform = transform;
        ninja = thisTransform.GetComponent<Ninja>();
        GameObject cameraGameObject = GameObject.FindGameObjectWithTag("MainCamera");
        mainCamera = cameraGameObject.GetComponent<tk2dCamera>();
    }

    /// <summary>
    /// Base reaction to a tap: only a ninja in the air broadcasts "ShowFinger"; subclasses call
    /// this first when they want that message.
    /// </summary>
    public virtual void Action (Vector3 worldTouchPoint) {
        // даёт сообщение о нажатии на экран
        if (ninja.Status == NinjaStatus.InAir) {
            Messenger.Broadcast("ShowFinger");
        }
    }

    // создать активный снаряд в позиции ниндзя
    public Projectile SpawnProjectile () {
        if (projectile != null) {
            Projectile spawnedProjectile = (Projectile) Instantiate(projectile, thisTransform.position, default(Quaternion));
            spawnedProjectile.gameObject.SetActive(true);
            return spawnedProjectile;
        }
        return null;
    }
}
