/*
 * Shows a chosen eye expression on a tk2dSprite. Awake caches the sprite on the same object, and
 * SetEyes records the requested EyesType and switches the sprite to the frame named for it, so
 * SetEyes relies on Awake having run first.
 */
using UnityEngine;

public class GuiEyes : MonoBehaviour
{
    public EyesType currentEyes;
    private tk2dSprite sprite;

    // Use this for initialization
    void Awake()
    {
        // GetComponent gives null when the object has no tk2dSprite, and every later SetEyes call
        // would then throw.
        sprite = GetComponent<tk2dSprite>();
    }

    public void SetEyes(EyesType type)
    {
        // currentEyes is updated even for a type with no case below, and the sprite then keeps its
        // previous frame.
        currentEyes = type;
        switch (type)
        {
            case EyesType.Big1:
                sprite.SetSprite("EyeVp1");
                break;
            case EyesType.Big2:
                sprite.SetSprite("EyeVp2");
                break;
            case EyesType.Big3:
                sprite.SetSprite("EyeVp3");
                break;
            case EyesType.Closed:
                sprite.SetSprite("Eye4");
                break;
            case EyesType.Die1:
                sprite.SetSprite("EyeOg1");
                break;
            case EyesType.Die2:
                sprite.SetSprite("EyeOg2");
                break;
            case EyesType.Die3:
                sprite.SetSprite("EyeOg3");
                break;
            case EyesType.Die4:
                sprite.SetSprite("EyeOg4");
                break;
            case EyesType.Original1:
                sprite.SetSprite("Eye1");
                break;
            case EyesType.Original2:
                sprite.SetSprite("Eye2");
                break;
            case EyesType.Wink:
                sprite.SetSprite("Eye3");
                break;
        }
    }
}
