/*
 * Scene component that publishes itself as the static instance on Awake and initializes the save
 * data container there.
 */
using UnityEngine;

public class DataContainer : MonoBehaviour
{
    public static DataContainer instance;
    public PlayerData playerData;

    #region Properties

    public SaveDataContainer SaveData;

    #endregion

    protected void Awake()
    {
        instance = this;

        SaveData.Init();
    }

    private void Update()
    {
    }
}
