/*
 * Switches among the menu, play and level-complete canvas groups and, on each transition, drives
 * the player, level and background managers. Static LEVEL and COINS are loaded from PlayerPrefs at
 * Start, and LevelManager advances LEVEL before it calls SetLevelComplete. Swipe input is turned
 * on and off through playerController.isMoving, and a counter of completions decides which
 * transitions call TJAds.ShowNormal.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    //level variable
    [Header(" Managers ")] public PlayerController playerController;
    public LevelManager levelManager;
    public BackgroundManager backgroundManager;

    [Header(" Level ")] public static int LEVEL;
    public static int COINS;

    //canvases
    [Header(" Canvases ")] public CanvasGroup MENU, GAME, LEVELCOMPLETE;
    private CanvasGroup[] canvases;

    [Header(" Texts ")] public Text menuLevelText;
    public Text gameLevelText, endLevelText;

    [Header(" Particles ")] public ParticleSystem[] levelCompleteParticles;

    //sound
    public GameObject soundOn, soundOff;

    //end game
    public Image  endBGImage;
    /// <summary>
    /// Counts level completions this session; its parity decides whether the completion screen or
    /// the return home makes the TJAds.ShowNormal call.
    /// </summary>
    int gameCount = 0;

    void Start()
    {
        Application.targetFrameRate = 60;
        LEVEL = PlayerPrefs.GetInt("LEVEL");
        COINS = PlayerPrefs.GetInt("COINS");
        if (SoundManger.Instance.volume == 1)
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        else
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }

        // Built here because SetMenu, called next, hides every entry of this array.
        canvases = new CanvasGroup[] {MENU, GAME, LEVELCOMPLETE};
        SetMenu();
        playerController.SetRandomPlayerColor();

        StartCoroutine(ShowBanner());
    }
    
    /// <summary>
    /// Removes and re-adds the banner every 60 real-time seconds, so time scale does not change the
    /// interval; the loop runs until this object is destroyed or deactivated.
    /// </summary>
    System.Collections.IEnumerator ShowBanner()
    {
        while (true)
        {
            TJAds.RemoveBanner();
            TJAds.ShowBanner(new TJAds.Param(){place = (TJAds.Place)((int)TJAds.Place.BOTTOM | 1)});
            yield return new WaitForSecondsRealtime(60);
        }
    }

    public void SoundSwitch()
    {
        TJGsa.Param param = new TJGsa.Param();
        if (SoundManger.Instance.volume == 1)
        {
            SoundManger.Instance.closeSound();
            soundOn.SetActive(false);
            soundOff.SetActive(true);
            param.id = "SoundOff";
        }
        else
        {
            SoundManger.Instance.openSound();
            soundOn.SetActive(true);
            soundOff.SetActive(false);
            param.id = "SoundOn";
        }
        TJGsa.Event(param);
        TJAds.ShowNormal(new TJAds.Param());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
        }
    }

    public void SetMenu()
    {
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(MENU);
        // True blocks swipes, since PlayerController reads input only while isMoving is false.
        playerController.isMoving = true;
        menuLevelText.text = (LEVEL + 1).ToString();
    }
    
    public void SetGame()
    {
        Debug.Log("关卡" + (LEVEL + 1)  + "开始");
        TJGsa.LevelStart(new TJGsa.Param() { id = "level" + (LEVEL + 1) });
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(GAME);
        // Opens swipe input for the new level.
        playerController.isMoving = false;
        gameLevelText.text = "关卡 " + (LEVEL + 1);
        SoundManger.Instance.PlaySound("Button");
    }

    public void SetLevelComplete()
    {
        // LEVEL was already incremented by CheckIfLevelCompleted, so here it equals the finished
        // level's one-based number: finishing index 0 shows 1.
        Debug.Log("关卡" + LEVEL  + "完成");
        TJGsa.LevelFinish(new TJGsa.Param() { id = "level" + LEVEL});
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(LEVELCOMPLETE);
        endLevelText.text = LEVEL.ToString();
        // Tints the end background with the player colour, which every ground cube now shares.
        endBGImage.color = playerController.playerMeshRenderer.material.color;
        for (int i = 0; i < levelCompleteParticles.Length; i++)
        {
            levelCompleteParticles[i].Play();
        }

        gameCount++;
        // Even counts show it here, as on the 2nd and 4th completions.
        if (gameCount%2 == 0)
        {
            TJAds.ShowNormal(new TJAds.Param());
        }
    }

    public void SpawnNextLevel()
    {
        // The colour is chosen before spawning because the spawn paints the start cube with the
        // player's current colour.
        playerController.SetRandomPlayerColor();
        SetGame();
        levelManager.SpawnNextLevel();
        backgroundManager.SetRandomBackground();
    }
    
    public void EndToHome()
    {
        TJGsa.Event(new TJGsa.Param(){id = "BackHome"});
        playerController.SetRandomPlayerColor();
        levelManager.SpawnNextLevel();
        backgroundManager.SetRandomBackground();
        SetMenu();

        // An odd count means the last completion showed no ad, so one is shown on the way home
        // instead.
        if (gameCount % 2 == 1)
        {
            TJAds.ShowNormal(new TJAds.Param());
        }
    }
}
