/*
 * Button node that sends a click to the controller on m_trsBtn. m_eScriptsClass chooses which
 * controller type to fetch, and m_wID chooses the action.
 */
using UnityEngine;
using UnityEngine.UI;

public class uGUICrossNodeBase : MonoBehaviour
{
    public Transform m_trsBtn;
    public eScriptsClass m_eScriptsClass;
    public int m_wID;

    public float ClickTime = 1.5f;

    public bool Clickable = true;
    public bool Grabable = true;
    public bool ShowWaiting = true;


    public void SetSelect(bool bFlag)
    {
    }

    public void OnClick()
    {
        switch (m_eScriptsClass)
        {
            case eScriptsClass.eJF_SelectLevelUICtrl:
                JF_SelectLevelUICtrl comp1 = m_trsBtn.GetComponent<JF_SelectLevelUICtrl>();
                // IDs above 11 mean the start button. Any lower ID goes to OnClickLevel as the
                // level number.
                if (m_wID>11)//开始按钮
                {
                    comp1.BeginBtn();
                }
                else
                {
                    comp1.OnClickLevel(m_wID);
                }

                break;
            case eScriptsClass.eJF_ResultUICtrl:
                JF_ResultUICtrl comp2 = m_trsBtn.GetComponent<JF_ResultUICtrl>();
                // Only 101 and 102 are mapped to back and next. Every other ID, 0 included,
                // restarts the level.
                if (m_wID == 101)//返回按钮
                {
                    comp2.OnClickBack();
                }
                else if (m_wID == 102)//下一关
                {
                    comp2.OnClickNext();
                }
                else//重玩
                {
                    comp2.OnClickReStart();
                }
                break;
            default:
                {
                    break;
                }
        }
    }
}
