using TouchScript.Gestures;
using UnityEngine;

/// <summary>
/// Opens a network's share page in the browser with the game's Play Store link.
/// </summary>
public class ShareButton : MonoBehaviour
{
    public enum ShareType
    {
        Facebook,
        Twitter,
        Vkontakte,
        Odnoklassniki,
        Mail
    }

    public ShareButton.ShareType shareType;

    public string iosUrl;

    private string gameUrl;

    private void Start()
    {
        // Built from the bundle identifier, so the link always points at the Play Store page,
        // whatever the platform.
        this.gameUrl = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier.ToString();
    }

    /// <summary>
    /// Each network takes the link through its own query parameter. A share type without a case
    /// leaves the URL empty.
    /// </summary>
    public void OnClick()
    {
        string empty = string.Empty;
        switch (this.shareType)
        {
            case ShareButton.ShareType.Facebook:
                {
                    empty = "http://www.facebook.com/sharer.php?s=100";
                    string str = empty;
                    empty = str + "&p[url]=" + this.gameUrl;
                    break;
                }
            case ShareButton.ShareType.Twitter:
                {
                    empty = "http://twitter.com/share?";
                    string str2 = empty;
                    // Twitter receives the same link both as the shared URL and as the URL to
                    // count.
                    empty = str2 + "&url=" + this.gameUrl;
                    string str3 = empty;
                    empty = str3 + "&counturl=" + this.gameUrl;
                    break;
                }
            case ShareButton.ShareType.Vkontakte:
                {
                    empty = "http://vkontakte.ru/share.php?";
                    string str4 = empty;
                    empty = str4 + "url=" + this.gameUrl;
                    empty += "&noparse=false";
                    break;
                }
            case ShareButton.ShareType.Odnoklassniki:
                {
                    empty = "http://www.odnoklassniki.ru/dk?st.cmd=addShare&st.s=1";
                    string str5 = empty;
                    // Odnoklassniki carries the link in st._surl rather than url.
                    empty = str5 + "&st._surl=" + this.gameUrl;
                    break;
                }
            case ShareButton.ShareType.Mail:
                {
                    empty = "http://connect.mail.ru/share?";
                    string str6 = empty;
                    empty = str6 + "url=" + this.gameUrl;
                    break;
                }
        }
        MonoBehaviour.print(5356436543L);
        Application.OpenURL(empty);
    }
}
