/*
 * At start, sets an Image's sprite from GameData.LANGUAGE, Chinese for "zh" and English otherwise,
 * resets its scale to one and sizes it to the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationForImageJD : MonoBehaviour
{
    public Image m_imageSelf;

	public Sprite m_spriteCh;

    public Sprite m_spriteEn;


    // Use this for initialization
    void Awake()
    {
		// Replaces any Image set in the Inspector with the one on this object.
		m_imageSelf = this.GetComponent<Image> ();
    }

	void Start(){
		if (GameData.LANGUAGE == "zh") {
			m_imageSelf.sprite = m_spriteCh;
			m_imageSelf.transform.localScale = new Vector3 (1, 1, 1);
		}else{
			m_imageSelf.sprite = m_spriteEn;
			m_imageSelf.transform.localScale = new Vector3 (1, 1, 1);
		}
		m_imageSelf.SetNativeSize ();
	}

}
