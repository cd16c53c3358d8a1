/*
 * Drives the level-select and result UI. Awake finds child objects by exact name, caches the digit
 * images and broken-screen pieces, then calls InitUIData, which hides the result panels and
 * buttons and shows a single zero on each score row. Points arrive through ReceiveScoreCg and are
 * drawn as five digit sprites by SetScore. ShowWinOrDefaut opens the result screen and copies the
 * running total into the end-score row via SetEndScore. Button handlers play a click clip, then
 * either set GameData_OutLow.isPauseGame, reset level state in place, or clear singletons and load
 * the Lobby scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class UISlcLevelCtrl : MonoBehaviour {

    /// <summary>
    /// Cached singleton, filled lazily by Getinstance and set back to null in ReBankHall so the
    /// next scene resolves it again.
    /// </summary>
    public static UISlcLevelCtrl m_instance = null;       
	
    /// <summary>
    /// Zero-padded five-character text of the last running score drawn, rebuilt on every SetScore
    /// call.
    /// </summary>
    private string _gameScores = string.Empty;
    private string _gameEndScores = string.Empty;
    /// <summary>
    /// Digit sprites indexed by digit value, so both score rows need entries 0 through 9.
    /// </summary>
    public Sprite[] imgScores;
    public Sprite[] imgLevel;
    /// <summary>
    /// Running total added to by ReceiveScoreCg and reset to 0 by InitUIData.
    /// </summary>
    int GameCurScore = 0;
    int _tempIndex = 0;
    int _tempEndIndex = 0;
    //current plane
    public PlayerCtrl_OutLow m_cPlayerCtrl;
    //transform
    private Transform m_trsSelf;
    private Transform m_trsPanal;
    private Transform m_trsbrokenParent;
    /// <summary>
    /// One entry per child of BrokenScreen, in child order, with the matching RectTransforms kept
    /// in m_rectBrokens.
    /// </summary>
    private Transform[] m_trsBrokens;
    RectTransform[] m_rectBrokens;
    private Transform m_trsAccount;
    private Transform m_trsDefaut;
    private Transform m_trsWin;
    private Transform m_trsScoreParent;
    /// <summary>
    /// End-score digit images in child order of ScoreParent; SetEndScore writes indices 0 to 4, so
    /// at least five children are needed.
    /// </summary>
    private Image[] m_imgScores;
    private Transform m_trsNextLevalBtn;
    private Transform m_trsQuitBtn;
    private Transform m_trsAgainBtn;
    private Transform m_trsShowLevel;
    private Image m_imgShowLevel;
    private Transform m_trsIntergral;
    private Transform m_trsJiFens;
    /// <summary>
    /// Running-score digit images under Integral/JiFens; like m_imgScores, it needs at least five
    /// children, highest digit first.
    /// </summary>
    private Image[] m_imgJiFens;
    public Transform m_trsStar;
    /// <summary>
    /// GameObject.Find returns only active objects; if "UISelectLevel" is absent or inactive,
    /// GetComponent is called on null and throws.
    /// </summary>
    public static UISlcLevelCtrl Getinstance(){
		if (m_instance == null) {
			m_instance = GameObject.Find ("UISelectLevel").GetComponent<UISlcLevelCtrl> ();
		}
		return m_instance;
	}

    /// <summary>
    /// Indexed by AudioState: eClick reads element 0 and eSouSuo reads element 1.
    /// </summary>
    public AudioClip[] _audioClip;
    public AudioSource audioSource;
    [SerializeField] private AudioSource m_audioBgMusic;

    #region msg method
    /// <summary>
    /// Every Find uses an exact child name, so a renamed child makes the following .transform
    /// throw. Arrays are sized from childCount before being filled, and InitUIData runs last
    /// because it needs every cache in place.
    /// </summary>
    private void Awake()
    {
        m_trsSelf = transform;
        m_trsPanal = m_trsSelf.Find("Panel");
        m_trsbrokenParent = m_trsPanal.Find("BrokenScreen").transform;
        m_trsBrokens = new Transform[m_trsbrokenParent.childCount];
        m_rectBrokens = new RectTransform[m_trsbrokenParent.childCount];
        for (int i = 0; i < m_trsBrokens.Length; i++)
        {
            m_trsBrokens[i] = m_trsbrokenParent.GetChild(i).transform;
            m_rectBrokens[i] = m_trsBrokens[i].GetComponent<RectTransform>();
        }

        m_trsAccount = m_trsPanal.Find("AccountScrn").transform;
        m_trsDefaut = m_trsAccount.Find("Defaut").transform;
        m_trsWin = m_trsAccount.Find("Win").transform;
        m_trsScoreParent = m_trsAccount.Find("ScoreParent").transform;
        m_imgScores = new Image[m_trsScoreParent.childCount];
        for (int i = 0; i < m_imgScores.Length; i++)
        {
            m_imgScores[i] = m_trsScoreParent.GetChild(i).GetComponent<Image>();
        }

        m_trsStar = m_trsPanal.Find("Star").transform;

        m_trsNextLevalBtn = m_trsPanal.Find("NextLevelBtn").transform;
        m_trsQuitBtn = m_trsPanal.Find("QuitGameBtn").transform;
        m_trsAgainBtn = m_trsPanal.Find("AgainBtn").transform;
        m_trsShowLevel = m_trsPanal.Find("ShowLevel").transform;
        m_imgShowLevel = m_trsShowLevel.GetComponent<Image>();

        m_trsIntergral = m_trsSelf.Find("Integral").transform;
        m_trsJiFens = m_trsIntergral.Find("JiFens");
        m_imgJiFens = new Image[m_trsJiFens.childCount];
        for (int i = 0; i < m_imgJiFens.Length; i++)
        {
            m_imgJiFens[i] = m_trsJiFens.GetChild(i).GetComponent<Image>();
        }
       InitUIData();
    }


    void Start() {

        // A missing key means sound on; a stored value other than 1 means off. For example,
        // AudioVolume=0 sets the effect volume to 0 and disables the background music source.
        bool setVolume = PlayerPrefs.HasKey("AudioVolume") ? PlayerPrefs.GetInt("AudioVolume") == 1 : true;
        if (setVolume)
        {
            audioSource.volume = 1;
            m_audioBgMusic.enabled = true;
        }
        else
        {
            audioSource.volume = 0;
            m_audioBgMusic.enabled = false;
        }

    }
   
    void Update() {

    }

    /// <summary>
    /// Stop before Play restarts the search clip from the beginning even when it is already
    /// playing.
    /// </summary>
    public void PlayStar() {
        audioSource.clip = _audioClip[(int)AudioState.eSouSuo];
        audioSource.Stop();
        audioSource.Play();
    }

    /// <summary>
    /// On both digit rows, every image gets the 0 sprite and only the last one stays visible. With
    /// five images, indices 0 to 3 are hidden and index 4 shows "0".
    /// </summary>
    public void InitUIData() 
    {
        //init score num
        for (int i = 0; i < m_imgJiFens.Length; ++i)
        {
            if (i == m_imgJiFens.Length - 1)
            {//0 index image 
                m_imgJiFens[i].sprite = imgScores[0];
            }
            else {
                m_imgJiFens[i].sprite = imgScores[0];
                m_imgJiFens[i].transform.gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < m_imgScores.Length; ++i)
        {
            if (i == m_imgScores.Length - 1)
            {//0 index image 
                m_imgScores[i].sprite = imgScores[0];
            }
            else {
                m_imgScores[i].sprite = imgScores[0];
                m_imgScores[i].transform.gameObject.SetActive(false);
            }

        }
        // Broken-screen pieces start hidden.
        for (int i = 0; i < m_trsBrokens.Length; ++i)
            m_trsBrokens[i].gameObject.SetActive(false);
		//btn close
		m_trsAccount.gameObject.SetActive (false);
        m_trsQuitBtn.gameObject.SetActive(false);
        m_trsNextLevalBtn.gameObject.SetActive(false);
        m_trsWin.gameObject.SetActive(false);
        m_trsDefaut.gameObject.SetActive(false);
        m_trsAgainBtn.gameObject.SetActive(false);

		m_trsIntergral.gameObject.SetActive (false);

		m_trsShowLevel.gameObject.SetActive (false);
		m_trsStar.gameObject.SetActive (false);

        // Only the counter is reset here; the digit images already show a single zero from the
        // loops above.
        GameCurScore = 0;
    }
    //game end show win or default panel

    public void ShowWinOrDefaut(bool _isWin)
    {

        // A win shows Win and the next-level button; otherwise Defaut and the quit button appear.
        // The again button and the account screen show in both cases.
        m_trsStar.gameObject.SetActive(false);
        if (_isWin)
        {
            m_trsWin.gameObject.SetActive(true);
            m_trsNextLevalBtn.gameObject.SetActive(true);
        }
        else //default
        {
            m_trsDefaut.gameObject.SetActive(true);
            m_trsQuitBtn.gameObject.SetActive(true);
        }
        m_trsAgainBtn.gameObject.SetActive(true);
        m_trsAccount.gameObject.SetActive(true);

        // The end row shows whatever GameCurScore holds at this call.
        SetEndScore(GameCurScore);
    }

    /// <summary>
    /// Swaps the next-level button for the quit button.
    /// </summary>
    public void SetAgainPos()
    {
        m_trsQuitBtn.gameObject.SetActive(true);
        m_trsNextLevalBtn.gameObject.SetActive(false);
    }
    #endregion

    #region operation method
    /// <summary>
    /// Plays the eClick clip (element 0), restarting it if it is already sounding.
    /// </summary>
    void ClickUISound() {

    	audioSource.clip = _audioClip[(int)AudioState.eClick];
  		
    	audioSource.Stop();
    	audioSource.Play();
    }

	public void SetNextLevel(){

        ClickUISound();

        // At level 12 or below this only sets the pause flag; above 12 only the click sound plays.
        if (GameData_OutLow.CurGameLevel <= 12) {

            GameData_OutLow.isPauseGame = true;
        }
    }

    //again begin
	public void SetAgainBegin(){

        ClickUISound();

        // With zero HP only the pause flag is set; any other HP resets the level in place.
        if (GameData_OutLow.m_dwPlayerHP == 0) {

            GameData_OutLow.isPauseGame = true;
        }
        else
        {
            Getinstance().InitUIData();
            MonstersController.Instance.ClearMonster();

            // The monster list is emptied after ClearMonster has run.
            MonstersController.Instance.m_listMonstersCtrl.Clear();
            m_cPlayerCtrl.m_audioWalk.Pause();

            GameData_OutLow.m_currGameProcess = eGameProcess.CreateMonster;

            // Levels 13 and below step back by one before indexing the wave table. For example,
            // level 5 becomes 4 and reads MonsterInitWavesAtLevel[4]; a level above 13 keeps its
            // value.
            if(GameData_OutLow.CurGameLevel <= 13)
             GameData_OutLow.CurGameLevel--;

            GameData_OutLow.monsterWaves = GameData_OutLow.MonsterInitWavesAtLevel[GameData_OutLow.CurGameLevel];
            // Movement, NPC wave and door counters go back to zero before the player controller is
            // reinitialised.
            GameData_OutLow.m_currMoveIndex = 0;
            GameData_OutLow.npcWaves = 0;
            GameData_OutLow.m_wDoorIndex = 0;

            m_cPlayerCtrl.Init();
        }
    }

    /// <summary>
    /// Adds the change to the running total and redraws the five running digits.
    /// </summary>
    public void ReceiveScoreCg(int _teScore) {

        GameCurScore += _teScore;
        SetScore(GameCurScore);
    }
    public void SetScore(int _ScoreSum)
    {
        // Only five digits are drawn, so any total above 99999 shows as 99999.
        if ((_ScoreSum) > 99999)
        {
            _gameScores = "99999";
        }
        else
        {
            _gameScores = (_ScoreSum).ToString("00000");
        }
        // A hidden image is switched on together with every lower-order image at the first nonzero
        // digit, so leading zeros stay hidden. For 305 the string is "00305": indices 0 and 1 stay
        // hidden, index 2 switches on indices 2 to 4, and the sprites 3, 0 and 5 are shown. Images
        // are only switched on here, never off, so a smaller later total keeps the digits shown
        // earlier until InitUIData runs.
        for (int i = 0; i < _gameScores.Length; ++i)
        {
            _tempIndex = int.Parse(_gameScores.Substring(i, 1));
            if (_tempIndex != 0 && !m_imgJiFens[i].transform.gameObject.activeInHierarchy) {
                //遍历往前的  

                for (int j = i; j < _gameScores.Length; j++) {

                     m_imgJiFens[j].transform.gameObject.SetActive(true);
                }
            }
            m_imgJiFens[i].sprite = imgScores[_tempIndex];
            // Resizes each digit image to its new sprite.
            m_imgJiFens[i].SetNativeSize();
        }
    }

    /// <summary>
    /// Same digit logic as SetScore, applied to the end-score row with its own string and index
    /// fields.
    /// </summary>
    public void SetEndScore(int _EndScoreSum)
    {
        if ((_EndScoreSum) > 99999)
        {
            _gameEndScores = "99999";
        }
        else
        {
            _gameEndScores = (_EndScoreSum).ToString("00000");
        }
        for (int i = 0; i < _gameEndScores.Length; ++i)
        {
            _tempEndIndex = int.Parse(_gameEndScores.Substring(i, 1));

            if (_tempEndIndex != 0 && !m_imgScores[i].transform.gameObject.activeInHierarchy)
            {
                //遍历往前的  

                for (int j = i; j < _gameEndScores.Length; j++)
                {
                    m_imgScores[j].transform.gameObject.SetActive(true);
                }
            }
            m_imgScores[i].sprite = imgScores[_tempEndIndex];
            m_imgScores[i].SetNativeSize();
        }
    }

    /// <summary>
    /// Clears the static instances of EffectController, MainUICtrl and this class before loading
    /// "Lobby", so later lookups do not reuse objects from this scene.
    /// </summary>
    public void ReBankHall(){

    	ClickUISound();
        EffectController.Instance = null;
	    MainUICtrl.Instance = null;
        m_instance = null;
    	LoadingManager.Instance.BeginLoading("Lobby");
    }

	#endregion
}
