using Sirenix.OdinInspector;

namespace LorvaTor
{
    /// <summary>
    /// Loads the game's data when it wakes and saves it through Easy Save whenever a stored value
    /// changes, telling the IStorageEvents attachers.
    /// </summary>
    public class StorageManagerBase : LifeCycleAttacher
    {
        private const string k_StorageDataKey = "StorageData";

        [ShowInInspector, ReadOnly]
        public StorageData StorageData { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            StorageData = new StorageData();
            if (ES3.KeyExists(k_StorageDataKey))
            {
                ES3.LoadInto(k_StorageDataKey, StorageData);
            }
            StorageData.m_OnValueChanged = onValueChanged;
        }

        private void onValueChanged()
        {
            ES3.Save(k_StorageDataKey, StorageData);
            Managers.Instance.Raise<IStorageEvents>(i_Listener => i_Listener.OnStorage_DataValueChanged(StorageData));
        }
    }
}
