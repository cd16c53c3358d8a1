/*
 * Level-select lobby screen. Awake prepares lobby data. Start begins the Oculus platform
 * entitlement check and shows either the begin button or the level list according to
 * GameData.m_bIsShowBeginBtn. OnEnable starts the looped lobby music, redraws locked and unlocked
 * levels from the saved highest level and re-allows loading. Update ignores input until the
 * entitlement succeeds, then treats a held Cancel as a request for the platform menu and a short
 * press as a quit prompt. A level click records the choice and loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JF_SelectLevelUICtrl : MonoBehaviour
{
    [HideInInspector]
    public Transform m_trsSelf;
    [HideInInspector]
    public GameObject m_objSelf;
    public Sprite m_spriteUnLock;
    public Sprite m_spriteLock;
    public Image[] m_arrBg;
    public GameObject[] m_arrNumber;

    public GameObject m_objShowText;

    int m_wMaxLevel;
    public GameObject m_objLevelList;
    public GameObject m_objBeginBtn;
    public GameObject m_obgTitle;

    /// <summary>
    /// Guards against loading twice from repeated clicks; OnEnable sets it back to true.
    /// </summary>
    bool m_bIsCanLoad = false;

    void Awake()
    {
        m_trsSelf = transform;
        m_objSelf = gameObject;
        LobbyInfoManager.Instance.SetGameInitInfo();
    }

    void Start()
    {
        Oculus.Platform.Core.AsyncInitialize("YOUR_OCULUS_APP_ID");
        // The callback runs later; until it does, JF_GameData.isAccredit keeps its prior value,
        // and Update checks that flag first.
        Oculus.Platform.Entitlements.IsUserEntitledToApplication().OnComplete((msg =>
        {
            if (msg.IsError)
            {
                JF_GameData.isAccredit = false;
                m_objShowText.gameObject.SetActive(true);
                // Invoke finds the method by its string name, so renaming QuitGameScenes breaks
                // this call without a compile error.
                Invoke("QuitGameScenes", 1.2f);
            }
            else
            {
                JF_GameData.isAccredit = true;
                m_objShowText.gameObject.SetActive(false);
            }
        }));
        if (GameData.m_bIsShowBeginBtn)
        {
            m_objLevelList.SetActive(false);
            m_obgTitle.SetActive(false);
            m_objBeginBtn.SetActive(true);
        }
        else
        {
            m_objLevelList.SetActive(true);
            m_obgTitle.SetActive(true);
            m_objBeginBtn.SetActive(false);
        }
    }

    void OnEnable()
    {
        Lobby_SoundManager.PlaySoundForLoop("dating");
        SetLevel();
        m_bIsCanLoad = true;
        m_bRecenter = true;
    }

    float m_dwBackTime;
    bool isBack;
    private bool m_bRecenter = true;
    void Update()
    {
        if (!JF_GameData.isAccredit)
        {
            return;
        }
        // Example: pressed at 10.0 s and still held at 10.75 s opens the platform menu; released
        // at 10.5 s asks to confirm quit.
        if (Input.GetButtonDown("Cancel"))
        {
            m_dwBackTime = Time.time;
            isBack = true;
        }
        else if (Input.GetButton("Cancel") && isBack)
        {
            if (Time.time - m_dwBackTime >= 0.75f)
            {
                // Fires once; the release that follows asks nothing more.
                OVRManager.PlatformUIGlobalMenu();
                isBack = false;
            }
        }
        else if (Input.GetButtonUp("Cancel") && isBack)
        {
            isBack = false;
            if (Time.time - m_dwBackTime < 0.75f)
            {
                OVRManager.PlatformUIConfirmQuit();
            }
        }
    }

    public void OnClickBack()
    {
        m_objSelf.SetActive(false);
        Lobby_SoundManager.PlaySound("click_UI");
    }

    public void OnClickLevel(int _wLevelIndex)
    {
        // Indices are compared against the saved highest level inclusively: with a saved value of
        // 2, indices 0 to 2 load.
        if (_wLevelIndex <= m_wMaxLevel && m_bIsCanLoad)
        {
            m_bIsCanLoad = false;
            JF_GameData.SELECT_LEVEL = _wLevelIndex;
            Lobby_SoundManager.PlaySound("click_UI");
            GameData.ScenesName = "JF_Game";
            SceneManager.LoadScene("ScenesLoading");
        }
    }

    public void SetLevel()
    {
        // With no saved key, only index 0 is shown unlocked; m_arrBg must be at least as long as
        // m_arrNumber.
        m_wMaxLevel = PlayerPrefs.HasKey("JF_MaxLevel") ? PlayerPrefs.GetInt("JF_MaxLevel") : 0;
        for (int i = 0; i < m_arrNumber.Length; i++)
        {
            if (i > m_wMaxLevel)
            {
                m_arrNumber[i].SetActive(false);
                m_arrBg[i].sprite = m_spriteLock;
            }
            else
            {
                m_arrNumber[i].SetActive(true);
                m_arrBg[i].sprite = m_spriteUnLock;
            }
        }
    }

    public void BeginBtn()
    {
        Lobby_SoundManager.PlaySound("click_UI");
        // The static flag stays false, so later visits open straight on the level list.
        GameData.m_bIsShowBeginBtn = false;
        m_objLevelList.SetActive(true);
        m_obgTitle.SetActive(true);
        m_objBeginBtn.SetActive(false);
    }

    private void QuitGameScenes()
    {
        OVRManager.PlatformUIGlobalMenu();
    }
}
