/*
 * Shows and hides a win or lose panel, which is instantiated once from a Resources prefab and
 * placed over the scene's GameCanvas. ShowResult ends play, aligns and shows the panel, stops the
 * BGM clip and passes on the outcome and score. Hide clears the score and hides the panel.
 */
using _galraNor;
using UnityEngine;
using UnityEngine.UI;

// 游戏结果UI管理器
public class JF_ResultUIManager
{
    public JF_ResultUICtrl m_cResultUICtrl;
    public Transform m_trsCanvas;

    static JF_ResultUIManager m_instance = null;

    //  单例模式
    public static JF_ResultUIManager Instance
    {
        get
        {
            // A destroyed panel or canvas compares equal to null, so a new manager is built and it
            // instantiates a fresh panel.
            if (m_instance == null || m_instance.m_cResultUICtrl == null || m_instance.m_trsCanvas == null)
            {
                m_instance = new JF_ResultUIManager();
            }
            return m_instance;
        }
    }
    
    public JF_ResultUIManager()
    {
        // 加载结果Canvas并获取游戏Canvas的位置
        m_cResultUICtrl = GameObject.Instantiate(Resources.Load<JF_ResultUICtrl>("JF_Prefabs/JF_ResultCanvas"));//生成胜利/失败UI

        m_trsCanvas = GameObject.Find("GameCanvas").transform;

    }

    // 显示结果UI
    public void ShowResult(bool _bWin,int _wScore)
    {
        // 停止游戏、设置Canvas位置和显示UI
        JF_GameData.GAME_START = false;
        m_cResultUICtrl.transform.position = m_trsCanvas.position;
        m_cResultUICtrl.gameObject.SetActive(true);

        // 停止背景音乐并显示结算结果
        JF_SoundManager.PauseSound("BGM");
        m_cResultUICtrl.SetResult(_bWin,_wScore);
    }

    // 隐藏结果UI
    public void Hide()
    {
        m_cResultUICtrl.SetHideScore();
        m_cResultUICtrl.gameObject.SetActive(false);
    }
}
