using UnityEngine;

/// <summary>
/// Hides the rope once either hinge's connected body has been deactivated, or is the one the enemy
/// death or construction destruct broadcast is about. The check runs on every such broadcast.
/// </summary>
public class Rope : MonoBehaviour
{

  private GameObject thisGameObject;
  
  public HingeJoint2D hJ1;
  private GameObject hJ1GO;
  public HingeJoint2D hJ2;
  private GameObject hJ2GO;
  
  // Use this for initialization
  private void Start ()
  {
    hJ1GO = hJ1.connectedBody.gameObject;
    hJ2GO = hJ2.connectedBody.gameObject;

    thisGameObject = gameObject;
    
    Messenger.AddListener<Enemy, int>("Enemy die", Check );
    Messenger.AddListener<Construction, int>("Construction destruct", Check);

  }

  private void Check(Enemy enemy, int point)
  {
    print("check");
    // There are two overloads because the two events carry different argument types. Both run the
    // same check.
    if (!hJ1GO.activeSelf || !hJ2GO.activeSelf || enemy.gameObject == hJ1GO || enemy.gameObject == hJ2GO)
    {
      thisGameObject.SetActive(false);
    }
  }

  private void Check(Construction constr, int point)
  {
    print("check");
    if (!hJ1GO.activeSelf || !hJ2GO.activeSelf || constr.gameObject == hJ1GO || constr.gameObject == hJ2GO)
    {
      thisGameObject.SetActive(false);
    }
  }
}
