/*
 * Swaps the eye frame of the tk2d sprite on the same GameObject to match an EyesType value, and
 * keeps the last requested type in a public field.
 */
using UnityEngine;
using TouchScript;

public class Eyes: MonoBehaviour
{

    public EyesType currentEyes;

    private tk2dSprite sprite;

    #region Local Methods

    /// <summary>
    /// Caches the sprite once; SetEyes depends on it, so SetEyes must not run before Awake or on an
    /// object without a tk2dSprite.
    /// </summary>
    private void Awake ()
    {
        sprite = this.GetComponent<tk2dSprite> ();
    }

    public void SetEyes (EyesType type)
    {
        // Set before the switch, so currentEyes changes even when the type has no case below.
        currentEyes = type;

        switch (type) {
        case EyesType.Big1:
                sprite.SetSprite ("EyeVp1");
                break;
        case EyesType.Big2:
                sprite.SetSprite ("EyeVp2");
                break;
        case EyesType.Big3:
                sprite.SetSprite ("EyeVp3");
                break;
        case EyesType.Closed:
                sprite.SetSprite ("Eye4");
                break;
        case EyesType.Die1:
                sprite.SetSprite ("EyeOg1");
                break;
        case EyesType.Die2:
                sprite.SetSprite ("EyeOg2");
                break;
        case EyesType.Die3:
                sprite.SetSprite ("EyeOg3");
                break;
        case EyesType.Die4:
                sprite.SetSprite ("EyeOg4");
                break;
        case EyesType.Original1:
                sprite.SetSprite ("Eye1");
                break;
        case EyesType.Original2:
                sprite.SetSprite ("Eye2");
                break;
        case EyesType.Wink:
                sprite.SetSprite ("Eye3");
                break;
        }

    }

    #endregion

}

public enum EyesType
{
    Big1,
    Big2,
    Big3,
    Closed,
    Die1,
    Die2,
    Die3,
    Die4,
    Original1,
    Original2,
    Wink,
    /// <summary>
    /// SetEyes has no case for Hit2, so this value leaves the previous sprite frame showing.
    /// </summary>
    Hit2
}
