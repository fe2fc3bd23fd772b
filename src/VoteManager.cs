/*
 * A rating prompt panel that survives scene loads and counts game starts in PlayerPrefs. It slides
 * on screen once the count reaches `cycle`. Any answer stores "5StarsCanShow", whose mere presence
 * hides the panel on later starts. Dismissing the panel resets the count.
 */
using System;
using UnityEngine;

public class VoteManager : MonoBehaviour
{
    public int cycleCount;

    public int cycle = 5;

    private Vector3 closePosition;

    public bool canShow;

    private GameObject thisGameObject;

    private Transform thisTransform;

    public Vector3 openPosition;

    private void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
    }

    private void Start()
    {
        this.thisGameObject = base.gameObject;
        this.thisTransform = base.transform;
        this.closePosition = this.thisTransform.position;
        // Only the inspector's y survives. x and z are copied from the closed position, so the
        // panel slides vertically.
        this.openPosition = new Vector3(this.thisTransform.position.x, this.openPosition.y, this.thisTransform.position.z);
        if (PlayerPrefs.HasKey("5StarsCanShow"))
        {
            this.thisGameObject.SetActive(false);
            this.canShow = false;
        }
        if (PlayerPrefs.HasKey("5StarsCycleCount"))
        {
            this.cycleCount = PlayerPrefs.GetInt("5StarsCycleCount");
        }
        // The check runs before StartGame increments. With cycle 5, the sixth start reads 5, opens
        // the panel, and stores 6. canShow is never set true here, so it must come from the
        // inspector.
        if (this.cycleCount >= this.cycle && this.canShow)
        {
            this._Open();
        }
        this.StartGame();
    }

    public void ThumbUp()
    {
        string url = "market://details?id=" + Application.bundleIdentifier;
        Application.OpenURL(url);
        this._Close();
        PlayerPrefs.SetInt("5StarsCanShow", 0);
    }

    public void ThumbsDown()
    {
        this.CloseWindow();
        PlayerPrefs.SetInt("5StarsCanShow", 0);
    }

    public void CloseWindow()
    {
        // Resetting the count makes the panel wait another `cycle` starts before it appears again.
        this.cycleCount = 0;
        PlayerPrefs.SetInt("5StarsCycleCount", 0);
        this._Close();
    }

    public void _Close()
    {
        this.thisGameObject.MoveTo(this.closePosition, 0.8f, 0f, EaseType.easeInBack);
    }

    public void _Open()
    {
        this.thisGameObject.MoveTo(this.openPosition, 0.8f, 0f, EaseType.easeOutBack);
    }

    public void StartGame()
    {
        this.cycleCount++;
        PlayerPrefs.SetInt("5StarsCycleCount", this.cycleCount);
    }
}
