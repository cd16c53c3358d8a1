/*
 * Picks the Chinese sprite when GameData.LANGUAGE is "zh" and the English one otherwise, once at
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationForImage : MonoBehaviour
{
    public Image m_imageSelf;

	public Sprite m_spriteCh;

    public Sprite m_spriteEn;


    // Use this for initialization
    void Awake()
    {
		m_imageSelf = this.GetComponent<Image> ();
    }

	void Start(){
		m_imageSelf.sprite=GameData.LANGUAGE == "zh" ? m_spriteCh : m_spriteEn;
		// Resizes the Image to the chosen sprite's pixel size.
		m_imageSelf.SetNativeSize ();
	}

}
