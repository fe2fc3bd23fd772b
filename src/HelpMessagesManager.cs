using UnityEngine;

/// <summary>
/// on records whether message was last shown or hidden; Start sets it false when help tips are
/// disabled.
/// </summary>
public class HelpMessagesManager : MonoBehaviour {

    private Catapult catapult;
    public GameObject message;

    private Ninja ninja;
    public bool on = true;

	// Use this for initialization
	void Start () {
        //On e setado se a mensagem deve aparecer ou não
        if (!Global.Instance.ShowHelpMessages)
        {
            on = false;
            // Deactivates this manager's own object, not message.
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// mostra uma mensagem de ajuda
    /// </summary>
    public void ShowMessage()
    {
        on = true;
        message.SetActive(true);
    }

    /// <summary>
    /// esconde a mensagem de ajuda
    /// </summary>
    public void HideMessage()
    {
        on = false;
        message.SetActive(false);
    }
}
