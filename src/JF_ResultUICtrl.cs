/*
 * Shows the end-of-level screen. SetResult toggles the win or fail panel, plays the matching
 * sound, unlocks the next level on a win and starts SetScore, which rolls each score digit into
 * place. The buttons either return to the lobby through the loading scene, advance SELECT_LEVEL
 * and start the next level, or hide the result UI and reinitialise the game controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class JF_ResultUICtrl : MonoBehaviour 
{
    public GameObject m_objSelf;
    public GameObject m_objWin;                                     // 结算界面成功
    public GameObject m_objFail;                                    // 结算界面失败
    public GameObject m_objNext;                                    // 结算界面下一关

    public Sprite[] m_arrSpriteNum;                                 // 五位字体背景图
    public Image[] m_arrScore;                                      // 用于 保存 UI上的每个位置

    public JF_GameCtrl m_cGameCtrl;                                       // 游戏管理     
    public int m_wScore;

    private void Awake()
    {
        m_objSelf = gameObject;
        m_cGameCtrl = FindObjectOfType<JF_GameCtrl>();
    }

    public void SetResult(bool isWin, int _wScore)
    {
        m_objWin.SetActive(isWin);
        m_objFail.SetActive(!isWin);

        JF_SoundManager.PlaySound(isWin ? "win": "lose",1.0f);

        if (isWin)
        {
            // Level 11 counts as last, so it offers no next button and stores nothing; otherwise
            // the saved highest level only rises: winning level 3 with 2 stored saves 4.
            if (JF_GameData.SELECT_LEVEL != 11)
            {
                m_objNext.SetActive(true);
                int _iLevel = PlayerPrefs.HasKey("JF_MaxLevel") ? PlayerPrefs.GetInt("JF_MaxLevel") : 0;
                int _iNewLevel = JF_GameData.SELECT_LEVEL + 1;
                if (_iNewLevel > _iLevel)
                {
                    PlayerPrefs.SetInt("JF_MaxLevel", _iNewLevel);
                }
            }
            else
            {
                m_objNext.SetActive(false);
            }
        }
        else
        {
            m_objNext.SetActive(false);
        }

        m_wScore = _wScore;
        StartCoroutine("SetScore");

    }

    public IEnumerator SetScore()
    {
        // The score is padded to six digits, so 1234 becomes "001234" and image i shows character
        // i; this expects at most six images and ten digit sprites.
        string _strScore = m_wScore.ToString("000000");
        for (int i = 0; i < m_arrScore.Length; i++)
        {
            // Each digit first spins through all ten sprites, one per frame, then counts up from 0
            // to its own digit.
            for (int j = 0; j < 10; j++)
            {
                yield return 0;
                m_arrScore[i].sprite = m_arrSpriteNum[j];
                m_arrScore[i].SetNativeSize();
            }

            int _temp = int.Parse(_strScore.Substring(i, 1));
            for (int j = 0; j < _temp + 1; j++)
            {
                yield return 0;
                m_arrScore[i].sprite = m_arrSpriteNum[j];
                m_arrScore[i].SetNativeSize();
            }
        }
        yield return new WaitForSeconds(0.05f);
    }

    public void SetHideScore()
    {
        for (int i = 0; i < m_arrScore.Length; i++)
        {
            m_arrScore[i].sprite = m_arrSpriteNum[0];
            m_arrScore[i].SetNativeSize();
        }
    }



    #region 按钮点击
    public void OnClickBack()
    {
        GameData.ScenesName = "Lobby_JF";
        SceneManager.LoadScene("ScenesLoading");
    }

    public void OnClickNext()
    {
        JF_SoundManager.PauseJieSuanSound();
        JF_GameData.SELECT_LEVEL += 1;
        m_cGameCtrl.StartNextLevel();
    }

    public void OnClickReStart()
    {
        JF_SoundManager.PauseJieSuanSound();
        JF_ResultUIManager.Instance.Hide();
        m_cGameCtrl.Init();
    }
    #endregion
}
