using UnityEngine;
using UnityEngine.UI;

public class LocalizationForText : MonoBehaviour
{
    public Text m_textSelf;

    /// <summary>
    /// 中文字符串
    /// </summary>
    public string m_strCh;

    /// <summary>
    /// 英文字符串
    /// </summary>
    public string m_strEn;


    // Use this for initialization
    void Awake()
    {
        // Overrides the Inspector field with this object's Text.
        m_textSelf = this.GetComponent<Text>();
    }

	void Start(){
		// Any language but "zh" shows m_strEn.
		m_textSelf.text =  GameData.LANGUAGE == "zh" ? m_strCh : m_strEn;
	}

}
