/*
 * Opens a share page for the selected social network or mail service when clicked. The page link
 * carries the game's store URL built in Start. Each case appends that URL as the network's own
 * query parameter, then the system browser or handler opens the result.
 */
using TouchScript.Gestures;
using UnityEngine;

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

    /// <summary>
    /// Picks which case in OnClick builds the share link.
    /// </summary>
    public ShareButton.ShareType shareType;

    public string iosUrl;

    private string gameUrl;

    private void Start()
    {
        // OnClick depends on Start having run first. Before that, gameUrl is null, and each
        // concatenation appends nothing.
        this.gameUrl = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
    }

    public void OnClick()
    {
        // If shareType matches no case, for example an out-of-range value cast to the enum, url
        // stays empty and OpenURL receives an empty string.
        string url = string.Empty;
        switch (this.shareType)
        {
            case ShareButton.ShareType.Facebook:
                {
                    url = "http://www.facebook.com/sharer.php?s=100";
                    url += "&p[url]=" + this.gameUrl;
                    break;
                }
            case ShareButton.ShareType.Twitter:
                {
                    url = "http://twitter.com/share?";
                    // The same store URL is sent both as the shared link and as the counter
                    // target.
                    url += "&url=" + this.gameUrl;
                    url += "&counturl=" + this.gameUrl;
                    break;
                }
            case ShareButton.ShareType.Vkontakte:
                {
                    url = "http://vkontakte.ru/share.php?";
                    url += "url=" + this.gameUrl;
                    url += "&noparse=false";
                    break;
                }
            case ShareButton.ShareType.Odnoklassniki:
                {
                    url = "http://www.odnoklassniki.ru/dk?st.cmd=addShare&st.s=1";
                    url += "&st._surl=" + this.gameUrl;
                    break;
                }
            case ShareButton.ShareType.Mail:
                {
                    url = "http://connect.mail.ru/share?";
                    url += "url=" + this.gameUrl;
                    break;
                }
        }
        MonoBehaviour.print(5356436543L);
        // Hands the finished link to the platform, which opens it outside the game.
        Application.OpenURL(url);
    }
}
