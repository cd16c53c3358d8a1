using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Goes to a scene through the "ScenesLoading" scene. BeginLoading works from any scene; the
/// LoadingManager of the ScenesLoading scene then loads GameData.ScenesName.
/// </summary>
public class LoadingManager : MonoBehaviour
{
    static LoadingManager m_instance = null;

    //  单例模式
    public static LoadingManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameObject("LoadingManager").AddComponent<LoadingManager>();
            }
            return m_instance;
        }
    }

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "ScenesLoading")
        {
            SceneManager.LoadScene(GameData.ScenesName);
        }
    }

    public void BeginLoading(string _strScenesName)
    {
        GameData.ScenesName = _strScenesName;
        SceneManager.LoadScene("ScenesLoading");
    }
}
