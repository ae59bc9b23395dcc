using UnityEngine;

/// <summary>
/// The treasure-chest panel, inactive until LevelManage.ShowBaoxiang shows it.
/// </summary>
public class OpenBaoxiang : MonoBehaviour
{
    public static OpenBaoxiang instance;
    public GameObject closeBaoxiang, openBaoxiang;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opens the chest: the shut chest is hidden and the open one shown.
    /// </summary>
    public void Init()
    {
        closeBaoxiang.SetActive(false);
        openBaoxiang.SetActive(true);
    }
}
